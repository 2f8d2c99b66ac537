// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement):
// game objects and components driven frame by frame in Unity's order, box physics, blank assets and a plain UI.
// Engine is the host's part: Step runs one frame, RegisterScene names a scene builder, Reset starts afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Base of all that the engine holds; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;
        private static bool Dead(Object o) => o is null || o.destroyed;

        public static void Destroy(GameObject obj, float t = 0f) => Engine.destroyQueue.Add((obj, Engine.clock + t));

        public static void DontDestroyOnLoad(GameObject target) => target.persistent = true;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var clone = Engine.Clone(original as GameObject ?? (original as Component).gameObject, position, rotation, map);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().OfType<T>().ToArray();
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity calls a ScriptableObject's Awake and OnEnable inside CreateInstance. This stub
        /// sends neither; it only fills empty serialized lists, arrays and events.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var asset = new T();
            Engine.Prepare(asset);
            return asset;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity. Messages go out only when an object
        /// turns from inactive to active in the hierarchy, through Activate.
        /// </summary>
        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
                Engine.Activate(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Engine.Prepare(component);
            components.Add(component);
            // Unity calls Awake at once when a component is added to an active object. Here, while
            // a scene builder runs, the component waits until LoadPendingScene activates the new
            // roots.
            if (activeInHierarchy && !Engine.loading)
                Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => Engine.Hierarchy(this).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.routines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;
    }

    /// <summary>
    /// World position and rotation; children keep their offset when their root is instantiated.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Each transform stores its world position on its own. Moving or rotating a parent leaves
        /// its children where they are, unlike Unity, where children follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private int resumeFrame;
        private double resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void MoveNext()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            resumeFrame = Engine.frame + 1;
            resumeTime = routine.Current is WaitForSeconds wait ? Engine.clock + wait.seconds : 0;
        }

        internal void Resume()
        {
            if (done)
                return;
            if (owner.gameObject.destroyed || !owner.gameObject.activeInHierarchy)
                done = true;
            else if (Engine.frame >= resumeFrame && Engine.clock >= resumeTime - Engine.Epsilon)
                MoveNext();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The host's side of the engine: runs frames, loads the registered scenes and starts afresh.
    /// </summary>
    public static class Engine
    {
        internal const double Epsilon = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(GameObject target, double time)> destroyQueue = new List<(GameObject, double)>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static bool loading;
        internal static int frame;
        internal static double clock;

        /// <summary>
        /// Names a scene: build creates its objects, as loading it from disk would.
        /// </summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Drops every object, coroutine and pending load without messages and sets the clock to zero.
        /// </summary>
        public static void Reset()
        {
            objects.ForEach(Mark);
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            frame = 0;
            clock = 0;
            Time.time = 0f;
        }

        /// <summary>
        /// Runs one frame: a pending scene load, Start, physics, Update, coroutines, LateUpdate, then due destroys.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            clock += deltaTime;
            Time.time = (float)clock;
            Time.deltaTime = deltaTime;
            if (pendingScene != null)
                LoadPendingScene();
            for (var fresh = Behaviours(false); fresh.Count > 0; fresh = Behaviours(false))
                foreach (var behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            Physics.Step(deltaTime);
            Behaviours(true).ForEach(b => Send(b, "Update"));
            routines.ToList().ForEach(r => r.Resume());
            routines.RemoveAll(r => r.done);
            Behaviours(true).ForEach(b => Send(b, "LateUpdate"));
            var due = destroyQueue.Where(d => d.time <= clock + Epsilon).ToList();
            destroyQueue.RemoveAll(due.Contains);
            Kill(due.SelectMany(d => Hierarchy(d.target)));
        }

        internal static List<Component> Live() => objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components).ToList();

        private static List<MonoBehaviour> Behaviours(bool started) =>
            Live().OfType<MonoBehaviour>().Where(b => b.awake && b.started == started).ToList();

        internal static IEnumerable<GameObject> Hierarchy(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(child => Hierarchy(child.gameObject)));

        internal static void Activate(GameObject root)
        {
            foreach (var o in Hierarchy(root).Where(o => o.activeInHierarchy).ToList())
                o.components.ToList().ForEach(Wake);
        }

        internal static void Wake(Component component)
        {
            if (!component.awake)
            {
                component.awake = true;
                Send(component, "Awake");
            }
            Send(component, "OnEnable");
        }

        /// <summary>
        /// Calls a message by name, private or public, when the component has it and is active.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A message runs only when its parameter count matches the arguments exactly. An
            // OnCollisionEnter written without a parameter, which Unity still calls, is never
            // called here.
            if (method != null && method.GetParameters().Length == args.Length && (message == "OnDestroy" || target.gameObject.activeInHierarchy))
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static void Mark(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
        }

        private static void Kill(IEnumerable<GameObject> targets)
        {
            var doomed = targets.Where(o => !o.destroyed).Distinct().ToList();
            doomed.ForEach(Mark);
            foreach (var o in doomed)
            {
                if (o.transform.parent is Transform parent && !parent.gameObject.destroyed)
                    o.transform.parent = null;
                foreach (var component in o.components.Where(c => c.awake))
                    Send(component, "OnDestroy");
            }
            objects.RemoveAll(o => o.destroyed);
        }

        private static void LoadPendingScene()
        {
            var name = pendingScene;
            pendingScene = null;
            Kill(objects.Where(o => !Root(o).persistent).ToList());
            var before = objects.Count;
            loading = true;
            scenes[name]();
            loading = false;
            foreach (var o in objects.Skip(before).Where(o => o.transform.parent is null && o.activeSelf).ToList())
                Activate(o);
        }

        private static GameObject Root(GameObject o) => o.transform.parent is null ? o : Root(o.transform.parent.gameObject);

        /// <summary>
        /// Makes null serialized lists, arrays and UnityEvents empty, as Unity's serializer does.
        /// </summary>
        internal static void Prepare(object target)
        {
            foreach (var field in SerializedFields(target.GetType()))
                if (field.GetValue(target) == null && (typeof(IList).IsAssignableFrom(field.FieldType) || typeof(UnityEventBase).IsAssignableFrom(field.FieldType)))
                    field.SetValue(target, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != typeof(Component) && type != typeof(ScriptableObject); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        yield return field;
        }

        /// <summary>
        /// Clones a hierarchy: new components with their serialized fields copied, inner references pointed at the clones.
        /// </summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation, Dictionary<Object, Object> map)
        {
            GameObject CloneTree(GameObject original, Transform parent)
            {
                var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
                copy.transform.parent = parent;
                copy.transform.position = position + (original.transform.position - source.transform.position);
                copy.transform.rotation = parent is null ? rotation : original.transform.rotation;
                map[original] = copy;
                map[original.transform] = copy.transform;
                foreach (var component in original.components.Where(c => !(c is Transform)))
                {
                    var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                    clone.gameObject = copy;
                    copy.components.Add(clone);
                    map[component] = clone;
                }
                original.transform.children.ForEach(child => CloneTree(child.gameObject, copy.transform));
                return copy;
            }

            var root = CloneTree(source, null);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var field in SerializedFields(pair.Key.GetType()))
                    if (TryCopy(field.GetValue(pair.Key), map, out var value))
                        field.SetValue(pair.Value, value);
            root.name += "(Clone)";
            if (root.activeSelf && !loading)
                Activate(root);
            return root;
        }

        private static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            switch (value)
            {
                case null:
                case string _:
                case ValueType _:
                    return true;
                case Object o:
                    copy = map.TryGetValue(o, out var clone) ? clone : o;
                    return true;
                case IList list:
                    var items = list.Cast<object>().Select(item => TryCopy(item, map, out var c) ? c : item).ToArray();
                    var listCopy = list is Array ? Array.CreateInstance(list.GetType().GetElementType(), items.Length) : (IList)Activator.CreateInstance(list.GetType());
                    for (var i = 0; i < items.Length; i++)
                        if (list is Array) listCopy[i] = items[i]; else listCopy.Add(items[i]);
                    copy = listCopy;
                    return true;
                case UnityEventBase unityEvent:
                    var eventCopy = (UnityEventBase)Activator.CreateInstance(value.GetType());
                    foreach (var call in unityEvent.calls)
                        eventCopy.calls.Add(call.Target is Object target && map.TryGetValue(target, out var mapped) ? Delegate.CreateDelegate(call.GetType(), mapped, call.Method) : call);
                    copy = eventCopy;
                    return true;
                default:
                    return false;
            }
        }
    }

    #region Physics

    /// <summary>
    /// Moved by its velocity each frame; no gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        /// <summary>
        /// isTrigger is never read in this stub. Trigger boxes collide like solid ones and get
        /// OnCollisionEnter, and no OnTriggerEnter is ever sent, unlike Unity.
        /// </summary>
        public bool isTrigger;
    }

    /// <summary>
    /// Axis-aligned box around the object's position; rotation is ignored.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal Vector3 Min => transform.position + center - size / 2f;
        internal Vector3 Max => transform.position + center + size / 2f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        /// <summary>
        /// The project's layer names, indexed by layer; the host adds its own.
        /// </summary>
        public static readonly List<string> Names = new List<string> { "Default" };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => Names.IndexOf(layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Sum(l => 1 << l);
    }

    public static class Physics
    {
        private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>
        /// Nearest box on the ray within maxDistance whose layer is in the mask; boxes around the origin are not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = default;
            var found = false;
            direction = direction.normalized;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
                if ((layerMask & 1 << box.gameObject.layer) != 0 && Distance(box, origin, direction, out var distance) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    found = true;
                    hitInfo = new RaycastHit { point = origin + direction * distance };
                }
            return found;
        }

        private static bool Distance(BoxCollider box, Vector3 origin, Vector3 direction, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector3 min = box.Min, max = box.Max;
            for (var i = 0; i < 3; i++)
            {
                if (direction[i] == 0f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                        far = float.NegativeInfinity;
                    continue;
                }
                float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            distance = near;
            return near >= 0f && near <= far;
        }

        /// <summary>
        /// Moves the bodies, then sends OnCollisionEnter to both sides of each box pair with a body that starts to touch.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            // Bodies move with nothing blocking them. Overlapping boxes are reported but never
            // pushed apart, unlike Unity, where colliders stop each other.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * deltaTime;
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (var a in boxes.Where(box => box.GetComponent<Rigidbody>() != null))
                foreach (var b in boxes.Where(box => box.gameObject != a.gameObject && Overlap(a, box)))
                    now.Add(a.id < b.id ? (a, b) : (b, a));
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)))
            {
                Touch(a, b);
                Touch(b, a);
            }
            touching = now;
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return Enumerable.Range(0, 3).All(i => aMin[i] < bMax[i] && bMin[i] < aMax[i]);
        }

        private static void Touch(BoxCollider self, BoxCollider other)
        {
            var collision = new Collision { gameObject = other.gameObject, collider = other };
            self.gameObject.components.ToList().ForEach(c => Engine.Send(c, "OnCollisionEnter", collision));
        }
    }

    #endregion

    #region Rendering and assets

    public class Camera : Component
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true)
        {
            foreach (var system in withChildren ? Engine.Hierarchy(gameObject).Select(o => o.GetComponent<ParticleSystem>()) : new[] { this })
                if (system != null)
                    system.isPlaying = true;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Mesh : Object { }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    #endregion

    #region Values

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => default;
        public static Vector3 down => new Vector3(0f, -1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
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

    /// <summary>
    /// A rotation kept as Euler angles in degrees, applied as Unity does: z, then x, then y.
    /// </summary>
    public struct Quaternion
    {
        private Vector3 euler;

        public static Quaternion identity => default;
        /// <summary>
        /// The angles come back exactly as given, for example (0, -90, 0). Unity reports
        /// eulerAngles in the range 0 to 360, which would give (0, 270, 0) for the same rotation.
        /// </summary>
        public Vector3 eulerAngles => euler;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { euler = euler };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var e = rotation.euler * (MathF.PI / 180f);
            var v = new Vector3(point.x * MathF.Cos(e.z) - point.y * MathF.Sin(e.z), point.x * MathF.Sin(e.z) + point.y * MathF.Cos(e.z), point.z);
            v = new Vector3(v.x, v.y * MathF.Cos(e.x) - v.z * MathF.Sin(e.x), v.y * MathF.Sin(e.x) + v.z * MathF.Cos(e.x));
            return new Vector3(v.x * MathF.Cos(e.y) + v.z * MathF.Sin(e.y), v.y, v.z * MathF.Cos(e.y) - v.x * MathF.Sin(e.y));
        }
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

        public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color blue => new Color(0f, 0f, 1f);
    }

    #endregion

    #region Utilities

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself is never returned, unlike Unity's float
        /// Range, which can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message, Object context) => Console.WriteLine($"Error: {message}");
    }

    /// <summary>
    /// Editor drawing: nothing is drawn here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    #endregion
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners in the order they were added; the engine points them at clones when it instantiates.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> call in calls.ToArray())
                call(arg0, arg1);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public UnityEvent onClick;

        /// <summary>
        /// The button that a submit clicks, as the event system keeps it.
        /// </summary>
        public static Button Selected { get; private set; }

        public void Select() => Selected = this;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
