using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Gameplay.Challenges;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Challenges
{
    /// <summary>
    /// The start of a challenge in the action level: the car driving onto it (what its trigger
    /// does) shows the HUD's challenge toast for the challenge; driving off hides it.
    /// </summary>
    public class ChallengeStart : MonoBehaviour
    {
        public Challenge Challenge;

        //-----------------------------------------------------------------------------

        public void OnCarEnter()
        {
            ChallengeToast toast = HUDToast;
            toast.SetChallenge(Challenge);
            // Shown after the challenge is set, as the toast translates its labels on enable.
            toast.gameObject.SetActive(true);
        }

        public void OnCarExit()
        {
            HUDToast.gameObject.SetActive(false);
        }

        //-----------------------------------------------------------------------------

        private static ChallengeToast HUDToast
        {
            get
            {
                UIBackendAddon uiAddon = (UIBackendAddon)GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN);
                return uiAddon.WindowManager.CurrentWindow.Controller.GetComponentInChildren<ChallengeToast>(true);
            }
        }
    }
}
