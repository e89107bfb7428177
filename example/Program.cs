using System;
using UnityEngine;

namespace H.Games.Bouncy.Example
{
    public static class Program
    {
        // Starts the game and plays the commands read from standard input, one a line, until its end or "quit".
        public static void Main()
        {
            var player = new Player(new BouncyScene());
            player.Start();
            Console.WriteLine(player.Status());
            string line;
            while ((line = Console.ReadLine()?.Trim()) != null && line != "quit")
            {
                if (line == "" || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                var error = player.Do(line);
                if (error != null) Console.WriteLine(error);
                Console.WriteLine(player.Status());
            }
            Engine.ApplicationQuit();
        }
    }
}
