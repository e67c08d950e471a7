/*
 * Shared test helpers. Start copies the output folder's config.xml, with chosen elements replaced,
 * into a new or given directory and starts a till there. Servers runs the local servers from the
 * output folder, and Run types commands and then waits. Tests run one at a time because Start
 * fills static contexts and every Servers binds the same addresses.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using FrontHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    public static class Till
    {
        public const string Guest = "guest 11111111-1111-1111-1111-111111111111";

        public static Front Start(string directory = null, params (string Name, string Value)[] settings)
        {
            directory = directory ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"));
            foreach (var (name, value) in settings)
                config.Root.Element(name).Value = value;
            config.Save(Path.Combine(directory, "config.xml"));

            var front = new Front(directory);
            front.Start();
            return front;
        }

        public static Servers Servers() => new Servers(AppDomain.CurrentDomain.BaseDirectory);

        public static void Run(this Front front, params string[] lines)
        {
            foreach (var line in lines)
                front.Execute(line);
            Thread.Sleep(1000);
        }
    }
}
