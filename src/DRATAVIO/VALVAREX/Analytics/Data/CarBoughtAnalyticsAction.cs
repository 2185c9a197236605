/*
 * Analytics event for a car purchase. The constructor stores the car, currency, amount and
 * discount. ComputeParams turns them into the parameters of the car_bought event and adds the
 * car's enum name and its class from the tweaks data.
 */
using System;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.Utils.Serialization;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    public class CarBoughtAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly CarType m_carId;
        private readonly string m_currency;
        private readonly string m_amount;
        private readonly string m_discount;

        public CarBoughtAnalyticsAction(CarType _carId, string _currency, string _amount, string _discount)
        {
            m_carId = _carId;
            // Any currency starting with BluePrint, such as BluePrintX, is reported as Blueprint.
            // A null currency throws here.
            m_currency = _currency.StartsWith("BluePrint") ? "Blueprint" : _currency; // Treat blueprints as a single currency
            m_amount = _amount;
            m_discount = _discount;
        }
        
        protected override string EventName
        {
            get { return "car_bought"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(6);
            
            _params.Add("car_id", ((int)m_carId).ToString());
            _params.Add("car_name", Enum.GetName(typeof(CarType), m_carId));
            // The class is looked up when the params are computed, not when the action is built,
            // and is sent as its integer value in string form.
            _params.Add("class", ((int)GetVALVAREXTweaksData().GetCarClassFromCarId(m_carId)).ToString());
            
            _params.Add("currency", m_currency);
            _params.Add("quantity", m_amount);
            _params.Add("discount", m_discount);
            
            return _params;
        }
    }
}
