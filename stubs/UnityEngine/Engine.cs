// Stand-in for the Unity engine (not Unity's code): the player loop that the host drives frame by frame,
// the messages it sends by name, coroutines, Invoke, destruction, Instantiate and the scene's contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<Component> loading;

        /// <summary>The host's call: runs one frame of <paramref name="seconds"/> of unscaled time.</summary>
        public static void Step(float seconds)
        {
            SceneManagement.SceneManager.LoadPending();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            // Each dynamic body only falls under gravity and moves by its velocity, once per frame
            // of scaled time, and nothing collides with or stops it, unlike Unity, whose physics
            // runs in fixed steps and resolves contacts itself; contacts here come only from
            // Collide and Trigger.
            foreach (var body in ActiveComponents().OfType<Rigidbody2D>().Where(b => b.bodyType == RigidbodyType2D.Dynamic).ToList())
            {
                body.velocity += Physics2D.gravity * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.transform.Rotate(Vector3.forward, body.angularVelocity * Time.deltaTime);
            }
            foreach (var mb in Behaviours().Where(b => !b.started)) { mb.started = true; Send(mb, "Start"); }
            foreach (var mb in Behaviours()) Send(mb, "Update");
            foreach (var call in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Send(call.owner, call.method);
            }
            RunCoroutines(false);
            DOTween.Update(Time.deltaTime);
            foreach (var mb in Behaviours()) Send(mb, "LateUpdate");
            RunCoroutines(true);
            foreach (var obj in toDestroy.ToList()) DestroyNow(obj);
            toDestroy.Clear();
        }

        /// <summary>The host's call: the physics engine's contact between two bodies (OnCollisionEnter2D to both).</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            SendAll(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
            SendAll(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
        }

        /// <summary>The host's call: <paramref name="body"/> enters the trigger collider of <paramref name="trigger"/> (OnTriggerEnter2D to both).</summary>
        public static void Trigger(GameObject trigger, GameObject body)
        {
            SendAll(trigger, "OnTriggerEnter2D", body.GetComponent<Collider2D>());
            SendAll(body, "OnTriggerEnter2D", trigger.GetComponent<Collider2D>());
        }

        /// <summary>The host's call: the app is sent to the background (true) or back (false).</summary>
        public static void ApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void ApplicationQuit() => Broadcast("OnApplicationQuit");

        /// <summary>Takes a built object out of the scene: a prefab or asset that gets no messages until instantiated.</summary>
        public static GameObject MakeAsset(GameObject prefab)
        {
            foreach (var go in prefab.SelfAndDescendants())
            {
                go.inScene = false;
                objects.Remove(go);
            }
            return prefab;
        }

        /// <summary>Destroys every object, kept ones too, and clears time and tweens: a new start of the program.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            DOTween.KillAll();
            Time.time = 0;
            Time.timeScale = 1;
        }

        internal static void LoadScene(Action build)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            loading = new List<Component>();
            build();
            var built = loading;
            loading = null;
            foreach (var c in built.Where(c => c && c.gameObject.inScene && c.gameObject.activeInHierarchy)) Wake(c);
        }

        internal static IEnumerable<Component> ActiveComponents() =>
            objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components).ToList();

        private static IEnumerable<MonoBehaviour> Behaviours() =>
            ActiveComponents().OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList()
                .Where(b => b && b.enabled && b.gameObject.activeInHierarchy);

        internal static void Added(Component c)
        {
            if (loading != null) loading.Add(c);
            else if (c.gameObject.inScene && c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void Wake(Component c)
        {
            c.OnActivated();
            if (c is not MonoBehaviour mb) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Activate(GameObject root)
        {
            if (loading != null || !root.inScene || !root.activeInHierarchy) return;
            foreach (var c in root.SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
            {
                if (c) Wake(c);
            }
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (var mb in root.SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                mb.StopAllCoroutines();
            }
        }

        internal static void DestroyLater(Object obj) => toDestroy.Add(obj);

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component c && obj is not Transform)
            {
                if (c is MonoBehaviour m && m.awoken)
                {
                    if (m.enabled && c.gameObject.activeInHierarchy) Send(m, "OnDisable");
                    Send(m, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            // A Transform passed here destroys its whole GameObject, unlike Unity, which refuses
            // to destroy a Transform and logs an error.
            var root = (obj as GameObject) ?? ((Component)obj).gameObject;
            if (root.activeInHierarchy && root.inScene) Deactivate(root);
            var all = root.SelfAndDescendants().ToList();
            foreach (var mb in all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Send(mb, "OnDestroy");
            root.transform.SetParent(null, false);
            foreach (var go in all)
            {
                objects.Remove(go);
                go.destroyed = true;
                go.components.ForEach(x => x.destroyed = true);
            }
            coroutines.RemoveAll(r => !r.owner);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Resume(c)) coroutines.Add(c);
            return c;
        }

        private static bool Resume(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.yieldFrame = Time.frameCount;
            c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || c.atEndOfFrame != endOfFrame || Time.time < c.resumeAt) continue;
                if (!endOfFrame && c.yieldFrame == Time.frameCount) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) continue;
                bool alive;
                try
                {
                    alive = Resume(c);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    alive = false;
                }
                if (!alive) coroutines.Remove(c);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message by name, as Unity does; an exception is logged and the frame goes on.</summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            var method = FindMethod(target.GetType(), message, args.Length);
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{target.GetType().Name}.{message}: {e.InnerException}");
            }
        }

        private static void SendAll(GameObject go, string message, object arg)
        {
            if (!go || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Send(mb, message, arg);
        }

        private static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in Behaviours()) Send(mb, message, args);
        }

        internal static T Instantiate<T>(T original, Transform parent, bool activate = true) where T : Object
        {
            var source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, map);
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform)) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var c in copy.SelfAndDescendants().SelectMany(g => g.components).Where(x => x is not Transform)) loading?.Add(c);
            if (activate) Activate(copy);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Where(x => x is not Transform))
            {
                map[c] = copy.AddInternal((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (var child in source.transform.children)
            {
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        // Copies the serialized fields, pointing those that referred inside the copied hierarchy at the copies.
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field not marked NonSerialized is copied, private ones
                    // without SerializeField too, unlike Unity, whose Instantiate copies only
                    // serialized fields.
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var copy) ? copy : o;
                case Array array when typeof(Object).IsAssignableFrom(array.GetType().GetElementType()):
                    var a = (Array)array.Clone();
                    for (var i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                    return a;
                case IList list when value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]):
                    var l = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) l.Add(Remap(item, map));
                    return l;
                default:
                    // Arrays of other element types and other lists are shared with the original
                    // here, while Unity's Instantiate gives the copy its own serialized arrays and
                    // lists.
                    return value;
            }
        }
    }
}
