/*
 * Stores key/value pairs in one array, in insertion order, and finds keys by a linear scan using
 * the default equality comparer. Add does not check for an existing key; Set replaces the first
 * match in place or appends. The array grows to powers of two, and only the first size slots hold
 * entries, with freed slots reset to default. The struct enumerator reads the array directly with
 * no modification check, so changes made during a foreach are seen by the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

public class KVList<K, V> : IEnumerable<KeyValuePair<K, V> >, IEnumerable {
    /// <summary>
    /// Number of live entries: items[0..size) are valid, and everything after them is default.
    /// </summary>
    int size;
    KeyValuePair<K, V>[] items;

    public KVList() {
        items = new KeyValuePair<K,V>[0];
    }

    /// <summary>
    /// The capacity is rounded up to a power of two, for example 1000000 becomes 1048576.
    /// </summary>
    public KVList(int capacity) {
        items = new KeyValuePair<K,V>[GetNextPowerOf2(capacity)];
    }

    public KeyValuePair<K, V> this[int index] {
        get {
            // Bounds are checked against size, not the array length, so spare capacity cannot be
            // read.
            if (index < 0 || index >= size)
                throw new IndexOutOfRangeException();

            return items[index];
        }

        set {
            if (index < 0 || index >= size)
                throw new IndexOutOfRangeException();

            items[index] = value;
        }
    }

    public int Count {
        get { return size; }
    }

    /// <summary>
    /// For n = 12 (1100b) the loop strips low bits down to 8, then shifts to 16; n = 16 and n = 0
    /// are returned unchanged.
    /// </summary>
    int GetNextPowerOf2(int n) {
        if ((n & (n - 1)) == 0)
            return n;

        while ((n & (n - 1)) != 0)
            n = (n & (n - 1));

        n <<= 1;
        return n;
    }

    void EnsureCapacity(int capacity) {
        capacity = GetNextPowerOf2(capacity);
        if (capacity <= items.Length)
            return;

        KeyValuePair<K, V>[] next = new KeyValuePair<K, V>[capacity];

        if (size > 0)
            Array.Copy(items, 0, next, 0, size);

        items = next;
    }

    public void Add(K key, V value) {
        // Growth only happens when the array is full, so lengths run 0, 1, 2, 4, 8, and so on.
        if (size == items.Length)
            EnsureCapacity(size + 1);

        items[size++] = new KeyValuePair<K, V>(key, value);
    }

    public bool Remove(K key) {
        int i = FindIndex(key);

        if (i != -1) {
            RemoveAt(i);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Later entries shift down one place, and the vacated last slot is reset so it no longer holds
    /// the old key or value.
    /// </summary>
    public void RemoveAt(int index) {
        if (index >= size)
            throw new IndexOutOfRangeException();

        size--;

        if (index < size)
            Array.Copy(items, index + 1, items, index, size - index);

        items[size] = new KeyValuePair<K,V>();
    }

    public void Clear() {
        if (size > 0) {
            // Resets only the used slots; the array keeps its capacity.
            System.Array.Clear(items, 0, size);
            size = 0;
        }
    }

    public bool TryGetValue(K key, out V value) {
        int index = FindIndex(key);

        if (index != -1) {
            value = items[index].Value;
            return true;
        }

        value = default(V);
        return false;
    }

    /// <summary>
    /// Returns default(V) when the key is missing, which looks the same as a stored default;
    /// TryGetValue tells the two apart.
    /// </summary>
    public V Find(K key) {
        for (int i = 0; i < size; i++) {
            KeyValuePair<K, V> kv = items[i];
            if (EqualityComparer<K>.Default.Equals(kv.Key, key))
                return kv.Value;
        }

        return default(V);
    }

    /// <summary>
    /// Returns the first match, so a duplicate added later through Add is never found.
    /// </summary>
    public int FindIndex(K key) {
        for (int i = 0; i < size; i++) {
            KeyValuePair<K, V> kv = items[i];
            if (EqualityComparer<K>.Default.Equals(kv.Key, key))
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Replacing in place keeps the entry's position in the order.
    /// </summary>
    public void Set(K key, V value) {
        int index = FindIndex(key);

        if (index != -1)
            items[index] = new KeyValuePair<K, V>(key, value);
        else
            Add(key, value);
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Enumerator : IEnumerator<KeyValuePair<K, V>>, IDisposable, IEnumerator {
        KVList<K, V> list;
        KeyValuePair<K,V> current;
        int index;

        /// <summary>
        /// current stays default until the first MoveNext.
        /// </summary>
        public Enumerator(KVList<K, V> list) {
            this.list = list;
            this.current = new KeyValuePair<K,V>();
            this.index = 0;
        }

        public KeyValuePair<K, V> Current {
            get { return this.current; }
        }

        object IEnumerator.Current {
            get { return this.Current; }
        }

        public void Dispose() {
        }

        /// <summary>
        /// Reads the list's live size on each step, so entries added during the loop are visited.
        /// </summary>
        public bool MoveNext() {
            KVList<K, V> listtemp = this.list;
            if (index < listtemp.size) {
                this.current = listtemp.items[index];
                index++;

                return true;
            }

            return false;
        }

        public void Reset() {
            this.index = 0;
        }
    }

    /// <summary>
    /// The only GetEnumerator methods are these explicit interface ones, so a foreach over a KVList
    /// boxes the Enumerator and calls it through the interface.
    /// </summary>
    IEnumerator<KeyValuePair<K, V>> IEnumerable<KeyValuePair<K, V> >.GetEnumerator() {
        return new KVList<K, V>.Enumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return new KVList<K, V>.Enumerator(this);
    }
}
