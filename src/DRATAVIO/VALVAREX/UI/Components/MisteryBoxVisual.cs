using System;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using UnityEngine;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Components
{
    /// <summary>
    /// The 3D box of a reward. Its look and animations are art not made here: as placeholders the
    /// animations take no time and only raise their events.
    /// </summary>
    public class MisteryBoxVisual : MonoBehaviour
    {
        [Serializable]
        public class FullOpenAnimationEvent : UnityEvent
        {
        }

        public FullOpenAnimationEvent OnFullOpenAnimationEvent = new FullOpenAnimationEvent();

        //-----------------------------------------------------------------------------

        // Placeholder: the box of each reward would take its own look.
        public void SetRewardVisualRepresentation(RewardItem _reward)
        {
        }

        // Placeholder: the box would sway while waiting to be opened.
        public void StartIdleAnimation()
        {
        }

        /// <summary>
        /// The box opens; once open, OnFullOpenAnimationEvent is raised.
        /// </summary>
        public void StartFullOpenAnimation()
        {
            OnFullOpenAnimationEvent.Invoke();
        }
    }
}
