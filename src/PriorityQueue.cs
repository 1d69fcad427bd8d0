/*
 * Orders values by priority, smallest key first by the SortedList comparer. Values with equal
 * priority come out first-in-first-out, because each key has its own Queue.
 */
using System.Collections.Generic;

public class PriorityQueue<P, V> {  
    private SortedList<P, Queue<V>> list = new SortedList<P, Queue<V>>();
    public PriorityQueue() {
    }
	
    public void Enqueue(P priority, V value) {
        Queue<V> q;
        if (!list.TryGetValue(priority, out q)) {
            q = new Queue<V>();
            list.Add(priority, q);
        }
        q.Enqueue(value);
    }

    public V Dequeue() {
        // will throw if there isn’t any first element!
        Queue<V> q = list.Values[0];   
        V v = q.Dequeue();

        // Dropping emptied buckets keeps Values[0] non-empty for later Dequeue and Peek calls.
        if (q.Count == 0) {
            list.RemoveAt(0);
        }
        return v;
    }

    public V Peek() {
        // On an empty queue, indexing Values[0] throws instead of returning a default.
        Queue<V> q = list.Values[0] ;
        return q.Peek();
    }

    public bool IsEmpty() {
        return list.Count == 0;
    }

    public void Clear() {
        list.Clear();
    } 
}
