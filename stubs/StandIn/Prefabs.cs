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
    /// Builds a GameObject carrying a component as Unity instantiates a prefab: Assets/Prefabs/&lt;Type&gt;.json values first
    /// (a JSON object in a GameObject/Component field is a child object with its own values), then every still-null
    /// engine-object field filled (back reference, new child, asset or placeholder), then Awake/OnEnable.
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

        // _values (a child object's JSON values, kept so that Instantiate rebuilds it alike) override the type's prefab json.
        internal static GameObject Build(Type _componentType, Transform _parent, bool _activeSelf, JObject _values = null, string _name = null)
        {
            GameObject root = Hold(_name ?? _componentType.Name, _parent);
            root.m_prefabType = _componentType;
            root.m_prefabValues = _values;
            BuildComponent(root, _componentType, 0, _values, root.m_name);
            return Release(root, _activeSelf);
        }

        // A JSON object in a GameObject/Component field: a child of _owner named _name (or, with no owner, as in an asset, a
        // prefab template) carrying the "$type" component (default: the field's type; none for GameObject/Transform)
        // built with the other keys as values ("active": false for the child, "enabled": false for a Behaviour).
        internal static Object BuildChild(JObject _json, Type _fieldType, string _name, GameObject _owner, string _source)
        {
            string typeName = (string)_json["$type"];
            Type type = typeName == null ? _fieldType : Serialization.ResolveType(typeName, typeof(Component));
            if (type == null)
            {
                throw new TypeLoadException("unknown component type '" + typeName + "'");
            }
            if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform))
            {
                type = null;
            }
            else if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Component))
            {
                throw new FormatException("a JSON object here needs a \"$type\" naming a component type");
            }
            int depth = 0;
            for (GameObject node = _owner; (object)node != null; node = node.ParentObject)
            {
                depth++;
                if (node.m_held || node.m_template)
                {
                    break;
                }
            }
            if (depth > MaxDepth)
            {
                throw new InvalidOperationException("child objects nested too deep");
            }
            GameObject child = new GameObject(_name);
            child.m_template = (object)_owner == null;
            child.m_prefabType = type;
            child.m_prefabValues = type == null ? null : _json;
            if ((object)_owner != null)
            {
                child.m_transform.SetParent(_owner.m_transform, false);
            }
            JToken active = _json["active"];
            child.m_activeSelf = active == null || (bool)active;
            if (type != null)
            {
                BuildComponent(child, type, depth, _json, _source + ": " + _name);
            }
            else
            {
                CheckKeys(_json, _source + ": " + _name);
            }
            Object value = _fieldType == typeof(GameObject) ? child : (Object)child.GetComponent(_fieldType);
            if ((object)value == null)
            {
                Engine.DestroyNow(child);
                throw new InvalidCastException("a " + (type ?? typeof(GameObject)).Name + " has no " + _fieldType.Name);
            }
            return value;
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

        private static void BuildComponent(GameObject _gameObject, Type _componentType, int _depth, JObject _values = null, string _source = null)
        {
            List<Component> before = new List<Component>(_gameObject.m_components);
            Component added = _gameObject.AddComponent(_componentType);
            foreach (Component component in _gameObject.m_components.ToArray())
            {
                if (!before.Exists(existing => ReferenceEquals(existing, component)))
                {
                    Fill(component, _depth, ReferenceEquals(component, added) ? _values : null, _source);
                }
            }
        }

        private static void Fill(Component _component, int _depth, JObject _values, string _source)
        {
            Type type = _component.GetType();
            HashSet<string> assigned = new HashSet<string>();
            JObject json = Assets.PrefabJson(type.Name);
            if (json != null)
            {
                assigned = ApplyJson(_component, json, "Prefabs/" + type.Name + ".json", "enabled");
            }
            if (_values != null)
            {
                assigned.UnionWith(ApplyJson(_component, _values, _source, "enabled", "active"));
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

        // Sets the component's serialized fields (and "enabled" of a Behaviour) from prefab JSON; returns the names set.
        private static HashSet<string> ApplyJson(Component _component, JObject _json, string _source, params string[] _skip)
        {
            HashSet<string> assigned = Serialization.Apply(_component, _json, _source, 0, _component.m_gameObject, _skip);
            JToken enabled = _json["enabled"];
            if (enabled != null && _component is Behaviour)
            {
                ((Behaviour)_component).enabled = (bool)enabled;
            }
            return assigned;
        }

        // An empty child's JSON takes only "$type" and "active".
        private static void CheckKeys(JObject _json, string _source)
        {
            foreach (JProperty property in _json.Properties())
            {
                if (property.Name != "$type" && property.Name != "active")
                {
                    Debug.LogError(_source + ": GameObject has no serialized field '" + property.Name + "'");
                }
            }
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
