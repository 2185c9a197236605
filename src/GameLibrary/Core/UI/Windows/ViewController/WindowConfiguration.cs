/*
 * ScriptableObject holding a window's context and translation hook: DoTranslate stores the given
 * manager and, only when it is non-null, calls the overridable DoTranslateImpl.
 */
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Database;
using UnityEngine;

namespace GameLibrary.Core.UI.Windows.ViewController
{
    [CreateAssetMenu( menuName = "Game Library/UI/Window Configuration/Generic Window" )]
    public class WindowConfiguration : ScriptableObject
    {
        //-----------------------------------------------------------------------------

        public WindowContext Context;

        protected TranslationManager m_translationMgr;

        //-----------------------------------------------------------------------------

        internal void DoTranslate( TranslationManager _translationMgr )
        {
            // Stored before the null check, so a null argument clears any earlier manager, and
            // subclasses read the current one from m_translationMgr.
            m_translationMgr = _translationMgr;

            if (m_translationMgr != null)
            {
                DoTranslateImpl();
            }
        }

        //-----------------------------------------------------------------------------

        protected virtual void DoTranslateImpl()
        {
        }
    }
}
