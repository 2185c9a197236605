/*
 * Analytics event for buying a car customization. It is sent as customization_bought with the car
 * id, the customization id, the price type's enum name and the price.
 */
using System;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.Utils.Serialization;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    public class CarCustomizationBoughtAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly CarType m_carId;
        private readonly string m_customizationId;
        private readonly PriceType m_currency;
        private readonly uint m_price;

        public CarCustomizationBoughtAnalyticsAction(CarType _carId, string _customizationId, PriceType _currency, uint _price)
        {
            m_carId = _carId;
            m_customizationId = _customizationId;
            m_currency = _currency;
            m_price = _price;
        }
        
        protected override string EventName
        {
            get { return "customization_bought"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(6);
            
            _params.Add("car_id", ((int)m_carId).ToString());
            _params.Add("customization_id", m_customizationId);
            // Enum.GetName gives null for a value that is not a named PriceType member.
            _params.Add("currency_type", Enum.GetName(typeof(PriceType), m_currency));
            // Unlike car_id, the price goes in as a boxed uint rather than as a string.
            _params.Add("price", m_price);
            
            return _params;
        }
    }
}
