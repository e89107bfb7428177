// Stand-in for the Unity engine (not Unity's code): time, screen, camera, 2D bodies and colliders, renderers,
// particles, audio and animators. No renderer, no audio and no collision solver: plain holders that keep what is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// In this stub, time and deltaTime are writable fields that change only when something
        /// sets them. In Unity they are read-only and the engine advances them every frame.
        /// </summary>
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 here, so camera conversions and any layout maths use
        /// that portrait size. Unity reports the real window size.
        /// </summary>
        public static int width => 1080;

        public static int height => 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static float velocityThreshold = 1f;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 10f;
        public Color backgroundColor;

        /// <summary>
        /// Only the first Camera found is checked for the MainCamera tag, so a tagged camera is
        /// missed when another comes first. Unity looks for an enabled camera with that tag.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>() is Camera c && c.CompareTag("MainCamera") ? c : null;

        private Vector3 HalfSize => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 0);

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x / Screen.width * 2 - 1) * HalfSize.x,
            transform.position.y + (p.y / Screen.height * 2 - 1) * HalfSize.y,
            transform.position.z + p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            ((p.x - transform.position.x) / HalfSize.x + 1) / 2 * Screen.width,
            ((p.y - transform.position.y) / HalfSize.y + 1) / 2 * Screen.height,
            p.z - transform.position.z);
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class HingeJoint2D : Behaviour
    {
        // No solver: the joint carries no force.
        public Vector2 GetReactionForce(float timeStep) => new Vector2(0, 0);
    }

    public class CapsuleCollider : Component
    {
    }

    public class Cloth : Component
    {
        public CapsuleCollider[] capsuleColliders;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;

        public void SetColor(string property, Color color) => colors[property] = color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        /// <summary>
        /// The getter returns the shared material itself, so a change affects every renderer that
        /// shares it. Unity's getter gives this renderer its own copy.
        /// </summary>
        public Material material
        {
            get => sharedMaterial;
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool playOnAwake = true;
        public Color startColor = Color.white;
        private float startTime = float.NegativeInfinity;

        public bool isPlaying => Time.time - startTime < duration;

        public MainModule main => new MainModule { startColor = new MinMaxGradient { color = startColor } };

        public void Play() => startTime = Time.time;

        /// <summary>
        /// withChildren is ignored and only the play time counts. Unity also checks the child
        /// systems and any particles still alive.
        /// </summary>
        public bool IsAlive(bool withChildren) => isPlaying;

        internal override void OnActivated()
        {
            if (playOnAwake) Play();
        }

        public struct MainModule
        {
            public MinMaxGradient startColor;
        }

        public struct MinMaxGradient
        {
            public Color color;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        /// <summary>
        /// This stays true until Stop is called. Unity clears it when a non-looping clip ends.
        /// </summary>
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        // What the scripts set, in order, for a run to read back.
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Font : Object
    {
        public Font(string name) => this.name = name;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }

        public int order { get; set; }
    }
}
