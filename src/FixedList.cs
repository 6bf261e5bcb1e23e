using System;

/// <summary>
/// A list of fixed capacity over one array, allocated once. Adding to a full list throws;
/// removing shifts the later items down, so their order is kept.
/// </summary>
public class FixedList<T>
{
    private readonly T[] items;

    public FixedList(uint capacity)
    {
        items = new T[capacity];
    }

    /// <summary>
    /// The number of items in the list.
    /// </summary>
    public int Elements { get; private set; }

    public T this[int index]
    {
        get
        {
            CheckIndex(index);
            return items[index];
        }
    }

    public void Add(T item)
    {
        if (Elements == items.Length)
            throw new InvalidOperationException("FixedList is full (capacity " + items.Length + ").");

        items[Elements++] = item;
    }

    /// <summary>
    /// Removes the item at index and gives it back.
    /// </summary>
    public T RemoveAt(int index)
    {
        CheckIndex(index);
        T item = items[index];
        Array.Copy(items, index + 1, items, index, Elements - index - 1);
        Elements--;
        items[Elements] = default(T);
        return item;
    }

    private void CheckIndex(int index)
    {
        if (index < 0 || index >= Elements)
            throw new ArgumentOutOfRangeException("index", index, "FixedList holds " + Elements + " items.");
    }
}
