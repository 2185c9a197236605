/*
 * Makes the Button on the same object buy Product. A click fetches the in-app addon from the app
 * by its token and hands Product to BuyProductID, which picks the store or in-game payment.
 */
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Revenue.IAP.Addons;
using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;
using UnityEngine.UI;

namespace GameLibrary.Revenue.IAP.UI.Windows.Components
{
    /// <summary>
    /// A button that buys its product through the in-app addon when clicked.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class BuyProductButton : MonoBehaviour
    {
        public InAppPurchaseItem Product;

        //-----------------------------------------------------------------------------

        protected virtual void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClickEventHandler);
        }

        //-----------------------------------------------------------------------------

        private void OnClickEventHandler()
        {
            // The cast throws InvalidCastException if the addon under that token is of another
            // type.
            RevenueInAppBackendAddon addon = (RevenueInAppBackendAddon)GameApp.Instance.GetAddon<IBackendAddon>(RevenueInAppBackendAddon.ADDON_TOKEN);
            addon.BuyProductID(Product);
        }
    }
}
