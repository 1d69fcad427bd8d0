/*
 * Benchmarks, on every frame, how long it takes to walk a million entries stored in a List, a
 * Dictionary and a KVList. Each collection comes in two copies: one holding a small class and one
 * holding a large class. Start fills all six collections once with keys 0 to n-1. Update then
 * times ten loops, each reading only the key and v1 fields, by taking DateTime.Now differences. It
 * logs the results in milliseconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The small element: just a key and one value.
/// </summary>
public class C1 {
    public int key;
    public int v1;
}

/// <summary>
/// Holds 80 int fields, while the loops read only key and v1, so the two element classes differ
/// mainly in object size.
/// </summary>
public class C2 {
    public int v1, v2, v3, v4, v5, v6, v7, v8, v9, v10, v11, v12, v13, v14, v15, v16, v17, v18, v19, v20;
    public int v21, v22, v23, v24, v25, v26, v27, v28, v29, v30, v31, v32, v33, v34, v35, v36, v37, v38, v39;
    public int key;
    public int w1, w2, w3, w4, w5, w6, w7, w8, w9, w10, w11, w12, w13, w14, w15, w16, w17, w18, w19, w20;
    public int w21, w22, w23, w24, w25, w26, w27, w28, w29, w30, w31, w32, w33, w34, w35, w36, w37, w38, w39, w40;
}

public class KVTest : MonoBehaviour {
    /// <summary>
    /// One million entries per collection, built six times over, so Start allocates several million
    /// objects.
    /// </summary>
    const int n = 1000000;

    /// <summary>
    /// The capacities are preset so the adds in Start never resize; the KVLists round theirs up to
    /// 1048576.
    /// </summary>
    List<C1> l1 = new List<C1>(n);
    List<C2> l2 = new List<C2>(n);
    Dictionary<int, C1> d1 = new Dictionary<int, C1>(n);
    Dictionary<int, C2> d2 = new Dictionary<int, C2>(n);
    KVList<int, C1> kv1 = new KVList<int, C1>(n);
    KVList<int, C2> kv2 = new KVList<int, C2>(n);

    void Start() {
        for (int i = 0; i < n; i++) {
            l1.Add(new C1() { key = i, v1 = i });
            // Only a few fields are set, and the rest stay zero; the size of the object is what
            // matters here.
            l2.Add(new C2() { key = i, v1 = i, v2 = i, v3 = i, v4 = i, v5 = i, v10 = i, v20 = i });
            d1.Add(i, new C1() { key = i, v1 = i });
            d2.Add(i, new C2() { key = i, v1 = i, v2 = i, v3 = i, v4 = i, v5 = i, v10 = i, v20 = i });
            kv1.Add(i, new C1() { key = i, v1 = i });
            kv2.Add(i, new C2() { key = i, v1 = i, v2 = i, v3 = i, v4 = i, v5 = i, v10 = i, v20 = i });
        }
    }

    void Update() {
        // Each measurement brackets a single loop between two DateTime.Now readings and keeps
        // TotalMilliseconds.
        DateTime dt1 = DateTime.Now;
        TimeSpan ts1;
        int temp = 0;

        // A foreach over List<C1>, compared against the indexed loop below.
        foreach (var item in l1) {
            temp += item.key + item.v1;
        }
        ts1 = DateTime.Now - dt1;
        double l1_1 = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        foreach (var item in l2) {
            temp += item.key + item.v1;
        }
        ts1 = DateTime.Now - dt1;
        double l1_2 = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        // Indexed access to the same list, which skips the List enumerator.
        for (int i = 0; i < l1.Count; i++) {
            var item = l1[i];
            temp += item.key + item.v1;
        }
        ts1 = DateTime.Now - dt1;
        double l1_1i = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        for (int i = 0; i < l2.Count; i++) {
            var item = l2[i];
            temp += item.key + item.v1;
        }
        ts1 = DateTime.Now - dt1;
        double l1_2i = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        // Dictionary iteration yields KeyValuePair entries, and the value is reached through
        // item.Value.
        foreach (var item in d1) {
            temp += item.Key + item.Value.v1;
        }
        ts1 = DateTime.Now - dt1;
        double d1_1 = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        foreach (var item in d2) {
            temp += item.Key + item.Value.v1;
        }
        ts1 = DateTime.Now - dt1;
        double d1_2 = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        // The foreach uses the boxed interface enumerator of KVList, with one interface call per
        // step.
        foreach (var item in kv1) {
            temp += item.Key + item.Value.v1;
        }
        ts1 = DateTime.Now - dt1;
        double kv1_1 = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        foreach (var item in kv2) {
            temp += item.Key + item.Value.v1;
        }
        ts1 = DateTime.Now - dt1;
        double kv1_2 = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        // The indexer bounds-checks every access against Count.
        for (int i = 0; i < kv1.Count; i++) {
            var item = kv1[i];
            temp += item.Key + item.Value.v1;
        }
        ts1 = DateTime.Now - dt1;
        double kv1_1i = ts1.TotalMilliseconds;

        dt1 = DateTime.Now;
        temp = 0;
        for (int i = 0; i < kv2.Count; i++) {
            var item = kv2[i];
            temp += item.Key + item.Value.v1;
        }
        ts1 = DateTime.Now - dt1;
        double kv1_2i = ts1.TotalMilliseconds;

        // The labels follow the order of measurement: lists by foreach and by index, then the
        // dictionaries, then the KVLists by foreach and by index.
        Debug.Log(string.Format("l1={0}, l2={1}, l1i={2}, l2i={3}, d1={4}, d2={5}, kv1={6}, kv2={7}, kv1i={8}, kv2i={9}",
            l1_1, l1_2, l1_1i, l1_2i, d1_1, d1_2, kv1_1, kv1_2, kv1_1i, kv1_2i));
    }
}
