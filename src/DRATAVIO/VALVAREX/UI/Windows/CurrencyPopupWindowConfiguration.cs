/*
 * Window configuration asset whose ShowHard flag makes B09_CurrencyShopWindowViewController open
 * on the gold tab when true.
 */
using GameLibrary.Core.UI.Windows;
using GameLibrary.Core.UI.Windows.Popups;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows {
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Currency Shop Popup")]
    public class CurrencyPopupWindowConfiguration : WindowConfiguration {
        public bool ShowHard;
    }
}
