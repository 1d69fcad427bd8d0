using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps released objects per pool type and resource key, inactive under this object, and hands
/// them out again instead of new instances. Once stopped it pools nothing: released objects are
/// destroyed and loads find nothing.
/// </summary>
public class ObjectPoolManager : MonoBehaviour
{
    private readonly Dictionary<KeyValuePair<E_POOL_TYPE, uint>, Stack<GameObject>> pools = new Dictionary<KeyValuePair<E_POOL_TYPE, uint>, Stack<GameObject>>();
    private bool active = true;
    private bool compactScheduled;

    public bool IsPoolingActive()
    {
        return active;
    }

    /// <summary>
    /// A pooled object of the key, active and without a parent; null when none is kept.
    /// </summary>
    public GameObject Load(E_POOL_TYPE poolType, uint key)
    {
        Stack<GameObject> pool;
        if (!active || !pools.TryGetValue(new KeyValuePair<E_POOL_TYPE, uint>(poolType, key), out pool))
        {
            return null;
        }
        while (pool.Count > 0)
        {
            GameObject go = pool.Pop();
            // An object destroyed while pooled is skipped.
            if (go != null)
            {
                go.transform.parent = null;
                go.SetActive(true);
                return go;
            }
        }
        return null;
    }

    public void Free(E_POOL_TYPE poolType, uint key, GameObject go)
    {
        if (!active)
        {
            Destroy(go);
            return;
        }

        KeyValuePair<E_POOL_TYPE, uint> poolKey = new KeyValuePair<E_POOL_TYPE, uint>(poolType, key);
        Stack<GameObject> pool;
        if (!pools.TryGetValue(poolKey, out pool))
        {
            pool = new Stack<GameObject>();
            pools[poolKey] = pool;
        }
        go.SetActive(false);
        go.transform.parent = transform;
        pool.Push(go);
    }

    /// <summary>
    /// Destroys every pooled object.
    /// </summary>
    public void Compact()
    {
        foreach (Stack<GameObject> pool in pools.Values)
        {
            foreach (GameObject go in pool)
            {
                if (go != null)
                {
                    Destroy(go);
                }
            }
        }
        pools.Clear();
        compactScheduled = false;
    }

    /// <summary>
    /// Compacts on the next update, after the objects of the current frame are released.
    /// </summary>
    public void ScheduledCompact()
    {
        compactScheduled = true;
    }

    public void Stop()
    {
        active = false;
        Compact();
    }

    public void PrintStats()
    {
        foreach (KeyValuePair<KeyValuePair<E_POOL_TYPE, uint>, Stack<GameObject>> entry in pools)
        {
            Debug.Log(string.Format("Pool {0} #{1}: {2}", entry.Key.Key, entry.Key.Value, entry.Value.Count));
        }
    }

    void Update()
    {
        if (compactScheduled)
        {
            Compact();
        }
    }
}
