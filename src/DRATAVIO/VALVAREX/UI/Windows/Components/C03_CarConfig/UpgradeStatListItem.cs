/*
 * Presents one car stat upgrade, power, brake or handling as set by UpgradeType, for the current
 * car. It shows the level header, requisite cards, lock conditions, a price button and rewards, or
 * a max-level state. OnEnable gathers tweaks data, wallet, slot and car, subscribes to wallet
 * currency changes and builds the view; OnDisable destroys runtime instances, unsubscribes and
 * drops the references. GrabUpgradeData rebuilds everything each time from the UpgradeLevel for
 * the current level, sending each requirement to lock items, the hard or soft price button, or
 * UpgradeRequirementStatListItem cards. A purchase click consumes the requirements, raises level
 * and rank, saves, sends analytics, raises OnUpgradeCompletedEvent and rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig
{
	public class UpgradeStatListItem : LocalizableMonoBehaviour
	{
		#region Nested types

		/// <summary>
		/// Serializable so listeners can be wired in the inspector; it is invoked after every
		/// purchase click, successful or not.
		/// </summary>
		[Serializable]
		public class UpgradeCompletedEvent : UnityEvent {}

		#endregion

		#region Static members

		/// <summary>
		/// These four types are the ones drawn as requisite cards; how many of them an upgrade has
		/// decides between the single card and the multiple layout.
		/// </summary>
		private static CarUpgradeParameterType[] ValidParameters = new CarUpgradeParameterType[] {CarUpgradeParameterType.BLUEPRINT, CarUpgradeParameterType.NEED_BRAKE_UPGRADE_POINT, CarUpgradeParameterType.NEED_POWER_UPGRADE_POINT, CarUpgradeParameterType.NEED_CONTROL_UPGRADE_POINT};
		
		#endregion
		
		#region Editor properties

		/// <summary>
		/// Set per instance; it selects the level counter, the FTUE arrow action, the matching
		/// upgrade-point currency, the header name and the icon.
		/// </summary>
		public UpgradeType UpgradeType;

		[Header("Header")]

		// ---- Header ----

		public TMP_Text HeaderTitleLabel;

		public TMP_Text HeaderIcon;

		public TMP_Text HeaderLevelLabel;
		public TMP_Text HeaderCurrentLevelLabel;
		public GameObject UpgradeIcon;

		[Header("Requisites")]
		
		// --- Requisites ----

		public TMP_Text				RequisitesHeader;
		public GameObject			RequisitesPlaceHolder;

		/// <summary>
		/// Used alone when exactly one requirement is a ValidParameters type; otherwise cards come
		/// from RequisitesChildsMultiple in order, and the prefab covers any shortfall.
		/// </summary>
		public GameObject		RequisitesChildsSingle;
		public GameObject		RequisiteMultiplePrefab;
        public GameObject[]		RequisitesChildsMultiple;

		[Header("Reward")]

		// ---- Rewards ----

		public TMP_Text RewardTitleLabel;

		public GameObject RankPlaceHolder;
		public GameObject LevelPlaceHolder;
		public GameObject RewardPrefab;

		// ---- Lock ----

		[Header("Lock")]
		
		public GameObject				ParentLock;
		/// <summary>
		/// Only the first two entries are reused, for the first two lock requirements;
		/// GrabUpgradeData hides all of them at the start of each build.
		/// </summary>
		public GameObject[]				ChildLocks;

		public TMP_Text LockTitleLabel;

        public GameObject LockByStat1PlaceHolder;
        public GameObject LockByStat2PlaceHolder;
        public GameObject LockByStatPrefab;
        public GameObject LockBySeparator;
        public TMP_Text LockByEmptyStatsLabel;
        
        [Header("Unlock")]
		
        public GameObject ParentUnlock;

        public TMP_Text UnlockTitleLabel;

        public Button SoftCurrencyPurchaseButton;
        public TMP_Text SoftCurrencyPurchasePriceLabel;

        // ------ Can Upgrade ------
        public Button HardCurrencyPurchaseButton;
        public TMP_Text HardCurrencyPurchasePriceLabel;
		
        // ---- Max Level ----
        [Header("Max Level")]

        public GameObject ParentMaxLevel;
        public GameObject ParentNoMaxLevel;
        public TMP_Text MaxLevelLabel;

        // ------ Upgrade Completed ------
        public UpgradeCompletedEvent OnUpgradeCompletedEvent = new UpgradeCompletedEvent();
		
		// ---- FTUE ----
		[Header("FTUE")]
		public GameObject CanUpgradeParent;
		
		#endregion

		#region Properties

		// ------ Private ------

		// --- Upgrade Data ---

		private VALVAREXTweaksData m_tweaksData;
		private VALVAREXSlot m_theSlot;
		private VALVAREXWallet m_theWallet;
		private CarData m_currentCarData;
		/// <summary>
		/// The requirements for going from the current level to the next; it is replaced on each
		/// build below the max level and read by the purchase handler.
		/// </summary>
		private UpgradeLevel m_upgradeData;

		/// <summary>
		/// Only objects created by Instantiate go here, so Clear destroys prefab copies while
		/// reused editor children are merely hidden.
		/// </summary>
		private readonly List<GameObject> m_runtimeObjs = new List<GameObject>();

		#endregion

		#region LocalizableMonoBehaviour

		protected override bool AutoTranslateOnEnable { get { return true;  } }

		protected override void DoTranslateImpl()
		{
			if (RewardTitleLabel != null)
			{
				RewardTitleLabel.text = TranslationMgr.GetString("STR_REWARD");
			}

			LockTitleLabel.text = TranslationMgr.GetString("STR_UPGRADE_LOCKED");
			
			if (UnlockTitleLabel != null)
			{
				UnlockTitleLabel.text = TranslationMgr.GetString("STR_UPGRADE_AVAILABLE");
			}
			
			// The header name key comes from the stat type, so one prefab can serve all three
			// stats.
			HeaderTitleLabel.text = TranslationMgr.GetString(CarUpgradeRequirement.GetStatName(UpgradeType));
			
			if (HeaderIcon != null)
			{
				HeaderIcon.text = GetStatIcon();
			}
			
			HeaderLevelLabel.text = TranslationMgr.GetString("STR_LEVEL");
			RequisitesHeader.text = TranslationMgr.GetString("STR_REQUISITES");
			LockByEmptyStatsLabel.text = TranslationMgr.GetString("STR_MISSING_REQUISITES");
		}

		protected override void OnEnable()
		{
			base.OnEnable();

            var app					= GameApp.Instance;
            // Assumes the addon is a TweaksBackendAddon whose data is the game's tweaks data; both
            // casts throw otherwise.
            var tweaks = (TweaksBackendAddon)app.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
			m_tweaksData			= (VALVAREXTweaksData)tweaks.Data;
			var userData			= app.UserMgr.GetCurrentUser;
			
			m_theWallet				= (VALVAREXWallet)userData.Wallet;
			// Paired with RemoveListener in OnDisable, so repeated enable/disable cycles never
			// stack handlers.
			m_theWallet.OnCurrencyChangeEvent.AddListener(OnCurrencyChangeEventHandler);
			m_theSlot				= userData.GetCurrentSlot<VALVAREXSlot>();
			
			m_currentCarData		= m_theSlot.CurrentCarData;

			// Needs m_currentCarData and m_tweaksData, so it must stay after they are assigned.
			GrabUpgradeData();
		}

		protected override void OnDisable()
		{
			// Runs before the references are dropped so the runtime instances are destroyed while
			// the list still holds them.
			Clear();
			
			m_upgradeData			= null;
			
			m_currentCarData		= null;

			if (m_theWallet != null)
			{
				m_theWallet.OnCurrencyChangeEvent.RemoveListener(OnCurrencyChangeEventHandler);
				m_theWallet			= null;
			}
			
			m_theSlot				= null;
			
			m_tweaksData			= null;
			
			base.OnDisable();
		}

		#endregion

		#region Button Events

		public void OnPurchaseUpgradeClickHandle()
		{
			// Consume reports success as a bool; level, rank, FTUE, save and analytics happen only
			// when it returns true.
			if (m_upgradeData.Consume(m_theWallet, m_currentCarData))
            {
                m_currentCarData.CurrentRank += m_upgradeData.RankIncrement;

                var level = 0;

                VALVAREXFTUEAction action = null;
                
                switch (UpgradeType)
                {
                    case UpgradeType.POWER:
                        action = m_theSlot.FTUEData.Need2Show_C03_ShouldUpgradeCar_SpeedArrow;
                        
                        // Pre-increment stores the new level and returns it. For example,
                        // StoredValue 2 becomes 3 and analytics gets level 3.
                        level = ++m_currentCarData.SpeedUpdadeLevel.StoredValue;
                        
                        break;
                    case UpgradeType.BRAKE:
                        action = m_theSlot.FTUEData.Need2Show_C03_ShouldUpgradeCar_BrakeArrow;

                        level = ++m_currentCarData.BrakeUpgradeLevel.StoredValue;
                        
                        break;
                    case UpgradeType.HANDLING:
                        action = m_theSlot.FTUEData.Need2Show_C03_ShouldUpgradeCar_ControlArrow;

                        level = ++m_currentCarData.HandlingUpgradeLevel.StoredValue;
                        
                        break;
                }

                // The first real upgrade of a stat completes its FTUE arrow; the coroutine hides
                // the hint when the trigger finishes.
                if (action.ActionIsDone == false)
                {
	                StartCoroutine(action.Trigger(() => { CanUpgradeParent.SetActive(false); }));
                }

                Singleton<GameApp>.Instance.RequestSaveGame(null);

                new DRATAVIO.VALVAREX.Analytics.Data.CarUpgradeAnalyticsAction(m_currentCarData, UpgradeType, level, m_upgradeData).Send();
            }

            // Raised even when Consume failed, and the rebuild that follows refreshes prices and
            // locks either way.
            OnUpgradeCompletedEvent.Invoke();
            
            GrabUpgradeData();
        }
		
		#endregion
		
		#region Events

		private void OnCurrencyChangeEventHandler(string _currencyName)
		{
			// Hard and soft currency changes always matter. Upgrade points matter only for the
			// matching stat, so a BRAKE item ignores "Upgrade Point Power", and blueprints only
			// for the current car.
			if (_currencyName == "Hard" ||
			    _currencyName == "Soft" ||
			    (_currencyName == "Upgrade Point Brake" && UpgradeType == UpgradeType.BRAKE) ||
				(_currencyName == "Upgrade Point Handling" && UpgradeType == UpgradeType.HANDLING) ||
				(_currencyName == "Upgrade Point Power" && UpgradeType == UpgradeType.POWER) ||
				_currencyName == VALVAREXWallet.GetBlueprintCurrencyName(m_currentCarData.CarType))
			{
				GrabUpgradeData();
			}
		}

		#endregion
		
		#region Upgrade Stat List Item

		public void OnUpgradeCompletedEventHandler()
		{
			GrabUpgradeData();
		}

		#endregion

		#region Private methods

		private void Clear()
		{
			foreach (var obj in m_runtimeObjs)
			{
				Destroy(obj);
			}

			m_runtimeObjs.Clear();
		}

		private void GrabUpgradeData()
		{
			// Destroys last build's instances and hides the reused editor children; only those a
			// requirement uses are shown again below.
			Clear();

            RequisitesChildsSingle.SetActive(false);

			foreach(var go in RequisitesChildsMultiple)
			{
				go.SetActive(false);
			}

			foreach(var go in ChildLocks)
			{
				go.SetActive(false);
			}

			// Stays 0 for any type not listed, which looks up the first level's data.
			var level		= 0;

			switch (UpgradeType)
			{
				case UpgradeType.POWER:
					level	= m_currentCarData.SpeedUpdadeLevel.StoredValue;
					break;
				case UpgradeType.BRAKE:
					level	= m_currentCarData.BrakeUpgradeLevel.StoredValue;
					break;
				case UpgradeType.HANDLING:
					level	= m_currentCarData.HandlingUpgradeLevel.StoredValue;
					break;
			}

			// The header shows the level one-based: a StoredValue of 0 displays "1".
			HeaderCurrentLevelLabel.text = GetCurrentValue();
			
			// Example: with a max of 5, levels 0 to 4 show the next upgrade, and level 5 takes the
			// max-level branch.
			if (level < m_tweaksData.GetMaxCarStat(m_currentCarData.CarType, UpgradeType))
			{
				ParentNoMaxLevel.SetActive(true);
				ParentMaxLevel.SetActive(false);
				
				m_upgradeData = m_tweaksData.GetUpgradeRequisitesForStatAndLevel(
					m_currentCarData.CarType, UpgradeType, level);

				// lockReqs counts lock requirements, lockValid drops to false on the first unmet
				// one, and statListItemId indexes the reusable multiple cards.
				var lockReqs			= 0;
				var lockValid			= true;
				
				var statListItemId	= 0;

				foreach (var requirement in m_upgradeData.Requirements)
				{
					// --- Locks ---
					if (requirement.RequirementType == CarUpgradeParameterType.NEEDED_BRAKE_LEVEL_AT ||
						requirement.RequirementType == CarUpgradeParameterType.NEEDED_CONTROL_LEVEL_AT ||
						requirement.RequirementType == CarUpgradeParameterType.NEEDED_POWER_LEVEL_AT)
					{
						// Any single unmet lock is enough to show ParentLock after the loop.
						if (!requirement.IsFullFilled( m_theWallet, m_currentCarData))
						{
							lockValid	= false;
						}

						GameObject go = null;
						
						// The first lock uses ChildLocks[0] or a prefab copy in placeholder 1, the
						// second uses ChildLocks[1] or placeholder 2, and a third or later gets no
						// item.
						if (lockReqs == 0)
						{
							if (ChildLocks.Length > 0 && ChildLocks[0] != null)
							{
								go = ChildLocks[0];
							}
							else
							{
								go = Instantiate(LockByStatPrefab, LockByStat1PlaceHolder.transform);
								
								m_runtimeObjs.Add(go);
							}
						}
						else if (lockReqs == 1)
						{
							if (ChildLocks.Length > 1 && ChildLocks[1] != null)
							{
								go = ChildLocks[1];
							}
							else
							{
								go = Instantiate(LockByStatPrefab, LockByStat2PlaceHolder.transform);
								
								m_runtimeObjs.Add(go);
							}
						}
						else
						{
							// I've only 2 placeholders
						}

						if (go != null)
						{
							go.GetComponent<LockByStatListItem>().SetRequirement(requirement, m_theWallet, m_currentCarData);
                            
							go.SetActive(true);
						}

						// Counted even when no item was shown, so the placeholder and separator
						// toggles below follow the true number of locks.
						++lockReqs;
					}
					else if (requirement.RequirementType == CarUpgradeParameterType.HARD_CURRENCY)
					{
						// A hard price shows its button and hides the soft one; if a list held
						// both kinds, the later requirement decides the visible button.
						if (HardCurrencyPurchaseButton != null)
						{
							HardCurrencyPurchaseButton.gameObject.SetActive(true);

							if (HardCurrencyPurchasePriceLabel != null)
							{
								HardCurrencyPurchasePriceLabel.text = requirement.Quantity.ToString();
							}
						}
						
						SoftCurrencyPurchaseButton.gameObject.SetActive(false);
					}
					else if (requirement.RequirementType == CarUpgradeParameterType.SOFT_CURRENCY)
					{
						if (HardCurrencyPurchaseButton != null)
						{
							HardCurrencyPurchaseButton.gameObject.SetActive(false);
						}
						
						SoftCurrencyPurchaseButton.gameObject.SetActive(true);
						SoftCurrencyPurchasePriceLabel.text = requirement.Quantity.ToString();
					}
					else
					{
						GameObject go = null;
						
						// Preparing the upgrade requisite
						if (m_upgradeData.Requirements.Count(_req => ValidParameters.Contains(_req.RequirementType)) == 1)
						{
							go = RequisitesChildsSingle;
						}
						else
						{
							// Editor children are reused by index, and statListItemId advances
							// only when one is taken.
							if (RequisitesChildsMultiple.Length > statListItemId && RequisitesChildsMultiple[statListItemId] != null)
							{
								go = RequisitesChildsMultiple[statListItemId];

								++statListItemId;
							}
							else
							{
								go = Instantiate(RequisiteMultiplePrefab, RequisitesPlaceHolder.transform);
								
								m_runtimeObjs.Add(go);
							}
						}

						// Requirement cards get only the car type, which they need for the
						// blueprint currency name and sprites.
						go.GetComponent<UpgradeRequirementStatListItem>().SetRequirement(requirement, m_theWallet, m_currentCarData.CarType);
							
						go.SetActive(true);
					}
				}

				// One reward item shows the stat gained and another the rank increment; both are
				// prefab copies tracked for Clear.
				if (RewardPrefab != null)
                {

                    if (LevelPlaceHolder != null)
				    {
						var levelGo			= Instantiate(RewardPrefab, LevelPlaceHolder.transform);
						
						m_runtimeObjs.Add(levelGo);
						
						levelGo.GetComponent<RewardStatListItem>().SetStat(UpgradeType);
				    }
                    
                    if(RankPlaceHolder != null)
                    {
						var rankGo			= Instantiate(RewardPrefab, RankPlaceHolder.transform);
						
						m_runtimeObjs.Add(rankGo);
						
						rankGo.GetComponent<RewardStatListItem>().SetRank(m_upgradeData.RankIncrement);
                    }

				}

				ParentMaxLevel.SetActive(false);
				
				if (ParentUnlock != null)
				{
					ParentUnlock.SetActive(true);
				}

				if (ParentLock != null)
				{
					// The lock panel appears only when some lock requirement is unmet; the unlock
					// panel is always shown below the max level.
					ParentLock.SetActive(!lockValid);
				}
				
				// Hiding uneeded stuf
				LockByStat1PlaceHolder.SetActive(lockReqs > 0);
				// The second placeholder appears only with two or more locks; with none, the
				// empty-stats label below takes their place.
				LockByStat2PlaceHolder.SetActive(lockReqs > 1);

				if (LockBySeparator != null)
				{
					LockBySeparator.SetActive(lockReqs > 0);
				}
				
				LockByEmptyStatsLabel.gameObject.SetActive(lockReqs == 0);
				
				// Icon
				var isFullFilled								= m_upgradeData.IsFullFilled(m_theWallet, m_currentCarData);

				// The icon and the FTUE hint reflect whether the whole upgrade, every requirement
				// together, can be paid now.
				if (UpgradeIcon != null)
				{
					UpgradeIcon.SetActive(isFullFilled);
				}

				FTUE_CanUpgrade(isFullFilled);
				
				if (HardCurrencyPurchaseButton != null)
				{
					// Interactability is reset to true on every build, whatever the fulfilled
					// state is.
					HardCurrencyPurchaseButton.interactable = true;
				}

				SoftCurrencyPurchaseButton.interactable = true;
			}
			else
			{
				// At max level the lock, unlock and next-level panels are hidden and only the
				// max-level label remains.
				if (ParentUnlock != null)
				{
					ParentUnlock.SetActive(false);
				}
				
				ParentLock.SetActive(false);
				ParentNoMaxLevel.SetActive(false);
				ParentMaxLevel.SetActive(true);

				MaxLevelLabel.text = TranslationMgr.GetString("STR_MAX_LEVEL");

				if (UpgradeIcon != null)
				{
					UpgradeIcon.SetActive(false);
				}
			}
		}

		/// <summary>	Gets the stat icon that corresponds with the item Upgrade Type. </summary>
		/// <returns>	The stat icon. </returns>
		string GetStatIcon()
		{
			switch (UpgradeType)
			{
				case UpgradeType.POWER:
					return "G";
				case UpgradeType.BRAKE:
					return "F";
				case UpgradeType.HANDLING:
					return "H";	
			}
			
			return "?";
		}

		/// <summary>	Gets the current value that corresponds with the item Upgrade Type. </summary>
		/// <returns>	The current value. </returns>
		string GetCurrentValue()
		{
			// Adds one so the shown level is one-based, matching the header set in
			// GrabUpgradeData.
			switch (UpgradeType)
			{
				case UpgradeType.POWER:
					return (m_currentCarData.SpeedUpdadeLevel.StoredValue + 1).ToString();
				case UpgradeType.BRAKE:
					return (m_currentCarData.BrakeUpgradeLevel.StoredValue + 1).ToString();
				case UpgradeType.HANDLING:
					return (m_currentCarData.HandlingUpgradeLevel.StoredValue + 1).ToString();
			}
			
			return "?";
		}

		#endregion
		
		#region FTUE

		private void FTUE_CanUpgrade(bool _canShow)
		{
			// Skips when the component is inactive, no slot is loaded, or no hint object is
			// assigned, as in OnDisable after the references are dropped.
			if (isActiveAndEnabled == false || m_theSlot == null || CanUpgradeParent == null)
			{
				return;
			}
			
			VALVAREXFTUEAction theAction = null;
			
			switch (UpgradeType)
			{
				case UpgradeType.POWER:
					theAction = m_theSlot.FTUEData.Need2Show_C03_ShouldUpgradeCar_SpeedArrow;
					
					break;
                case UpgradeType.BRAKE:
	                theAction = m_theSlot.FTUEData.Need2Show_C03_ShouldUpgradeCar_BrakeArrow;
                    
                    break;
                case UpgradeType.HANDLING:
	                theAction = m_theSlot.FTUEData.Need2Show_C03_ShouldUpgradeCar_ControlArrow;
                    
                    break;
			}
			
			// The hint needs an FTUE action for this stat that is not yet done and an upgrade that
			// is currently affordable; otherwise it is hidden.
			if (theAction != null && theAction.ActionIsDone == false && _canShow)
			{
				CanUpgradeParent.SetActive(true);
			}
			else
			{
				CanUpgradeParent.SetActive(false);
			}
		}
		
		#endregion
	}
}
