/*
 * Window that hosts the hard-currency unlock popup. On both DynamicConfigure and OnShow it
 * forwards every configuration field, plus itself, to the popup's Initialize, but only when the
 * configuration, its Reward2Unlock and the popup reference all exist; Initialize may therefore run
 * twice for one opening. OnHide fires the configuration's close event after the base hide.
 */
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class P305_RewardsWindowViewController : VALVAREXPopupWindowViewController
	{
		#region Header
		public VALVAREX_Inventory_UnLockWithHardCurrencyPopUp unlockWithHardCurrencyPopUp;
		#endregion
		
		protected P305_RewardsWindowConfiguration CFG
		{
			get
			{
				return (P305_RewardsWindowConfiguration)Configuration;
			}
		}
		
		protected internal override void OnShow()
		{
			base.OnShow();
			
			if ( CFG != null && CFG.Reward2Unlock != null && unlockWithHardCurrencyPopUp != null )
			{
				unlockWithHardCurrencyPopUp.Initialize(CFG.rewardData, CFG.rewardAddon, CFG.index, CFG.WindowViewController, CFG._UI_InventoryChestSlot, CFG.Reward2Unlock, this);
			}
		}
		
		protected internal override void OnHide()
		{
			base.OnHide();
			
			if ( CFG != null )
			{
				// Close listeners run on every hide, whichever path closed the window.
				CFG.OnCloseClickEvent.Invoke();
			}
		}
		
		protected internal override void DynamicConfigure()
		{
			base.DynamicConfigure();
			
			if ( CFG != null && CFG.Reward2Unlock != null && unlockWithHardCurrencyPopUp != null )
			{
				unlockWithHardCurrencyPopUp.Initialize(CFG.rewardData, CFG.rewardAddon, CFG.index, CFG.WindowViewController, CFG._UI_InventoryChestSlot, CFG.Reward2Unlock, this);
			}
		}
	}
	
	
}
