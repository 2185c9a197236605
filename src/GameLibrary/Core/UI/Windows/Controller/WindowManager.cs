using System.Collections.Generic;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;

namespace GameLibrary.Core.UI.Windows.Controller
{
    /// <summary>
    /// Component on the UI root: builds each window from the window database when it is opened,
    /// keeps the navigation stack and the popup stack over it, shows the loading window, and runs
    /// each window's hooks. A window that leaves both stacks is terminated and destroyed at the
    /// end of the frame, and built again when next opened.
    /// </summary>
    public class WindowManager : MonoBehaviour
    {
        public WindowDatabase Database;

        private readonly Dictionary<WindowId, WindowInstance> m_windows = new Dictionary<WindowId, WindowInstance>();
        private readonly List<WindowInstance> m_navigation = new List<WindowInstance>();
        private readonly List<WindowInstance> m_popups = new List<WindowInstance>();
        private readonly List<WindowInstance> m_leaving = new List<WindowInstance>();
        private TranslationManager m_translationMgr;
        private WindowInstance m_loading;
        private bool m_loadingShown;
        private bool m_navigating;

        //-----------------------------------------------------------------------------

        public bool Initialized { get; private set; }

        public bool IsReady { get { return Initialized && !m_navigating; } }

        public WindowInstance CurrentWindow { get { return m_navigation.Count > 0 ? m_navigation[m_navigation.Count - 1] : null; } }

        public WindowInstance CurrentPopup { get { return m_popups.Count > 0 ? m_popups[m_popups.Count - 1] : null; } }

        //-----------------------------------------------------------------------------

        public void Initialize( TranslationManager _translationMgr )
        {
            m_translationMgr = _translationMgr;
            Initialized = true;
            NavigateTo(Database.FirstWindow, null);
        }

        /// <summary>
        /// Opens a window, hiding the current one and any popup, or a popup over what is shown.
        /// With _allowReuse, a window already in the stack is returned to instead of stacked again.
        /// </summary>
        public void NavigateTo( WindowId _id, WindowConfiguration _cfg = null, bool _allowReuse = false, NavigationActionPriority _priority = NavigationActionPriority.ExecuteIfReady )
        {
            if (!IsReady)
            {
                return;
            }
            m_navigating = true;

            WindowInstance target = GetWindow(_id);
            if (target.IsPopup)
            {
                // A popup opened again is configured again where it is and moved on top.
                if (!m_popups.Remove(target))
                {
                    Top().Controller.OnBackground();
                }
                m_popups.Add(target);
                Show(target, _cfg, true);
            }
            else
            {
                CloseAllPopups();

                WindowInstance current = CurrentWindow;
                int index = m_navigation.IndexOf(target);
                bool forward = !_allowReuse || index < 0;

                if (current != null && current != target)
                {
                    Hide(current);
                }
                if (forward)
                {
                    m_navigation.Remove(target);
                    m_navigation.Add(target);
                }
                else
                {
                    for (int i = m_navigation.Count - 1; i > index; i--)
                    {
                        Leave(m_navigation[i]);
                        m_navigation.RemoveAt(i);
                    }
                }
                Show(target, _cfg, forward);
            }

            m_navigating = false;
        }

        /// <summary>
        /// Closes the top popup, or returns to the previous window; the first window stays.
        /// Transitions here are always immediate.
        /// </summary>
        public void Back( bool _immediate = false, NavigationActionPriority _priority = NavigationActionPriority.ExecuteIfReady )
        {
            if (!IsReady)
            {
                return;
            }
            m_navigating = true;

            if (CurrentPopup != null)
            {
                Close(CurrentPopup);
            }
            else if (m_navigation.Count > 1)
            {
                Hide(CurrentWindow);
                Leave(CurrentWindow);
                m_navigation.RemoveAt(m_navigation.Count - 1);
                WindowInstance previous = CurrentWindow;
                Show(previous, previous.Controller.Configuration, false);
            }

            m_navigating = false;
        }

        public void ClosePopup( WindowId _id, NavigationActionPriority _priority )
        {
            WindowInstance popup = m_popups.Find(p => p.WindowId == _id);
            if (!IsReady || popup == null)
            {
                return;
            }
            m_navigating = true;
            Close(popup);
            m_navigating = false;
        }

