using DRATAVIO.VALVAREX.Gameplay.Common;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Garage
{
    /// <summary>
    /// The garage level's stand: the car on it shows the paint it is given.
    /// </summary>
    public class GarageStandCarSelector : MonoBehaviour
    {
        public CarColor Paint { get; private set; }

        public void ChangePaint( CarColor _color )
        {
            Paint = _color;
        }
    }
}
