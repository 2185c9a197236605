/*
 * Extends the user wallet with per-car blueprint currencies, a shortfall check that can open the
 * not-enough-currency popup, and a change event. Spending and earning first call the base wallet
 * and then raise OnCurrencyChangeEvent with the currency name. A spend the base wallet refuses
 * raises nothing and returns false.
 */
using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Database;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.SaveGame.Data
{
    /// <summary>
    /// The user's currencies: "Hard", "Soft", the blueprints of each car and the upgrade points of
    /// each stat. Every change raises OnCurrencyChangeEvent with the currency's name.
    /// </summary>
    [Serializable]
    public class VALVAREXWallet : UserWallet
    {
        [Serializable]
        public class CurrencyChangeEvent : UnityEvent<string>
        {
        }

        /// <summary>
        /// JsonIgnore keeps the event and its listeners out of the saved wallet data.
        /// </summary>
        [JsonIgnore]
        public CurrencyChangeEvent OnCurrencyChangeEvent = new CurrencyChangeEvent();

        //-----------------------------------------------------------------------------

        public static string GetBlueprintCurrencyName( CarType _car )
        {
            // The name is built from the car enum's text, so a car type X gives "BluePrint X".
            // Every place that stores or reads a car's blueprints must build the name through this
            // method, because the wallet looks currencies up by this string.
            return "BluePrint " + _car;
        }

        /// <summary>
        /// With _notify, a shortfall of hard or soft currency opens the not-enough-currency popup
        /// for the missing amount.
        /// </summary>
        public bool HasOfCurrencyAtLeast( string _currency, uint _amount, bool _notify = false )
        {
            uint quantity = GetQuantityOfCurrency(_currency);
            if (quantity >= _amount)
            {
                return true;
            }
            // Blueprint and upgrade-point currencies never open the popup, whatever _notify says;
            // they just return false.
            if (_notify && (_currency == "Hard" || _currency == "Soft"))
            {
                B14_NotEnoughCurrencyWindowConfiguration cfg = ScriptableObject.CreateInstance<B14_NotEnoughCurrencyWindowConfiguration>();
                cfg.CurrencyType = _currency == "Hard" ? PriceType.HARD_CURRENCY : PriceType.SOFT_CURRENCY;
                // This line runs only when quantity is below _amount, so the subtraction cannot
                // underflow. For example, 120 required with 80 held asks for 40.
                cfg.RequiredAmount = _amount - quantity;
                UIBackendAddon ui = GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
                ui.WindowManager.NavigateTo(WindowId.B14_NotEnoughCurrency, cfg);
            }
            return false;
        }

        public override bool SpendOfCurrency( string _currency, uint _amount )
        {
            if (!base.SpendOfCurrency(_currency, _amount))
            {
                return false;
            }
            // Raised only after the base spend has succeeded, so a listener reads the balance
            // after the spend.
            OnCurrencyChangeEvent.Invoke(_currency);
            return true;
        }

        public override bool EarnOfCurrency( string _currency, uint _amount )
        {
            base.EarnOfCurrency(_currency, _amount);
            OnCurrencyChangeEvent.Invoke(_currency);
            return true;
        }
    }
}
