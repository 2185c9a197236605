/*
 * Coordinates the three panels of the rewards window. DynamicConfigure hands the configured
 * unlocker to all three panels and then shows only the box panel. When the box visual fires its
 * full-open event, OnBoxOpeningAnimationFinish swaps the box panel for the cards panel. The info
 * panel is shown and hidden on demand through ShowInfo and HideInfo.
 */
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class P301_RewardsWindowViewController : PopupWindowViewController
	{
		#region Header
		[Header( "Common" )]
		public P301_CardInfoController CardInfoController;
		public P301_OpenCardsController OpenCardsController;
		public P301_OpenBoxController OpenBoxController;
		#endregion
		
		protected P301_RewardsWindowConfiguration CFG
		{
			get
			{
				return (P301_RewardsWindowConfiguration)Configuration;
			}
		}
		
		protected internal override void OnShow()
		{
			base.OnShow();

			// The listener is added on show and removed on hide, so repeated show and hide cycles
			// do not stack listeners.
			OpenBoxController.MisteryBoxVisual.OnFullOpenAnimationEvent.AddListener( OnBoxOpeningAnimationFinish );
		}
		
		protected internal override void OnHide()
		{
			base.OnHide();
			
			if ( CFG != null )
			{
				CFG.OnCloseClickEvent.Invoke();
			}
			
			OpenBoxController.MisteryBoxVisual.OnFullOpenAnimationEvent.RemoveListener( OnBoxOpeningAnimationFinish );
		}
		
		protected internal override void DynamicConfigure()
		{
			base.DynamicConfigure();
			
			if ( CFG != null )
			{
				RewardUnlocker reward2Open = CFG.Reward2Open;
				
				CardInfoController.SetPanel( reward2Open );
				OpenCardsController.SetPanel( reward2Open );
				OpenBoxController.SetPanel( reward2Open );
			}
			
			// Panel visibility is reset even when there is no configuration, so each configure
			// pass starts on the box panel.
			OpenCardsController.HidePanel();
			CardInfoController.HidePanel();
			OpenBoxController.ShowPanel();
		}
		
		public void ShowInfo()
		{
			CardInfoController.ShowPanel();
		}
		
		public void HideInfo()
		{
			CardInfoController.HidePanel();
		}

		public void OnBoxOpeningAnimationFinish()
		{
			OpenBoxController.HidePanel();
			OpenCardsController.ShowPanel();
		}
	}
}
