using GameLibrary.Revenue.IAP.UI.Windows.Components;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Components
{
    /// <summary>
    /// A product's pack as the store shows it: what it gives and the button that buys it.
    /// </summary>
    public class PurchasePackItem : MonoBehaviour
    {
        public BuyProductButton BuyButton;
        public TMP_Text QuantityLabel;

        private void Awake()
        {
            QuantityLabel.text = BuyButton.Product.QuantityDisplay;
        }

        /// <summary>
        /// For a pack shown as bought.
        /// </summary>
        public void HidePurchaseButton()
        {
            BuyButton.gameObject.SetActive(false);
        }
    }
}
