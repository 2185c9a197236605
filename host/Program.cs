// Does Unity's part for the game: creates the boot object, runs frames, passes typed taps in and
// prints the screen. Nothing of the game lives here.
using System;
using GameLibrary.Core.App;
using StandIn;
using UnityEngine.SceneManagement;

internal static class Program
{
    private static void Main(string[] _args)
    {
        Screen.Install();
        Prefabs.Build(typeof(GameApp));
        if (_args.Length > 0)
        {
            // A level named on the command line (a demo scene) replaces the garage once the start is done.
            Player.Settle();
            SceneManager.LoadScene(_args[0]);
        }
        Player.Run(Console.In, Console.Out, Screen.Print);
    }
}
