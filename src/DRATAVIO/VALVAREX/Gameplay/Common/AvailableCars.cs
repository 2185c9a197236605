/*
 * Asset listing the game's cars, looked up by car id for their info or picture.
 */
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// The cars of the game.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Available Cars")]
    public class AvailableCars : ScriptableObject
    {
        public CarInfo[] Cars;

        public CarInfo GetCarInfo4CarType( CarType _car )
        {
            return Cars.FirstOrDefault(c => c.CarType == _car);
        }

        public Sprite GetSprite4CarType( CarType _car )
        {
            // An id with no CarInfo gives null from the lookup, so reading CarSprite then throws.
            return GetCarInfo4CarType(_car).CarSprite;
        }
    }
}
