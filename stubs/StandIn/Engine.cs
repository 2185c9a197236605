// Stand-in for the Unity engine core: object registry, messages, frame loop, destruction (Unity is not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// The engine's state: live objects, pending Starts, coroutines, Invokes and destroys, and the frame that runs them.
    /// </summary>
    internal static class Engine
    {
        internal const double TimeEpsilon = 1e-5;

        internal static readonly List<string> s_errors = new List<string>();
        internal static readonly List<MonoBehaviour> s_pendingStarts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static int s_activity;
        internal static string s_sceneName = "";

        private static readonly List<Object> s_objects = new List<Object>();
        private static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();
        private static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        private static string s_pendingScene;
        private static int s_nextId;

        /// <summary>
        /// A method Invoke()d by name, waiting for its time.
        /// </summary>
        private sealed class PendingInvoke
        {
            public MonoBehaviour Owner;
            public string MethodName;
            public double Due;
            public int Frame;
        }

        /// <summary>
        /// An object Destroy()ed, waiting for the end of the frame (or its delay).
        /// </summary>
        private sealed class PendingDestroy
        {
            public Object Target;
            public double Due;
        }

        //-----------------------------------------------------------------------------

        internal static int Register(Object _object)
        {
            s_objects.Add(_object);
            return ++s_nextId;
        }

        internal static void RemoveReference<T>(List<T> _list, T _item)
        {
            int index = _list.FindIndex(entry => ReferenceEquals(entry, _item));
            if (index >= 0)
            {
                _list.RemoveAt(index);
            }
        }

        // The parameterless method of that name, most derived first, private included.
        internal static MethodInfo FindMethod(Type _type, string _name)
        {
            (Type, string) key = (_type, _name);
            MethodInfo method;
            if (!s_methods.TryGetValue(key, out method))
            {
                for (Type type = _type; type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethod(_name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                }
                s_methods[key] = method;
            }
            return method;
        }

        // Calls a lifecycle message if the object declares it; exceptions are logged, as Unity does.
        internal static void SendMessage(Object _target, string _name)
        {
            MethodInfo method = FindMethod(_target.GetType(), _name);
            if (method == null)
            {
                return;
            }
            object result = Call(method, _target);
            MonoBehaviour behaviour = _target as MonoBehaviour;
            // Here any message that returns an IEnumerator, Update included, is run as a
            // coroutine. Unity does this for Start and some event messages, but not for Update.
            if (result is System.Collections.IEnumerator && (object)behaviour != null)
            {
                behaviour.StartCoroutine((System.Collections.IEnumerator)result);
            }
        }

        internal static object Call(MethodInfo _method, object _target)
        {
            try
            {
                return _method.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                return null;
            }
        }

        //-----------------------------------------------------------------------------

        internal static void QueueInvoke(MonoBehaviour _owner, string _methodName, float _delay)
        {
            s_invokes.Add(new PendingInvoke { Owner = _owner, MethodName = _methodName, Due = Time.s_time + _delay, Frame = Time.s_frameCount });
        }

        internal static void CancelInvokes(MonoBehaviour _owner)
        {
            s_invokes.RemoveAll(entry => ReferenceEquals(entry.Owner, _owner));
        }

        private static bool IsDue(PendingInvoke _invoke)
        {
            return Time.s_frameCount > _invoke.Frame && Time.s_time + TimeEpsilon >= _invoke.Due;
        }

        //-----------------------------------------------------------------------------

        internal static void QueueDestroy(Object _object, float _delay)
        {
            if ((object)_object == null || _object.m_destroyed)
            {
                return;
            }
            s_destroys.Add(new PendingDestroy { Target = _object, Due = Time.s_time + _delay });
        }

        internal static void DestroyNow(Object _object)
        {
            if ((object)_object == null || _object.m_destroyed || _object.m_destroying)
            {
                return;
            }
            _object.m_destroying = true;
            s_activity++;
            if (_object is GameObject)
            {
                DestroyGameObject((GameObject)_object);
            }
            else if (_object is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (_object is Component)
            {
                DestroyComponent((Component)_object);
            }
            else
            {
                if (_object is ScriptableObject)
                {
                    SendMessage(_object, "OnDisable");
                    SendMessage(_object, "OnDestroy");
                }
                _object.m_destroyed = true;
            }
        }

        private static void DestroyComponent(Component _component)
        {
            MonoBehaviour behaviour = _component as MonoBehaviour;
            if ((object)behaviour != null)
            {
                behaviour.Deactivate();
                behaviour.StopAllCoroutines();
                CancelInvokes(behaviour);
                if (behaviour.m_awoken)
                {
                    SendMessage(behaviour, "OnDestroy");
                }
            }
            _component.m_destroyed = true;
            RemoveReference(_component.m_gameObject.m_components, _component);
        }

        private static void DestroyGameObject(GameObject _gameObject)
        {
            List<GameObject> hierarchy = new List<GameObject>();
            CollectHierarchy(_gameObject, hierarchy);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject node in hierarchy)
            {
                node.m_destroying = true;
                foreach (Component component in node.m_components)
                {
                    component.m_destroying = true;
                    if (component is MonoBehaviour)
                    {
                        behaviours.Add((MonoBehaviour)component);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_destroyed)
                {
                    behaviour.Deactivate();
                    behaviour.StopAllCoroutines();
                    CancelInvokes(behaviour);
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_destroyed && behaviour.m_awoken)
                {
                    SendMessage(behaviour, "OnDestroy");
                }
            }
            // Marks the hierarchy as it is now (OnDestroy may have changed it).
            hierarchy.Clear();
            CollectHierarchy(_gameObject, hierarchy);
            foreach (GameObject node in hierarchy)
            {
                foreach (Component component in node.m_components)
                {
                    if (component is MonoBehaviour && !component.m_destroyed)
                    {
                        ((MonoBehaviour)component).StopAllCoroutines();
                        CancelInvokes((MonoBehaviour)component);
                    }
                    component.m_destroyed = true;
                }
                node.m_destroyed = true;
            }
            Transform parent = _gameObject.m_transform.m_parent;
            if ((object)parent != null)
            {
                RemoveReference(parent.m_children, _gameObject.m_transform);
                _gameObject.m_transform.m_parent = null;
            }
        }

        private static void CollectHierarchy(GameObject _gameObject, List<GameObject> _result)
        {
            _result.Add(_gameObject);
            foreach (Transform child in _gameObject.m_transform.m_children)
            {
                CollectHierarchy(child.m_gameObject, _result);
            }
        }

        //-----------------------------------------------------------------------------

        // Live objects of the type, in creation order; components and GameObjects only when active in the scene.
        internal static List<Object> FindObjects(Type _type, bool _firstOnly)
        {
            List<Object> result = new List<Object>();
            int count = s_objects.Count;
            for (int i = 0; i < count; i++)
            {
                Object candidate = s_objects[i];
                if (candidate.m_destroyed || !_type.IsInstanceOfType(candidate))
                {
                    continue;
                }
                GameObject owner = candidate is Component ? ((Component)candidate).m_gameObject : candidate as GameObject;
                if (((object)owner == null && candidate is Component) || ((object)owner != null && !owner.activeInHierarchy))
                {
                    continue;
                }
                result.Add(candidate);
                if (_firstOnly)
                {
                    break;
                }
            }
            return result;
        }

        // Live GameObjects, in creation order; inactive ones too when asked.
        internal static List<GameObject> LiveGameObjects(bool _inactiveToo = false)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (Object candidate in s_objects.ToArray())
            {
                GameObject gameObject = candidate as GameObject;
                if ((object)gameObject != null && !gameObject.m_destroyed && (_inactiveToo || gameObject.activeInHierarchy))
                {
                    result.Add(gameObject);
                }
            }
            return result;
        }

        //-----------------------------------------------------------------------------

        internal static Object Instantiate(Object _original, Transform _parent)
        {
            if ((object)_original == null || _original.m_destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (_original is GameObject)
            {
                return InstantiateGameObject((GameObject)_original, _parent);
            }
            if (_original is Component)
            {
                GameObject clone = InstantiateGameObject(((Component)_original).m_gameObject, _parent);
                // This returns the clone's first component of that type. Unity returns the copy of
                // the very component passed, which differs when the object holds several
                // components of one type.
                return clone.GetComponent(_original.GetType());
            }
            Object copy = (Object)Activator.CreateInstance(_original.GetType(), true);
            Serialization.CopySerializedFields(_original, copy);
            copy.m_name = _original.m_name + "(Clone)";
            if (copy is ScriptableObject)
            {
                ((ScriptableObject)copy).SendCreationMessages();
            }
            return copy;
        }

        private static GameObject InstantiateGameObject(GameObject _original, Transform _parent)
        {
            if (_original.m_prefabType != null)
            {
                return Prefabs.Build(_original.m_prefabType, _parent, _original.m_activeSelf, _original.m_prefabValues,
                    _original.m_prefabValues == null ? null : _original.m_name);
            }
            List<Type> types = new List<Type>();
            foreach (Component component in _original.m_components)
            {
                if (!(component is Transform))
                {
                    types.Add(component.GetType());
                }
            }
            // An object without a prefab type is rebuilt from its name and component types alone.
            // Field values of its components and its children are not copied, unlike Unity, which
            // clones the whole hierarchy with its serialized values.
            return Prefabs.BuildFrom(_original.m_name, types, _parent, _original.m_activeSelf);
        }

        //-----------------------------------------------------------------------------

        internal static void RequestScene(string _sceneName)
        {
            s_pendingScene = _sceneName;
        }

        private static void LoadPendingScene()
        {
            string sceneName = s_pendingScene;
            s_pendingScene = null;
            s_activity++;
            foreach (Object candidate in s_objects.ToArray())
            {
                GameObject gameObject = candidate as GameObject;
                if ((object)gameObject != null && !gameObject.m_destroyed && !gameObject.m_template
                    && (object)gameObject.m_transform.m_parent == null && !gameObject.m_dontDestroyOnLoad)
                {
                    DestroyNow(gameObject);
                }
            }
            s_sceneName = sceneName;
            string path = Path.Combine(Assets.Root, "Scenes", sceneName + ".json");
            if (!File.Exists(path))
            {
                // When the scene file is missing, the old roots are already destroyed and the
                // scene name has changed, but nothing is built. Unity instead logs an error and
                // leaves the current scene loaded when it can't load a scene.
                return;
            }
            JArray roots = (JArray)Serialization.ReadJson(path)["Roots"];
            foreach (JToken root in roots ?? new JArray())
            {
                Type type = Serialization.ResolveType((string)root, typeof(Component));
                if (type == null)
                {
                    Debug.LogError("Scenes/" + sceneName + ".json: unknown component type '" + root + "'");
                    continue;
                }
                Prefabs.Build(type);
            }
        }

        //-----------------------------------------------------------------------------

        // One frame; returns false when nothing happened and nothing is pending.
        internal static bool RunFrame(float _dt)
        {
            int activity = s_activity;
            Time.Advance(_dt);

            MonoBehaviour[] starts = s_pendingStarts.ToArray();
            s_pendingStarts.Clear();
            foreach (MonoBehaviour behaviour in starts)
            {
                behaviour.m_startQueued = false;
                if (!behaviour.m_destroyed && !behaviour.m_started && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_started = true;
                    s_activity++;
                    SendMessage(behaviour, "Start");
                }
            }

            SendToStarted("Update");

            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                coroutine.Step();
            }

            foreach (PendingInvoke invoke in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(invoke) || !IsDue(invoke))
                {
                    continue;
                }
                s_invokes.Remove(invoke);
                if (invoke.Owner.m_destroyed)
                {
                    continue;
                }
                s_activity++;
                MethodInfo method = FindMethod(invoke.Owner.GetType(), invoke.MethodName);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + invoke.Owner.GetType().Name + "." + invoke.MethodName + " couldn't be called.");
                    continue;
                }
                Call(method, invoke.Owner);
            }

            SendToStarted("LateUpdate");

            // Unity's immediate-mode pass: each OnGUI draws its labels and buttons anew.
            GUI.s_drawn.Clear();
            // OnGUI is sent once per frame here. Unity sends it at least twice per frame, for
            // layout and repaint, and again for each input event.
            SendToStarted("OnGUI");
            GUI.s_pressed = null;

            for (int pass = 0; pass < 100; pass++)
            {
                List<PendingDestroy> due = s_destroys.FindAll(entry => Time.s_time + TimeEpsilon >= entry.Due);
                if (due.Count == 0)
                {
                    break;
                }
                s_destroys.RemoveAll(entry => due.Contains(entry));
                foreach (PendingDestroy entry in due)
                {
                    DestroyNow(entry.Target);
                }
            }

            if (s_pendingScene != null)
            {
                LoadPendingScene();
            }

            s_objects.RemoveAll(entry => entry.m_destroyed);
            Input.EndFrame();

            bool pending = s_pendingStarts.Exists(behaviour => !behaviour.m_destroyed && behaviour.isActiveAndEnabled)
                || s_invokes.Exists(IsDueNextFrame)
                || s_destroys.Exists(entry => Time.s_time + TimeEpsilon >= entry.Due)
                || s_pendingScene != null;
            return pending || activity != s_activity;
        }

        private static bool IsDueNextFrame(PendingInvoke _invoke)
        {
            return Time.s_time + TimeEpsilon >= _invoke.Due;
        }

        private static void SendToStarted(string _message)
        {
            int count = s_objects.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour behaviour = s_objects[i] as MonoBehaviour;
                if ((object)behaviour != null && !behaviour.m_destroyed && behaviour.m_started && behaviour.isActiveAndEnabled)
                {
                    GUI.s_drawing = behaviour.m_gameObject;
                    SendMessage(behaviour, _message);
                }
            }
        }

        //-----------------------------------------------------------------------------

        internal static void Reset()
        {
            foreach (Object candidate in s_objects.ToArray())
            {
                GameObject gameObject = candidate as GameObject;
                if ((object)gameObject != null && !gameObject.m_destroyed && !gameObject.m_template && (object)gameObject.m_transform.m_parent == null)
                {
                    DestroyNow(gameObject);
                }
            }
            foreach (Object candidate in s_objects.ToArray())
            {
                if (candidate is ScriptableObject)
                {
                    DestroyNow(candidate);
                }
            }
            foreach (Object candidate in s_objects.ToArray())
            {
                candidate.m_destroyed = true;
            }
            s_objects.Clear();
            s_pendingStarts.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroys.Clear();
            s_pendingScene = null;
            s_sceneName = "";
            s_errors.Clear();
            s_activity = 0;
            Time.Reset();
            Assets.Reset();
            GUI.s_drawn.Clear();
            GUI.s_pressed = null;
            Input.Fingers.Clear();
            Handheld.Vibrations = 0;
            NativePlugins.iOS.ForceTouchPlugin.Reset();
            NativePlugins.iOS.ReplayKitPlugin.Reset();
        }
    }
}
