/*
 * Fills the not-enough-currency popup with up to two recommended purchase offers. OnInitialize
 * creates two hidden slot items and caches the tweaks data. DynamicConfigure asks that data for
 * the recommended packs for the required amount and maps each pack id to the first matching
 * catalog product; a slot whose product is not found is hidden. Clicking any offer runs the
 * back-input action, and OnTerminate destroys the slots.
 */
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using DRATAVIO.VALVAREX.Utils;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.Revenue.IAP.Addons.Data;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class P302_PurchaseWindowViewController : PopupWindowViewController
	{
		public InAppPurchaseCatalog Catalog;
		public P900_StoreWindowConfiguration StoreWindowConfiguration;
		
		public GameObject ItemPrefab;
		public Transform ItemParent;

		public TMP_Text TitleLabel;
		public TMP_Text ButtonLabel;

		/// <summary>
		/// Holds exactly two entries after OnInitialize; the fixed indices 0 and 1 in
		/// DynamicConfigure depend on that.
		/// </summary>
		private List<PurchaseInAppWithButton> m_runtimeItems;

		private VALVAREXTweaksData m_tweaksData;

		private P302_PurchaseWindowConfiguration CFG
		{
			get
			{
				return (P302_PurchaseWindowConfiguration)Configuration;
			}
		}

		protected internal override void OnInitialize()
		{
			base.OnInitialize();

			// Removes any slots left from an earlier initialize before the list is replaced.
			Clear();

			m_runtimeItems = new List<PurchaseInAppWithButton>();

			CreateItem();
			CreateItem();

			TweaksBackendAddon tweaksBackendAddon = Singleton<GameApp>.Instance.GetAddon<IBackendAddon>( TweaksBackendAddon.ADDON_TOKEN ) as TweaksBackendAddon;
			if ( tweaksBackendAddon != null )
			{
				// Stays null when the tweaks addon is not registered or is of a different type.
				m_tweaksData = (VALVAREXTweaksData)tweaksBackendAddon.Data;
			}
		}

		protected internal override void OnTerminate()
		{
			m_tweaksData = null;

			// Clear must run before the list reference is dropped, because it iterates that list.
			Clear();

			m_runtimeItems = null;

			base.OnTerminate();
		}
		
		protected internal override void OnTranslate()
		{
			base.OnTranslate();
			
			// Currency types other than hard and soft leave both labels unchanged.
			switch ( CFG.CurrencyType )
			{
				case PriceType.HARD_CURRENCY:
					TitleLabel.text = TranslationMgr.GetString("STR_NOT_ENOUGH_HC");
					ButtonLabel.text = TranslationMgr.GetString("STR_GOTO_HC_STORE_BUTTON");
					break;
				case PriceType.SOFT_CURRENCY:
					TitleLabel.text = TranslationMgr.GetString("STR_NOT_ENOUGH_SC");
					ButtonLabel.text = TranslationMgr.GetString("STR_GOTO_SC_STORE_BUTTON");
					break;
			}
		}

		protected internal override void DynamicConfigure()
		{
			base.DynamicConfigure();

			P302_PurchaseWindowConfiguration cfg = CFG;

			// Tells the store window to open on gold only when hard currency is the one that is
			// short.
			StoreWindowConfiguration.ShowGoldOnOpen = (cfg.CurrencyType == PriceType.HARD_CURRENCY);

			switch ( cfg.CurrencyType )
			{
				case PriceType.SOFT_CURRENCY:
					// Pack1 fills slot 0 and Pack2 fills slot 1.
					var softPack = m_tweaksData.GetRecommendedSoftCurrencyPack( cfg.RequiredAmount );
					ConfigureSoftItem( 0, softPack.Pack1 );
					ConfigureSoftItem( 1, softPack.Pack2 );
					break;
				case PriceType.HARD_CURRENCY:
					var hardPack = m_tweaksData.GetRecommendedHardCurrencyPack( cfg.RequiredAmount );
					ConfigureHardItem( 0, hardPack.Pack1 );
					ConfigureHardItem( 1, hardPack.Pack2 );
					break;
			}
		}

		private void ConfigureSoftItem( int _index, PackSoftCurrencyType _packId )
		{
			// An INVALID id skips ConfigureItem entirely, so that slot keeps whatever active state
			// it already had.
			if ( _packId != PackSoftCurrencyType.INVALID )
			{
				// Takes the first soft-currency product in the catalog with this pack id, or null
				// if none matches.
				ConfigureItem( _index, Catalog.Products.OfType<TweakableSoftCurrencyWithHardCurrencyInAppPurchaseItem>().FirstOrDefault( _i => _i.PackId == _packId ) );
			}
		}

		private void ConfigureHardItem( int _index, PackHardCurrencyType _packId )
		{
			if ( _packId != PackHardCurrencyType.INVALID )
			{
				ConfigureItem( _index, Catalog.Products.OfType<TweakableHardCurrencyInAppPurchaseItem>().FirstOrDefault( _i => _i.PackId == _packId ) );
			}
		}

		private void ConfigureItem( int _index, InAppPurchaseItem _product )
		{
			if ( _product != null )
			{
				m_runtimeItems[_index].SetInAppPurchaseItem( _product, false, string.Empty );

				m_runtimeItems[_index].gameObject.SetActive( true );
			}
			else
			{
				// A pack id with no matching catalog product hides the slot instead of showing it
				// empty.
				m_runtimeItems[_index].gameObject.SetActive( false );
			}
		}

		private void CreateItem()
		{
			GameObject itemGO = Instantiate( ItemPrefab );
			itemGO.transform.SetParent( ItemParent, false );
			// Slots start hidden; only ConfigureItem makes them visible.
			itemGO.SetActive( false );
			
			PurchaseInAppWithButton item = itemGO.GetComponent<PurchaseInAppWithButton>();
			// All slots share one handler; Clear removes it before destroying each slot.
			item.OnClickEvent.AddListener( OnClickEventHandler );
			
			m_runtimeItems.Add( item );
		}

		private void Clear()
		{
			if ( m_runtimeItems != null )
			{
				foreach ( PurchaseInAppWithButton item in m_runtimeItems )
				{
					item.OnClickEvent.RemoveListener( OnClickEventHandler );

					Destroy( item.gameObject );
				}

				m_runtimeItems.Clear();
			}
		}
		
		private void OnClickEventHandler()
		{
			// Any offer click triggers the back-input action, whichever offer was pressed.
			InputBack.Action();
		}
	}
}
