using System;
using System.Collections.Generic;

namespace GameLibrary.Core.SaveGame.Data
{
    /// <summary>
    /// The user's currencies, each a named quantity.
    /// </summary>
    [Serializable]
    public class UserWallet
    {
        public Dictionary<string, uint> Currencies = new Dictionary<string, uint>();

        //-----------------------------------------------------------------------------

        public uint GetQuantityOfCurrency( string _currency )
        {
            uint quantity;
            Currencies.TryGetValue(_currency, out quantity);
            return quantity;
        }

        /// <summary>
        /// Takes the amount only when the user holds it all; returns whether it was taken.
        /// </summary>
        public virtual bool SpendOfCurrency( string _currency, uint _amount )
        {
            uint quantity = GetQuantityOfCurrency(_currency);
            if (quantity < _amount)
            {
                return false;
            }
            Currencies[_currency] = quantity - _amount;
            return true;
        }

        public virtual bool EarnOfCurrency( string _currency, uint _amount )
        {
            Currencies[_currency] = GetQuantityOfCurrency(_currency) + _amount;
            return true;
        }
    }
}
