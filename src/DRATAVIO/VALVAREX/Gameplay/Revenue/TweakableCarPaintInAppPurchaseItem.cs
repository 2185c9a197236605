/*
 * Sells a paint for the current car for soft currency. Price reads the paint's cost from the
 * tweaks data each time it is asked, so the shown price and the amount charged both follow the
 * current tweaks. GivePurchaseImpl spends that amount from the current user's wallet, and only
 * after that adds the paint to the current car's owned colours.
 */
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.App;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Revenue
{
    /// <summary>
    /// A paint for the current car, paid with soft currency at the tweaks' price.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Revenue/Car Paint")]
    public class TweakableCarPaintInAppPurchaseItem : InAppPurchaseItem
    {
        public CarColorType Color;

        //-----------------------------------------------------------------------------

        public override uint Price
        {
            get
            {
                VALVAREXTweaksData tweaks = (VALVAREXTweaksData)GameApp.Instance.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data;
                return tweaks.GetCarPaintCustomization(Color).SoftCurrenctPrice;
            }
        }

        /// <summary>
        /// N0 groups the digits and drops decimals, so 12500 prints as "12,500" in an English
        /// culture.
        /// </summary>
        public override string PriceDisplay { get { return Price.ToString("N0"); } }

        public override bool PurchaseWithRealMoney { get { return false; } }

        public override string QuantityDisplay { get { return "1"; } }

        /// <summary>
        /// Takes the price in soft currency and gives the paint to the current car.
        /// </summary>
        public override bool GivePurchaseImpl()
        {
            GameLibrary.Core.SaveGame.Data.UserData user = GameApp.Instance.UserMgr.GetCurrentUser;
            // The spend comes before the paint is added, so when it fails the car's paints stay
            // unchanged.
            if (!user.Wallet.SpendOfCurrency("Soft", Price))
            {
                return false;
            }
            user.GetCurrentSlot<VALVAREXSlot>().CurrentCarData.OwnedColors.Add(Color);
            return true;
        }
    }
}
