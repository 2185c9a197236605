/*
 * Fills the rewards panel with a translated title, the number of rewards in the unlocked mystery
 * box, and a marker when quantities are doubled; showing and hiding add nothing.
 */
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	/// <summary>
	/// Panel over the cards telling how many rewards the box holds and whether they are doubled.
	/// </summary>
	public class P301_CardInfoController : P301_PanelController
	{
		public TMP_Text RewardCountLabel;
		public GameObject DoubleGizmo;
		
		[Header( "Localization" )]
		public TMP_Text TitleLabel;
		
		protected override void DoTranslateImpl()
		{
			TitleLabel.text = TranslationMgr.GetString( "STR_REWARDS_TITLE" );
		}
		
		protected internal override void ShowPanelImpl()
		{
			
		}
		
		protected internal override void HidePanelImpl()
		{
			
		}
		
		public override void SetPanel( RewardUnlocker _rewardUnlocker )
		{
			// Direct cast: a reward that is not a RewardItemMisteryBox throws InvalidCastException
			// here.
			RewardCountLabel.text = ( (RewardItemMisteryBox)_rewardUnlocker.Reward ).Rewards.Count.ToString();
			DoubleGizmo.SetActive( _rewardUnlocker.ShouldGiveDoubleQuantity );
		}
	}
}
