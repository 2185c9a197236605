/*
 * Drives a panel's show and hide animations through an Animator, firing a trigger only when layer
 * 0 sits in the opposite looping state, so requests made mid-transition or in the wrong state
 * return false and change nothing.
 */
using UnityEngine;

namespace GameLibrary.Platform.iOS.ForceTouch
{
    [RequireComponent(typeof(Animator))]
    public class Window : MonoBehaviour
    {
        private Animator m_animator;

        private void Awake()
        {
            m_animator = GetComponent<Animator>();
        }

        public bool RequestShow()
        {
            if (IsState("HideLoopPanel"))
            {
                m_animator.SetTrigger("Show");
                return true;
            }
            return false;
        }

        public bool RequestHide()
        {
            if (IsState("ShowLoopPanel"))
            {
                m_animator.SetTrigger("Hide");
                return true;
            }
            return false;
        }

        public void CloseClick()
        {
            // The result is discarded, so a click while not fully shown does nothing.
            RequestHide();
        }

        private bool IsState(string _stateName)
        {
            return m_animator.GetCurrentAnimatorStateInfo(0).IsName(_stateName);
        }
    }
}
