/*
 * Base class for the panels inside the rewards window. Each panel receives the unlocker through
 * SetPanel and is switched by ShowPanel and HidePanel, which run the subclass hook before changing
 * the GameObject's active state. Translation runs automatically on enable.
 */
using GameLibrary.Core.UI.Localization;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public abstract class P301_PanelController : LocalizableMonoBehaviour
	{
		[Header( "Common" )]
		public P301_RewardsWindowViewController RewardsViewController;
		
		protected override bool AutoTranslateOnEnable
		{
			get
			{
				return true;
			}
		}
		
		public void ShowPanel()
		{
			ShowPanelImpl();
			
			gameObject.SetActive( true );
		}
		
		public void HidePanel()
		{
			HidePanelImpl();
			
			gameObject.SetActive( false );
		}
		
		protected internal abstract void ShowPanelImpl();
		protected internal abstract void HidePanelImpl();
		
		public abstract void SetPanel( RewardUnlocker _rewardUnlocker );
	}
}
