using UnityEngine;

namespace GameLibrary.Core.Utils
{
    /// <summary>
    /// Component of which one instance is live at a time: the instance registers itself on Awake
    /// and unregisters when destroyed.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T s_instance;

        //-----------------------------------------------------------------------------

        public static T Instance { get { return s_instance; } }

        // A destroyed instance compares equal to null, so this turns false once it is gone.
        public static bool IsInstanceValid { get { return s_instance != null; } }

        //-----------------------------------------------------------------------------

        protected virtual void Awake()
        {
            s_instance = (T)this;
        }

        protected virtual void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
            }
        }
    }
}
