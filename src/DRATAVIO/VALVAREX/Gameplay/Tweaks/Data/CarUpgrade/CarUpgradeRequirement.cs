/*
 * Maps an upgrade stat to the translation key of its display name; any stat other than POWER and
 * BRAKE gets the control key.
 */
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade
{
    /// <summary>
    /// The translation key of each stat's name.
    /// </summary>
    public static class CarUpgradeRequirement
    {
        public static string GetStatName( UpgradeType _stat )
        {
            switch (_stat)
            {
                case UpgradeType.POWER: return "STR_POWER";
                case UpgradeType.BRAKE: return "STR_BRAKES";
                default: return "STR_CONTROL";
            }
        }
    }
}
