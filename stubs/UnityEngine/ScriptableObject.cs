// Stand-in for UnityEngine.ScriptableObject (Unity is not available here).
using System;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A data object outside the scene; CreateInstance runs its constructor, then Awake and OnEnable.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type _type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(_type, true);
            instance.SendCreationMessages();
            return instance;
        }

        internal void SendCreationMessages()
        {
            Engine.SendMessage(this, "Awake");
            Engine.SendMessage(this, "OnEnable");
        }
    }
}
