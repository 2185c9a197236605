// Stand-in for UnityEngine.UI.Dropdown (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// A dropdown; only its placeholder graphic is kept.
    /// </summary>
    public class Dropdown : Selectable
    {
        public Graphic placeholder { get; set; }
    }
}
