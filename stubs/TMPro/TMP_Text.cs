// Stand-in for TMPro.TMP_Text (TextMeshPro is not available here).
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// A TextMeshPro label; StandIn.Player.Describe prints its text. Not abstract here, so label fields of this type get filled in prefabs.
    /// </summary>
    public class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
