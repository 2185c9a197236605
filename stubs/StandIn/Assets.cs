// Stand-in for Unity's asset database: ScriptableObject assets read from Assets/<Name>.json (Unity is not available here).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Loads ScriptableObject assets once each from Assets/&lt;Name&gt;.json: {"$type": "Full.Type.Name", "Field": value, ...}.
    /// </summary>
    public static class Assets
    {
        private static readonly Dictionary<string, ScriptableObject> s_loaded = new Dictionary<string, ScriptableObject>();
        private static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();
        private static readonly Dictionary<string, JObject> s_prefabJson = new Dictionary<string, JObject>();

        /// <summary>The folder holding the asset files; defaults to Assets beside the program.</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");

        public static ScriptableObject Load(string _name)
        {
            ScriptableObject asset;
            if (s_loaded.TryGetValue(_name, out asset))
            {
                return asset;
            }
            string path = Path.Combine(Root, _name + ".json");
            // A missing file throws FileNotFoundException here, and a wrong type throws in
            // Load<T>. Unity's loading calls, such as Resources.Load and
            // AssetDatabase.LoadAssetAtPath, give null in both cases.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Asset '" + _name + "' not found: " + path, path);
            }
            JObject json = Serialization.ReadJson(path);
            string typeName = (string)json["$type"];
            Type type = typeName == null ? null : Serialization.ResolveType(typeName, typeof(ScriptableObject));
            if (type == null)
            {
                throw new TypeLoadException("Asset '" + _name + "': unknown ScriptableObject type '" + typeName + "'");
            }
            asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.m_name = _name;
            s_loaded[_name] = asset;
            Serialization.Apply(asset, json, _name + ".json", 0, null);
            Serialization.ApplyDefaults(asset, 0);
            asset.SendCreationMessages();
            return asset;
        }

        public static T Load<T>(string _name) where T : ScriptableObject
        {
            ScriptableObject asset = Load(_name);
            if (!(asset is T))
            {
                throw new InvalidCastException("Asset '" + _name + "' is a " + asset.GetType().FullName + ", not a " + typeof(T).FullName);
            }
            return (T)asset;
        }

        public static void Reset()
        {
            s_loaded.Clear();
            s_placeholders.Clear();
            s_prefabJson.Clear();
            Prefabs.ClearTemplates();
        }

        //-----------------------------------------------------------------------------

        internal static bool Exists(string _name)
        {
            return s_loaded.ContainsKey(_name) || File.Exists(Path.Combine(Root, _name + ".json"));
        }

        // A blank Sprite/Material (or other plain object) of that name, one per name.
        internal static Object Placeholder(Type _type, string _name)
        {
            string key = _type.FullName + ":" + _name;
            Object placeholder;
            if (!s_placeholders.TryGetValue(key, out placeholder))
            {
                placeholder = (Object)Activator.CreateInstance(_type, true);
                placeholder.m_name = _name;
                s_placeholders[key] = placeholder;
            }
            return placeholder;
        }

        // Assets/Prefabs/<TypeName>.json, or null.
        internal static JObject PrefabJson(string _typeName)
        {
            JObject json;
            if (!s_prefabJson.TryGetValue(_typeName, out json))
            {
                string path = Path.Combine(Root, "Prefabs", _typeName + ".json");
                json = File.Exists(path) ? Serialization.ReadJson(path) : null;
                s_prefabJson[_typeName] = json;
            }
            return json;
        }
    }
}
