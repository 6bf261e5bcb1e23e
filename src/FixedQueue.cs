using System;

/// <summary>
/// A first-in first-out queue of fixed capacity over one array, allocated once. Enqueueing into a
/// full queue or dequeueing from an empty one throws.
/// </summary>
public class FixedQueue<T>
{
    private readonly T[] items;
    private int head;

    public FixedQueue(uint capacity)
    {
        items = new T[capacity];
    }

    /// <summary>
    /// The number of items in the queue.
    /// </summary>
    public int Elements { get; private set; }

    public void Enqueue(T item)
    {
        if (Elements == items.Length)
            throw new InvalidOperationException("FixedQueue is full (capacity " + items.Length + ").");

        items[(head + Elements) % items.Length] = item;
        Elements++;
    }

    public T Dequeue()
    {
        if (Elements == 0)
            throw new InvalidOperationException("FixedQueue is empty.");

        T item = items[head];
        // The slot is cleared so the queue does not keep the item alive.
        items[head] = default(T);
        head = (head + 1) % items.Length;
        Elements--;
        return item;
    }
}
