/*
 * MonoBehaviour exposing an input field, a dropdown and public CHEAT_ methods for UI events to
 * call; each method body is empty, so calling one changes no state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    
    public class Cheats : MonoBehaviour
    {
        public TMP_InputField AdsTokenLabel;

        public Dropdown DropdownObject;

        public void CHEAT_SetSegregationGroup(int value)
        {
        }

        public void CHEAT_WatchVideo()
        {
        }

        public void CHEAT_WatchInterestitial()
        {
        }

        public void CHEAT_ShowBanner()
        {
        }

        public void CHEAT_HideBanner()
        {
        }

        public void CHEAT_ResetVideoLimits()
        {
        }
    }
}
