/*
 * Popup window controller that adds nothing, so all its behaviour comes from
 * PopupWindowViewController.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Gameplay.Feeds.Addons;
using GameLibrary.Gameplay.Feeds.Addons.Config;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B10_NewsFeedWindowViewController : PopupWindowViewController
    {
        
    }
}
