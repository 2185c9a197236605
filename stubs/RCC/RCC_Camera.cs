// Stand-in for Realistic Car Controller's RCC_Camera (the asset is not available here).
using UnityEngine;

/// <summary>
/// The car camera without rendering: the player car's transform and the camera mode, which
/// ChangeCamera moves to the next one, after the last the first again.
/// </summary>
public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode
    {
        TPS,
        FPS,
        WHEEL,
        FIXED,
        CINEMATIC,
        TOP
    }

    public Transform _playerCar;
    public CameraMode cameraMode;

    public void ChangeCamera()
    {
        cameraMode = (CameraMode)(((int)cameraMode + 1) % System.Enum.GetValues(typeof(CameraMode)).Length);
    }
}
