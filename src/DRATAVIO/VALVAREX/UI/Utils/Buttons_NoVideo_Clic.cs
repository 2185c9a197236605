/*
 * Routes a button's clicks to the ads addon's nothing-to-show event with a fixed message, so the
 * click reports that no incentivized ad is ready. The listener is added in Awake, and
 * RequireComponent keeps a Button on the object for it.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.Modules.SaveGame.Backend;
using GameLibrary.Core.Utils;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.Revenue.Ads.Addons;
using GameLibrary.Revenue.Ads.Addons.Config;
using GameLibrary.Revenue.Ads.Backend;
using GameLibrary.Revenue.Ads.Backend.Config;
using GameLibrary.Revenue.Ads.IronSource.Addons;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Utils {
    [RequireComponent(typeof(Button))]
    public class Buttons_NoVideo_Clic : MonoBehaviour {

        private void Awake() {
            GetComponent<Button>().onClick.AddListener(OnClickHandler);
        }
        public void OnClickHandler() {
            // The addon is looked up on every click, not cached; when the lookup returns null the
            // click does nothing.
            IronSourceRevenueAdsAddon theAdsAddon = (IronSourceRevenueAdsAddon)Singleton<GameApp>.Instance.GetAddon<GameLibrary.Revenue.Ads.Addons.Interfaces.IRevenueAdsAddon>(IronSourceBackendAddon.ADDON_TOKEN);
            if (theAdsAddon != null)
            {
                RevenueAdsAddonConfig theAdsAddonConfig = (RevenueAdsAddonConfig)theAdsAddon.AddonConfig;
                theAdsAddonConfig.OnIncentivizedAdNothing2ShowEvent.Invoke("Incentivized Ad not ready");
            }
        }
    }
}
