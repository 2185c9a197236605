// Stand-in for Unity's prefabs: a component's GameObject built with its serialized fields filled (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Builds a GameObject carrying a component as Unity instantiates a prefab: Assets/Prefabs/&lt;Type&gt;.json values first
    /// (a JSON object in a GameObject/Component field is a child object with its own values, moved under the object at its
    /// "$parent" path once the hierarchy exists), then every still-null
    /// engine-object field filled (back reference, new child, asset or placeholder), then fields given as another field's
    /// name, then the "$children" (extra child objects no field holds), then, once the whole hierarchy exists, fields given as a
    /// path ("../Field" up a level, "Child/Grandchild" down; an array field's items as paths or fields' names) and the
    /// inspector-wired calls of UnityEvent fields and "onClick", then Awake/OnEnable.
    /// </summary>
    public static class Prefabs
    {
        private const int MaxDepth = 10;

        private static readonly Dictionary<Type, GameObject> s_templates = new Dictionary<Type, GameObject>();

        // The inspector-wired calls of the build in progress, added when its hierarchy is complete.
        private static List<Action<GameObject>> s_wirings;

        // A JSON value set after the other fields: Field given as another field's name (Named) or as a path from the object
        // (Path), or calls for the event in Field (Calls; Field null for "onClick", the GameObject's Button.onClick).
        private sealed class Late
        {
            public FieldInfo Field;
            public FieldInfo Named;
            public JToken Value;
            public string Source;
            public bool Calls;
            public bool Path;
        }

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
            Wired(template, () => BuildComponent(template, _componentType, 0));
            return template;
        }

        //-----------------------------------------------------------------------------

        // _values (a child object's JSON values, kept so that Instantiate rebuilds it alike) override the type's prefab json.
        // _componentType GameObject: an empty child object with "$children", rebuilt with them.
        internal static GameObject Build(Type _componentType, Transform _parent, bool _activeSelf, JObject _values = null, string _name = null)
        {
            GameObject root = Hold(_name ?? _componentType.Name, _parent);
            root.m_prefabType = _componentType;
            root.m_prefabValues = _values;
            if (_componentType == typeof(GameObject))
            {
                Wired(root, () => BuildChildren(root, _values, root.m_name));
            }
            else
            {
                Wired(root, () => BuildComponent(root, _componentType, 0, _values, root.m_name));
            }
            return Release(root, _activeSelf);
        }

        // A JSON object in a GameObject/Component field: a child of _owner named _name (or, with no owner, as in an asset, a
        // prefab template) carrying the "$type" component (default: the field's type; none for GameObject/Transform)
        // built with the other keys as values ("active": false for the child, "enabled": false for a Behaviour, "$children",
        // "$parent").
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
            child.m_prefabType = type ?? (_json["$children"] == null ? null : typeof(GameObject));
            child.m_prefabValues = child.m_prefabType == null ? null : _json;
            if ((object)_owner != null)
            {
                child.m_transform.SetParent(_owner.m_transform, false);
            }
            JToken parent = _json["$parent"];
            if (parent != null && (object)_owner != null)
            {
                // "$parent": once the hierarchy exists, the child goes under the object at that path from its owner.
                Action<GameObject> move = _root =>
                {
                    GameObject target = FindPath(_owner, (string)parent);
                    if ((object)target == null)
                    {
                        Debug.LogError(_source + ": " + _name + ": '$parent': no object at '" + parent + "'");
                        return;
                    }
                    child.m_transform.SetParent(target.m_transform, false);
                };
                if (s_wirings != null)
                {
                    s_wirings.Add(move);
                }
                else
                {
                    move(null);
                }
            }
            JToken active = _json["active"];
            child.m_activeSelf = active == null || (bool)active;
            Action build = () =>
            {
                if (type != null)
                {
                    BuildComponent(child, type, depth, _json, _source + ": " + _name);
                }
                else
                {
                    CheckKeys(_json, _source + ": " + _name);
                    BuildChildren(child, _json, _source + ": " + _name);
                }
            };
            if ((object)_owner == null)
            {
                Wired(child, build);
            }
            else
            {
                build();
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
            Wired(root, () =>
            {
                foreach (Type type in _componentTypes)
                {
                    if ((object)root.GetComponent(type) == null)
                    {
                        BuildComponent(root, type, 0);
                    }
                }
            });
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

        // Builds the hierarchy of _root, then adds its inspector-wired calls (a nested build, as of a template, wires its own).
        private static void Wired(GameObject _root, Action _build)
        {
            List<Action<GameObject>> outer = s_wirings;
            List<Action<GameObject>> wirings = s_wirings = new List<Action<GameObject>>();
            try
            {
                _build();
            }
            finally
            {
                s_wirings = outer;
            }
            foreach (Action<GameObject> wire in wirings)
            {
                wire(_root);
            }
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
            // "$components": the other components on the prefab's object (as a Button on a card), filled alike.
            foreach (JObject json in new JObject[] { Assets.PrefabJson(_componentType.Name), _values })
            {
                foreach (JToken other in (json == null ? null : json["$components"] as JArray) ?? new JArray())
                {
                    _gameObject.AddComponent(Serialization.ResolveType((string)other, typeof(Component)));
                }
            }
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
            Dictionary<string, Late> late = new Dictionary<string, Late>();
            JObject json = Assets.PrefabJson(type.Name);
            if (json != null)
            {
                assigned = ApplyJson(_component, json, "Prefabs/" + type.Name + ".json", late, "enabled", "$children", "$components");
            }
            if (_values != null)
            {
                assigned.UnionWith(ApplyJson(_component, _values, _source, late, "enabled", "active", "$children", "$components", "$parent"));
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
            foreach (KeyValuePair<string, Late> entry in new List<KeyValuePair<string, Late>>(late))
            {
                if (!entry.Value.Calls && !entry.Value.Path && late.ContainsKey(entry.Key))
                {
                    SetReference(_component, entry.Key, late);
                }
            }
            Serialization.ApplyDefaults(_component, 0);
            BuildChildren(_component.m_gameObject, json, "Prefabs/" + type.Name + ".json");
            BuildChildren(_component.m_gameObject, _values, _source);
            foreach (Late calls in late.Values) // only calls and paths are left
            {
                Action<GameObject> wire = calls.Path ? (Action<GameObject>)(_root => SetPath(_component, calls)) : _root => AddCalls(_component, calls, _root);
                if (s_wirings != null)
                {
                    s_wirings.Add(wire);
                }
                else
                {
                    wire(_component.m_gameObject.Root);
                }
            }
        }

        // Sets the component's serialized fields (and "enabled" of a Behaviour) from prefab JSON; returns the names set. Calls
        // (a string or array in a UnityEvent field, or "onClick") and another field's name in a GameObject/Component field go
        // to _late, replacing what earlier JSON gave for that field.
        private static HashSet<string> ApplyJson(Component _component, JObject _json, string _source, Dictionary<string, Late> _late, params string[] _skip)
        {
            List<FieldInfo> fields = Serialization.SerializedFields(_component.GetType());
            List<string> skip = new List<string>(_skip);
            foreach (JProperty property in _json.Properties())
            {
                FieldInfo field = Serialization.FindField(fields, property.Name);
                JTokenType kind = property.Value.Type;
                Type type = field == null ? null : field.FieldType;
                string text = kind == JTokenType.String ? (string)property.Value : null;
                if (property.Name == "$type" || skip.Contains(property.Name) || (field == null && property.Name != "onClick"))
                {
                    continue;
                }
                bool calls = (field == null || typeof(UnityEventBase).IsAssignableFrom(type)) && (kind == JTokenType.String || kind == JTokenType.Array);
                FieldInfo named = text == null || calls || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                    || text.StartsWith("prefab:", StringComparison.Ordinal) ? null : Serialization.FindField(fields, text);
                bool path = named == null && text != null && !calls && text.Contains('/') && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                    && !text.StartsWith("prefab:", StringComparison.Ordinal);
                // An array of GameObjects/Components given as paths or other fields' names: each is set as a path is.
                Type element = type == null ? null : Serialization.ElementType(type);
                path |= kind == JTokenType.Array && element != null && (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element))
                    && ((JArray)property.Value).Count > 0
                    && ((JArray)property.Value).All(item => item.Type == JTokenType.String && (((string)item).Contains('/') || Serialization.FindField(fields, (string)item) != null));
                if (calls || path || (named != null && named != field))
                {
                    skip.Add(property.Name);
                    _late[field == null ? property.Name : field.Name] = new Late { Field = field, Named = named, Value = property.Value, Source = _source, Calls = calls, Path = path };
                }
            }
            HashSet<string> assigned = Serialization.Apply(_component, _json, _source, 0, _component.m_gameObject, skip.ToArray());
            foreach (string name in assigned)
            {
                _late.Remove(name);
            }
            foreach (KeyValuePair<string, Late> entry in _late)
            {
                if (!entry.Value.Calls)
                {
                    assigned.Add(entry.Key);
                }
            }
            JToken enabled = _json["enabled"];
            if (enabled != null && _component is Behaviour)
            {
                ((Behaviour)_component).enabled = (bool)enabled;
            }
            return assigned;
        }

        // Sets a field given as another field's name (filled first): that field's GameObject, or the component of the field's type on it.
        private static void SetReference(Component _component, string _key, Dictionary<string, Late> _late)
        {
            Late reference = _late[_key];
            _late.Remove(_key);
            if (_late.ContainsKey(reference.Named.Name) && !_late[reference.Named.Name].Calls && !_late[reference.Named.Name].Path)
            {
                SetReference(_component, reference.Named.Name, _late);
            }
            object named = reference.Named.GetValue(_component);
            GameObject gameObject = named is Component ? ((Component)named).m_gameObject : named as GameObject;
            Object value = (object)gameObject == null || reference.Field.FieldType == typeof(GameObject) ? gameObject : gameObject.GetComponent(reference.Field.FieldType);
            if ((object)value == null)
            {
                Debug.LogError(reference.Source + ": field '" + _key + "': " + ((object)gameObject == null ? "field '" + reference.Named.Name + "' holds no GameObject"
                    : "'" + reference.Named.Name + "' has no " + reference.Field.FieldType.Name));
                return;
            }
            reference.Field.SetValue(_component, value);
        }

        // Sets a field given as a path from the component's object: that object's GameObject, or the component of the field's type on it;
        // an array field gets one per item, each a path or another field's name.
        private static void SetPath(Component _component, Late _path)
        {
            if (_component.m_destroyed)
            {
                return;
            }
            Type element = Serialization.ElementType(_path.Field.FieldType);
            Type type = element ?? _path.Field.FieldType;
            JArray items = _path.Value as JArray ?? new JArray(_path.Value);
            IList values = element == null ? new object[1] : _path.Field.FieldType.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(_path.Field.FieldType);
            for (int i = 0; i < items.Count; i++)
            {
                string text = (string)items[i];
                FieldInfo named = text.Contains('/') ? null : Serialization.FindField(Serialization.SerializedFields(_component.GetType()), text);
                object held = named == null ? null : named.GetValue(_component);
                GameObject gameObject = named == null ? FindPath(_component.m_gameObject, text) : held is Component ? ((Component)held).m_gameObject : held as GameObject;
                Object value = (object)gameObject == null || type == typeof(GameObject) ? gameObject : gameObject.GetComponent(type);
                if ((object)value == null)
                {
                    Debug.LogError(_path.Source + ": field '" + _path.Field.Name + "': " + ((object)gameObject == null ? "no object at '" + text + "'"
                        : "'" + text + "' has no " + type.Name));
                    return;
                }
                if (values.IsFixedSize)
                {
                    values[i] = value;
                }
                else
                {
                    values.Add(value);
                }
            }
            _path.Field.SetValue(_component, element == null ? values[0] : values);
        }

        // The object at _path from _from: each leading "../" goes up a level, then child names joined by "/" (none: that level's
        // object); null if none.
        private static GameObject FindPath(GameObject _from, string _path)
        {
            Transform node = _from.m_transform;
            for (; _path.StartsWith("../", StringComparison.Ordinal) && (object)node != null; _path = _path.Substring(3))
            {
                node = node.m_parent;
            }
            node = (object)node == null || _path.Length == 0 ? node : node.Find(_path);
            return (object)node == null ? null : node.m_gameObject;
        }

        // Adds a listener per "Method" (on _component) or "Type.Method" (on the nearest component of that type or a base type:
        // this GameObject, its ancestors, then anywhere under _root; or, for a path such as "../Panel.SetActive", on the
        // GameObject there) calling that public method with the event's argument when it takes exactly that type, else with
        // none; "Type.Method value" passes that value instead (Unity's static argument: a bool, number or string).
        private static void AddCalls(Component _component, Late _calls, GameObject _root)
        {
            if (_component.m_destroyed)
            {
                return;
            }
            string what = _calls.Field == null ? "'onClick'" : "field '" + _calls.Field.Name + "'";
            UnityEventBase unityEvent;
            if (_calls.Field == null)
            {
                Button button = _component.m_gameObject.GetComponent<Button>();
                if ((object)button == null)
                {
                    Debug.LogError(_calls.Source + ": " + what + ": " + _component.m_gameObject.m_name + " has no Button");
                    return;
                }
                unityEvent = button.onClick;
            }
            else
            {
                unityEvent = (UnityEventBase)_calls.Field.GetValue(_component);
                if (unityEvent == null && !_calls.Field.FieldType.IsAbstract)
                {
                    unityEvent = (UnityEventBase)Activator.CreateInstance(_calls.Field.FieldType, true);
                    _calls.Field.SetValue(_component, unityEvent);
                }
            }
            Type argument = null;
            for (Type type = unityEvent == null ? null : unityEvent.GetType(); type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(UnityEvent<>))
                {
                    argument = type.GetGenericArguments()[0];
                }
            }
            foreach (JToken item in _calls.Value is JArray ? (JArray)_calls.Value : new JArray(_calls.Value))
            {
                string call = item.Type == JTokenType.String ? (string)item : "";
                int space = call.IndexOf(' ');
                string constant = space < 0 ? null : call.Substring(space + 1);
                call = space < 0 ? call : call.Substring(0, space);
                int dot = call.LastIndexOf('.');
                object target = dot < 0 ? _component : call.Substring(0, dot).Contains('/') ? FindPath(_component.m_gameObject, call.Substring(0, dot))
                    : (object)FindComponent(_component.m_gameObject, _root, call.Substring(0, dot));
                MethodInfo method = null;
                foreach (MethodInfo candidate in (object)target == null ? new MethodInfo[0] : target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    ParameterInfo[] parameters = candidate.GetParameters();
                    if (candidate.Name == call.Substring(dot + 1) && !candidate.ContainsGenericParameters && (constant != null ? parameters.Length == 1
                        : parameters.Length == 0 || (parameters.Length == 1 && parameters[0].ParameterType == argument)) && (method == null || parameters.Length == 1))
                    {
                        method = candidate;
                    }
                }
                if (unityEvent == null || method == null || call.Length == 0)
                {
                    Debug.LogError(_calls.Source + ": " + what + ": " + (unityEvent == null ? "no event to add calls to"
                        : call.Length == 0 ? "expected \"Method\" or \"Type.Method\", got " + item.Type
                        : (object)target == null ? "no component " + call.Substring(0, dot) + " for '" + call + "'"
                        : target.GetType().Name + " has no public method " + call.Substring(dot + 1) + " taking no argument" + (argument == null ? "" : " or a " + argument.Name)));
                    continue;
                }
                bool dynamic = constant == null && method.GetParameters().Length == 1;
                object[] values = constant == null ? null : new object[] { System.Convert.ChangeType(constant, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                if (argument == null)
                {
                    ((UnityEvent)unityEvent).AddListener(() => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null));
                }
                else
                {
                    typeof(Prefabs).GetMethod("AddCall", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(argument)
                        .Invoke(null, new object[] { unityEvent, method, target, dynamic, values });
                }
            }
        }

        private static void AddCall<T>(UnityEvent<T> _event, MethodInfo _method, object _target, bool _dynamic, object[] _values)
        {
            _event.AddListener(_arg => _method.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, _dynamic ? new object[] { _arg } : _values, null));
        }

        // The first component whose type or a base type is named _typeName: on _gameObject, its ancestors, then under _root.
        private static Component FindComponent(GameObject _gameObject, GameObject _root, string _typeName)
        {
            Predicate<Component> matches = component =>
            {
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    if (type.Name == _typeName)
                    {
                        return true;
                    }
                }
                return false;
            };
            for (GameObject node = _gameObject; (object)node != null; node = node.ParentObject)
            {
                Component found = node.m_components.Find(matches);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return Array.Find(_root.GetComponentsInChildren<Component>(true), matches);
        }

        // "$children" of _json (may be null): extra children of _owner, in order, each a child object named "$name" (default: the
        // "$type" component's simple name, or "Child<index>" for an empty GameObject).
        private static void BuildChildren(GameObject _owner, JObject _json, string _source)
        {
            JToken children = _json == null ? null : _json["$children"];
            if (children != null && !(children is JArray))
            {
                Debug.LogError(_source + ": '$children': expected an array of child objects, got " + children.Type);
                return;
            }
            for (int i = 0; children != null && i < ((JArray)children).Count; i++)
            {
                string source = _source + ": $children[" + i + "]";
                if (!(children[i] is JObject))
                {
                    Debug.LogError(source + ": expected a child object, got " + children[i].Type);
                    continue;
                }
                try
                {
                    JObject entry = (JObject)children[i].DeepClone();
                    string name = (string)entry["$name"];
                    string typeName = (string)entry["$type"];
                    Type type = typeName == null ? null : Serialization.ResolveType(typeName, typeof(Component));
                    entry.Remove("$name");
                    BuildChild(entry, typeof(GameObject), name ?? (typeName == null ? "Child" + i : type == null ? typeName : type.Name), _owner, _source);
                }
                catch (Exception exception)
                {
                    Debug.LogError(source + ": " + exception.Message);
                }
            }
        }

        // An empty child's JSON takes only "$type", "active", "$children" and "$parent".
        private static void CheckKeys(JObject _json, string _source)
        {
            foreach (JProperty property in _json.Properties())
            {
                if (property.Name != "$type" && property.Name != "active" && property.Name != "$children" && property.Name != "$parent")
                {
                    Debug.LogError(_source + (property.Name == "onClick" ? ": 'onClick': GameObject has no Button" : ": GameObject has no serialized field '" + property.Name + "'"));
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
