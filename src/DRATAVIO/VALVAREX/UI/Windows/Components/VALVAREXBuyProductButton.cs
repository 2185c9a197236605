using GameLibrary.Revenue.IAP.UI.Windows.Components;
using TMPro;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
    /// <summary>
    /// A buy button showing its product's price on AmountLabel.
    /// </summary>
    public class VALVAREXBuyProductButton : BuyProductButton
    {
        public TMP_Text AmountLabel;

        protected override void Awake()
        {
            AmountLabel.text = Product.PriceDisplay;
            base.Awake();
        }
    }
}
