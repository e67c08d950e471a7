/*
 * Builds a new dictionary that keeps only the entries whose key and value are both non-null and
 * not whitespace, and leaves the input unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace Plugin.App.Extensions
{
    public static class DictionaryExtensions
    {
        public static IDictionary<string, string> GetWithoutNull(this IDictionary<string, string> value)
        {
            // Example: {"a":"1","b":" "} yields {"a":"1"}.
            return value
                .Where(item => !string.IsNullOrWhiteSpace(item.Key))
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .ToDictionary(item => item.Key, i => i.Value);
        }
    }
}
