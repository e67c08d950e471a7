using System;
using System.IO;
using System.Xml.Linq;
using FrontHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    public static class Till
    {
        public static Front Start(params (string Name, string Value)[] settings)
        {
            var directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"));
            foreach (var (name, value) in settings)
                config.Root.Element(name).Value = value;
            config.Save(Path.Combine(directory, "config.xml"));

            var front = new Front(directory);
            front.Start();
            return front;
        }
    }
}
