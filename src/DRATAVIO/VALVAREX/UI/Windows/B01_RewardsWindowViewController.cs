/*
 * Runs a popup with two panels: a gacha box that can be bought with hard or soft currency and then
 * revealed through a box-opener proxy, and a free-roam panel listing reward items and unlockers.
 * OnInitialize looks up the reward and time addons and hooks their events, and OnTerminate unhooks
 * them in reverse order. DynamicConfigure and OnShow then refresh the gacha display and the FTUE
 * hints from the current user's reward data. Buying spends currency, records the reward as pending
 * to claim and hands the first gacha in the user's inventory to the opener. A one-shot continue
 * listener then refreshes the gacha panel when the opener reports back. Most gacha reads go
 * through GachaInventory.First(), so they expect at least one entry in that inventory.
 */
using DRATAVIO.VALVAREX.Analytics;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Gachas;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Components;
using DRATAVIO.VALVAREX.UI.Windows.Components.B01_Rewards;
using GameLibrary.Core;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Config;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.OnLine.Time.Addons.Config;
using GameLibrary.OnLine.Time.System;
using GameLibrary.Revenue.Ads.Addons;
using GameLibrary.Revenue.Ads.Addons.Interfaces;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityQuery;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    /// <summary>
    /// Extends PopupWindowViewController by overriding its translate, initialize, configure, show,
    /// hide and terminate hooks, and each override calls the base version; Awake comes from Unity.
    /// </summary>
    public class B01_RewardsWindowViewController : PopupWindowViewController
    {
        //-------------------------------------------------------------------------
        #region COMMON EDITOR FIELDS
        //-------------------------------------------------------------------------
        //--------------------------------------------------------------------------
        [Header("Common")]
        public BoxOpenerProxy               RewardOpenerProxy = null;
        /// <summary>
        /// Root of the popup content; GoToRewardClaim and BackFromRewardClaim always set it to the
        /// opposite visibility of RewardOpenerProxy.
        /// </summary>
        public GameObject                   PopUpWindow = null;
        //-------------------------------------------------------------------------
        #endregion COMMON EDITOR FIELDS
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region GACHA EDITOR FIELDS
        //-------------------------------------------------------------------------
        //--------------------------------------------------------------------------
        [Header("Gacha")]
        public Button                       ShowGachaButton = null;
        public TMPro.TMP_Text               ShowGachaButtonLabel = null;
        public TMPro.TMP_Text               GachaTitleLabel = null;
        public TMPro.TMP_Text               GachaDescription1Label = null;
        public TMPro.TMP_Text               GachaDescription2Label = null;
        public TMPro.TMP_Text               GachaRewardCandidatesLabel = null;
        public TMPro.TMP_Text               GachaOpenNowLabel = null;
        public GameObject                   GachaRewardItemPrefab = null;
        public GameObject                   GachaRewardListParent = null;
        /// <summary>
        /// Pool of reward icons that Awake hides; OnGachaExpiredEventHandler grows it with
        /// instances of GachaRewardItemPrefab when a box lists more reward types than the pool
        /// holds, and never shrinks it.
        /// </summary>
        public GameObject[]                 GachaRewardChilds = null;
        public Button                       GachaPurchaseButton = null;
        public TMPro.TMP_Text               GachaPriceLabel = null;
        public Button                       GachaOpenPendingButton = null;
        public TMPro.TMP_Text               GachaOpenPendingLabel = null;
        /// <summary>
        /// Receives the current box's reward and is clicked at the start of every OnPurchaseGacha
        /// call, before the box or the wallet is checked.
        /// </summary>
        public PurchaseGachaFireAnalytics   GachaFireAnalytics = null;
        /// <summary>
        /// Shows the current gacha reward and plays its idle animation, set up in DynamicConfigure.
        /// </summary>
        public MisteryBoxVisual             GachaBox = null;
        //-------------------------------------------------------------------------
        #endregion GACHA EDITOR FIELDS
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region FREE ROAM EDITOR FIELDS
        //-------------------------------------------------------------------------
        //--------------------------------------------------------------------------
        [Header("Free Roam")]
        public Button                       ShowFreeRoamButton = null;
        public TMPro.TMP_Text               ShowFreeRoamButtonLabel = null;
        public TMPro.TMP_Text               FreeRoamTitleLabel = null;
        public TMPro.TMP_Text               FreeRoamDescriptionLabel = null;
        public TMPro.TMP_Text               FreeRoamNoUnlocks = null;
        public TMPro.TMP_Text               FreeRoamNoItems = null;
        public TMPro.TMP_Text               FreeRoamBlockInventoryBannerLabel = null;
        /// <summary>
        /// This list and the unlocker list below are refreshed by OnStartUnlockEventHandler, but
        /// only while they are active and enabled.
        /// </summary>
        public GameLibrary.Gameplay.Rewards.UI.Windows.Components.RewardItemList FreeRoamRewardItemList = null;
        public GameLibrary.Gameplay.Rewards.UI.Windows.Components.RewardUnlockerList FreeRoamRewardUnlockerList = null;
        //-------------------------------------------------------------------------
        #endregion FREE ROAM EDITOR FIELDS
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region FTUE EDITOR FIELDS
        //-------------------------------------------------------------------------
        //--------------------------------------------------------------------------
        [Header("FTUE")]
        public GameObject                   FTUE_Root = null;
        public TMPro.TMP_Text               FTUE_UpgradeLabel = null;
        //-------------------------------------------------
        [Space]
        public GameObject                   FTUE_Crate2OpenParent = null;
        /// <summary>
        /// Queue-a-box hint, shown or hidden by FTUE_YouCanOpenABox and always hidden when an
        /// unlock starts.
        /// </summary>
        public TMPro.TMP_Text               FTUE_Crate2OpenLabel = null;
        //-------------------------------------------------------------------------
        #endregion FTUE EDITOR FIELDS
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region FTUE RUNTIME FIELDS
        private RewardBackendAddon          m_theRewardAddon = null;
        /// <summary>
        /// Reward data for the current user, cached in OnInitialize and cleared in OnTerminate. The
        /// purchase and pending-open paths read this field, while OnGachaExpiredEventHandler and
        /// the FTUE checks fetch the data again from the user manager.
        /// </summary>
        private RewardAddonUserData         m_theRewardAddonUserData = null;
        //-------------------------------------------------------------------------
        #endregion FTUE RUNTIME FIELDS
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region NO INTERNET EDITOR FIELDS
        //-------------------------------------------------------------------------
        //--------------------------------------------------------------------------
        [Header("NO INTERNET")]
        public GameObject                   NoInternet_Root = null;
        /// <summary>
        /// Receives the network error text in DoTranslateImpl.
        /// </summary>
        public TMPro.TMP_Text               NoInternet_Label = null;
        //-------------------------------------------------------------------------
        #endregion NO INTERNET EDITOR FIELDS
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region NO INTERNET RUNTIME FIELDS
        private TimeManagerBackendAddonConfig   m_theTimeAddonCfg = null;
        #endregion NO INTERNET RUNTIME FIELDS
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region GAMELIBRARY API
        //--------------------------------------------------------------------------
        private void Awake()
        {
            // GachaRewardChilds must be assigned in the editor, even if empty, or Length throws
            // here; each entry must also be non-null, because SetActive is called on it without a
            // check.
            for(int _i = 0, _iMax = GachaRewardChilds.Length; _i < _iMax; ++_i)
            {
                GachaRewardChilds[_i].SetActive(false);
            }
        }
        //--------------------------------------------------------------------------
        protected override void DoTranslateImpl()
        {
            // Base translation runs first, then every label is filled from TranslationMgr keys.
            base.DoTranslateImpl();
            ShowGachaButtonLabel.text = TranslationMgr.GetString("STR_GACHA_BUTTON");
            GachaTitleLabel.text = TranslationMgr.GetString("STR_GACHA_MENU_TITLE");
            GachaDescription1Label.text = TranslationMgr.GetString("STR_GACHA_MENU_DESCRIPTION");
            GachaOpenNowLabel.text = TranslationMgr.GetString("STR_GACHA_OPEN_NOW");
            // The pending-open button reuses the free-roam claim string.
            GachaOpenPendingLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_CLAIM");
            //-------------------------------------------------
            GachaDescription2Label.text = TranslationMgr.GetPluralString(
                    "STR_GACHA_OBTAIN_BLUEPRINT", "STR_GACHA_OBTAIN_BLUEPRINTS", 5, 5);
            //-------------------------------------------------
            GachaRewardCandidatesLabel.text = TranslationMgr.GetString("STR_REWARDS_HEADER");
            //-------------------------------------------------
            ShowFreeRoamButtonLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_BUTTON");
            // The statement after this one gives the empty-items label and the description label
            // the same string through one chained assignment.
            FreeRoamTitleLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_MENU_TITLE");
            //-------------------------------------------------
            FreeRoamNoItems.text = FreeRoamDescriptionLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_MENU_DESCRIPTION");
            //-------------------------------------------------
            FreeRoamNoUnlocks.text = TranslationMgr.GetString("STR_FREE_ROAM_EMPTY_DESCRIPTION");
            //-------------------------------------------------
            FTUE_UpgradeLabel.text = TranslationMgr.GetString("STR_UNLOCK_REWARDS");
            //-------------------------------------------------
            FreeRoamBlockInventoryBannerLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_UNLOCK_IN_PROGRESS");            
            FTUE_Crate2OpenLabel.text = TranslationMgr.GetString("STR_FTUE_YOU_CAN_QUEUE_BOX_2_OPEN");
            //-------------------------------------------------
            NoInternet_Label.text = TranslationMgr.GetString("STR_NETWORK_ERROR_BODY");
        }
        //--------------------------------------------------------------------------
        protected internal override void OnInitialize()
        {
            base.OnInitialize();
            // Without a valid app instance the method returns with every runtime field still null.
            // OnTerminate then skips its unsubscribes and DynamicConfigure skips the gacha setup.
            if(!GameApp.IsInstanceValid) { return; }
            // The `as` cast yields null when the addon under this token is missing or of another
            // type, and the listeners below are attached only when it is not null.
            m_theRewardAddon = GameApp.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(
                RewardBackendAddon.ADDON_TOKEN) as RewardBackendAddon;
            //-------------------------------------------------
            if(m_theRewardAddon != null)
            {
                // The same method references are removed in OnTerminate, which is how
                // RemoveListener finds these handlers again.
                RewardBackendAddonConfig _cfg = (RewardBackendAddonConfig)m_theRewardAddon.AddonConfig;
                _cfg.OnStartUnlockEvent.AddListener(OnStartUnlockEventHandler);
                _cfg.OnGachaExpiredEvent.AddListener(OnGachaExpiredEventHandler);
            }
            //-------------------------------------------------
            m_theRewardAddonUserData = (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(
                RewardBackendAddon.ADDON_TOKEN);
            //-------------------------------------------------
            TimeManagerBackendAddon _tmAddon = GameApp.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(
                TimeManagerBackendAddon.ADDON_TOKEN) as TimeManagerBackendAddon;
            // The time addon uses the same null-tolerant lookup. Its config is kept in a field so
            // OnTerminate can detach from that same instance without looking the addon up again.
            if(_tmAddon != null)
            {
                m_theTimeAddonCfg = (TimeManagerBackendAddonConfig)_tmAddon.AddonConfig;
                // The handlers for online time becoming unreachable and reachable are registered
                // as a pair and removed as a pair in OnTerminate.
                m_theTimeAddonCfg.OnNoReachableOnlineTimeEvent.AddListener(ShowNoInternetPanel);
                m_theTimeAddonCfg.OnReachableOnlineTimeEvent.AddListener(HideNoInternetPanel);
            }
        }
        //--------------------------------------------------------------------------
        protected internal override void OnTerminate()
        {
            m_theRewardAddonUserData = null;
            // Listeners are removed in the reverse of the order they were added, and the addon
            // reference is cleared only after it has been detached.
            if(m_theRewardAddon != null)
            {
                RewardBackendAddonConfig _cfg = (RewardBackendAddonConfig)m_theRewardAddon.AddonConfig;
                _cfg.OnGachaExpiredEvent.RemoveListener(OnGachaExpiredEventHandler);
                _cfg.OnStartUnlockEvent.RemoveListener(OnStartUnlockEventHandler);
                m_theRewardAddon = null;
            }
            //-------------------------------------------------
            if(m_theTimeAddonCfg != null)
            {
                m_theTimeAddonCfg.OnReachableOnlineTimeEvent.RemoveListener(HideNoInternetPanel);
                m_theTimeAddonCfg.OnNoReachableOnlineTimeEvent.RemoveListener(ShowNoInternetPanel);
                // Base termination runs after this, once the controller has detached from both
                // addons.
                m_theTimeAddonCfg = null;
            }
            //-------------------------------------------------
            base.OnTerminate();
        }
        //--------------------------------------------------------------------------
        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();
            //-------------------------------------------------
            if(m_theRewardAddon != null)
            {
                // GetCurrentGachaBox calls First(), so an empty GachaInventory throws
                // InvalidOperationException here.
                GachaBox.SetRewardVisualRepresentation(GetCurrentGachaBox().Reward);
                GachaBox.StartIdleAnimation();
                // Reuses the expiry handler to set the buy and open buttons, the price label and
                // the reward icons for the current box.
                OnGachaExpiredEventHandler();
            }
            //-------------------------------------------------
            if(Configuration != null)
            {
                // The direct cast throws InvalidCastException if a different configuration type
                // was supplied.
                B01_RewardsWindowViewConfiguration _cfg = (B01_RewardsWindowViewConfiguration)Configuration;
                if(_cfg.RewardShowFreeRoam)
                {
                    // Invoking onClick runs whatever listeners the button carries, as if the
                    // player had tapped it, so the window opens straight on the free-roam panel.
                    ShowFreeRoamButton.onClick.Invoke();
                }
            }
        }
        //--------------------------------------------------------------------------
        protected void RequestFetchBanner()
        {
            // Asks every registered ads addon to fetch a banner at this window's banner position
            // and token.
            foreach(IRevenueAdsAddon _addon in GameApp.Instance.GetAddons<IRevenueAdsAddon>())
            {
                _addon.RequestFetchBannerAd(this.BannerPosition, this.BannerToken);
            }
        }
        //--------------------------------------------------------------------------
        protected internal override void OnShow()
        {
            base.OnShow();
            // The unlock handler runs first and hides the queue-box hint, and FTUE_YouCanOpenABox,
            // called after it, may show the hint again; swapping the calls would change what the
            // player sees.
            OnStartUnlockEventHandler();
            FTUE_YouNeed2PickABox();
            FTUE_YouCanOpenABox();
        }
        //--------------------------------------------------------------------------
        protected internal override void OnHide()
        {
            base.OnHide();
            // Only an active and enabled opener is told that the window is hiding.
            if(RewardOpenerProxy.isActiveAndEnabled) { RewardOpenerProxy.OnRewardHide(); }
        }
        //-------------------------------------------------------------------------
        #endregion GAMELIBRARY API
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region GACHA API
        //--------------------------------------------------------------------------
        public void OnPurchaseGacha()
        {
            var _unlocker = GetCurrentGachaBox();
            // The `as` cast gives null when the reward is not a RewardItemMisteryBox, and
            // analytics receives that value as it is.
            GachaFireAnalytics.Reward = _unlocker.Reward as RewardItemMisteryBox;
            // Analytics fires before CanBeClaim and the balance are checked, so a click that buys
            // nothing is still reported.
            GachaFireAnalytics.OnClick();
            //-------------------------------------------------
            if(_unlocker.CanBeClaim)
            {
                VALVAREXWallet _wallet = GameApp.Instance.UserMgr.GetCurrentUser.Wallet as VALVAREXWallet;
                // Hard currency wins when both currencies are allowed. For example, a box priced
                // at 50 hard and 500 soft charges 50 under "Hard".
                if (_unlocker.CanUseHardCurrency)
                {
                    PurchaseGacha(_wallet, _unlocker.RequiredHardCurrency2Unlock, _unlocker, "Hard");
                }
                else if (_unlocker.CanUseSoftCurrency)
                {
                    // If neither currency is allowed, nothing is bought and no opener is shown.
                    PurchaseGacha(_wallet, _unlocker.RequiredSoftCurrency2Unlock, _unlocker, "Soft");
                }
            }
        }
        //--------------------------------------------------------------------------
        public void OnOpenPendingGacha()
        {
            // The pending count is checked first, so the inventory is not read at all when nothing
            // is pending.
            if(m_theRewardAddonUserData.Pending2ClaimRewardCount > 0)
            {
                var _unlocker = GetCurrentGachaBox();
                // A pending reward that belongs to a different gacha does not open the current
                // box.
                if(m_theRewardAddonUserData.HasPending2ClaimReward(_unlocker.Reward))
                {
                    // The listener is attached before SetUnlocker hands over the box;
                    // OnContinueEventGachaHandler removes it on its first call, which makes it
                    // one-shot.
                    RewardOpenerProxy.OnContinueEvent.AddListener(OnContinueEventGachaHandler);
                    RewardOpenerProxy.SetUnlocker(_unlocker);
                }
            }
        }
        //--------------------------------------------------------------------------
        private GameLibrary.Gameplay.Rewards.Addons.Data.GachaUnlocker GetCurrentGachaBox() 
            => m_theRewardAddonUserData.GachaInventory.First();
        //--------------------------------------------------------------------------
        private void PurchaseGacha(VALVAREXWallet _wallet, uint _amount, GameLibrary.Gameplay.Rewards.Addons.Data.GachaUnlocker _unlocker, string _currencyType)
        {
            // The balance check and the spend use the same currency name and amount, with true
            // passed as the third check argument. If either one fails, the method stops before any
            // reward is recorded or the opener is shown.
            if (_wallet.HasOfCurrencyAtLeast(_currencyType, _amount, true))
			{
                if(_wallet.SpendOfCurrency(_currencyType, _amount))
                {
                    // The reward is recorded as pending to claim before the opener receives the
                    // box. This is the entry OnOpenPendingGacha later finds with
                    // HasPending2ClaimReward, and it also switches OnGachaExpiredEventHandler to
                    // showing the open-pending button.
                    m_theRewardAddonUserData.AddPending2ClaimReward(_unlocker.Reward, false);
                    RewardOpenerProxy.OnContinueEvent.AddListener(OnContinueEventGachaHandler);
                    RewardOpenerProxy.SetUnlocker(_unlocker);
                }
			}
		}
        //-------------------------------------------------------------------------
        #endregion GACHA API
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region FTUE
        //-------------------------------------------------------------------------
        private void FTUE_YouNeed2PickABox()
        {
            UserData _user = GameApp.Instance.UserMgr.GetCurrentUser;
            RewardAddonUserData _data = _user.GetAddonData(RewardBackendAddon.ADDON_TOKEN) as RewardAddonUserData;
            VALVAREXSlot _slot = _user.GetCurrentSlot<VALVAREXSlot>();
            // Does nothing when the window is inactive, the user has no current slot of this type,
            // or there is no reward data.
            if(!this.isActiveAndEnabled || _slot == null || _data == null) { return; }
            //-------------------------------------------------
            VALVAREXFTUEAction _ftueAction = _slot.FTUEData.Need2Show_B01_Rewards_Panel;
            // With 0 pending and 0 processing, the pick-a-box hint shows until its action is done.
            // Once either count is above zero, the hint hides and an unfinished action is
            // discarded.
            if(_data.PendingRewardCount == 0 && _data.ProcessingUnlockCount == 0)
            {
                FTUE_Root.SetActive(!_ftueAction.ActionIsDone);
            }
            else
            {
                FTUE_Root.SetActive(false);
                // Discard runs as a coroutine on this component, so it stops if the GameObject is
                // deactivated before it finishes.
                if(!_ftueAction.ActionIsDone) { StartCoroutine(_ftueAction.Discard()); }
            }
        }
        //-------------------------------------------------------------------------
        private void FTUE_YouCanOpenABox()
        {
            UserData _user = GameApp.Instance.UserMgr.GetCurrentUser;
            RewardAddonUserData _data = _user.GetAddonData(RewardBackendAddon.ADDON_TOKEN) as RewardAddonUserData;
            VALVAREXSlot _slot = _user.GetCurrentSlot<VALVAREXSlot>();
            if(!this.isActiveAndEnabled || _slot == null || _data == null) { return; }
            //-------------------------------------------------
            VALVAREXFTUEAction _ftueAction = _slot.FTUEData.Need2Show_B01_QueueOpenOfBox_Arrow;
            // For example, an action that is not done, with 2 pending and 0 processing, shows the
            // hint. With 2 pending and 1 processing, or with the action already done, the else
            // branch runs instead.
            if(!_ftueAction.ActionIsDone && _data.PendingRewardCount > 0 && _data.ProcessingUnlockCount == 0)
            {                
                FTUE_Crate2OpenParent.SetActive(true);
                // The hint is turned on first, and Trigger's callback later sets it to the
                // opposite of the action's done state, so it hides once the action completes.
                StartCoroutine(_ftueAction.Trigger(() => { FTUE_Crate2OpenParent.SetActive(!_ftueAction.ActionIsDone); }, true));
            }
            else
            {
                // An unfinished action is discarded and the hint is hidden in every case.
                if(!_ftueAction.ActionIsDone) { StartCoroutine(_ftueAction.Discard()); }
                FTUE_Crate2OpenParent.SetActive(false);
            }
        }
        //-------------------------------------------------------------------------
        #endregion FTUE
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        #region GAMELIBRARY EVENT HANDLERS
        //--------------------------------------------------------------------------
        private void OnContinueEventGachaHandler()
        {
            // The handler removes itself before doing anything else, so it runs once per purchase
            // or pending open.
            RewardOpenerProxy.OnContinueEvent.RemoveListener(OnContinueEventGachaHandler);
            // Refreshes the gacha panel so the buttons and price reflect the pending state after
            // the opener continues.
            OnGachaExpiredEventHandler();
        }    
        //--------------------------------------------------------------------------
        private void OnStartUnlockEventHandler()
        {
            // Each list refreshes only while it is active and enabled; an inactive list keeps its
            // old contents.
            if(FreeRoamRewardItemList.isActiveAndEnabled) { FreeRoamRewardItemList.Refresh(); }
            if(FreeRoamRewardUnlockerList.isActiveAndEnabled) { FreeRoamRewardUnlockerList.Refresh(); }
            // Starting an unlock always hides the queue-box hint.
            FTUE_Crate2OpenParent.SetActive(false);
        }
        //--------------------------------------------------------------------------
        private void OnGachaExpiredEventHandler()
        {
            // Reads the reward data fresh from the current user instead of the cached field, so
            // the handler works even when called before OnInitialize has cached it.
            RewardAddonUserData _data = (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN);
            // Direct casts: a missing tweaks addon leads to a null dereference on the next line,
            // and a different addon type throws InvalidCastException.
            TweaksBackendAddon _addon = (TweaksBackendAddon)GameApp.Instance.GetAddon<
                GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
            VALVAREXTweaksData _tweaksData = (VALVAREXTweaksData)_addon.Data;
            // First() throws on an empty inventory; the null check below covers only a null first
            // entry.
            var gachaBox = _data.GachaInventory.First();
            var _hasPending2ClaimReward = _data.Pending2ClaimRewardCount > 0;
            // Exactly one of the two buttons is visible: buy when nothing is pending to claim,
            // open-pending otherwise.
            GachaPurchaseButton.gameObject.SetActive(!_hasPending2ClaimReward);
            GachaOpenPendingButton.gameObject.SetActive(_hasPending2ClaimReward);
            if(gachaBox != null)
            {
                // Finds the tweaks gacha definition whose Id, cast to int, equals the box's
                // UserIdData; its Types list drives the reward icons below.
                var _unlockerData = _tweaksData.GachaBoxes.FirstOrDefault(_item => (int)_item.Id == gachaBox.UserIdData);
                // Starts from CanBeClaim and is overridden to false when neither currency is
                // usable, in which case the price label keeps its previous text.
                GachaPurchaseButton.interactable = gachaBox.CanBeClaim;
                if (gachaBox.CanUseHardCurrency)
                {
                    // The hard price is shown in preference to the soft one, matching the choice
                    // in OnPurchaseGacha.
                    GachaPriceLabel.text = gachaBox.RequiredHardCurrency2Unlock.ToString();
                }
                else if (gachaBox.CanUseSoftCurrency)
                {
                    GachaPriceLabel.text = gachaBox.RequiredSoftCurrency2Unlock.ToString();
                }
                else
                {
                    GachaPurchaseButton.interactable = false;
                }
                //--------------------------------------------
                System.Array.Resize(ref GachaRewardChilds, System.Math.Max(GachaRewardChilds.Length, _unlockerData.Types.Count));
                // The resize just above grows the pool to at least Types.Count and never shrinks
                // it. For example, a pool of 3 with 5 types becomes length 5 with two null slots,
                // which this loop fills. The loop index advances inside the SetItemType call.
                for (var _iChild = 0; _iChild < _unlockerData.Types.Count;)
                {
                    GameObject _icon;
                    // After the resize the index is always inside the array, so only null slots
                    // reach the else branch.
                    if(_iChild < GachaRewardChilds.Length && GachaRewardChilds[_iChild] != null)
                    {
                        _icon = GachaRewardChilds[_iChild];
                    }
                    else
                    {
                        // New icons are stored back into the pool so later refreshes reuse them.
                        // SetParent with false keeps the prefab's local position, rotation and
                        // scale under the list parent.
                        _icon = GachaRewardChilds[_iChild] = GameObject.Instantiate(GachaRewardItemPrefab);
                        _icon.transform.SetParent(GachaRewardListParent.transform, false);
                    }
                    var _proxy = _icon.GetComponent<RewardCarItemProxy>();
                    // The post-increment passes the current type and moves on to the next slot in
                    // one step.
                    _proxy.SetItemType(_unlockerData.Types[_iChild++], RewardOpenerProxy.AvailableCars, true);
                    _icon.SetActive(true);
                }
                // Slots past Types.Count are hidden, not destroyed. For example, a pool of 5 with
                // 2 types hides indices 2 to 4.
                for (var _iChild = _unlockerData.Types.Count; _iChild < GachaRewardChilds.Length; ++_iChild)
                {
                    if(GachaRewardChilds[_iChild] != null) { GachaRewardChilds[_iChild].SetActive(false); }
                }
            }
            else 
            {
                // With a null first box the purchase is disabled and the reward icons are left
                // untouched.
                GachaPurchaseButton.interactable = false;
            }
        }
        //--------------------------------------------------------------------------
        private void ShowNoInternetPanel()
        {
        }
        //--------------------------------------------------------------------------
        private void HideNoInternetPanel()
        {
        }
        //--------------------------------------------------------------------------
        public void BackFromRewardClaim()
        {
            // Returns from the opener to the popup; the null checks let either reference stay
            // unassigned.
            if (RewardOpenerProxy != null) { RewardOpenerProxy.gameObject.SetActive(false); }
            if (PopUpWindow != null) { PopUpWindow.gameObject.SetActive(true); }
        }
        //--------------------------------------------------------------------------
        public void GoToRewardClaim()
        {
            // The reverse of BackFromRewardClaim: the popup is hidden first, then the opener is
            // shown.
            if (PopUpWindow != null) { PopUpWindow.gameObject.SetActive(false); }
            if (RewardOpenerProxy != null) { RewardOpenerProxy.gameObject.SetActive(true); }
        }
        //-------------------------------------------------------------------------
        #endregion GAMELIBRARY EVENT HANDLERS
        //-------------------------------------------------------------------------
    }    
}
