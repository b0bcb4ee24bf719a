using System;
using UnityEngine;

// Plays scene 0 (the garden) or the scene named by the first argument, one line of standard input at a time.
Game.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    string shown = Game.Play(line);
    if (shown != null)
        Console.WriteLine(shown);
}
return 0;
