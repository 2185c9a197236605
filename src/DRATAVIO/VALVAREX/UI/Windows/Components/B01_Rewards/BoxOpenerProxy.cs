/*
 * Runs the box-opening screen for one RewardUnlocker whose reward is a RewardItemMisteryBox.
 * SetUnlocker clears earlier cards, builds one resume card per contained reward, shows the
 * tap-to-open panel with the box idling and hides the other windows. Tapping to open then shows
 * every resume card at once and requests a banner ad, while tap-to-reveal shows one reward per tap
 * in a separate view. The fast reveal pairs two real-time coroutines: one starts each card's
 * animation after a delay and the other slides the card strip. OnTapContinueClick claims the
 * reward through the user's reward data and, only on success, tears everything down and raises
 * OnContinueEvent.
 */
using System.Collections;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Rewards;
using DRATAVIO.VALVAREX.Gameplay.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.Addons.Utils;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.WSA;
using Vectrosity;
using DRATAVIO.VALVAREX.Gameplay.AchievementClaims;
using DRATAVIO.VALVAREX.Gameplay.AchievementClaims.Addons.Data;
using GameLibrary.Core.Planning.Addons.Data;
using GameLibrary.Core.SavingSystem.SaveGame.Data;
using GameLibrary.Core.UI.Addons.Pool;
using GameLibrary.Core.UI.Windows.Data;
using GameLibrary.Core.UI.Windows.UI.Action.Data;
using GameLibrary.Core.UI.Windows.Utils.Interfaces;
using GameLibrary.Revenue.Ads.Addons.Interfaces;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B01_Rewards
{
    public class BoxOpenerProxy : LocalizableMonoBehaviour
    {
        [Header("Common")]
        public AvailableCars AvailableCars;
        /// <summary>
        /// Switched to the reward claim view by OnRewardShow and back again by OnRewardHide.
        /// </summary>
        public B01_RewardsWindowViewController windowController;
        /// <summary>
        /// Sent together with BannerPosition on every fetch, show and hide request to the ads
        /// addons.
        /// </summary>
        public string BannerToken;

        [Header("Tap To Open")]
        public GameObject TapToOpenGO;
        public TMP_Text HeaderTitleLabel;
        public TMP_Text HeaderSubTitleLabel;
        public TMP_Text TapToOpenLabel;
        public TMP_Text ItemCountLabel;
        public MisteryBoxVisual MisteryBox;

        [Header("Reveal Items")]
        public GameObject TapToRevealGO;
        public GameObject RevealItemPrefab;
        public Transform RevealItemParent;
        public TMP_Text OpenFasterLabel;

        [Header("Resume")]
        public GameObject ResumeGO;
        public GameObject ResumeItemPrefab;
        public Transform ResumeItemParent;
        public TMP_Text ContinueLabel;

        public GameObject scrollStopper_Begin;
        public GameObject scrollStopper_End;
        public ScrollRect scrollRectThing;
        /// <summary>
        /// Position applied by the parameterless SetScrollPosition that OnEnable queues;
        /// PlaceScrollStoppers resets it to 0 and nothing else in this class writes it.
        /// </summary>
        public float scrollposition;

        [Header("Banner Configuration")]
        public BannerPlacement BannerPosition = BannerPlacement.BOTTOM;

        public Animator continueButtonAnimation;

        /// <summary>
        /// Raised at the end of a successful continue, after the unlocker is dropped and while this
        /// object is still active; unlocker slots subscribe before opening a box and remove
        /// themselves in their handler.
        /// </summary>
        public readonly ContinueEvent OnContinueEvent = new ContinueEvent();
        /// <summary>
        /// Set by SetUnlocker and nulled after a successful continue; the reveal and continue
        /// handlers dereference it, so SetUnlocker must have run first.
        /// </summary>
        private RewardUnlocker m_unlocker;
        /// <summary>
        /// Index of the next reward the reveal view will show; Clear puts it back to 0.
        /// </summary>
        private int m_revealIndex;
        private GameObject m_revealGO;
        /// <summary>
        /// Resume cards in the box's reward order, owned here and destroyed by Clear; its count is
        /// also the target that NewCardRevealed compares against.
        /// </summary>
        private List<GameObject> m_resumeRewards = new List<GameObject>();


        /// <summary>
        /// Counts NewCardRevealed calls; Clear leaves it alone and only ResetCardRevealedStatus
        /// zeroes it.
        /// </summary>
        private int cardsRevealedCounter = 0;
        public float revealCardDelay = 0.3f;
        /// <summary>
        /// Added to the normalized scroll position on each step of MoveScrollAnimation, one step
        /// every animationUpdateRate real-time seconds.
        /// </summary>
        public float animationStep = 0.01f;
        public float animationUpdateRate = 0.02f;
        
        protected override bool AutoTranslateOnEnable
        {
            get { return true; }
        }

        protected override void DoTranslateImpl()
        {
            HeaderTitleLabel.text = TranslationMgr.GetString("STR_NEW_CRATE_UNLOCKED");
            HeaderSubTitleLabel.text = TranslationMgr.GetString("STR_GACHA_OPEN_NOW");
            TapToOpenLabel.text = TranslationMgr.GetString("STR_GACHA_TAP_TO_OPEN");
            ContinueLabel.text = TranslationMgr.GetString("STR_CONTINUE_BUTTON");
        }

        void Awake()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Invoke cannot pass arguments, so the name selects the parameterless overload that
            // applies scrollposition; even with a zero delay it goes through Unity's invoke
            // scheduling instead of running inside OnEnable.
            Invoke("SetScrollPosition", (0.0f));
        }

        /// <summary>
        /// Hides every window of the UI backend if that addon is registered, then moves the window
        /// controller to the reward claim view; the controller call runs even when the addon is
        /// missing.
        /// </summary>
        public void OnRewardShow()
        {
            var ui = GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
            if (ui != null)
            {
                ui.WindowManager.HideAllWindows();
            }
            windowController.GoToRewardClaim();
        }

        /// <summary>
        /// Mirror of OnRewardShow: shows the windows again and moves the controller back from the
        /// reward claim view.
        /// </summary>
        public void OnRewardHide()
        {
            var ui = GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
            if (ui != null)
            {
                ui.WindowManager.ShowAllWindows();
            }
            windowController.BackFromRewardClaim();
        }

        /// <summary>
        /// Shows a new box. The unlocker is stored first because LoadItemProxy reads its
        /// ShouldGiveDoubleQuantity for each card. The cast of its reward throws
        /// InvalidCastException for anything but a RewardItemMisteryBox, and by then m_unlocker has
        /// already been replaced.
        /// </summary>
        public void SetUnlocker(RewardUnlocker _unlocker)
        {
            m_unlocker = _unlocker;

            var reward = ((RewardItemMisteryBox)_unlocker.Reward);
            // Destroys the reveal card and resume cards of any previous box so they don't mix with
            // the new ones.
            Clear();

            ItemCountLabel.text = reward.Rewards.Count.ToString();
            // Zeroes the reveal count and puts the continue button animator back in its initial
            // state before the new cards exist.
            ResetCardRevealedStatus();
            foreach (RewardItem r in reward.Rewards)
            {
                m_resumeRewards.Add(LoadItemProxy(ResumeItemPrefab, ResumeItemParent, r));
                m_resumeRewards[m_resumeRewards.Count - 1].GetComponent<RewardCarItemProxy>().boxOpenerManager = this;
                
            }
            // Runs after the cards are created so the stoppers end up as the first and last
            // children around them.
            PlaceScrollStoppers();

            MisteryBox.SetRewardVisualRepresentation(_unlocker.Reward);

            MisteryBox.StartIdleAnimation();

            TapToOpenGO.SetActive(true);
            TapToRevealGO.SetActive(false);
                
            // Resume cards stay hidden until the box is opened; activating this object then runs
            // OnEnable, which queues the deferred scroll reset.
            ShowResumeCards(false);
            gameObject.SetActive(true);
            
            OnRewardShow();
            SetScrollPosition((0.0f));
        }

        public void OnPlayFullOpenAnimationClick()
        {
            MisteryBox.StartFullOpenAnimation();
        }

        /// <summary>
        /// Goes straight from the closed box to the resume view with every card, and the reveal
        /// view stays hidden. The banner is fetched before its show request is sent.
        /// </summary>
        public void OnTapToOpenClick()
        {
            TapToOpenGO.SetActive(false);
            TapToRevealGO.SetActive(false);
            SetScrollPosition((0.0f));
            ShowResumeCards(true);
            OnRewardShow();

            RequestFetchBannerAd();
            ShowBannerAd(true);
        }

        public void OnFastRevealClick()
        {
            // true selects the staggered coroutine path rather than starting every card's
            // animation at once.
            RevealAllCards(true);
            SetScrollPosition((0.0f));
        }

        /// <summary>
        /// Each tap replaces the single card in the reveal view with the next reward and hides the
        /// resume view. For a box of 3 rewards, taps one to three show rewards 0, 1 and 2; the
        /// fourth tap finds index 3 at or past the count of 3 and runs the fast reveal instead.
        /// </summary>
        public void OnTapToRevealClick()
        {
            var reward = ((RewardItemMisteryBox)m_unlocker.Reward);

            if (m_revealIndex >= reward.Rewards.Count)
            {
                OnFastRevealClick();
                return;
            }

            // Reveal the current reward
            if (m_revealGO != null)
            {
                Destroy(m_revealGO);
            }

            m_revealGO = LoadItemProxy(RevealItemPrefab, RevealItemParent, reward.Rewards[m_revealIndex]);
            // Zeroes the local position so the card sits at the reveal parent's origin, whatever
            // position the prefab stored.
            m_revealGO.transform.localPosition = Vector3.zero;
            m_revealGO.GetComponent<RewardCarItemProxy>().StartAnimation();
            m_revealIndex++;
            TapToOpenGO.SetActive(false);
            TapToRevealGO.SetActive(true);
            ShowResumeCards(false);
        }

        /// <summary>
        /// Gacha unlockers are claimed through ClaimGachaFromUnlocker and others through
        /// ClaimRewardFromUnlocker. A false result returns at once and leaves the cards, the
        /// unlocker and the screen as they were. On success the banner is hidden with a refresh,
        /// the pending reward is removed, the cards are destroyed and the windows restored, and
        /// OnContinueEvent is raised before this object deactivates.
        /// </summary>
        public void OnTapContinueClick()
        {
            // The cast throws if the current user's reward addon data is of another type.
            var rewardData = (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN);

            if (m_unlocker is GachaUnlocker)
            {
                var gacha = ((GachaUnlocker)m_unlocker);

                if (!rewardData.ClaimGachaFromUnlocker(gacha))
                {
                    return;
                }
            }
            else
            {
                // The analytics event is sent only once the claim has succeeded.
                if (!rewardData.ClaimRewardFromUnlocker(m_unlocker))
                {
                    return;
                }
                new ItemClaimedAnalyticsAction(((RewardItemMisteryBox)m_unlocker.Reward), m_unlocker.ShouldGiveDoubleQuantity).Send();
            }
            
            // AD BANNER HANDLING //
            ShowBannerAd(false, true);
            // AD BANNER HANDLING END //

            rewardData.RemovePending2ClaimReward(m_unlocker.Reward);
            Clear();
            // m_unlocker is dropped only after RemovePending2ClaimReward has read its reward.
            m_unlocker = null;
            OnRewardHide();
            OnContinueEvent.Invoke();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Resets the reveal state and destroys all cards; Unity's Destroy takes effect at the end
        /// of the frame, while the list is emptied at once.
        /// </summary>
        private void Clear()
        {
            m_revealIndex = 0;

            if (m_revealGO != null)
            {
                Destroy(m_revealGO);
                m_revealGO = null;
            }

            foreach (var r in m_resumeRewards)
            {
                Destroy(r);
                
            }
            
            m_resumeRewards.Clear();
        }

        /// <summary>
        /// Instantiates a card prefab, which must carry RewardCarItemProxy, under the given parent.
        /// Passing false to SetParent keeps the prefab's local layout instead of its world
        /// position. m_unlocker must already be set because its double-quantity flag is read here.
        /// </summary>
        private GameObject LoadItemProxy(GameObject _prefab, Transform _parent, RewardItem _reward)
        {
            var go = Instantiate(_prefab);
            go.transform.SetParent(_parent, false);
            var script = go.GetComponent<RewardCarItemProxy>();
            script.boxOpenerManager = this;
            script.SetReward(_reward, m_unlocker.ShouldGiveDoubleQuantity, AvailableCars);
            return go;
        }

        /// <summary>
        /// Assigning transform.parent keeps each stopper's world position while moving it under the
        /// resume parent; moving them to first and last sibling places the two stoppers around
        /// every card.
        /// </summary>
        private void PlaceScrollStoppers()
        {
            scrollStopper_Begin.transform.parent = ResumeItemParent.transform;
            scrollStopper_End.transform.parent = ResumeItemParent.transform;
            scrollStopper_Begin.transform.SetAsFirstSibling();
            scrollStopper_End.transform.SetAsLastSibling();
            scrollposition = 0.0f;
        }

        /// <summary>
        /// Applies an explicit normalized horizontal position, where 0 is the left end of the card
        /// strip.
        /// </summary>
        private void SetScrollPosition(float position)
        {
            scrollRectThing.horizontalNormalizedPosition = position;
        }

        private void SetScrollPosition()
        {
            scrollRectThing.horizontalNormalizedPosition = scrollposition;
        }

        /// <summary>
        /// false starts every card's animation at once; true restarts the two coroutines, which
        /// stagger the cards and scroll the strip.
        /// </summary>
        private void RevealAllCards(bool oneByOne)
        {
            if (!oneByOne)
            {
                for (int i = 0; i < m_resumeRewards.Count; i++)
                    m_resumeRewards[i].GetComponent<RewardCarItemProxy>().StartAnimation();
            }
            else
            {
                // String-named coroutines, so they can only be stopped by name. Calling this again
                // stops the running pair before starting another.
                StopCoroutine("RevealAllCardsCoroutine");
                StopCoroutine("MoveScrollAnimation");
                StartCoroutine("RevealAllCardsCoroutine");
                StartCoroutine("MoveScrollAnimation");
            }
        }

        /// <summary>
        /// WaitForSecondsRealtime ignores Time.timeScale. With 5 cards and a revealCardDelay of
        /// 0.3, the animations start at about 0, 0.3, 0.6, 0.9 and 1.2 seconds.
        /// </summary>
        IEnumerator RevealAllCardsCoroutine()
        {
                for (int i = 0; i < m_resumeRewards.Count; i++)
                {
                    m_resumeRewards[i].GetComponent<RewardCarItemProxy>().StartAnimation();
                    yield return new WaitForSecondsRealtime(revealCardDelay);
                }
            
        }

        /// <summary>
        /// Waits twice revealCardDelay, then moves the strip from 0 toward 1.3 by animationStep
        /// every animationUpdateRate real seconds. With the defaults of 0.3, 0.01 and 0.02, that is
        /// a 0.6 second wait followed by about 130 steps, roughly 2.6 seconds of scrolling.
        /// </summary>
        IEnumerator MoveScrollAnimation()
        {
            float position = 0.0f;
            float targetPosition = 1.3f;
            yield return new WaitForSecondsRealtime(revealCardDelay*2);
            while (position < targetPosition)
            {
                position += animationStep;
                scrollRectThing.horizontalNormalizedPosition = position;
                yield return new WaitForSecondsRealtime(animationUpdateRate);
            }
        }

        /// <summary>
        /// Counts revealed cards and sets the continue button animator's ChangeButton flag once the
        /// count reaches the number of resume cards; because the check uses &gt;=, later calls keep
        /// the flag set.
        /// </summary>
        public void NewCardRevealed()
        {
            cardsRevealedCounter++;
            if (cardsRevealedCounter >= m_resumeRewards.Count)
            {
                continueButtonAnimation.SetBool("ChangeButton", true);
            }
            
        }

        /// <summary>
        /// Called from SetUnlocker before a new box's cards are built.
        /// </summary>
        public void ResetCardRevealedStatus()
        {
            cardsRevealedCounter = 0;
            continueButtonAnimation.SetBool("ChangeButton", false);

        }
        
        public void ShowResumeCards(bool active)
        {
            ResumeGO.SetActive(active);
        }

        /// <summary>
        /// Parameterless UnityEvent subclass, marked serializable so Unity can store it.
        /// </summary>
        [System.Serializable]
        public class ContinueEvent : UnityEvent
        { }

        /// <summary>
        /// Sends a show or hide request for this placement and token to each registered ads addon;
        /// refreshBanner is used only when hiding, and with no addons nothing happens.
        /// </summary>
        public void ShowBannerAd(bool ShowBanner, bool refreshBanner = false)
        {
            var list = GameApp.Instance.GetAddons<IRevenueAdsAddon>();
            foreach( var iRevenue in list)
            {
                if (ShowBanner)
                {
                    iRevenue.RequestShowBannerAd(BannerPosition, BannerToken);
                }
                else
                {
                    iRevenue.RequestHideBannerAd(refreshBanner, BannerPosition, BannerToken);
                }
            }
        }
        /// <summary>
        /// Asks each ads addon to load a banner for this placement and token.
        /// </summary>
        public void RequestFetchBannerAd()
        {
            var list = GameApp.Instance.GetAddons<IRevenueAdsAddon>();
            foreach (var iRevenue in list)
            {
                iRevenue.RequestFetchBannerAd(BannerPosition, BannerToken);
            }
        }
        /// <summary>
        /// Sends the same request as ShowBannerAd(false, true): a hide with refresh to every ads
        /// addon.
        /// </summary>
        public void RequestRefreshBannerAd()
        {
            var list = GameApp.Instance.GetAddons<IRevenueAdsAddon>();
            foreach (var iRevenue in list)
            {
                iRevenue.RequestHideBannerAd(true, BannerPosition, BannerToken);
            }
        }
    }
}
