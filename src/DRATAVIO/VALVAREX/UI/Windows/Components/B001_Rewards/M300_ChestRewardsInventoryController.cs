/*
 * Initialize stores the reward data, the addon and the window manager, and subscribes to unlock
 * start, unlock end and reveal close. DynamicConfigure then gives those values to every chest slot
 * along with its index, so Initialize has to run first. Each frame the slots' timers advance, and
 * any of the three events makes every slot check its state again. A single 3D box is shared:
 * PutChest3DVisualsInPlace moves it under an anchor and shows it, while ResetChest3DVisuals parks
 * it, hidden, under this panel.
 */
using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Config;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards
{
    /// <summary>
    /// The chest inventory panel of M300: one chest slot per inventory slot, their countdowns
    /// ticking, all shown again when an unlock starts or ends or the reveal closes; the chest
    /// shown in the chest pop-ups is its own.
    /// </summary>
    public class M300_ChestRewardsInventoryController : MonoBehaviour
    {
        public VALVAREX_Inventory_RewardChest[] Slots;
        public MisteryBoxVisual Chest3DVisual;
        // The reveal the slots open, shared with them.
        public P301_RewardsWindowConfiguration RevealWindowConfiguration;

        private RewardAddonUserData m_rewardData;
        private RewardBackendAddon m_rewardAddon;
        private WindowManager m_windowMgr;

        //---

        public void Initialize(RewardAddonUserData _rewardData, RewardBackendAddon _rewardAddon, WindowManager _windowMgr)
        {
            m_rewardData = _rewardData;
            m_rewardAddon = _rewardAddon;
            m_windowMgr = _windowMgr;

            // The events live on the addon's config rather than on the addon, so the config is
            // cast to RewardBackendAddonConfig to reach them.
            RewardBackendAddonConfig cfg = (RewardBackendAddonConfig)m_rewardAddon.AddonConfig;
            cfg.OnStartUnlockEvent.AddListener(CheckSlots);
            cfg.OnEndUnlockEvent.AddListener(CheckSlots);
            RevealWindowConfiguration.OnCloseClickEvent.AddListener(CheckSlots);
            // The box starts hidden and parented to this panel, so it appears only once
            // PutChest3DVisualsInPlace places it.
            ResetChest3DVisuals();
        }

        //---

        public void DynamicConfigure()
        {
            for (int i = 0; i < Slots.Length; i++)
            {
                // The index i ties each UI slot to the inventory slot at the same position.
                Slots[i].Initialize(m_rewardData, m_rewardAddon, i, this, m_windowMgr);
            }
        }

        //---

        public void PutChest3DVisualsInPlace(Transform _anchor, RewardItem _reward)
        {
            Chest3DVisual.SetRewardVisualRepresentation(_reward);
            // With worldPositionStays set to false, the box keeps its local position, rotation and
            // scale, so it sits relative to the anchor instead of keeping its old world placement.
            Chest3DVisual.transform.SetParent(_anchor, false);
            Chest3DVisual.gameObject.SetActive(true);
        }

        public void ResetChest3DVisuals()
        {
            Chest3DVisual.transform.SetParent(transform, false);
            Chest3DVisual.gameObject.SetActive(false);
        }

        //---

        private void Update()
        {
            foreach (VALVAREX_Inventory_RewardChest slot in Slots)
            {
                slot.UpdateTimers();
            }
        }

        private void OnDestroy()
        {
            // m_rewardAddon is set only by Initialize, the same call that subscribes, so an
            // uninitialized panel has no listeners to remove.
            if (m_rewardAddon != null)
            {
                RewardBackendAddonConfig cfg = (RewardBackendAddonConfig)m_rewardAddon.AddonConfig;
                cfg.OnStartUnlockEvent.RemoveListener(CheckSlots);
                cfg.OnEndUnlockEvent.RemoveListener(CheckSlots);
                RevealWindowConfiguration.OnCloseClickEvent.RemoveListener(CheckSlots);
            }
        }

        private void CheckSlots()
        {
            foreach (VALVAREX_Inventory_RewardChest slot in Slots)
            {
                slot.CheckChestSlotState();
            }
        }
    }
}