        /// <summary>
        /// Shows the loading window over everything, configured again when already shown.
        /// </summary>
        public void ShowLoading( WindowConfiguration _cfg )
        {
            if (m_loading == null)
            {
                m_loading = CreateWindow(Database.LoadingWindow);
            }
            m_loadingShown = true;
            Show(m_loading, _cfg, true);
        }

        public void HideLoading()
        {
            if (m_loadingShown)
            {
                m_loadingShown = false;
                Hide(m_loading);
            }
        }

        /// <summary>
        /// Hides the window under the popups, which stay shown, for a popup's full-screen view;
        /// no hook runs, as the window stays where it is in the stack. ShowAllWindows shows it again.
        /// </summary>
        public void HideAllWindows()
        {
            if (CurrentWindow != null)
            {
                CurrentWindow.Controller.gameObject.SetActive(false);
            }
        }

        public void ShowAllWindows()
        {
            if (CurrentWindow != null)
            {
                CurrentWindow.Controller.gameObject.SetActive(true);
            }
        }

        //-----------------------------------------------------------------------------

        private void LateUpdate()
        {
            for (int i = 0; i < m_leaving.Count; i++)
            {
                m_leaving[i].Controller.OnTerminate();
                Destroy(m_leaving[i].Controller.gameObject);
            }
            m_leaving.Clear();
        }

        private void OnDestroy()
        {
            LateUpdate();
            foreach (WindowInstance window in m_windows.Values)
            {
                window.Controller.OnTerminate();
            }
            if (m_loading != null)
            {
                m_loading.Controller.OnTerminate();
            }
        }

        private WindowInstance Top()
        {
            return CurrentPopup ?? CurrentWindow;
        }

        private WindowInstance GetWindow( WindowId _id )
        {
            WindowInstance window;
            if (!m_windows.TryGetValue(_id, out window))
            {
                window = CreateWindow(_id);
                m_windows[_id] = window;
            }
            return window;
        }

        private WindowInstance CreateWindow( WindowId _id )
        {
            GameObject go = Instantiate(Database.GetPrefab(_id), transform);
            go.name = _id.ToString();

            WindowViewController controller = go.GetComponent<WindowViewController>();
            WindowInstance window = new WindowInstance(_id, controller);
            controller.Window = window;
            controller.WindowMgr = this;

            controller.OnInitialize();
            controller.StaticConfigure();
            go.SetActive(false);
            return window;
        }

        private void Show( WindowInstance _window, WindowConfiguration _cfg, bool _forward )
        {
            WindowViewController controller = _window.Controller;

            controller.gameObject.SetActive(true);
            controller.transform.SetAsLastSibling();
            if (m_loadingShown && _window != m_loading)
            {
                // The loading window stays over the windows opened under it.
                m_loading.Controller.transform.SetAsLastSibling();
            }

            controller.Configuration = _cfg;
            if (_cfg != null)
            {
                _cfg.DoTranslate(m_translationMgr);
            }
            controller.DynamicConfigure();
            controller.Translate();
            controller.OnPreShow(_forward);
            if (_window != m_loading)
            {
                // The window is in place: a window its OnShow opens comes over it.
                m_navigating = false;
            }
            controller.OnShow();
            if (_window == m_loading || _window == Top())
            {
                controller.OnForeground();
            }
        }

        private void Hide( WindowInstance _window )
        {
            _window.Controller.OnBackground();
            _window.Controller.OnHide();
            _window.Controller.gameObject.SetActive(false);
        }

        private void Close( WindowInstance _popup )
        {
            bool wasTop = _popup == CurrentPopup;
            Hide(_popup);
            Leave(_popup);
            m_popups.Remove(_popup);
            if (wasTop && Top() != null)
            {
                Top().Controller.OnForeground();
            }
        }

        private void CloseAllPopups()
        {
            for (int i = m_popups.Count - 1; i >= 0; i--)
            {
                Hide(m_popups[i]);
                Leave(m_popups[i]);
            }
            m_popups.Clear();
        }

        private void Leave( WindowInstance _window )
        {
            m_windows.Remove(_window.WindowId);
            m_leaving.Add(_window);
        }
    }
}
