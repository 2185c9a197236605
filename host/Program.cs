// Does Unity's part for the game: creates the boot object, runs frames, passes typed taps in and
// prints the screen. Nothing of the game lives here.
using System;
using System.Collections.Generic;
using System.IO;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Controller;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

internal static class Program
{
    private static void Main(string[] _args)
    {
        Player.SearchFirst = Foreground;
        Prefabs.Build(typeof(GameApp));
        if (_args.Length > 0)
        {
            // A level named on the command line (a demo scene) replaces the garage once the start is done.
            Player.Settle();
            SceneManager.LoadScene(_args[0]);
        }
        Player.Run(Console.In, Console.Out, PrintScreen);
    }

    /// <summary>
    /// The windows under the UI root that are shown, bottom first.
    /// </summary>
    private static List<GameObject> ShownWindows()
    {
        List<GameObject> shown = new List<GameObject>();
        WindowManager manager = UnityEngine.Object.FindObjectOfType<WindowManager>();
        if (manager != null)
        {
            for (int i = 0; i < manager.transform.childCount; i++)
            {
                GameObject window = manager.transform.GetChild(i).gameObject;
                if (window.activeSelf)
                {
                    shown.Add(window);
                }
            }
        }
        return shown;
    }

    private static IEnumerable<GameObject> Foreground()
    {
        List<GameObject> shown = ShownWindows();
        shown.Reverse();
        return shown;
    }

    private static void PrintScreen( TextWriter _output )
    {
        List<GameObject> shown = ShownWindows();
        _output.WriteLine("== windows: " + string.Join(" > ", shown.ConvertAll(w => w.name)) + " ==");
        foreach (GameObject window in shown)
        {
            _output.WriteLine(window.name);
            Player.Describe(window, _output, "  ");
        }
        Scene level = SceneManager.GetActiveScene();
        _output.WriteLine("== level: " + level.name + " ==");
        foreach (GameObject root in level.GetRootGameObjects())
        {
            if (root.activeSelf)
            {
                _output.WriteLine(root.name);
                Player.Describe(root, _output, "  ");
            }
        }
    }
}
