// The phone stand-in's console: shows the app's page on top and takes one command a line
// (show, type NAME TEXT, tap NAME-or-TEXT [N], select LIST N, pick NAME N, scroll LIST, back, quit).
using System;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            using var phone = Phone.Start();
            Console.WriteLine(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length > 0)
                    Console.WriteLine(phone.Run(line));
            }
        }
    }
}
