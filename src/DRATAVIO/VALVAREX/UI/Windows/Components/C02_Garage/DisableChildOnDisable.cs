/*
 * Deactivates the assigned Child whenever this component is disabled. A null Child is ignored.
 */
namespace DRATAVIO.VALVAREX.UI.Windows.Components.C02_Garage
{
    using UnityEngine;

    public class DisableChildOnDisable : MonoBehaviour
    {
        public GameObject Child;

        private void OnDisable()
        {
            if (Child != null)
            {
                Child.SetActive(false);
            }
        }
    }
}
