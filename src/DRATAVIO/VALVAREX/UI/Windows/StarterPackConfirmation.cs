/*
 * Fills a starter pack summary from the assigned starterPack item: header, hard and soft currency
 * amounts, blueprint car name, image and count, and car class icon. All of the work happens in
 * DoTranslateImpl. AutoTranslateOnEnable is overridden to return true, so the base localizable
 * component is asked to translate when the summary is enabled.
 */
using DRATAVIO.VALVAREX.Core.App;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using GameLibrary.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Revenue.IAP.Addons.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameLibrary.Revenue.IAP.SaveGame.Data;
using GameLibrary.Core.App;
using GameLibrary.Core.Localization.Utils;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class StarterPackConfirmation : LocalizableMonoBehaviour
    {
        public TMP_Text StarterPackHeaderLabel;
        public TMP_Text HardCurrencyLabel;
        public TMP_Text CarBlueprintHeaderLabel;
        public TMP_Text CarNameLabel;
        public Image CarImage;
        public TMP_Text BlueprintCountLabel;
        public TMP_Text SoftCurrencyLabel;
        public Image CarClassIcon;

        /// <summary>
        /// The product the summary reads. It must be assigned, because every label reads it without
        /// a null check.
        /// </summary>
        public StarterPackInAppPurchaseItem starterPack;

        public AvailableCars AvailableCars;
        public AvailableCarClasses AvailableCarClasses;


        protected override bool AutoTranslateOnEnable
        {
            get
            {
                return true;
            }
        }

        protected override void DoTranslateImpl()
        {
            StarterPackHeaderLabel.text = TranslationMgr.GetString("STR_BUNDLE_1");
            // Unlike the bundle window, amounts use plain ToString with no N0 grouping. An amount
            // of 12000 shows as 12000, where N0 under an English culture would give 12,000.
            HardCurrencyLabel.text = starterPack.HardCurrencyAmount.ToString();
            CarBlueprintHeaderLabel.text = TranslationMgr.GetString("STR_CAR_BLUEPRINTS");
            CarNameLabel.text = CarInfo.GetDisplayName(starterPack.Car4Blueprint);
            CarImage.sprite = AvailableCars.GetSprite4CarType(starterPack.Car4Blueprint);
            BlueprintCountLabel.text = starterPack.BlueprintQuantity.ToString();
            SoftCurrencyLabel.text = starterPack.SoftCurrencyAmount.ToString();

            // The class icon needs the tweaks data to map the car id to its class. Without the
            // add-on, the icon keeps its previous sprite.
            TweaksBackendAddon _tweaks = GameApp.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            if (_tweaks != null)
            {
                VALVAREXTweaksData _theData = _tweaks.Data as VALVAREXTweaksData;
                CarClassIcon.sprite = AvailableCarClasses.GetSprite4CarClassType(_theData.GetCarClassFromCarId(starterPack.Car4Blueprint));
            }
        }
    }
}
