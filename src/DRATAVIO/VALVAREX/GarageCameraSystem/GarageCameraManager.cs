/*
 * Switches the garage level's cameras so that only the requested one is active, and remembers
 * which camera the orbit view replaced so it can be restored. Every ChangeTo…Camera call goes
 * through Activate, which records ActiveCamera and toggles all six camera objects. ExitOrbitCamera
 * depends on ChangeToOrbitCamera having run first, since that call fills the remembered camera.
 */
using UnityEngine;

namespace DRATAVIO.VALVAREX.GarageCameraSystem
{
    /// <summary>
    /// The garage level's cameras: each ChangeTo…Camera makes that camera the only active one.
    /// </summary>
    public class GarageCameraManager : MonoBehaviour
    {
        public GameObject SelectionCamera;
        public GameObject UpgradeCamera;
        public GameObject PaintJobCamera;
        public GameObject OrbitCamera;
        public GameObject AnimatedPurchaseCamera;
        public GameObject ZoneSelectionCamera;

        /// <summary>
        /// The camera that was active when the orbit view was entered. Only ChangeToOrbitCamera
        /// sets it and only ExitOrbitCamera reads it.
        /// </summary>
        private GameObject m_beforeOrbit;

        //-----------------------------------------------------------------------------

        public GameObject ActiveCamera { get; private set; }

        //-----------------------------------------------------------------------------

        public void ChangeToSelectionCamera()
        {
            Activate(SelectionCamera);
        }

        public void ChangeToUpgradeCamera()
        {
            Activate(UpgradeCamera);
        }

        public void ChangeToPaintJobCamera()
        {
            Activate(PaintJobCamera);
        }

        public void ChangeToOrbitCamera()
        {
            // Read before Activate changes ActiveCamera, so it holds the previous camera; entering
            // orbit from the upgrade camera means exiting orbit returns to the upgrade camera.
            m_beforeOrbit = ActiveCamera;
            Activate(OrbitCamera);
        }

        /// <summary>
        /// Returns to the camera that was active before the orbit camera, if it is active.
        /// </summary>
        public void ExitOrbitCamera()
        {
            // A call made while another camera is active does nothing, so it cannot switch back to
            // an older remembered camera.
            if (ActiveCamera == OrbitCamera)
            {
                Activate(m_beforeOrbit);
            }
        }

        public void ChangeToAnimatedPurchaseCamera()
        {
            Activate(AnimatedPurchaseCamera);
        }

        public void ChangeToZoneSelectionCamera()
        {
            Activate(ZoneSelectionCamera);
        }

        //-----------------------------------------------------------------------------

        private void Activate( GameObject _camera )
        {
            ActiveCamera = _camera;
            // Each listed camera object is toggled, the chosen one on and the other five off; a
            // camera added as a field must also be added to this array, or its state is left as it
            // was.
            foreach (GameObject camera in new[] { SelectionCamera, UpgradeCamera, PaintJobCamera, OrbitCamera, AnimatedPurchaseCamera, ZoneSelectionCamera })
            {
                camera.SetActive(camera == _camera);
            }
        }
    }
}
