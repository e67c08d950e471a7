/*
 * Keyed store of class items, with a predicate check over all stored values.
 */
using System;
using System.Collections.Generic;

namespace Plugin.App.Cache
{
    public interface ICache<T>
        where T : class
    {
        void Set(string key, T item);
        IDictionary<string, T> GetAll();
        IEnumerable<string> GetKeys();
        void Remove(string key);
        bool Contains(Func<T, bool> func);
    }
}
