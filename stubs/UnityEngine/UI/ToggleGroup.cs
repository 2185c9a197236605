// Stand-in for UnityEngine.UI.ToggleGroup (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps one of its toggles (those under its object) on: the one turned on turns the others off.
    /// </summary>
    public class ToggleGroup : MonoBehaviour
    {
        internal void NotifyToggleOn( Toggle _toggle )
        {
            foreach (Toggle other in GetComponentsInChildren<Toggle>(true))
            {
                if (other != _toggle && other.group == this)
                {
                    other.isOn = false;
                }
            }
        }
    }
}
