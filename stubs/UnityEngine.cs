// Stand-in for the Unity engine (UnityEngine.dll), which no registry serves: a plain world of game
// objects and components with only the members that the game's scripts call, and the behaviour they
// rely on. Time is simulated: a frame is a fixed step. Player, at the bottom, is the stand-in's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string mName;
        internal bool destroyed;
        public virtual string name { get { return mName; } set { mName = value; } }

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>
        /// Only a game object is copied here and anything else gives null, unlike Unity's, which
        /// also clones a component's object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            return go == null ? null : go.Clone();
        }

        /// <summary>
        /// Does nothing here, while Unity's keeps the object when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        // A destroyed game object leaves the world with its components and children; they test false.
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            // Unlike Unity, destruction happens at once rather than at the frame's end, a
            // component passed alone is left in place, and no OnDestroy is sent.
            if (!go) return;
            go.SetActive(false);
            go.transform.Hang(null);
            go.Forget();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal string tag = "Untagged";
        internal bool activeSelf = true;
        bool mTemplate;
        readonly Transform mTransform;

        public GameObject(string name) : this(name, false) { }

        // A template (a loaded view) never runs and can't be found.
        internal GameObject(string name, bool template)
        {
            this.name = name;
            mTemplate = template;
            mTransform = new Transform();
            mTransform.Attach(this);
            components.Add(mTransform);
            if (!template) all.Add(this);
        }

        public Transform transform { get { return mTransform; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity; only a first activation runs Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (mTemplate) return;
            if (!was && activeInHierarchy) Wake();
            else if (was && !activeInHierarchy) Deactivate();
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (!mTemplate)
            {
                c.Register();
                if (activeInHierarchy) c.Wake();
            }
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

        public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            List<T> list = new List<T>();
            Collect(list, false);
            return list.Count > 0 ? list[0] : null;
        }

        internal void Collect<T>(List<T> list, bool includeInactive) where T : Component
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T) list.Add((T)c);
            foreach (Transform child in transform) child.gameObject.Collect(list, includeInactive);
        }

        // Takes a name, or a path whose first name stands anywhere; sees active objects only.
        public static GameObject Find(string name)
        {
            string[] path = name.Split(new[] { '/' }, 2);
            foreach (GameObject go in all)
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                Transform t = path.Length == 1 ? go.transform : go.transform.Find(path[1]);
                if (t && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return all.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray()) c.Wake();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
        }

        void Deactivate()
        {
            foreach (Component c in components) c.OnDeactivate();
            foreach (Transform child in transform) child.gameObject.Deactivate();
        }

        // Copies the hierarchy with its components and their public fields of plain types, Unity
        // objects and lists of those; references into the hierarchy point at the copy.
        internal GameObject Clone()
        {
            // Arrays and private SerializeField fields are not copied here, unlike Unity's
            // Instantiate, which copies them.
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            copy.Register();
            copy.Wake();
            return copy;
        }

        GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(name, true);
            go.tag = tag;
            go.activeSelf = activeSelf;
            go.transform.Hang(parent);
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale = transform.localScale;
            go.transform.localEulerAngles = transform.localEulerAngles;
            map[this] = go;
            map[transform] = go.transform;
            foreach (Component c in components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in transform) child.gameObject.Copy(go.transform, map);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = f.GetValue(from);
                IList list = value as IList;
                if (value is Object)
                    f.SetValue(to, Mapped(value, map));
                else if (list != null && f.FieldType.IsGenericType)
                {
                    IList copy = (IList)Activator.CreateInstance(f.FieldType);
                    foreach (object item in list) copy.Add(Mapped(item, map));
                    f.SetValue(to, copy);
                }
                else if (f.FieldType.IsValueType || f.FieldType == typeof(string))
                    f.SetValue(to, value);
            }
        }

        static object Mapped(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            return o != null && map.ContainsKey(o) ? map[o] : value;
        }

        internal void Forget()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Component c in components)
            {
                c.destroyed = true;
                Behaviour.all.Remove(c as Behaviour);
            }
            foreach (Transform child in transform) child.gameObject.Forget();
        }

        void Register()
        {
            mTemplate = false;
            all.Add(this);
            foreach (Component c in components) c.Register();
            foreach (Transform child in transform) child.gameObject.Register();
        }
    }

    public class Component : Object
    {
        GameObject mGameObject;

        internal void Attach(GameObject go) { mGameObject = go; }
        internal virtual void Register() { }
        internal virtual void Wake() { }
        internal virtual void OnDeactivate() { }

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() where T : Component { return mGameObject.GetComponentInParent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> list = new List<T>();
            mGameObject.Collect(list, includeInactive);
            return list.ToArray();
        }
    }

    // Rotation is kept, not applied.
    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles = Vector3.zero;

        // Setting it keeps the world position.
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 world = position;
                Hang(value);
                position = world;
            }
        }

        internal void Hang(Transform value)
        {
            if (mParent != null) mParent.children.Remove(this);
            mParent = value;
            if (value != null) value.children.Add(this);
        }

        internal Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
            set
            {
                if (mParent == null) localPosition = value;
                else
                {
                    Vector3 d = value - mParent.position, s = mParent.lossyScale;
                    localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
                }
            }
        }

        /// <summary>
        /// Always +z here, while Unity's follows the rotation.
        /// </summary>
        public Vector3 forward { get { return new Vector3(0, 0, 1); } }

        // A path below this transform; inactive children are seen too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        internal static readonly List<Behaviour> all = new List<Behaviour>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        public bool enabled = true;
        internal bool started;
        bool mAwoken;

        internal override void Register() { all.Add(this); }

        internal override void Wake()
        {
            if (mAwoken) return;
            mAwoken = true;
            Send("Awake");
        }

        internal bool live { get { return enabled && mAwoken && gameObject.activeInHierarchy; } }

        // Unity's messages are found by name, private ones too; the most derived wins.
        internal void Send(string message)
        {
            string key = GetType().FullName + "." + message;
            MethodInfo m;
            if (!messages.TryGetValue(key, out m))
            {
                for (Type t = GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m != null) Player.Run(() => m.Invoke(this, null));
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Resumes after each WaitForSeconds, or the next frame; stops when the object is deactivated.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, unlike Unity's, which returns a Coroutine.
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Player.Later(this, wait == null ? 0 : wait.seconds, () => StartCoroutine(routine), true);
        }

        public void Invoke(string methodName, float time)
        {
            Player.Later(this, time, () => Send(methodName), false);
        }
    }

    /// <summary>
    /// The stand-in's own: what only the host calls, as the Unity player does (run frames, press a
    /// key), and what it reads (the objects, whether the game quit).
    /// </summary>
    public static class Player
    {
        public const float deltaTime = 0.02f;
        static double time;
        static readonly List<Timer> timers = new List<Timer>();

        class Timer
        {
            internal Behaviour owner;
            internal double at;
            internal Action act;
            internal bool coroutine;
        }

        public static bool quit { get; internal set; }

        public static IEnumerable<GameObject> objects { get { return GameObject.all; } }

        public static void Press(KeyCode key) { Input.pressed = key; }

        public static void Frame()
        {
            time += deltaTime;
            Input.down = Input.pressed;
            Input.pressed = null;
            for (bool any = true; any;)
            {
                any = false;
                foreach (Behaviour b in Behaviour.all.ToArray())
                    if (!b.started && b.live)
                    {
                        b.started = any = true;
                        b.Send("Start");
                    }
            }
            Each("FixedUpdate");
            Each("Update");
            foreach (Timer t in timers.ToArray())
            {
                if (t.at > time + 1e-6) continue;
                timers.Remove(t);
                if (!t.coroutine || t.owner.gameObject.activeInHierarchy) Run(t.act);
            }
            Each("LateUpdate");
            Input.down = null;
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Behaviour.all.ToArray())
                if (b.started && b.live) b.Send(message);
        }

        internal static void Later(Behaviour owner, float delay, Action act, bool coroutine)
        {
            timers.Add(new Timer { owner = owner, at = time + delay, act = act, coroutine = coroutine });
        }

        // As in Unity, a script's exception is logged and the frame goes on.
        internal static void Run(Action act)
        {
            try { act(); }
            catch (Exception e) { Console.WriteLine((e is TargetInvocationException ? e.InnerException : e).ToString()); }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static float Angle(Vector3 from, Vector3 to)
        {
            double cos = (from.x * to.x + from.y * to.y + from.z * to.z) / (from.magnitude * to.magnitude);
            return (float)(Math.Acos(Math.Max(-1, Math.Min(1, cos))) * 180 / Math.PI);
        }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public override string ToString()
        {
            // Unity's wraps the numbers in parentheses with spaces after the commas, while here
            // 1.5, 2, 0 prints as 1.5,2,0, and adding 0.0 turns a rounded -0 into 0.
            return string.Format(CultureInfo.InvariantCulture, "{0:0.##},{1:0.##},{2:0.##}",
                Math.Round(x, 2) + 0.0, Math.Round(y, 2) + 0.0, Math.Round(z, 2) + 0.0);
        }
    }

    /// <summary>
    /// Has no alpha channel here, unlike Unity's Color, which has a.
    /// </summary>
    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
        public static bool operator !=(Rect a, Rect b) { return !(a == b); }
        public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here, while Unity's reports the real window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    // Looks along +z from its position: a plain pinhole projection on the fixed screen.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 1;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.all)
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && go.activeInHierarchy && cam && cam.enabled) return cam;
                }
                return null;
            }
        }

        float focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            // Camera rotation, rect and orthographic mode are ignored here, though Unity's honours
            // them.
            return new Vector3(Screen.width / 2f + d.x * focal / d.z, Screen.height / 2f + d.y * focal / d.z, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return transform.position + new Vector3((s.x - Screen.width / 2f) * s.z / focal, (s.y - Screen.height / 2f) * s.z / focal, s.z);
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    // Its bounds are a unit cube at the object, scaled by its world scale.
    public class Renderer : Component
    {
        public Bounds bounds { get { return new Bounds { size = transform.lossyScale }; } }
    }

    public class BoxCollider : Component { }

    // Clips are data of the view: "clip:Method@time,Method@time;clip:...". Playing a clip calls each
    // event's method on the object's components, with the clip name, at its time divided by speed.
    public class Animator : Behaviour
    {
        public string clips = "";
        public float speed = 1;
        readonly HashSet<string> mBools = new HashSet<string>();
        string mClip;
        float mTime;
        int mPlays;

        public void SetBool(string name, bool value)
        {
            // Setting a bool to true plays the clip of that name at once, and only if the bool was
            // false before; Unity's Animator goes by the controller's transitions instead.
            if (value && mBools.Add(name)) Play(name);
            else if (!value) mBools.Remove(name);
        }

        /// <summary>
        /// transitionDuration is ignored here, while Unity's blends over it.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

        void Play(string clip)
        {
            mClip = clip;
            mTime = 0;
            mPlays++;
        }

        void Update()
        {
            if (mClip == null) return;
            string clip = mClip;
            int play = mPlays;
            float from = mTime;
            mTime += Player.deltaTime * speed;
            bool more = false;
            foreach (string part in clips.Split(';'))
            {
                string[] named = part.Split(':');
                if (named[0] != clip || named.Length < 2) continue;
                foreach (string ev in named[1].Split(','))
                {
                    string[] at = ev.Split('@');
                    float t = float.Parse(at[1], CultureInfo.InvariantCulture);
                    more |= t > mTime;
                    if (t <= from || t > mTime || play != mPlays) continue;
                    foreach (Component c in gameObject.components.ToArray())
                    {
                        MethodInfo m = c.GetType().GetMethod(at[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                        if (m != null) Player.Run(() => m.Invoke(c, new object[] { clip }));
                    }
                }
            }
            if (!more && play == mPlays) mClip = null;
        }

        // As Unity's, it stops and its parameters go back to false when its object is deactivated.
        internal override void OnDeactivate()
        {
            mBools.Clear();
            mClip = null;
        }
    }

    /// <summary>
    /// Only Escape is defined here, with Unity's value; Unity's enum lists every key.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        internal static KeyCode? pressed, down;

        // True in the one frame after the host presses the key.
        public static bool GetKeyDown(KeyCode key) { return down == key; }
    }

    public static class Application
    {
        public static void Quit() { Player.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Same as Log here, without Unity's error level.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// max is never reached here, while Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>
    /// Ignored here, while Unity adds the required component when this one is added.
    /// </summary>
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    // Reads Resources/<path>.prefab beside the build output into a template (View.cs).
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            return File.Exists(file) ? View.Read(File.ReadAllLines(file)) as T : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty here, while Unity's loads and unloads scenes.
    /// </summary>
    static class SceneManager { }
}
