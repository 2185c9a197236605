using UnityEngine.Events;

namespace GameLibrary.Core.UI.Input.Model.Navigation
{
    /// <summary>
    /// A back input that raises OnBackEvent, for a window where back does something other than go
    /// back; while disabled (its window covered) a press does nothing.
    /// </summary>
    public class InputBackEvent : GUIInputBack
    {
        public InputEvent OnBackEvent = new InputEvent();

        //-----------------------------------------------------------------------------

        public override void Action()
        {
            if (enabled && m_windowMgr != null && m_windowMgr.IsReady && m_button.interactable)
            {
                OnBackEvent.Invoke();
            }
        }

        //-----------------------------------------------------------------------------

        [System.Serializable]
        public class InputEvent : UnityEvent
        {
        }
    }
}
