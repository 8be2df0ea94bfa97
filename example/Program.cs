// The start: builds the scene named on the command line (Main by default) and plays the commands
// read from standard input, one a line. PlayerPrefs are kept in PlayerPrefs.json in this folder.
using System;
using UnityEngine;

Host.PrefsFile = "PlayerPrefs.json";
Runner.Load(args.Length > 0 ? args[0] : "Main");
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Runner.Do(line);
    }
    catch (Exception e)
    {
        // As in Unity, a script's exception is reported and the game goes on.
        Console.WriteLine("error: " + e.Message);
    }
}
