/*
 * Shows one upgrade stat of the current slot's car on the pause screen: its icon, current level,
 * and whether the max group or the level group is shown. Initialize must be called first. It reads
 * the current car and the stat's maximum from the tweaks data, then updates the display. The
 * static labels are translated on enable.
 */
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data;
using UnityEngine;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.Core.Utils;
using GameLibrary.Core.App;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.SaveGame.Data;
using TMPro;
using UnityEngine.UI;

public class PauseUpgradeStatItem: LocalizableMonoBehaviour
{
    [Header("Common")]
    public UpgradeType UpgradeType;
    /// <summary>
    /// Indexed by the UpgradeType value minus one, so the enum value 1 uses element 0.
    /// </summary>
    public Sprite[] UpgradeSprites;
    public Image StatIcon;

    [Header("Level")]
    public GameObject GroupLevelObject;
    public TMP_Text StatLevelLabel;
    [Header("Max Level")]
    public GameObject GroupMaxLevelObject;

    [Header("Localization")]
    public TMP_Text StatNameLabel;
    public TMP_Text LevelLabel;
    public TMP_Text MaxLevelLabel;

    private CarData m_currentCarData;
    private VALVAREXTweaksData m_tweaksData;
    private int m_maxStatLevel;

    #region LocalizableMonoBehaviour interface

    protected override bool AutoTranslateOnEnable { get { return true; } }

    #endregion

    #region Public interface
    public void Initialize()
    {

        GameApp theApp = Singleton<GameApp>.Instance;
        TweaksBackendAddon theBackendAddon = (TweaksBackendAddon)theApp.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
        UserData theUserData = theApp.UserMgr.GetCurrentUser;
        VALVAREXSlot currentSlot = theUserData.GetCurrentSlot<VALVAREXSlot>();
        m_currentCarData = currentSlot.CurrentCarData;

        m_tweaksData = (VALVAREXTweaksData) theBackendAddon.Data;
        // The maximum depends on both the car type and the stat shown by this item.
        m_maxStatLevel = m_tweaksData.GetMaxCarStat(m_currentCarData.CarType, UpgradeType);

        UpdateUI();
    }
    #endregion

    #region Internal

    private void UpdateUI()
    {
        StatIcon.sprite = UpgradeSprites[(int)UpgradeType - 1];

        int currentStatValue = GetCurrentValue();
        // Strict comparison: with a max of 5, level 5 still shows the level group and only 6
        // switches to the max group.
        bool reachedMaxValue = m_maxStatLevel < currentStatValue;
        GroupMaxLevelObject.SetActive(reachedMaxValue);
        GroupLevelObject.SetActive(!reachedMaxValue);

        // Written even when the level group is hidden.
        StatLevelLabel.text = currentStatValue.ToString();
    }

    private int GetCurrentValue()
    {
        switch (UpgradeType)
        {

            case UpgradeType.POWER:
                // Stored levels count from zero, so a stored 0 displays as level 1.
                return m_currentCarData.SpeedUpdadeLevel.StoredValue + 1;
            case UpgradeType.BRAKE:
                return m_currentCarData.BrakeUpgradeLevel.StoredValue + 1;
            case UpgradeType.HANDLING:
                return m_currentCarData.HandlingUpgradeLevel.StoredValue + 1;
        }

        // Any other UpgradeType gives -1.
        return -1;
    }

    protected override void DoTranslateImpl()
    {
        // The stat name key comes from CarUpgradeRequirement for the configured UpgradeType.
        StatNameLabel.text = TranslationMgr.GetString(CarUpgradeRequirement.GetStatName(UpgradeType));
        LevelLabel.text = TranslationMgr.GetString("STR_LEVEL");
        MaxLevelLabel.text = TranslationMgr.GetString("STR_MAX_LEVEL");
    }
    #endregion
}
