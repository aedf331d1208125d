// The start: does the engine's part. It keeps the game's data in ./save, registers the scenes and
// prefabs, loads scene 0 (or the scene named on the command line) and runs one command a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset(Path.Combine(Directory.GetCurrentDirectory(), "save"));
        Scenes.Register();
        Host.LoadScene(args.Length > 0 ? (object)args[0] : 0);
        Host.Frame();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line)) break;
        }
        Host.Quit();
    }
}
