/*
 * Fills a product detail view with the quantity text, an optional background, and icon and image
 * sprites chosen by the product's concrete type. The casts are checked in order, and only the
 * first non-null one sets sprites. Starter packs hide the icon and set only the image. Products
 * matching none of the types keep the prefab's sprites.
 */
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using GameLibrary.Revenue.IAP.Addons.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
	public class PurchaseItemDetail : MonoBehaviour
	{
		#region Public MonoBehaviour inspector

		public TMP_Text		AmountLabel;
		public Image		BackgroundImage;
		public Image		IconSprite;
		public Image		ImageSprite;
		#endregion

		#region Public methods
		
		public void SetInAppPurchaseItem(InAppPurchaseItem _product, bool _showBackground)
		{
			//Set the quantity label
			AmountLabel.text = _product.QuantityDisplay;
			BackgroundImage.enabled = _showBackground;

			// Each `as` cast yields null on mismatch, so exactly one branch below runs for a
			// product of one of these types.
			TweakableCurrencyInAppPurchaseItem			theTweakableCurrency		= _product as TweakableCurrencyInAppPurchaseItem;
			TweakableCurrencyWithHardCurrencyInAppPurchaseItem		theTweakableCurrencyWithHard	= _product as TweakableCurrencyWithHardCurrencyInAppPurchaseItem;
			TweakableVideo2CurrencyInAppPurchaseItem		theTweakable2Video				= _product as TweakableVideo2CurrencyInAppPurchaseItem;
			StarterPackInAppPurchaseItem				theStarterPack					= _product as StarterPackInAppPurchaseItem;

			if(theTweakableCurrency != null)
			{
				IconSprite.sprite		= theTweakableCurrency.Icon;
				ImageSprite.sprite		= theTweakableCurrency.Image;
			}
			else if(theTweakableCurrencyWithHard != null)
			{
				IconSprite.sprite		= theTweakableCurrencyWithHard.Icon;
				ImageSprite.sprite		= theTweakableCurrencyWithHard.Image;
			}
			else if(theTweakable2Video != null)
			{
				IconSprite.sprite		= theTweakable2Video.Icon;
				ImageSprite.sprite		= theTweakable2Video.Image;
			}
			else if(theStarterPack != null)
			{
				// The icon is disabled here but never re-enabled by this method.
				IconSprite.enabled		= false;
				ImageSprite.sprite		= theStarterPack.Image;
			}
		}
		#endregion
	}
}
