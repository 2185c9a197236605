using UnityEngine;

namespace GameLibrary.Core.Log
{
    /// <summary>
    /// The framework's log: errors go to Unity's console.
    /// </summary>
    public static class DebugLog
    {
        public static void LogError( string _message )
        {
            Debug.LogError(_message);
        }
    }
}
