using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Utils
{
    /// <summary>
    /// The picture of what a zone requirement asks for: the car for a specific car, the class for
    /// a count of one class' cars, none for a count of any cars.
    /// </summary>
    public static class CarClass2Text
    {
        public static Sprite GetIconFromRequirement( AvailableCars _cars, AvailableCarClasses _classes, Requirement _req )
        {
            OwnSpecificCarRequirement car = _req as OwnSpecificCarRequirement;
            if (car != null)
            {
                return _cars.GetSprite4CarType(car.Car);
            }
            TotalOwnedCarCountRequirement count = _req as TotalOwnedCarCountRequirement;
            if (count != null && count.CarClass != null)
            {
                return _classes.GetSprite4CarClassType(count.CarClass.Value);
            }
            return null;
        }
    }
}
