// Stand-in for UnityEngine.UI.Text (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// A legacy UI label; StandIn.Player.Describe prints its text.
    /// </summary>
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
