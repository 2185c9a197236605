using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Revenue
{
    /// <summary>
    /// The starter pack, sold for a limited time with Discount percent off its real value: hard
    /// and soft currency and blueprints of a car.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Revenue/Starter Pack")]
    public class StarterPackInAppPurchaseItem : TimeLimitedInAppPurchaseItem
    {
        public int Discount;
        public uint HardCurrencyAmount;
        public uint SoftCurrencyAmount;
        public uint BlueprintQuantity;
        public CarType Car4Blueprint;
        public Sprite Image;

        //-----------------------------------------------------------------------------

        public override string QuantityDisplay { get { return "1"; } }

        public override bool GivePurchaseImpl()
        {
            UserWallet wallet = GameApp.Instance.UserMgr.GetCurrentUser.Wallet;
            wallet.EarnOfCurrency("Hard", HardCurrencyAmount);
            wallet.EarnOfCurrency("Soft", SoftCurrencyAmount);
            return wallet.EarnOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(Car4Blueprint), BlueprintQuantity);
        }
    }
}
