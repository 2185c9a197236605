// Stand-in for Realistic Car Controller's RCC_CarControllerV3 (the asset is not available here).
using UnityEngine;

/// <summary>
/// A car controller without physics; repairNow is only kept.
/// </summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool repairNow;
}
