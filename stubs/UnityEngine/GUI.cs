// Stand-in for UnityEngine.GUI (Unity is not available here).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Immediate-mode GUI: each OnGUI pass (one a frame) lists the labels and buttons drawn, by the GameObject that drew
    /// them, for StandIn.Player.Describe; a button the player's "click" names is pressed in the next pass.
    /// </summary>
    public static class GUI
    {
        internal static readonly List<KeyValuePair<GameObject, string>> s_drawn = new List<KeyValuePair<GameObject, string>>();
        internal static GameObject s_drawing;
        internal static string s_pressed;

        public static bool Button(Rect _position, string _text)
        {
            s_drawn.Add(new KeyValuePair<GameObject, string>(s_drawing, "[" + _text + "]"));
            if (_text != s_pressed)
            {
                return false;
            }
            s_pressed = null;
            Engine.s_activity++;
            return true;
        }

        public static void Label(Rect _position, string _text)
        {
            s_drawn.Add(new KeyValuePair<GameObject, string>(s_drawing, _text));
        }
    }
}
