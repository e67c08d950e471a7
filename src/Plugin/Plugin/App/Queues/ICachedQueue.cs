/*
 * Queue of class items with peek, dequeue and a predicate search.
 */
using System;

namespace Plugin.App.Queues
{
    public interface ICachedQueue<T>
        where T : class
    {
        void Enqueue(T item);
        T Peek();
        T Dequeue();
        bool Contains(Func<T, bool> func);
    }
}
