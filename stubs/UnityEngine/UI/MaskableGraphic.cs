// Stand-in for UnityEngine.UI.MaskableGraphic (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// A graphic that masks can clip (nothing is clipped here).
    /// </summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
