// Stand-in for the product's upgrade program (the add-in's upgrade prompt starts it): it only records how it was started.
using System;
using System.IO;

namespace Upgrader
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "upgrader-started.log");
            string line = DateTime.Now.ToString("s") + "\t" + Environment.CurrentDirectory + "\t" + string.Join(" ", args);
            File.AppendAllText(log, line + Environment.NewLine);
            Console.WriteLine("Upgrader started: " + string.Join(" ", args));
            return 0;
        }
    }
}
