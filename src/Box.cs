/// <summary>
/// A type that provides a mutable value type wrapper around
/// an arbitrary type. This is useful for exposing the unboxed
/// value through a method parameter.
/// </summary>
/// <typeparam name="T"></typeparam>
// ReSharper disable once InconsistentNaming
public class Box<T>
{
    /// <summary>
    /// Box is a class, so a callee that writes Item changes what every holder of the same box sees.
    /// </summary>
    public T Item;

    /// <summary>
    /// Initializes a new instance of the <see cref="Box{T}"/> class.
    /// </summary>
    public Box() : this(default(T))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Box{T}"/> class.
    /// </summary>
    /// <param name="item">The item to box.</param>
    public Box(T item)
    {
        Item = item;
    }

    /// <summary>
    /// Performs an implicit conversion from the unboxed type.
    /// </summary>
    /// <param name="box">The box.</param>
    /// <returns>
    /// The boxed item.
    /// </returns>
    public static implicit operator T(Box<T> box)
    {
        // Converting a null box throws NullReferenceException.
        return box.Item;
    }
}
