// Stand-in for Unity's serializer: which fields are serialized, filling them from JSON, defaults, copies (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Unity's serialization rules in their plainest form, shared by Assets and Prefabs.
    /// </summary>
    internal static class Serialization
    {
        private const int MaxDepth = 10;
        private const string PrefabPrefix = "prefab:";

        private static readonly JsonSerializer s_serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            Culture = CultureInfo.InvariantCulture
        });
        private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        internal static JObject ReadJson(string _path)
        {
            using (JsonTextReader reader = new JsonTextReader(new StreamReader(_path)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                return JObject.Load(reader);
            }
        }

        // Public or [SerializeField] instance fields, base class first; not static, const, readonly or [NonSerialized].
        internal static List<FieldInfo> SerializedFields(Type _type)
        {
            List<FieldInfo> fields;
            if (s_fields.TryGetValue(_type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            for (Type type = _type; type != null && type != typeof(object); type = type.BaseType)
            {
                List<FieldInfo> declared = new List<FieldInfo>();
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Field types are not checked here, so a public Dictionary or multidimensional
                    // array field is listed as serialized in this stub, whereas Unity leaves out
                    // fields whose type it cannot serialize.
                    if (!field.IsInitOnly && !field.IsLiteral && !field.IsDefined(typeof(NonSerializedAttribute), false)
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                    {
                        declared.Add(field);
                    }
                }
                fields.InsertRange(0, declared);
            }
            s_fields[_type] = fields;
            return fields;
        }

        internal static bool IsObjectType(Type _type)
        {
            return typeof(Object).IsAssignableFrom(_type);
        }

        // A [Serializable] class or struct of the project or the stand-in (not the framework's own types).
        internal static bool IsCustomSerializable(Type _type)
        {
            if (_type.IsPrimitive || _type.IsEnum || _type.IsAbstract || _type.IsInterface || _type.IsArray
                || _type.ContainsGenericParameters || IsObjectType(_type) || typeof(Delegate).IsAssignableFrom(_type)
                || !_type.IsDefined(typeof(SerializableAttribute), false))
            {
                return false;
            }
            string ns = _type.Namespace ?? "";
            return !(ns == "System" || ns.StartsWith("System.") || ns.StartsWith("Microsoft.") || ns.StartsWith("Newtonsoft."));
        }

        // The element type of an array or List<T>, else null.
        internal static Type ElementType(Type _type)
        {
            if (_type.IsArray)
            {
                return _type.GetElementType();
            }
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return _type.GetGenericArguments()[0];
            }
            return null;
        }

        //-----------------------------------------------------------------------------

        // Sets the target's serialized fields from the JSON properties; returns the names set. _owner: the GameObject that
        // gets the children of JSON objects in GameObject/Component fields (null in an asset: they become prefab templates).
        internal static HashSet<string> Apply(object _target, JObject _json, string _source, int _depth, GameObject _owner, params string[] _skip)
        {
            HashSet<string> assigned = new HashSet<string>();
            List<FieldInfo> fields = SerializedFields(_target.GetType());
            foreach (JProperty property in _json.Properties())
            {
                if (property.Name == "$type" || Array.IndexOf(_skip, property.Name) >= 0)
                {
                    continue;
                }
                FieldInfo field = FindField(fields, property.Name);
                if (field == null)
                {
                    Debug.LogError(_source + ": " + _target.GetType().Name + " has no serialized field '" + property.Name + "'");
                    continue;
                }
                try
                {
                    field.SetValue(_target, Convert(property.Value, field.FieldType, _source, _depth, _owner, field.Name));
                    assigned.Add(field.Name);
                }
                catch (Exception exception)
                {
                    Debug.LogError(_source + ": field '" + property.Name + "': " + exception.Message);
                }
            }
            return assigned;
        }

        internal static FieldInfo FindField(List<FieldInfo> _fields, string _name)
        {
            FieldInfo found = _fields.FindLast(field => field.Name == _name);
            if (found == null)
            {
                found = _fields.FindLast(field => Array.Exists((FormerlySerializedAsAttribute[])field.GetCustomAttributes(typeof(FormerlySerializedAsAttribute), false),
                    former => former.oldName == _name));
            }
            return found;
        }

        internal static object Convert(JToken _token, Type _type, string _source, int _depth, GameObject _owner, string _name)
        {
            if (_token.Type == JTokenType.Null)
            {
                return _type.IsValueType ? Activator.CreateInstance(_type) : null;
            }
            if (IsObjectType(_type))
            {
                if (_token is JObject && (_type == typeof(GameObject) || typeof(Component).IsAssignableFrom(_type)))
                {
                    return Prefabs.BuildChild((JObject)_token, _type, _name, _owner, _source);
                }
                if (_token.Type != JTokenType.String)
                {
                    throw new FormatException("expected the name of an asset or \"prefab:Type\", got " + _token.Type);
                }
                return ResolveReference((string)_token, _type);
            }
            Type element = ElementType(_type);
            if (element != null)
            {
                JArray items = (JArray)_token;
                IList list = _type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(_type);
                for (int i = 0; i < items.Count; i++)
                {
                    object item = Convert(items[i], element, _source, _depth, _owner, _name + "[" + i + "]");
                    if (_type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            if (IsCustomSerializable(_type) && _token is JObject && _depth < MaxDepth)
            {
                object instance = Activator.CreateInstance(_type, true);
                Apply(instance, (JObject)_token, _source, _depth + 1, _owner);
                ApplyDefaults(instance, _depth + 1);
                return instance;
            }
            return _token.ToObject(_type, s_serializer);
        }

        // A JSON string in a UnityEngine.Object field: "prefab:Type", a placeholder's name, or an asset's name.
        private static Object ResolveReference(string _value, Type _type)
        {
            if (_value.StartsWith(PrefabPrefix, StringComparison.Ordinal))
            {
                string typeName = _value.Substring(PrefabPrefix.Length);
                Type componentType = typeName.Length > 0 ? ResolveType(typeName, typeof(Component)) : _type;
                if (componentType == null)
                {
                    throw new TypeLoadException("unknown component type '" + typeName + "'");
                }
                GameObject template = Prefabs.Template(componentType);
                if (_type.IsAssignableFrom(typeof(GameObject)))
                {
                    return template;
                }
                Component component = template.GetComponent(_type);
                if ((object)component == null)
                {
                    throw new InvalidCastException("prefab '" + typeName + "' has no " + _type.Name);
                }
                return component;
            }
            if (!typeof(Component).IsAssignableFrom(_type) && _type != typeof(GameObject) && !typeof(ScriptableObject).IsAssignableFrom(_type)
                && !_type.IsAbstract && _type != typeof(Object))
            {
                return Assets.Placeholder(_type, _value);
            }
            ScriptableObject asset = Assets.Load(_value);
            if (!_type.IsInstanceOfType(asset))
            {
                throw new InvalidCastException("asset '" + _value + "' is a " + asset.GetType().Name + ", not a " + _type.Name);
            }
            return asset;
        }

        //-----------------------------------------------------------------------------

        // Unity's defaults: null serialized lists/arrays become empty, null [Serializable] classes a new instance.
        internal static void ApplyDefaults(object _target, int _depth)
        {
            if (_depth > MaxDepth)
            {
                return;
            }
            foreach (FieldInfo field in SerializedFields(_target.GetType()))
            {
                Type type = field.FieldType;
                object value = field.GetValue(_target);
                Type element = ElementType(type);
                if (value == null)
                {
                    if (type.IsArray)
                    {
                        value = Array.CreateInstance(element, 0);
                    }
                    else if (element != null)
                    {
                        value = Activator.CreateInstance(type);
                    }
                    else if (IsCustomSerializable(type) && !type.IsValueType && _depth < MaxDepth
                        && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        value = Activator.CreateInstance(type, true);
                    }
                    if (value != null)
                    {
                        field.SetValue(_target, value);
                    }
                }
                if (value == null)
                {
                    continue;
                }
                if (element != null && IsCustomSerializable(element) && !element.IsValueType)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        if (item != null)
                        {
                            ApplyDefaults(item, _depth + 1);
                        }
                    }
                }
                else if (element == null && IsCustomSerializable(type) && !type.IsValueType)
                {
                    ApplyDefaults(value, _depth + 1);
                }
            }
        }

        // Copies the serialized fields as Unity's Instantiate does: engine objects by reference, data deeply.
        internal static void CopySerializedFields(object _from, object _to)
        {
            foreach (FieldInfo field in SerializedFields(_from.GetType()))
            {
                field.SetValue(_to, DeepCopy(field.GetValue(_from), 0));
            }
        }

        private static object DeepCopy(object _value, int _depth)
        {
            // Every UnityEngine.Object comes back as the same reference in this stub. Unity's
            // Instantiate instead points references to objects inside the cloned hierarchy at
            // their clones and keeps only outside references unchanged.
            if (_value == null || _value is Object || _value is string || _depth > MaxDepth)
            {
                return _value;
            }
            Type type = _value.GetType();
            Type element = ElementType(type);
            if (element != null)
            {
                IList source = (IList)_value;
                IList copy = type.IsArray ? (IList)Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < source.Count; i++)
                {
                    if (type.IsArray)
                    {
                        copy[i] = DeepCopy(source[i], _depth + 1);
                    }
                    else
                    {
                        copy.Add(DeepCopy(source[i], _depth + 1));
                    }
                }
                return copy;
            }
            if (IsCustomSerializable(type) && !type.IsValueType
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo field in SerializedFields(type))
                {
                    field.SetValue(copy, DeepCopy(field.GetValue(_value), _depth + 1));
                }
                return copy;
            }
            // A [Serializable] struct ends here as a boxed copy whose list and class fields still
            // share the source's instances. Unity's Instantiate copies those fields deeply.
            return _value;
        }

        //-----------------------------------------------------------------------------

        // A type deriving from _baseType, by full name (nested types with '+' or '.') else by simple name, across loaded assemblies.
        internal static Type ResolveType(string _name, Type _baseType)
        {
            string key = _baseType.FullName + "|" + _name;
            Type found;
            if (s_types.TryGetValue(key, out found))
            {
                return found;
            }
            found = SearchType(_name, _baseType);
            if (found == null)
            {
                LoadReferencedAssemblies();
                found = SearchType(_name, _baseType);
            }
            if (found != null)
            {
                s_types[key] = found;
            }
            return found;
        }

        private static Type SearchType(string _name, Type _baseType)
        {
            List<Type> candidates = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException exception)
                {
                    types = exception.Types;
                }
                foreach (Type type in types)
                {
                    if (type != null && _baseType.IsAssignableFrom(type))
                    {
                        candidates.Add(type);
                    }
                }
            }
            Type found = candidates.Find(type => type.FullName == _name || type.FullName.Replace('+', '.') == _name);
            return found ?? candidates.Find(type => type.Name == _name);
        }

        private static void LoadReferencedAssemblies()
        {
            HashSet<string> loaded = new HashSet<string>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                loaded.Add(assembly.GetName().Name);
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    if (loaded.Add(reference.Name) && !reference.Name.StartsWith("System") && !reference.Name.StartsWith("Microsoft"))
                    {
                        try
                        {
                            Assembly.Load(reference);
                        }
                        catch (Exception)
                        {
                            // Not loadable here; its types simply stay unknown.
                        }
                    }
                }
            }
        }
    }
}
