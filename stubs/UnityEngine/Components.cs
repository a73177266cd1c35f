// Stand-in for Unity's components: Component, Behaviour, MonoBehaviour, Transform and the built-ins the game uses.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// Called on a fresh clone: gives it its own copy of state the original must not share.
        internal virtual void Cloned()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool _awoken, _started;

        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// World position and rotation; the parent only matters for activity and destruction.
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 position { get; set; }
        public Vector3 eulerAngles { get; set; }

        public Transform parent { get => _parent; set => SetParent(value); }

        public void SetParent(Transform value)
        {
            _parent?._children.Remove(this);
            _parent = value;
            value?._children.Add(this);
            Engine.Wake(gameObject);
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;
        /// The triggers set, for tests.
        public List<string> Triggers { get; private set; } = new List<string>();

        internal override void Cloned()
        {
            _bools = new Dictionary<string, bool>(_bools);
            Triggers = new List<string>(Triggers);
        }

        public void SetTrigger(string name) => Triggers.Add(name);
        public bool HasTrigger(string name) => Triggers.Contains(name);
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.TryGetValue(name, out var v) && v;
    }

    public class AudioSource : Behaviour
    {
        /// The clips played, for tests.
        public List<AudioClip> Played { get; private set; } = new List<AudioClip>();

        internal override void Cloned() => Played = new List<AudioClip>(Played);

        public void PlayOneShot(AudioClip clip) => Played.Add(clip);
    }

    public class AudioClip : Object
    {
    }

    public class CapsuleCollider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class CharacterController : Component
    {
        public bool enabled { get; set; } = true;
    }
}
