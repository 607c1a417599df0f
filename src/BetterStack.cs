using UnityEngine;

/// <summary>
/// A stack backed by an array.
/// </summary>
/// <typeparam name="T"></typeparam>
// ReSharper disable once InconsistentNaming
public class BetterStack<T>
{
    /// <summary>
    /// Also used as the minimum size when growing, so a stack created with capacity 0 can still
    /// grow.
    /// </summary>
    private const int DEFAULT_CAPACITY = 32;
    
    private T[] _buffer;
    private int _size;

    /// <summary>
    /// Initializes a new instance of the <see cref="BetterStack{T}"/> class
    /// using a default capacity.
    /// </summary>
    public BetterStack() : this(DEFAULT_CAPACITY)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BetterStack{T}"/> class.
    /// </summary>
    /// <param name="capacity">The initial capacity.</param>
    public BetterStack(int capacity)
    {
        _size = 0;
        _buffer = new T[capacity];
    }

    /// <summary>
    /// Pushes the specified item onto the stack.
    /// </summary>
    /// <param name="item">The item.</param>
    public void Push(T item)
    {
        // The buffer only grows, doubling each time it is full. It never shrinks after pops.
        if (_size == _buffer.Length)
        {
            AllocateMore();
        }

        _buffer[_size++] = item;
    }

    /// <summary>
    /// Pops the topmost item off the stack.
    /// </summary>
    public T Pop()
    {
        // Callers must check Empty first. On an empty stack _size becomes -1 and the index throws.
        _size--;
        T item = _buffer[_size];
        // Clearing the slot drops the stack's reference, so popped objects can be collected.
        _buffer[_size] = default(T);
        return item;
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="BetterStack{T}"/> is empty.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is empty; otherwise, <c>false</c>.
    /// </value>
    public bool Empty
    {
        get { return _size == 0; }
    }

    // allocates new memory when all existing memory is consumed
    private void AllocateMore()
    {
        // Max with DEFAULT_CAPACITY covers a zero-length buffer, where doubling would stay at 0.
        T[] newBuffer = new T[Mathf.Max(_buffer.Length*2, DEFAULT_CAPACITY)];
        _buffer.CopyTo(newBuffer, 0);
        _buffer = newBuffer;
    }
}
