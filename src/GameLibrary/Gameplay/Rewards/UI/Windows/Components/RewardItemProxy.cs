using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;

namespace GameLibrary.Gameplay.Rewards.UI.Windows.Components
{
    /// <summary>
    /// An inventory slot of a RewardItemList: its reward, or none for an empty slot; the game's
    /// slots show it in UpdateUIState; a tap starts its unlock.
    /// </summary>
    public class RewardItemProxy : ProxyListItem<RewardItem>
    {
        //-----------------------------------------------------------------------------

        /// <summary>
        /// Starts unlocking the slot's reward, when an unlocker slot is free.
        /// </summary>
        public void StartUnlockClick()
        {
            ((RewardBackendAddon)GameApp.Instance.GetAddon<IBackendAddon>(RewardBackendAddon.ADDON_TOKEN)).Start2UnlockFromInventory(Item);
        }

        //-----------------------------------------------------------------------------

        protected override void DoTranslateImpl()
        {
        }

        protected override void SetDataImpl()
        {
            UpdateUIState();
        }

        // Every slot is listed.
        protected override bool WillBeFiltered( string _text )
        {
            return false;
        }

        protected virtual void UpdateUIState()
        {
        }
    }
}
