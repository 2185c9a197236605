using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	/// <summary>
	/// Panel that shows the box waiting to be opened; tapped, the box plays its full opening and
	/// the window then turns to the cards.
	/// </summary>
	public class P301_OpenBoxController : P301_PanelController
	{
		public MisteryBoxVisual MisteryBoxVisual;
		
		[Header( "Localization" )]
		public TMP_Text TapToOpenLabel;
		
		protected override void DoTranslateImpl()
		{
			TapToOpenLabel.text = TranslationMgr.GetString( "STR_GACHA_TAP_TO_OPEN" );
		}
		
		protected internal override void ShowPanelImpl()
		{
			MisteryBoxVisual.StartIdleAnimation();
		}
		
		protected internal override void HidePanelImpl()
		{
			
		}
		
		public override void SetPanel( RewardUnlocker _rewardUnlocker )
		{
			MisteryBoxVisual.SetRewardVisualRepresentation( _rewardUnlocker.Reward );
		}
	}
}
