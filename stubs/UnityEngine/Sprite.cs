// Stand-in for UnityEngine.Sprite (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder image; only its name is kept.
    /// </summary>
    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }
    }
}
