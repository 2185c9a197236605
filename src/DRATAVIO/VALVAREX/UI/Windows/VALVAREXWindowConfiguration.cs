/*
 * Window configuration asset, made from the Global create-menu entry, that adds a single
 * HideLoading flag.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Global")]
    public class VALVAREXWindowConfiguration : WindowConfiguration
    {
        public bool HideLoading;
    }
}
