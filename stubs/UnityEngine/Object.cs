// Stand-in for UnityEngine.Object: ids, Destroy (at frame end), find, clone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private int _id = ++_nextId;
        internal bool _destroyed;

        public string name { get; set; }

        public int GetInstanceID() => _id;

        public static void Destroy(Object obj) => Engine.Pending.Add(obj);

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().FirstOrDefault();

        /// Clones the object, its components (field copies) and children; references to the original's parts are remapped.
        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

        /// prepare runs on each cloned component before the clone takes the original's active state.
        internal static GameObject Instantiate(GameObject original, Action<Component> prepare)
        {
            var map = new Dictionary<object, object>();
            var clone = Clone(original, map);
            foreach (var c in map.Values.OfType<Component>())
            {
                foreach (var f in Engine.AllFields(c.GetType()))
                {
                    var v = f.GetValue(c);
                    if (v != null && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
                }
                prepare?.Invoke(c);
            }
            clone.SetActive(original.activeSelf);
            return clone;
        }

        private static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            // Every cloned object, children included, gets "(Clone)" added to its name; Unity
            // renames only the root of an instantiated hierarchy.
            var go = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            go.SetActive(false);
            go.transform.position = original.transform.position;
            go.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original._components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones too, and the
                // remap in Instantiate covers all of them; Unity's Instantiate copies only
                // serialized fields.
                var copy = (Component)c.MemberwiseClone();
                copy._id = ++_nextId;
                copy.gameObject = go;
                copy.Cloned();
                if (copy is Behaviour b) b._awoken = b._started = false;
                go._components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform._children)
            {
                var clone = Clone(child.gameObject, map);
                clone.transform.SetParent(go.transform);
                clone.SetActive(child.gameObject.activeSelf);
            }
            return go;
        }

        private static bool Alive(Object o) => !(o is null) && !o._destroyed;

        /// A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => !Alive(a) && !Alive(b) || ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => _id;
    }
}
