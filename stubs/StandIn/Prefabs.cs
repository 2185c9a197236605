// Stand-in for Unity's prefabs: a component's GameObject built with its serialized fields filled (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Builds a GameObject carrying a component as Unity instantiates a prefab: Assets/Prefabs/&lt;Type&gt;.json values first,
    /// then every still-null engine-object field filled (back reference, new child, asset or placeholder), then Awake/OnEnable.
    /// </summary>
    public static class Prefabs
    {
        private const int MaxDepth = 10;

        private static readonly Dictionary<Type, GameObject> s_templates = new Dictionary<Type, GameObject>();

        public static GameObject Build(Type _componentType, Transform _parent = null)
        {
            return Build(_componentType, _parent, true);
        }

        /// <summary>The prefab asset of a component type: not live, never activated, compared != null; Instantiate builds from it.</summary>
        public static GameObject Template(Type _componentType)
        {
            GameObject template;
            if (s_templates.TryGetValue(_componentType, out template) && !template.m_destroyed)
            {
                return template;
            }
            template = new GameObject(_componentType.Name);
            template.m_template = true;
            template.m_prefabType = _componentType;
            s_templates[_componentType] = template;
            BuildComponent(template, _componentType, 0);
            return template;
        }

        //-----------------------------------------------------------------------------

        internal static GameObject Build(Type _componentType, Transform _parent, bool _activeSelf)
        {
            GameObject root = Hold(_componentType.Name, _parent);
            root.m_prefabType = _componentType;
            BuildComponent(root, _componentType, 0);
            return Release(root, _activeSelf);
        }

        // Rebuilds a GameObject that was not built from a type: same name, same component types.
        internal static GameObject BuildFrom(string _name, List<Type> _componentTypes, Transform _parent, bool _activeSelf)
        {
            GameObject root = Hold(_name, _parent);
            foreach (Type type in _componentTypes)
            {
                if ((object)root.GetComponent(type) == null)
                {
                    BuildComponent(root, type, 0);
                }
            }
            return Release(root, _activeSelf);
        }

        internal static void ClearTemplates()
        {
            s_templates.Clear();
        }

        // A new root whose hierarchy runs no lifecycle message until released. It is parented at once (still held), so
        // back references also find components above the Instantiate parent.
        private static GameObject Hold(string _name, Transform _parent)
        {
            GameObject root = new GameObject(_name);
            root.m_held = true;
            if ((object)_parent != null)
            {
                root.m_transform.SetParent(_parent, false);
            }
            return root;
        }

        // Runs Awake/OnEnable over the finished hierarchy when it is active.
        private static GameObject Release(GameObject _root, bool _activeSelf)
        {
            _root.m_activeSelf = _activeSelf;
            _root.m_held = false;
            if (_root.activeInHierarchy)
            {
                _root.ActivateHierarchy();
            }
            return _root;
        }

        private static void BuildComponent(GameObject _gameObject, Type _componentType, int _depth)
        {
            List<Component> before = new List<Component>(_gameObject.m_components);
            _gameObject.AddComponent(_componentType);
            foreach (Component component in _gameObject.m_components.ToArray())
            {
                if (!before.Exists(existing => ReferenceEquals(existing, component)))
                {
                    Fill(component, _depth);
                }
            }
        }

        private static void Fill(Component _component, int _depth)
        {
            Type type = _component.GetType();
            HashSet<string> assigned = new HashSet<string>();
            JObject json = Assets.PrefabJson(type.Name);
            if (json != null)
            {
                string source = "Prefabs/" + type.Name + ".json";
                assigned = Serialization.Apply(_component, json, source, 0, "enabled");
                JToken enabled = json["enabled"];
                if (enabled != null && _component is Behaviour)
                {
                    ((Behaviour)_component).enabled = (bool)enabled;
                }
            }
            foreach (FieldInfo field in Serialization.SerializedFields(type))
            {
                // [HideInInspector] fields cannot be wired in the inspector, so a prefab leaves them null.
                if (assigned.Contains(field.Name) || !Serialization.IsObjectType(field.FieldType)
                    || field.IsDefined(typeof(HideInInspector), true) || field.GetValue(_component) != null)
                {
                    continue;
                }
                Object value = AutoValue(_component.m_gameObject, field, _depth);
                if ((object)value != null)
                {
                    field.SetValue(_component, value);
                }
            }
            Serialization.ApplyDefaults(_component, 0);
        }

        // What the prefab would hold in an unset engine-object field.
        private static Object AutoValue(GameObject _gameObject, FieldInfo _field, int _depth)
        {
            Type type = _field.FieldType;
            if (type == typeof(GameObject))
            {
                return _depth < MaxDepth ? NewChild(_gameObject, _field.Name) : null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return _depth < MaxDepth ? NewChild(_gameObject, _field.Name).m_transform : null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (Assets.Exists(type.Name))
                {
                    ScriptableObject asset = Assets.Load(type.Name);
                    if (type.IsInstanceOfType(asset))
                    {
                        return asset;
                    }
                }
                return type.IsAbstract || type == typeof(ScriptableObject) ? null : ScriptableObject.CreateInstance(type);
            }
            if (type.IsAbstract || type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
            {
                return null;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                for (GameObject node = _gameObject; (object)node != null; node = node.ParentObject)
                {
                    Component existing = node.GetComponent(type);
                    if ((object)existing != null)
                    {
                        return existing;
                    }
                }
                if (_depth >= MaxDepth)
                {
                    return null;
                }
                GameObject child = NewChild(_gameObject, _field.Name);
                child.m_prefabType = type;
                BuildComponent(child, type, _depth + 1);
                return child.GetComponent(type);
            }
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.m_name = _field.Name;
            return placeholder;
        }

        private static GameObject NewChild(GameObject _parent, string _name)
        {
            GameObject child = new GameObject(_name);
            child.m_transform.SetParent(_parent.m_transform, false);
            return child;
        }
    }
}
