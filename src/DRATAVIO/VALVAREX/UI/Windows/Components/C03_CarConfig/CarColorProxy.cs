/*
 * Draws one cell of the colour list. The swatch is tinted with the item's colour, and gizmos mark
 * a colour still purchasable (locked), the colour saved on the car (active) and the car's stock
 * colour. A selection highlight is toggled by OnSelect.
 */
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Components.Localization;
using GameLibrary.Core.UI.Windows.Utils;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig
{
	public class CarColorProxy : ProxyListItem<CarColor>
	{
        #region Public Attributes
        public AvailableCars AvailableCars;
        public UnityEngine.UI.Image CarColorImage;
        public RectTransform SelectedGizmo;
        public RectTransform LockedGizmo;
        public RectTransform ActiveGizmo;
        public RectTransform StockGizmo;
        public TMPro.TMP_Text StockLabel;
        #endregion Public Attributes

        #region ProxyListItem implementation
        protected override void DoTranslateImpl()
        {
            StockLabel.text = TranslationMgr.GetString("STR_STOCK");
        }



        /// <summary>
        /// Reads the current slot each time data is set, so a list refresh after an apply or
        /// purchase updates the locked and active marks. The selection highlight is cleared here
        /// and restored through OnSelect.
        /// </summary>
        protected override void SetDataImpl()
        {
            GameApp theApp = GameLibrary.Core.Utils.Singleton<GameApp>.Instance;
            CarColorImage.color = Item.Color;
            VALVAREXSlot theSlot = theApp.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
            CarData carData = theSlot.CurrentCarData;
            LockedGizmo.gameObject.SetActive(carData.CanPurchaseColor(Item.Id));
            ActiveGizmo.gameObject.SetActive( carData.SelectedCarColor == Item.Id );
            CarInfo info = AvailableCars.GetCarInfo4CarType(carData.CarType);
            StockGizmo.gameObject.SetActive( info.StockColor == Item.Id );
            SelectedGizmo.gameObject.SetActive(false);
        }


        public override void OnSelect( bool _select )
        {
            base.OnSelect( _select );
            SelectedGizmo.gameObject.SetActive( _select );
        }



        /// <summary>
        /// Case-insensitive substring match of the item's name against the filter text.
        /// </summary>
        protected override bool WillBeFiltered(string _text)
        {
            return Item.name.ToLower().Contains(_text.ToLower());
        }
        #endregion ProxyListItem implementation
    }
}
