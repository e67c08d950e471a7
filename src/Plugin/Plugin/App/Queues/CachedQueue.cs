/*
 * First-in, first-out queue over a string-keyed cache. Each item's key is a tick count that always
 * grows, so sorting the keys as numbers gives insertion order. Enqueue locks the cache; Peek and
 * Dequeue do not.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using Plugin.App.Cache;
using Plugin.App.Models;
using Plugin.App.Queues;
using OrderStatus = Resto.Front.Api.Data.Orders.OrderStatus;

namespace Plugin.App.Queues
{
    public class CachedQueue<T> : ICachedQueue<T>
        where T : class
    {
        private ICache<T> Cache { get; set; }
        private long lastKey;

        public CachedQueue(ICache<T> cache)
        {
            Cache = cache;
        }

        public void Enqueue(T item) 
        {
            lock (Cache)
                Cache.Set((lastKey = Math.Max(DateTime.Now.Ticks, lastKey + 1)).ToString(), item);
        }

        public T Peek()
        {
            var source = Cache.GetAll();
            if (!source.Any())
                return null;

            // Keys are parsed as long, so "999" sorts before "1000".
            return source
                .Select(item => new {Index = long.Parse(item.Key), Value = item.Value})
                .OrderBy(item => item.Index)
                .FirstOrDefault()?.Value;
        }

        public T Dequeue()
        {
            try
            {
                var index = Cache.GetKeys().Select(key => long.Parse(key));
                if (index == null || !index.Any())
                    return null;

                // Takes the smallest key, reads its value through Peek and then removes that key.
                var key = index.Min().ToString();
                var result = Peek();

                Cache.Remove(key);

                return result;
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException gives null instead of an item.
                return null;
            }
        }

        public bool Contains(Func<T, bool> func)
        {
            return Cache.Contains(func);
        }
    }
}
