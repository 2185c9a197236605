/*
 * Builds translation keys from a car class's enum name and looks them up in the given translation
 * manager.
 */
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.UI.Localization;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// The translated name and description of a car class.
    /// </summary>
    public static class CarClass
    {
        public static string GetDisplayName( TranslationManager _translationMgr, CarClassType _class )
        {
            // E.g. SPORT gives the key "STR_CLASS_SPORT", and its description
            // "STR_CLASS_SPORT_DESC".
            return _translationMgr.GetString("STR_CLASS_" + _class);
        }

        public static string GetDisplayDescription( TranslationManager _translationMgr, CarClassType _class )
        {
            return _translationMgr.GetString("STR_CLASS_" + _class + "_DESC");
        }
    }
}
