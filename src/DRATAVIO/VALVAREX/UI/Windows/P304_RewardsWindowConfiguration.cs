/*
 * Configuration asset for the rewards popup that hosts the skip-time popup. Its hidden fields are
 * filled by code at runtime and passed unchanged by P304_RewardsWindowViewController to the
 * popup's Initialize. OnCloseClickEvent is invoked when that window hides.
 */
using DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	[CreateAssetMenu( menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/P304_RewardsWindowConfiguration" )]
	public class P304_RewardsWindowConfiguration : WindowConfiguration
	{
		[Serializable]
		public class ClickEvent : UnityEvent
		{
		}

		[HideInInspector]
		public RewardAddonUserData rewardData;
		[HideInInspector]
		public RewardBackendAddon rewardAddon;
		[HideInInspector]
		public int index;
		[HideInInspector]
		public M300_ChestRewardsInventoryController WindowViewController;
		[HideInInspector]
		public VALVAREX_Inventory_RewardChest _UI_InventoryChestSlot;
		
		/// <summary>
		/// The view controller initializes the popup only when this is non-null.
		/// </summary>
		[HideInInspector]
		public RewardUnlocker Reward2Unlock;
		
		/// <summary>
		/// Invoked on every hide of the window.
		/// </summary>
		public ClickEvent OnCloseClickEvent = new ClickEvent();
	}
}
