using System;
using System.Collections.Generic;


/// <summary>
/// Contains extension methods for LINQ.
/// </summary>
// ReSharper disable once InconsistentNaming
public static class LinqExtensions
{
    /// <summary>
    /// Applies the specified action to each specified item.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source">The source elements.</param>
    /// <param name="action">The action.</param>
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        // This runs immediately when called. It is not deferred like LINQ queries, and a null
        // source throws.
        foreach (T i in source)
        {
            action(i);
        }
    }
}
