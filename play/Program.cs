using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: loads scene "main" on the save file (save.json in the working directory unless a path
/// is given) and reads commands, one a line: tap NAME, wait SECONDS, show [NAME], quit.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Host.Start(Path.GetFullPath(args.Length > 0 ? args[0] : "save.json"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var arg = words.Length > 1 ? words[1].Trim() : null;
            try
            {
                if (words[0] == "quit") return 0;
                else if (words[0] == "tap" && arg != null) Console.WriteLine(Host.Tap(arg));
                else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) World.Run(seconds);
                else if (words[0] == "show") foreach (var shown in Host.Show(arg)) Console.WriteLine(shown);
                else Console.WriteLine("commands: tap NAME, wait SECONDS, show [NAME], quit");
            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR: " + e);
            }
        }
        return 0;
    }
}
