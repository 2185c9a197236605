// Stand-in for UnityEngine.Debug (Unity is not available here).
using System;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Console logging to stderr; errors and exceptions are also recorded in StandIn.Player.Errors.
    /// </summary>
    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.Error.WriteLine(_message);
        }

        public static void LogFormat(string _format, params object[] _args)
        {
            Log(string.Format(_format, _args));
        }

        public static void LogWarning(object _message)
        {
            // Unlike Unity, which marks a warning by its log type, this stub shows the level only
            // as a text prefix.
            Console.Error.WriteLine("Warning: " + _message);
        }

        public static void LogError(object _message)
        {
            Console.Error.WriteLine("Error: " + _message);
            Engine.s_errors.Add(Convert.ToString(_message));
        }

        public static void LogErrorFormat(string _format, params object[] _args)
        {
            LogError(string.Format(_format, _args));
        }

        public static void LogException(Exception _exception)
        {
            Console.Error.WriteLine("Exception: " + _exception);
            Engine.s_errors.Add(_exception.ToString());
        }
    }
}
