/*
 * Window that hosts the claim-chest popup. On both DynamicConfigure and OnShow it forwards every
 * configuration field, plus itself, to the popup's Initialize, but only when the configuration,
 * its Reward2Unlock and the popup controller all exist; Initialize can therefore run twice for one
 * opening. OnHide fires the configuration's close event after the base hide.
 */
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class P303_RewardsWindowViewController : VALVAREXPopupWindowViewController
	{
		#region Header
		public VALVAREX_Inventory_ClaimChestRewardPopUp ClaimChestPopUPController;
		#endregion
		
		protected P303_RewardsWindowConfiguration CFG
		{
			get
			{
				return (P303_RewardsWindowConfiguration)Configuration;
			}
		}
		
		protected internal override void OnShow()
		{
			base.OnShow();
			if ( CFG != null && CFG.Reward2Unlock != null && ClaimChestPopUPController != null )
			{
				ClaimChestPopUPController.Initialize(CFG.rewardData, CFG.rewardAddon, CFG.index, CFG.WindowViewController, CFG._UI_InventoryChestSlot, CFG.Reward2Unlock, this);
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
			if ( CFG != null && CFG.Reward2Unlock != null && ClaimChestPopUPController != null )
			{
				ClaimChestPopUPController.Initialize(CFG.rewardData, CFG.rewardAddon, CFG.index, CFG.WindowViewController, CFG._UI_InventoryChestSlot, CFG.Reward2Unlock, this);
			}
		}
	}
}
