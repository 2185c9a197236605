// Stand-in for UnityEngine.Events.UnityAction (Unity is not available here).

namespace UnityEngine.Events
{
    /// <summary>
    /// A parameterless callback for a UnityEvent.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// A one-argument callback for a UnityEvent&lt;T0&gt;.
    /// </summary>
    public delegate void UnityAction<T0>(T0 arg0);
}
