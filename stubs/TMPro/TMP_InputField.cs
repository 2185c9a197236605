// Stand-in for TMPro.TMP_InputField (TextMeshPro is not available here).
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// A text input; its text is only kept.
    /// </summary>
    public class TMP_InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
