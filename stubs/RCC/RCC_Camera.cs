// Stand-in for Realistic Car Controller's RCC_Camera (the asset is not available here).
using UnityEngine;

/// <summary>
/// The car camera without rendering: the player car's transform and a camera switch that does nothing.
/// </summary>
public class RCC_Camera : MonoBehaviour
{
    public Transform _playerCar;

    public void ChangeCamera()
    {
    }
}
