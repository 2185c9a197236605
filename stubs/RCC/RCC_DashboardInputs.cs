// Stand-in for Realistic Car Controller's RCC_DashboardInputs (the asset is not available here).
using UnityEngine;

/// <summary>
/// The dashboard's link to the car controller it shows.
/// </summary>
public class RCC_DashboardInputs : MonoBehaviour
{
    public RCC_CarControllerV3 carController;
}
