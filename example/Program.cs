// Starts the game at the Intro scene and plays the commands read from standard input, printing the
// log of what a person would see or hear. Usage: dotnet run --project example [-- PREFS_FILE] < SCRIPT
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Engine.OnLog = line => Console.WriteLine("  > " + line);
        Host.Start(args.Length > 0 ? args[0] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            line = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
            if (line.Length == 0) continue;
            Console.WriteLine(line);
            string said = Host.Run(line);
            if (said != null) Console.WriteLine("  " + said);
        }
    }
}
