/*
 * Configuration asset that carries, at runtime, the unlocker for the rewards window, plus a close
 * event that the view controller invokes whenever the window hides.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	[CreateAssetMenu( menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/P301_RewardsWindowConfiguration" )]
	public class P301_RewardsWindowConfiguration : WindowConfiguration
	{
		[Serializable]
		public class ClickEvent : UnityEvent
		{
		}
		
		/// <summary>
		/// Hidden in the inspector; DynamicConfigure reads it and passes it to every panel.
		/// </summary>
		[HideInInspector]
		public RewardUnlocker Reward2Open;
		
		/// <summary>
		/// Invoked by P301_RewardsWindowViewController.OnHide after the base hide.
		/// </summary>
		public ClickEvent OnCloseClickEvent = new ClickEvent();
	}
}
