// Stand-in for the Unity engine (not Unity's code): objects, game objects, components and their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        [NonSerialized] internal bool destroyed;

        [JsonIgnore]
        public virtual string name { get => objectName; set => objectName = value; }

        // Unity's "fake null": a destroyed object equals null and is false as a bool.
        private static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.DestroyLater(obj);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).keepOnLoad = true;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.ActiveComponents().OfType<T>().ToArray();

        public static Object FindObjectOfType(Type type) => Engine.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Engine.Instantiate(original, null, false);
            var t = (copy as Component)?.transform ?? (copy as GameObject).transform;
            t.position = position;
            t.rotation = rotation;
            Engine.Activate(t.gameObject);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        internal bool keepOnLoad;
        private bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddInternal(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public string tag { get; set; } = "Untagged";

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            if (active == value) return;
            var was = activeInHierarchy;
            if (!value && was) Engine.Deactivate(this);
            active = value;
            if (value && activeInHierarchy) Engine.Activate(this);
        }

        internal Component AddInternal(Component c)
        {
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)AddInternal(new T());
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>() => SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> SelfAndDescendants() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.SelfAndDescendants()));

        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split('/');
            // Only root objects can match the first part, so a name with no slash finds no child
            // object here, whereas Unity's Find searches the whole scene by name unless the path
            // contains a slash.
            var found = Engine.objects.FirstOrDefault(g => g.inScene && g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
            foreach (var part in parts.Skip(1))
            {
                found = found?.transform.children.Select(c => c.gameObject).FirstOrDefault(g => g.name == part && g.activeInHierarchy);
            }
            return found;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name { get => owner.name; set => owner.name = value; }

        public string tag { get => owner.tag; set => owner.tag = value; }

        public bool CompareTag(string value) => owner.CompareTag(value);

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T[] GetComponents<T>() => owner.GetComponents<T>();

        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();

        // Called when the component's object becomes active in the scene (particle systems play on awake).
        internal virtual void OnActivated()
        {
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null));

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == (object)this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only calls the constructor, whereas Unity's CreateInstance also sends Awake and OnEnable
        /// to the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Adds offsets only and ignores the parent's rotation and scale, which Unity's world
            // position applies, so a child at local (1,0,0) under a parent scaled by 2 sits at
            // parent + (1,0,0) here, not at parent + (2,0,0).
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Adds axis times angle to the Euler angles without normalising the axis or composing
        /// rotations, so an axis of (0,0,2) turns twice as far here, unlike in Unity.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => rotation = Quaternion.Euler(rotation.eulerAngles + axis * angle);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool atEndOfFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
