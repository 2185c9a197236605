// Stand-in for UnityEngine.YieldInstruction (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// Base of the values a coroutine yields to wait.
    /// </summary>
    public class YieldInstruction
    {
    }
}
