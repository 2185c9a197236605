/*
 * Reports a hard-to-soft currency conversion to analytics each time the sibling buy button is
 * clicked. Awake reads the product and the shown hard-currency amount from the
 * VALVAREXBuyProductButton on the same object. The click handler builds a
 * ConvertHard2SoftAnalyticsAction from them and sends it.
 */
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.Analytics;
using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.Analytics
{
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(VALVAREXBuyProductButton))]
    public class ConvertHard2SoftFireAnalytics : MonoBehaviour
    {
        private Button m_button;
        private InAppPurchaseItem m_product;
        
        private string m_hardCurrencyAmount;
        

        private void Awake()
        {
            m_button = GetComponent<Button>();
            VALVAREXBuyProductButton buyBtn = GetComponent<VALVAREXBuyProductButton>();
            m_product = buyBtn.Product;
            // The amount is the label text as it reads during Awake, so later edits to the label
            // are not reported.
            m_hardCurrencyAmount = buyBtn.AmountLabel.text;
        }
        
        private void OnEnable()
        {
            // Awake has run by now; it leaves the button null only when the object has none.
            if (m_button != null)
            {
                m_button.onClick.AddListener(OnClickEventHandler);
            }
        }

        private void OnDisable()
        {
            if (m_button != null)
            {
                // Removing the listener here pairs it with OnEnable, so each enable adds exactly
                // one listener.
                m_button.onClick.RemoveListener(OnClickEventHandler);
            }
        }
        
        private void OnClickEventHandler()
        {
            new ConvertHard2SoftAnalyticsAction(m_product.ProductName, m_hardCurrencyAmount).Send();
        }

    }
}
