using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Gameplay.Rewards.Addons.Data;

namespace GameLibrary.Gameplay.Rewards.UI.Windows.Components
{
    /// <summary>
    /// An inventory slot of a RewardItemList: its reward, or none for an empty slot; the game's
    /// slots show it in UpdateUIState.
    /// </summary>
    public class RewardItemProxy : ProxyListItem<RewardItem>
    {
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
