using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Core.App.Utils
{
    /// <summary>
    /// Loads the user when enabled and then raises OnUserDataReadyEvent; it starts disabled and is
    /// enabled once the app is ready.
    /// </summary>
    public class UserLoader : MonoBehaviour
    {
        public UnityEvent OnUserDataReadyEvent = new UnityEvent();

        private void OnEnable()
        {
            GameApp.Instance.UserMgr.LoadCurrentUser();
            OnUserDataReadyEvent.Invoke();
        }
    }
}
