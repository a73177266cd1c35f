// Stand-in for Unity's assets: ScriptableObject, TextAsset, Resources, JsonUtility, serialization attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public static class Resources
    {
        // Reads Resources/<name>.json beside the program (null if missing): a TextAsset gets the text, other types JsonUtility.
        public static T Load<T>(string name) where T : Object
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
            if (!File.Exists(path)) return null;
            var json = File.ReadAllText(path);
            if (typeof(T) == typeof(TextAsset)) return new TextAsset(json) { name = name } as T;
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            JsonUtility.FromJsonOverwrite(json, asset);
            return asset;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        /// Fills public and [SerializeField] fields (bases and nested classes too), as Unity does.
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, Settings);

        private class FieldResolver : DefaultContractResolver
        {
            /// <summary>
            /// Unlike Unity, which serializes a field of a custom class only when that class is
            /// marked Serializable, this takes every non-readonly public or SerializeField field of
            /// any type.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) => Engine.AllFields(objectType)
                .Where(f => !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}
