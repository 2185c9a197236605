// Does Unity's part for the game: what is on screen, in the order it is printed, and which of it takes taps.
using System.Collections.Generic;
using System.IO;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.ViewController;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The shown windows, bottom first, then the loaded level's root objects; a shown popup takes the taps, as its full-screen
/// blocker does in Unity, so only it and what lies above it can be pressed.
/// </summary>
public static class Screen
{
    /// <summary>Hooks the player's input to the screen.</summary>
    public static void Install()
    {
        Player.SearchFirst = Foreground;
        Player.Clickable = Clickable;
    }

    public static void Print( TextWriter _output )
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

    //-----------------------------------------------------------------------------

    /// <summary>
    /// The windows under the UI root that are shown, bottom first.
    /// </summary>
    private static List<GameObject> ShownWindows()
    {
        List<GameObject> shown = new List<GameObject>();
        WindowManager manager = Object.FindObjectOfType<WindowManager>();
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

    // In printed order: from the topmost shown popup up, or, with none, every shown window and then the level.
    private static IEnumerable<GameObject> Clickable()
    {
        List<GameObject> shown = ShownWindows();
        int popup = shown.FindLastIndex(window => window.GetComponent<PopupWindowViewController>() != null);
        if (popup >= 0)
        {
            return shown.GetRange(popup, shown.Count - popup);
        }
        shown.AddRange(SceneManager.GetActiveScene().GetRootGameObjects());
        return shown;
    }
}
