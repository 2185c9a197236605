using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
    /// <summary>
    /// The workshop's paint list as the newer garage uses it, raising OnCarColorChangedEvent with
    /// each paint the list previews.
    /// </summary>
    public class CarColorProxyList : CarColorList
    {
        [Serializable]
        public class CarColorChangedEvent : UnityEvent<CarColorType>
        {
        }

        public CarColorChangedEvent OnCarColorChangedEvent = new CarColorChangedEvent();

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            OnCarColorChangeEvent.AddListener(OnCarColorChangedEvent.Invoke);
        }

        protected override void UnRegisterEvents()
        {
            OnCarColorChangeEvent.RemoveListener(OnCarColorChangedEvent.Invoke);
            base.UnRegisterEvents();
        }
    }
}
