/*
 * Small priority queue backed by a list that is fully re-sorted on every Enqueue, so Dequeue
 * returns the lowest item by CompareTo and throws when the queue is empty.
 */
using System.Collections.Generic;

public class PriorityQueue<T> where T : System.IComparable<T>
{
    private readonly List<T> items = new List<T>();

    public int Count => items.Count;

    public void Enqueue(T item)
    {
        items.Add(item);
        items.Sort();
    }

    public T Dequeue()
    {
        T item = items[0];
        items.RemoveAt(0);

        return item;
    }

    public bool Contains(T node)
    {
        return items.Contains(node);
    }

    public void UpdatePriority(T node)
    {
        // Removes the first item that Equals the node and enqueues it again, so a changed priority
        // takes effect.
        int nodeIndex = items.FindIndex(i => i.Equals(node));
        if (nodeIndex != -1)
        {
            items.RemoveAt(nodeIndex);
            Enqueue(node); // Re-insert to sort it based on updated priority
        }
    }
}
