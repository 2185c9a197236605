using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.SaveGame.Data;
using Newtonsoft.Json;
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

        [JsonIgnore]
        public CurrencyChangeEvent OnCurrencyChangeEvent = new CurrencyChangeEvent();

        //-----------------------------------------------------------------------------

        public static string GetBlueprintCurrencyName( CarType _car )
        {
            return "BluePrint " + _car;
        }

        public bool HasOfCurrencyAtLeast( string _currency, uint _amount, bool _notify = false )
        {
            return GetQuantityOfCurrency(_currency) >= _amount;
        }

        public override bool SpendOfCurrency( string _currency, uint _amount )
        {
            if (!base.SpendOfCurrency(_currency, _amount))
            {
                return false;
            }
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
