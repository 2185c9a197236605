// Stand-in for UnityEngine.GUI (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// Immediate-mode GUI; nothing is drawn and no button is ever pressed.
    /// </summary>
    public static class GUI
    {
        public static bool Button(Rect _position, string _text)
        {
            return false;
        }

        public static void Label(Rect _position, string _text)
        {
        }
    }
}
