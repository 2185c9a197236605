// Stand-in for UnityEngine.CustomYieldInstruction (Unity is not available here).
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A wait that lasts while keepWaiting is true (checked each frame); also usable as an IEnumerator.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }
}
