/*
 * Asset type for a bundle window configuration, created from the editor's asset menu. It holds a
 * last-chance flag, off by default, and an access point string that defaults to "unknown" unless
 * set in the asset.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.Gameplay.Rewards.Managers.Bundles.Data;
using UnityEngine;
using GameLibrary.Core.App;
using GameLibrary.Core.Utils;
using UnityEngine.UI;
using GameLibrary.Revenue.Ads.IronSource.Addons;
using TMPro;
using GameLibrary.Core.Backend;
using GameLibrary.Gameplay.Rewards.Managers.Bundles;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Core.UI.Windows;
using GameLibrary.Core.Audio.Managers;
using GameLibrary.Revenue.Ads;
using GameLibrary.Analytics.Addons;
using GameLibrary.Gameplay.Rewards;
using GameLibrary.Core.Debugging;

namespace DRATAVIO.VALVAREX.UI.Windows {
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/B11_Bundle")]
    public class B11_BundleWindowViewConfiguration : GameLibrary.Core.UI.Windows.ViewController.WindowConfiguration {
        public bool IsLastChance = false;

        public string AccessPoint = "unknown";
    }
}
