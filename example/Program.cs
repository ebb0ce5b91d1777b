using System;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start of the game here: loads the first scene, then reads one command a line from standard
    /// input and runs frames until quit (see Host.Run for the commands).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host.Start(args.Length > 0 ? args[0] : "Menu", args.Skip(1).ToArray());
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                string output = Host.Run(line);
                if (output != "") Console.WriteLine(output);
            }
        }
    }
}
