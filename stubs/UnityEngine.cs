// Stand-in for the Unity engine: the members of UnityEngine (and of its UI, scene, event and Android
// modules) that the scripts in src/ and the example call, and Host, the part of Unity's player loop
// that runs a frame. Unity is the host and does not run here; nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object obj) {
            return (object)obj != null && !obj.destroyed;
        }

        /// <summary>
        /// Destruction here happens at once, and a destroyed GameObject is also unparented and
        /// taken out of the scene list along with its children. Unity delays actual destruction
        /// until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject go = obj as GameObject;
            if (go != null) {
                go.transform.SetParent(null);
                go.Remove();
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(GameObject target) {
            target.kept = true;
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name) {
            return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// A message that no script answers is ignored silently here. Unity's SendMessage by
        /// default requires a receiver and logs an error when there is none.
        /// </summary>
        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
                script.Call(methodName, value);
            }
        }

        internal void Remove() {
            destroyed = true;
            scene.Remove(this);
            foreach (Component component in components) {
                component.destroyed = true;
            }
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.Remove();
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Calls the method after the given seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time) {
            Host.invokes.Add((this, methodName, Time.time + time));
        }

        internal void Call(string methodName, params object[] args) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
        }
    }

    public class Transform : Component {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// World position here is the sum of local positions up the parent chain, ignoring parent
        /// rotation and scale, unlike Unity's.
        /// </summary>
        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        }
        public Vector3 forward { get; private set; } = new Vector3(0, 0, 1);

        public Transform GetChild(int index) {
            return children[index];
        }

        public void SetParent(Transform newParent) {
            if (parentTransform != null) {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null) {
                newParent.children.Add(this);
            }
        }

        /// <summary>
        /// LookAt only changes forward here, whereas Unity rotates the transform.
        /// </summary>
        public void LookAt(Transform target) {
            forward = (target.position - position).normalized;
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 normalized {
            get {
                float length = (float)Math.Sqrt(x * x + y * y + z * z);
                return length == 0 ? this : this * (1 / length);
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() {
            return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public class Collider : Component {
        public bool isTrigger;
    }

    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component {
    }

    public class AudioSource : Behaviour {
        float startedAt;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Seconds of the host's loop since Play, which starts the clip from the beginning.
        /// </summary>
        public float time { get { return isPlaying ? Time.time - startedAt : 0; } }

        /// <summary>
        /// No clip is played here, so isPlaying never turns false and time keeps growing. In Unity
        /// both stop when a clip that does not loop reaches its end.
        /// </summary>
        public void Play() {
            isPlaying = true;
            startedAt = Time.time;
        }
    }

    public class Sprite : Object {
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Time {
        public static float timeScale = 1;
        public static float time;
        public static float deltaTime;
        public static float unscaledDeltaTime;
    }

    public static class AudioListener {
        public static bool pause;
    }

    public enum KeyCode { Escape }

    public static class Input {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        /// <summary>
        /// Set by the host while the player holds the screen.
        /// </summary>
        public static bool mouseHeld;

        /// <summary>
        /// The host presses a key for the next frame.
        /// </summary>
        public static void Press(KeyCode key) {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key) {
            return pressed.Contains(key);
        }

        public static bool GetMouseButton(int button) {
            return button == 0 && mouseHeld;
        }
    }

    public enum RuntimePlatform { Android }

    public static class Application {
        /// <summary>
        /// Android, the player the game is built for.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>
        /// Only prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>
    /// Kept in a plain text file, one key=value a line, beside the program unless Open points it
    /// elsewhere.
    /// </summary>
    public static class PlayerPrefs {
        static string file;
        static Dictionary<string, string> values;

        /// <summary>
        /// Reads the file in the folder, as a new run does; Save writes there from then on.
        /// </summary>
        public static void Open(string folder) {
            file = Path.Combine(folder, "PlayerPrefs.txt");
            values = File.Exists(file)
                ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
                : new Dictionary<string, string>();
        }

        static Dictionary<string, string> Values {
            get {
                if (values == null) {
                    Open(AppContext.BaseDirectory);
                }
                return values;
            }
        }

        public static int GetInt(string key) {
            string value;
            return Values.TryGetValue(key, out value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value) {
            Values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue) {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) {
            Values[key] = value;
        }

        public static void Save() {
            File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Resources {
        /// <summary>
        /// A file of that name in the Resources folder beside the program, matched without regard
        /// to case; null when there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(
                found => string.Equals(Path.GetFileNameWithoutExtension(found), path, StringComparison.OrdinalIgnoreCase)) : null;
            if (file == null) {
                return null;
            }
            // Creates an empty instance named after the file, where Unity would load the asset's
            // contents.
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public class AndroidJavaObject : IDisposable {
        internal object instance;

        internal AndroidJavaObject(object instance) {
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args) {
            object[] values = args.Select(arg => arg is AndroidJavaObject ? ((AndroidJavaObject)arg).instance : arg).ToArray();
            instance.GetType().GetMethod(methodName).Invoke(instance, values);
        }

        public void Dispose() {
        }
    }

    /// <summary>
    /// Finds the stand-in class of that Java class name in this assembly.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject {
        Type type;

        public AndroidJavaClass(string className) : base(null) {
            // The class is looked up as a .NET type in this assembly rather than as a Java class,
            // and a missing one throws TypeLoadException.
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public T GetStatic<T>(string fieldName) {
            return (T)(object)new AndroidJavaObject(type.GetField(fieldName).GetValue(null));
        }

        public T CallStatic<T>(string methodName, params object[] args) {
            return (T)(object)new AndroidJavaObject(type.GetMethod(methodName).Invoke(null, args));
        }
    }

    /// <summary>
    /// The host's loop: Frame runs one frame of the given length, as Unity's player loop does.
    /// </summary>
    public static class Host {
        internal static List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

        public static void Frame(float seconds) {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Scripts are collected once at the start of each frame, so a component added during a
            // frame gets its Awake only in the next frame. Unity calls Awake at once when a script
            // is added to an active object.
            List<MonoBehaviour> scripts = GameObject.scene.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(script => !script.awoken)) {
                if (script && script.gameObject.activeInHierarchy) {
                    script.awoken = true;
                    script.Call("Awake");
                }
            }
            foreach (MonoBehaviour script in scripts.Where(script => script.awoken && !script.started)) {
                if (script && script.enabled && script.gameObject.activeInHierarchy) {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in scripts.Where(script => script.started)) {
                if (script && script.enabled && script.gameObject.activeInHierarchy) {
                    script.Call("Update");
                }
            }
            foreach (var pending in invokes.Where(pending => pending.due <= Time.time).OrderBy(pending => pending.due).ToList()) {
                invokes.Remove(pending);
                if (pending.script) {
                    pending.script.Call(pending.method);
                }
            }
            Input.pressed.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// The name of the scene last loaded; the scenes themselves are built by the host.
        /// </summary>
        public static string loadedScene;

        /// <summary>
        /// The old objects are destroyed at once and nothing is loaded here. Unity completes a
        /// LoadScene call in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) {
            loadedScene = sceneName;
            foreach (GameObject go in GameObject.scene.Where(go => go.transform.parent == null && !go.kept).ToList()) {
                Object.Destroy(go);
            }
        }
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem {
        public static EventSystem current = new EventSystem();
        /// <summary>
        /// The UI button the host holds pressed.
        /// </summary>
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.UI {
    public class Image : Component {
        public Sprite sprite;
        public float fillAmount;
    }

    public class Text : Component {
        public string text;
    }
}
