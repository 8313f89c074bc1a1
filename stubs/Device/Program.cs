// The phone's console: prints the screen, reads one command a line (typed or piped in) and prints
// the screen again. See README for the commands.
using System;
using System.Text;

namespace ConsoleDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            using var phone = Phone.Start();
            Console.WriteLine(phone.Screen());
            string line;
            while (!phone.Closed && (line = Console.ReadLine()) != null)
            {
                if (string.IsNullOrWhiteSpace(line) || line.TrimStart().StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                Console.WriteLine(phone.Do(line));
            }
            return 0;
        }
    }
}
