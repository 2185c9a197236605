/*
 * Shows one reward slot either as an empty slot or as a filled slot with the mystery box visual,
 * and translates its three labels. OnEnable caches the reward backend's spawn manager and
 * OnDisable drops it; UpdateUIState sets the box visual only while that cache is set.
 */
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Rewards; 
using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Config;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.UI.Windows.Components;
using TMPro;
using UnityEngine;
using UnityEngine.XR.WSA;
using DRATAVIO.VALVAREX.Gameplay.Items;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B01_Rewards
{
    public class VALVAREXRewardItemProxy : RewardItemProxy
    {
        public GameObject EmptyParent;
        public TMP_Text EmptyLabel;
        
        public GameObject HaveParent;
        public TMP_Text OpenNowLabel;

        public MisteryBoxVisual MisteryBox;

        public TMP_Text UnlockLabel;

        /// <summary>
        /// Only ever checked for null; its presence gates the box visual update.
        /// </summary>
        private VALVAREXRewardSpawner m_spawnMgr;

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();

            EmptyLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_EMPTY_SLOT");
            OpenNowLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_OPEN_NOW");
            UnlockLabel.text =  TranslationMgr.GetString("STR_FREE_ROAM_UNLOCK");
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Skips the lookup when no valid GameApp exists, which leaves m_spawnMgr null.
            if (GameApp.IsInstanceValid)
            {
                GameApp app = GameApp.Instance;
                RewardBackendAddon rAddon = app.GetAddon<IBackendAddon>(RewardBackendAddon.ADDON_TOKEN) as RewardBackendAddon;
                if (rAddon != null)
                {
                    // Assumes the configured spawn manager is an VALVAREXRewardSpawner. Any other
                    // type throws here.
                    m_spawnMgr = (VALVAREXRewardSpawner)((RewardBackendAddonConfig)rAddon.AddonConfig).SpawnManager;
                }
            }
        }

        protected override void OnDisable()
        {
            // Dropped so that the next enable looks the spawn manager up again.
            m_spawnMgr = null;

            base.OnDisable();
        }

        protected override void UpdateUIState()
        {
            base.UpdateUIState();

            // A null Item shows the empty view; without a cached spawn manager, a filled slot
            // keeps whatever box visual it already had.
            bool isEmpty = Item == null;
            EmptyParent.SetActive(isEmpty);
            HaveParent.SetActive(!isEmpty);

            if (!isEmpty && m_spawnMgr != null)
            {
                MisteryBox.SetRewardVisualRepresentation(Item);
            }
        }
    }
}
