/*
 * Holds one VALVAREXFTUEAction per first-time hint, each created along with this object, so a
 * fresh save starts with every hint not done. Because VALVAREXSlot keeps this object, the done
 * flags are saved with the slot. Each hint is read and updated through its own field, so adding a
 * hint means adding a field here.
 */
using System;

namespace DRATAVIO.VALVAREX.SaveGame.Data
{
    /// <summary>
    /// The first-time hints of the game, each with its done state.
    /// </summary>
    [Serializable]
    public class VALVAREXFTUEData
    {
        public VALVAREXFTUEAction Need2Show_B01_Rewards_Panel = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_B01_QueueOpenOfBox_Arrow = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_B02_CanPurchaseSecondCar_ScrollArrow = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_C03_Upgrade_Panel = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_C03_ShouldUpgradeCar_SpeedArrow = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_C03_ShouldUpgradeCar_BrakeArrow = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_C03_ShouldUpgradeCar_ControlArrow = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_C06_Welcome_PopUp = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_C06_CanPurchaseSecondCar_Panel = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_C06_RewardArrow = new VALVAREXFTUEAction();
        public VALVAREXFTUEAction Need2Show_C06_CanOpenBoxToast = new VALVAREXFTUEAction();
    }
}
