// Stand-in for the Unity engine's core (UnityEngine), which no registry serves: a plain scene of
// GameObjects and a frame loop that the example host drives. Not the engine: nothing is rendered,
// simulated or played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString()
        {
            // Gives the bare name, whereas Unity appends the type in parentheses.
            return name;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Awake and OnEnable reach the behaviours of the objects that this call makes active.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Deactivating sends no OnDisable here, unlike Unity. While a scene is being built,
            // activation waits for Load's wake pass.
            if (value && activeInHierarchy && !Engine.building) Engine.Wake(this, true);
        }

        public Component AddComponent(Type type)
        {
            // Unlike Unity on an active object, the new component gets no Awake or OnEnable here.
            // Only Load and SetActive wake behaviours, and Frame starts this one on its next run.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>This object first, then its children depth first, inactive ones included.</summary>
        public T GetComponentInChildren<T>()
        {
            // Unity's default overload skips inactive objects; this one searches them too.
            var found = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SendMessage(string methodName)
        {
            // A method that no behaviour defines is passed over silently, whereas Unity's default
            // option logs an error when nothing receives the message.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Send(behaviour, methodName);
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    /// <summary>World position and rotation only; a parent gives the hierarchy, not an offset.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Turns the object about an axis through its own position; the angle is in radians.</summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.Normalize(axis.v), angle)) * rotation;
        }

        /// <summary>Turns the object so that its forward (+Z) points at the target, world up kept.</summary>
        public void LookAt(Transform target)
        {
            var d = target.position.v - position.v;
            rotation = new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), MathF.Atan2(-d.Y, MathF.Sqrt(d.X * d.X + d.Z * d.Z)), 0));
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                var turnedOn = value && !isEnabled;
                isEnabled = value;
                // Turning a behaviour off sends no OnDisable here, unlike Unity.
                if (turnedOn && this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Send(m, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls a method of this behaviour by name, private ones too, after a delay in scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// The host's side: scenes registered by name, in order; a load at the end of the frame; the frame
    /// (Start, Update, then due Invokes); the keys and axes of the next frame.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        internal static string pendingScene;
        internal static int sceneIndex = -1;
        internal static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }
        public static IDictionary<string, object> Prefs { get { return prefs; } }
        public static int SceneCount { get { return scenes.Count; } }
        public static string SceneName { get { return sceneIndex < 0 ? "" : scenes[sceneIndex].Key; } }

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>Clears the loaded scene, the preferences, the time and the input.</summary>
        public static void Reset()
        {
            Destroy();
            prefs.Clear();
            keys.Clear();
            axes.Clear();
            pendingScene = null;
            sceneIndex = -1;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
        }

        static void Destroy()
        {
            // Destroyed objects are only flagged. In Unity a destroyed object compares equal to
            // null, but a reference kept here stays non-null.
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            invokes.Clear();
        }

        /// <summary>Destroys the old scene, builds the named one and wakes its active objects; false when there is no such scene.</summary>
        public static bool Load(string name)
        {
            var index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return false;
            }
            Destroy();
            sceneIndex = index;
            building = true;
            scenes[index].Value();
            building = false;
            foreach (var o in objects.ToList()) Wake(o, false);
            return true;
        }

        /// <summary>Runs one frame; returns whether a scene was loaded at its end.</summary>
        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Only Start, Update and due Invokes run; FixedUpdate and LateUpdate, which Unity also
            // calls each frame, are never sent.
            var live = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live)
            {
                if (b.started || !Runs(b)) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in live)
            {
                if (b.started && Runs(b)) Send(b, "Update");
            }
            foreach (var call in invokes.ToList())
            {
                if (call.due > Time.time || call.owner.gameObject.destroyed) continue;
                if (call.repeat > 0) call.due += call.repeat; else invokes.Remove(call);
                Send(call.owner, call.method);
            }
            keys.Clear();
            axes.Clear();
            if (pendingScene == null) return false;
            var scene = pendingScene;
            pendingScene = null;
            return Load(scene);
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static void Wake(GameObject o, bool children)
        {
            if (!o.activeInHierarchy) return;
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled) Send(b, "OnEnable");
            }
            if (children) foreach (var child in o.transform.children.ToList()) Wake(child.gameObject, true);
        }

        /// <summary>Calls a method without arguments by name; an exception is logged, as the engine does.</summary>
        internal static void Send(MonoBehaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                method = methods[key] = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            }
            try
            {
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + b.GetType().Name + "." + name + ")");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return Engine.axes.TryGetValue(axisName, out var value) ? value : 0;
        }
    }

    /// <summary>Kept in memory for the run; a missing key reads 0 or "".</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            return Engine.prefs.TryGetValue(key, out var value) && value is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            Engine.prefs[key] = value;
        }

        public static string GetString(string key)
        {
            return Engine.prefs.TryGetValue(key, out var value) && value is string s ? s : "";
        }

        public static void SetString(string key, string value)
        {
            Engine.prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Engine.prefs.ContainsKey(key);
        }

        /// <summary>
        /// Nothing is written to storage: values stay in Engine.prefs until Engine.Reset clears
        /// them, whereas Unity persists them.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Logs the address instead of opening it, as Unity would.
            Debug.Log("OpenURL " + url);
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Any language besides Turkish and German reads as English, whereas Unity reports
                // that language's own value.
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "tr": return SystemLanguage.Turkish;
                    case "de": return SystemLanguage.German;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static string loadedLevelName { get { return Engine.SceneName; } }
        public static int loadedLevel { get { return Engine.sceneIndex; } }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Engine.scenes[index].Key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Nothing is rendered here, so a quality level changes nothing.</summary>
    public static class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only the flag changes; unlike Unity, no sound plays.
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, whereas Unity's material getter returns an instance copied from the
        /// shared material.
        /// </summary>
        public Material material;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum SystemLanguage
    {
        English,
        German,
        Turkish
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        LinuxPlayer
    }
}
