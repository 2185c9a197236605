// Stand-in for TMPro.TextMeshProUGUI (TextMeshPro is not available here).

namespace TMPro
{
    /// <summary>
    /// The UI flavour of TMP_Text.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
