using System.Collections.Generic;
using GameLibrary.Core.App;
using GameLibrary.OnLine.Analytics.Addons.Interfaces;

namespace GameLibrary.Gameplay.Challenges
{
    /// <summary>
    /// Runs the challenges: the one loaded is the current one, and its start is logged.
    /// </summary>
    public class ChallengesManager
    {
        public Challenge CurrentChallenge { get; private set; }

        //-----------------------------------------------------------------------------

        public void LoadChallenge( Challenge _challenge )
        {
            CurrentChallenge = _challenge;

            foreach (IAnalyticsAddon analytics in GameApp.Instance.GetAddons<IAnalyticsAddon>())
            {
                analytics.SendEvent("challenge_start", new Dictionary<string, object> { { "challenge", _challenge.name } });
            }
        }
    }
}
