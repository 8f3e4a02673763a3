// Stand-in for the rest of the Unity engine that the scripts use: math types, camera, renderers, audio, UI, Social and the Java bridge.
using System;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Bounds
    {
        public Vector3 center, extents;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (point.x / Screen.width * 2 - 1) * HalfWidth, at.y + (point.y / Screen.height * 2 - 1) * orthographicSize, point.z);
        }

        internal bool Sees(Bounds b)
        {
            Vector3 at = transform.position;
            return Math.Abs(b.center.x - at.x) <= HalfWidth + b.extents.x && Math.Abs(b.center.y - at.y) <= orthographicSize + b.extents.y;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] internal bool seen;

        /// <summary>
        /// Half the local scale on each axis, as if every object were a unit box; Unity takes a
        /// renderer's bounds from its mesh or sprite in world space.
        /// </summary>
        public Bounds bounds => new Bounds
        {
            center = transform.position,
            extents = new Vector3(transform.localScale.x / 2, transform.localScale.y / 2, transform.localScale.z / 2)
        };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Prints a line instead of playing, and prints nothing while AudioListener.volume is 0;
        /// Unity still plays the clip then, only silently.
        /// </summary>
        public void Play()
        {
            if (AudioListener.volume > 0) Console.WriteLine("Sound: " + gameObject.name + " plays " + clip?.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class Animation : Behaviour { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class WWW
    {
        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        /// <summary>The platform before another is activated: its user is never signed in.</summary>
        sealed class Local : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
        }
    }

    /// <summary>Stand-in for the phone's Java side: each call is printed with its arguments.</summary>
    public class AndroidJavaObject
    {
        readonly string name;

        protected AndroidJavaObject(string name) => this.name = name;

        public AndroidJavaObject(string className, params object[] args) : this(className) => Print("new " + className, args);

        static void Print(string call, object[] args) => Console.WriteLine("Java: " + call + "(" + string.Join(", ", args) + ")");

        public void Call(string methodName, params object[] args) => Print(name + "." + methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)new AndroidJavaObject(name + "." + methodName + "()");
        }

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(name + "." + fieldName);

        public override string ToString() => name;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
