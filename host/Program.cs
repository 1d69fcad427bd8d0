// The start: registers the scenes, loads "FrontendMenu" and runs frames until the program quits.
// --frames N stops after N frames; --until-town stops once the town is active; --account N signs in with the hub
// account that holds shard N (the game server stand-in's known player is 4242).
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = int.MaxValue;
        bool untilTown = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--frames" && i + 1 < args.Length)
                frames = int.Parse(args[++i]);
            else if (args[i] == "--until-town")
                untilTown = true;
            else if (args[i] == "--account" && i + 1 < args.Length)
                CylarixHubPlugin.SetShardId(args[++i]);
        }
        Scenes.Register();
        SceneManager.LoadScene("FrontendMenu");
        for (int n = 0; n < frames && !PlayerLoop.QuitRequested; n++)
        {
            PlayerLoop.RunFrame();
            if (untilTown && GameManager.IsTownActive())
            {
                System.Console.WriteLine("In the town after " + n + " frames.");
                break;
            }
            Thread.Sleep(16);
        }
        PlayerLoop.Quit();
        return untilTown && !GameManager.IsTownActive() ? 1 : 0;
    }
}
