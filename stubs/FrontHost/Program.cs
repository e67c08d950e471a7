// Stand-in for iikoFront: starts the server stand-ins and the plug-in, then reads commands from standard input.
using System;
using System.Text;

namespace FrontHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.InputEncoding = Console.OutputEncoding = new UTF8Encoding(false);
            var directory = AppDomain.CurrentDomain.BaseDirectory;
            using (new Servers(directory))
            using (var front = new Front(directory))
            {
                front.Start();
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    try
                    {
                        front.Execute(line);
                    }
                    catch (Exception exception)
                    {
                        front.Print($"ошибка команды: {exception.Message}");
                    }
                }
            }
        }
    }
}
