using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: opens the level map and plays the commands typed on standard input, one a line,
    /// until the game quits or the input ends. "--log" shows the game's log on standard error.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Debug.Enabled = Array.IndexOf(args, "--log") >= 0;
            Scenes.Register();
            var player = new Player(Console.Out);
            player.Start();
            string line;
            while (!Application.IsQuitRequested && (line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                if (!player.Execute(line))
                {
                    break;
                }
            }
        }
    }
}
