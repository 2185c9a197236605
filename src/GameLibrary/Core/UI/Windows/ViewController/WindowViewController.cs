using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Revenue.Ads.Addons.Interfaces;
using UnityEngine;

namespace GameLibrary.Core.UI.Windows.ViewController
{
    /// <summary>
    /// Base of every window. The window manager runs the hooks: on creation OnInitialize and
    /// StaticConfigure; on each show DynamicConfigure, the translation, OnPreShow, OnShow and
    /// OnForeground; OnBackground when covered; OnHide when hidden; OnTerminate when destroyed.
    /// </summary>
    public abstract class WindowViewController : LocalizableMonoBehaviour
    {
        [Header("Banner Configuration")]
        public BannerPlacement BannerPosition = BannerPlacement.BOTTOM;
        public string BannerToken;

        //-----------------------------------------------------------------------------

        /// <summary>
        /// The configuration the window was last opened with; null when opened without one.
        /// </summary>
        public WindowConfiguration Configuration { get; internal set; }

        public WindowInstance Window { get; internal set; }

        protected internal WindowManager WindowMgr { get; internal set; }

        // The manager translates each show itself, after DynamicConfigure.
        protected override bool AutoTranslateOnEnable { get { return false; } }

        //-----------------------------------------------------------------------------

        protected internal virtual void OnInitialize()
        {
        }

        protected internal virtual void OnTerminate()
        {
        }

        protected internal virtual void StaticConfigure()
        {
        }

        protected internal virtual void DynamicConfigure()
        {
        }

        protected internal virtual void OnPreShow( bool _forward )
        {
        }

        protected internal virtual void OnShow()
        {
        }

        protected internal virtual void OnHide()
        {
        }

        protected internal virtual void OnForeground()
        {
        }

        protected internal virtual void OnBackground()
        {
        }

        protected internal virtual void OnTranslate()
        {
        }

        /// <summary>
        /// Windows written against DoTranslateImpl override it; the others override OnTranslate,
        /// which this calls.
        /// </summary>
        protected override void DoTranslateImpl()
        {
            OnTranslate();
        }

        internal void Translate()
        {
            DoTranslateImpl();
        }
    }
}
