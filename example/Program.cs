// The start: runs the game from its first scene and reads commands from standard input until it ends:
//   tap NAME | press NAME | release NAME | wait SECONDS | look
// PLAYERPREFS_DIR names the folder of the saved progress (the working folder by default).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Application.logMessageReceived += (text, stack, type) => Console.WriteLine((type == LogType.Log ? "log " : "error ") + text);
        Game.Start(Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? ".");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            bool found = true;
            switch (words[0])
            {
                case "tap": found = Game.Tap(arg); break;
                case "press": found = Game.Press(arg); break;
                case "release": found = Game.Release(arg); break;
                case "wait": Game.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "look": Console.WriteLine(Game.Look()); break;
                case "": break;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
            if (!found) Console.WriteLine("no button " + arg);
        }
    }
}
