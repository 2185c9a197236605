using System.Linq;
using GameLibrary.Core.App;
using GameLibrary.Revenue.Ads.Addons.Interfaces;
using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Revenue
{
    /// <summary>
    /// Quantity of a currency earned by watching a video; PurchaseWithIcon is the video's icon on
    /// its button.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Revenue/Video To Currency")]
    public class TweakableVideo2CurrencyInAppPurchaseItem : InAppPurchaseItem
    {
        public Sprite Icon;
        public Sprite Image;
        public Sprite PurchaseWithIcon;
        public string CurrencyName;
        public uint Quantity;

        //-----------------------------------------------------------------------------

        public override uint Price { get { return 0; } }

        public override string PriceDisplay { get { return Price.ToString(); } }

        public override bool PurchaseWithRealMoney { get { return false; } }

        public override string QuantityDisplay { get { return Quantity.ToString("N0"); } }

        /// <summary>
        /// Plays a rewarded video (one ready first) and gives the currency once it was watched; false
        /// when no video could be shown.
        /// </summary>
        public override bool GivePurchaseImpl()
        {
            IRevenueAdsAddon ads = GameApp.Instance.GetAddons<IRevenueAdsAddon>().OrderBy(a => !a.CanShowVideo).FirstOrDefault();
            return ads != null && ads.ShowIncentivizedVideo(ProductName, () => GameApp.Instance.UserMgr.GetCurrentUser.Wallet.EarnOfCurrency(CurrencyName, Quantity));
        }
    }
}
