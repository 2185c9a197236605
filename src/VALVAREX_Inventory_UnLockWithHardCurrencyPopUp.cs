using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.OnLine.Time.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up that ends the unlock in progress at once for hard currency, its price from the tweaks
/// by the time left, and then has the slot open the reveal of the box.
/// </summary>
public class VALVAREX_Inventory_UnLockWithHardCurrencyPopUp : LocalizableMonoBehaviour
{
    public Transform ChestPosition;
    public Button UnlockNowButton;

    [Header("Lb References")]
    public TMP_Text lb_UnlockPopUp_Title;
    public TMP_Text lb_UnlockPopUp_TimeLeft;
    public TMP_Text lb_UnlockPopUp_Price;

    private RewardUnlocker m_reward2Unlock;
    private M300_ChestRewardsInventoryController _windowViewController;
    private VALVAREX_Inventory_RewardChest m_UI_InventoryChestSlot;
    private P305_RewardsWindowViewController m_P305_RewardsWindowViewController;
    private uint m_price;

    public void Initialize(RewardAddonUserData rewardData, RewardBackendAddon rewardAddon, int index, M300_ChestRewardsInventoryController WindowViewController, VALVAREX_Inventory_RewardChest _UI_InventoryChestSlot, RewardUnlocker _reward2Unlock, P305_RewardsWindowViewController P305_PopupController)
    {
        m_reward2Unlock = _reward2Unlock;
        _windowViewController = WindowViewController;
        m_UI_InventoryChestSlot = _UI_InventoryChestSlot;
        m_P305_RewardsWindowViewController = P305_PopupController;

        VALVAREXTweaksData tweaks = (VALVAREXTweaksData)GameApp.Instance.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data;
        m_price = tweaks.GetUnlockHardCurrencyPrice((int)m_reward2Unlock.Time2Display.TotalSeconds);

        lb_UnlockPopUp_TimeLeft.text = TimeUtils.GetDisplayTime(m_reward2Unlock.Time2Display);
        lb_UnlockPopUp_Price.text = m_price.ToString();
        UnlockNowButton.interactable = Wallet.GetQuantityOfCurrency("Hard") >= m_price;

        _windowViewController.PutChest3DVisualsInPlace(ChestPosition, m_reward2Unlock.Reward);
    }

    //---

    public void UnlockWithHardCurrency()
    {
        if (!UnlockNow(m_reward2Unlock, m_price))
        {
            return;
        }

        // Order as in the claim pop-up: reset the 3D chest, close this pop-up, then have the slot
        // open the reveal window.
        _windowViewController.ResetChest3DVisuals();
        m_P305_RewardsWindowViewController.InputBack.Action();
        m_UI_InventoryChestSlot.RewardClaimedWithHardCurrency(m_reward2Unlock);
    }

    /// <summary>
    /// Ends the unlock at once for _price hard currency and saves; false when it can't be paid.
    /// </summary>
    public static bool UnlockNow(RewardUnlocker _reward2Unlock, uint _price)
    {
        if (!Wallet.SpendOfCurrency("Hard", _price))
        {
            return false;
        }
        _reward2Unlock.SkipTime((int)_reward2Unlock.Time2Display.TotalSeconds);
        GameApp.Instance.RequestSaveGame();
        return true;
    }

    //---

    private static UserWallet Wallet
    {
        get { return GameApp.Instance.UserMgr.GetCurrentUser.Wallet; }
    }

    protected override bool AutoTranslateOnEnable
    {
        get
        {
            return true;
        }
    }

    protected override void DoTranslateImpl()
    {
        lb_UnlockPopUp_Title.text = TranslationMgr.GetString("STR_FREE_ROAM_OPEN_NOW");
    }
}
