/*
 * Keeps each item as a JSON file named after its key in one directory, which the constructor
 * creates if it is absent. Set overwrites any file for the key. GetAll and Contains read and
 * deserialize every file on each call. GetKeys takes only *.json names, so a key must be a valid
 * file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.App.Extensions;

namespace Plugin.App.Cache
{
    public class FileCache<T> : ICache<T>
        where T : class
    {
        private readonly string directory;

        public FileCache(string directory)
        {
            this.directory = directory;
            Directory.CreateDirectory(directory);
        }

        public void Set(string key, T item)
            => File.WriteAllText(GetPath(key), item.ToJson());

        public IDictionary<string, T> GetAll()
            => GetKeys().ToDictionary(key => key, key => File.ReadAllText(GetPath(key)).GetObjectFromJson<T>());

        public IEnumerable<string> GetKeys()
            => Directory.GetFiles(directory, "*.json").Select(Path.GetFileNameWithoutExtension);

        public void Remove(string key)
            => File.Delete(GetPath(key));

        public bool Contains(Func<T, bool> func)
            => GetAll().Values.Any(func);

        private string GetPath(string key)
            => Path.Combine(directory, key + ".json");
    }
}
