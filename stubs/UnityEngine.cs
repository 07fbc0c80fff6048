// Stand-in for the game engine's scripting API (UnityEngine): only the members the scripts, the host and
// the tests call, with the engine's rules for the object lifecycle, coroutines, scene loads and saved
// prefs. No rendering, animation or physics beyond flat ground for raycasts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A copy of original with copies of its components, placed under parent at the
        /// original's local position.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unity copies the whole hierarchy under the original, but this stub copies no
            // children. The cloned components are shallow copies that still hold the original's
            // field references, where Unity remaps references within the copied hierarchy.
            GameObject clone = new GameObject(original.name + "(Clone)");
            foreach (Component c in original.components.Skip(1))
                clone.Add((Component)c.MemberwiseClone());
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.rotation = original.transform.rotation;
            clone.transform.SetParent(parent);
            if (!original.activeSelf) clone.SetActive(false);
            return clone;
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        // True once its behaviours had Awake and OnEnable for the time it is active.
        internal bool live;
        public readonly Transform transform;

        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = Add(new Transform());
            all.Add(this);
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Add(new T());
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// This stub ignores parents. Deactivating a parent leaves its children live and updating,
        /// unlike Unity, where a child is active in the hierarchy only if all its parents are.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Wake();
            }
            else if (live)
            {
                live = false;
                Engine.routines.RemoveAll(r => r.owner.gameObject == this);
                foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                    if (b.enabled) b.Call("OnDisable");
            }
        }

        internal void Wake()
        {
            if (live || !activeSelf) return;
            live = true;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                if (b.enabled) b.Call("OnEnable");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { owner = this, it = routine };
            Engine.routines.Add(r);
            r.Step();
        }

        // Runs the script's own message method of that name, if it has one.
        internal void Call(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator it;
        public float wakeAt;
        public AsyncOperation op;

        // Runs to the next yield that waits: seconds of scaled time, an unfinished load, or a frame.
        public void Step()
        {
            while (it.MoveNext())
            {
                op = it.Current as AsyncOperation;
                if (op != null && op.isDone) continue;
                WaitForSeconds wait = it.Current as WaitForSeconds;
                wakeAt = Time.time + (wait != null ? wait.seconds : 0);
                return;
            }
            Engine.routines.Remove(this);
        }
    }

    /// <summary>The engine's frame loop, for the host.</summary>
    public static class Engine
    {
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int frame;

        /// <summary>Forgets every object, coroutine and pending load, as a new start of the program.</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            routines.Clear();
            loads.Clear();
        }

        /// <summary>Runs one frame that lasts seconds of real time.</summary>
        public static void Tick(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            GameObject[] objects = GameObject.all.ToArray();
            foreach (GameObject o in objects)
                o.Wake();
            foreach (GameObject o in objects)
                foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
                    if (o.live && b.enabled && !b.started)
                    {
                        b.started = true;
                        b.Call("Start");
                    }
            foreach (GameObject o in objects)
                foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
                    if (o.live && b.enabled && b.started) b.Call("Update");
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && (r.op != null ? r.op.isDone : r.wakeAt <= Time.time)) r.Step();
            foreach (GameObject o in objects)
            {
                Animator animator = o.GetComponent<Animator>();
                if (o.live && animator != null && animator.enabled)
                    foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>()) b.Call("OnAnimatorIK");
            }
            foreach (AsyncOperation op in loads.ToArray())
                if (frame > op.frame)
                {
                    loads.Remove(op);
                    op.progress = 1;
                    op.isDone = true;
                    SceneManager.LoadScene(op.scene);
                }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public Vector3 position
        {
            // This stub ignores the parent's rotation and scale and just adds positions, unlike
            // Unity, which applies both.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Keeps the local position, so it moves with its new parent.</summary>
        public void SetParent(Transform p)
        {
            // Unity's SetParent(p) keeps the world position by default, whereas this stub keeps
            // the local position.
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Rotates v: v + 2w(q x v) + 2q x (q x v).</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
            return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // This stub returns the first camera of any object, active or not. Unity returns the
            // first enabled camera tagged MainCamera.
            get { return GameObject.all.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Sprite : Object
    {
    }

    public class Collider : Component
    {
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>Each active Collider is a flat ground at its object's height; the ray hits the
        /// nearest one it meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject o in GameObject.all)
            {
                // Each collider is an endless horizontal plane, regardless of the object's x and
                // z. A horizontal ray never hits. Distance t is measured in multiples of the
                // direction vector, so it matches Unity's maxDistance only for a unit direction;
                // Unity normalizes the direction.
                if (!o.activeSelf || o.GetComponent<Collider>() == null || ray.direction.y == 0) continue;
                float t = (o.transform.position.y - ray.origin.y) / ray.direction.y;
                if (t >= 0 && t <= maxDistance && t < nearest)
                {
                    nearest = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                }
            }
            return nearest != float.MaxValue;
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    /// <summary>Plays no animation; it keeps the IK goals set on it.</summary>
    public class Animator : Behaviour
    {
        readonly Vector3[] positions = new Vector3[4];
        readonly Quaternion[] rotations = new Quaternion[4];
        readonly float[] positionWeights = new float[4], rotationWeights = new float[4];

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { positions[(int)goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { rotations[(int)goal] = goalRotation; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { positionWeights[(int)goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { rotationWeights[(int)goal] = value; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return positions[(int)goal]; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { return rotations[(int)goal]; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return positionWeights[(int)goal]; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return rotationWeights[(int)goal]; }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum KeyCode { Escape = 27 }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        public static string identifier;

        // The platform the game ships on.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
        }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        /// <summary>Reports progress 0.9, then activates the scene at the end of the next frame.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation { scene = index, frame = Engine.frame };
            Engine.loads.Add(op);
            return op;
        }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// Progress starts at 0.9 here, unlike Unity, where it rises from 0 while the scene loads.
        /// </summary>
        public float progress = 0.9f;
        public bool isDone;
        internal int scene, frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Ints kept in PlayerPrefs.txt in the working folder, a key=value a line, so they
    /// last between runs.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Writes the file on every SetInt and DeleteAll. Unity writes its prefs on quit or on
            // PlayerPrefs.Save.
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class WWW
    {
        /// <summary>Spaces become plus, a literal plus %2B.</summary>
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>Raised on each load; the host builds the scene's objects from it.</summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            // This stub loads immediately and raises sceneLoaded before returning, inside the
            // calling script's method. Unity completes a LoadScene in the next frame.
            Console.WriteLine("Load scene " + sceneBuildIndex);
            active = new Scene { buildIndex = sceneBuildIndex };
            if (sceneLoaded != null) sceneLoaded(active);
        }
    }
}
