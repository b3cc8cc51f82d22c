// The start: plays the Unity host's part. It gives the build's two scenes, loads the one named on
// the command line (Main_Menu by default), then runs one command a line from standard input.
using System;
using UnityEngine;

Scenes.Register();
Host.Load(args.Length > 0 ? args[0] : "Main_Menu");
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}
