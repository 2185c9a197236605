// Stand-in for UnityEngine.AnimatorStateInfo (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// The state an Animator reports; IsName compares with its current state name.
    /// </summary>
    public struct AnimatorStateInfo
    {
        private readonly string m_stateName;

        internal AnimatorStateInfo(string _stateName)
        {
            m_stateName = _stateName;
        }

        public bool IsName(string _name)
        {
            return m_stateName == _name;
        }
    }
}
