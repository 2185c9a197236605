// Stand-in for UnityEngine.TouchType (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// What made a touch.
    /// </summary>
    public enum TouchType
    {
        Direct = 0,
        Indirect = 1,
        Stylus = 2
    }
}
