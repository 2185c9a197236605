using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.RepositionPlayerTool
{
    /// <summary>
    /// The tool that puts an overturned car back on its wheels; the HUD keeps a field of it.
    /// </summary>
    public class AxesRepositionCarBehaviour : MonoBehaviour
    {
    }
}
