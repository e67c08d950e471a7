// Stand-in for iikoFront: starts the plug-in, then reads commands from standard input.
using System;
using System.Text;

namespace FrontHost
{
    public static class Program
    {
        public static void Main()
        {
            Console.InputEncoding = Console.OutputEncoding = new UTF8Encoding(false);
            using (var front = new Front(AppDomain.CurrentDomain.BaseDirectory))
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
