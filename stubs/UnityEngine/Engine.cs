// Stand-in for the Unity engine's player loop: the driver that the host and the tests call.
// Step() runs one frame of 1/60 s in Unity's order: time, Awake/Start, input, Update, invokes and
// coroutines, physics and triggers, then the frame's Destroys. An exception from a script is
// printed, as Unity's console shows it, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
#pragma warning disable SYSLIB0050 // IsNotSerialized reads the [NonSerialized] marks on engine state

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static List<GameObject> scene = new List<GameObject>();
        internal static double now;
        internal static int frame;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseDownThisFrame;
        internal static Vector3 mousePosition = new Vector3(Camera.pixelWidth / 2, Camera.pixelHeight / 2, 0);
        static List<Object> destroyQueue = new List<Object>();
        static List<Action> inputQueue = new List<Action>();
        static GameObject pressed, hovered;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>How many script exceptions have been printed since the last Reset.</summary>
        public static int ErrorCount { get; private set; }

        /// <summary>An empty scene at time 0 with no input.</summary>
        public static void Reset()
        {
            foreach (var go in scene) go.destroyed = true;
            scene.Clear();
            destroyQueue.Clear();
            inputQueue.Clear();
            keysDown.Clear();
            touching.Clear();
            mouseDownThisFrame = false;
            pressed = hovered = null;
            mousePosition = new Vector3(Camera.pixelWidth / 2, Camera.pixelHeight / 2, 0);
            Cursor.current = null;
            now = 0;
            frame = 0;
            ErrorCount = 0;
        }

        /// <summary>Keeps a built hierarchy out of the scene, as a prefab asset.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (var t in root.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isPrefab = true;
                scene.Remove(t.gameObject);
            }
            return root;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            frame++;
            now += FrameTime;
            WakeAndStart();
            keysDown.Clear();
            mouseDownThisFrame = false;
            var input = inputQueue.ToList();
            inputQueue.Clear();
            foreach (var deliver in input) deliver();
            foreach (var mb in Behaviours(true)) if (mb.started && mb.enabled && Alive(mb)) Call(mb, "Update");
            RunInvokesAndCoroutines();
            Physics();
            DestroyQueued();
        }

        // ---- input: queued now, delivered at the next frame ----

        /// <summary>Mouse button down over the object, or over nothing when it is null.</summary>
        public static void MouseDown(GameObject target) => inputQueue.Add(() =>
        {
            mouseDownThisFrame = true;
            pressed = target;
            Send(target, "OnMouseDown");
        });

        /// <summary>Mouse button up; the object that was pressed gets OnMouseUp and OnMouseUpAsButton.</summary>
        public static void MouseUp() => inputQueue.Add(() =>
        {
            var target = pressed;
            pressed = null;
            Send(target, "OnMouseUp");
            Send(target, "OnMouseUpAsButton");
        });

        /// <summary>The mouse enters the object and leaves the one it was over.</summary>
        public static void Hover(GameObject target) => inputQueue.Add(() =>
        {
            if (hovered == target) return;
            Send(hovered, "OnMouseExit");
            hovered = target;
            Send(target, "OnMouseEnter");
        });

        public static void KeyDown(KeyCode key) => inputQueue.Add(() => keysDown.Add(key));

        /// <summary>Moves the mouse to a screen pixel.</summary>
        public static void MoveMouse(float x, float y) => mousePosition = new Vector3(x, y, 0);

        static void Send(GameObject target, string message, params object[] args)
        {
            if (target == null || !target.activeInHierarchy || !target.components.OfType<Collider2D>().Any(c => c.enabled)) return;
            foreach (var mb in target.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled) Call(mb, message, args);
        }

        // ---- the frame's parts ----

        internal static bool Alive(Component c) => !c.IsDead && !c.go.isPrefab && c.go.activeInHierarchy;

        static List<MonoBehaviour> Behaviours(bool activeOnly) =>
            scene.Where(g => !activeOnly || g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void WakeAndStart()
        {
            var waking = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.awoken).ToList();
            foreach (var c in waking) c.awoken = true;
            foreach (var c in waking)
            {
                if (c is MonoBehaviour mb) Call(mb, "Awake");
                else c.EngineAwake();
            }
            foreach (var mb in Behaviours(true))
                if (mb.awoken && !mb.started && mb.enabled && Alive(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        static void RunInvokesAndCoroutines()
        {
            foreach (var mb in Behaviours(false))
            {
                foreach (var call in mb.invokes.ToList())
                {
                    if (mb.IsDead || now < call.due - 1e-6 || !mb.invokes.Contains(call)) continue;
                    if (call.rate >= 0) call.due += call.rate;
                    else mb.invokes.Remove(call);
                    Call(mb, call.method);
                }
                foreach (var r in mb.routines.ToList())
                    if (!mb.IsDead && mb.routines.Contains(r) && frame >= r.resumeFrame && now >= r.resumeAt - 1e-6)
                        Resume(mb, r);
            }
        }

        /// <summary>Runs a coroutine to its next yield and schedules what follows.</summary>
        internal static void Resume(MonoBehaviour owner, Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { owner.routines.Remove(r); return; }
            r.resumeFrame = frame + 1;
            r.resumeAt = r.body.Current is WaitForSeconds wait ? now + wait.seconds : 0;
        }

        /// <summary>The enabled colliders of active objects; one given to Destroy is gone for physics at once.</summary>
        internal static List<Collider2D> Colliders() =>
            scene.Where(g => g.activeInHierarchy && !Doomed(g.transform)).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static void Physics()
        {
            foreach (var body in scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                if (body.isKinematic) continue;
                body.velocity = body.velocity + Physics2D.gravity * body.gravityScale * FrameTime;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * FrameTime);
                body.transform.rotation = Quaternion.Euler(0, 0, body.angularVelocity * FrameTime) * body.transform.rotation;
            }
            var colliders = Colliders();
            var nowTouching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.go == b.go || !Physics2D.Overlap(a, b)) continue;
                    nowTouching.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    Send(a.go, "OnTriggerEnter2D", b);
                    Send(b.go, "OnTriggerEnter2D", a);
                }
            touching = nowTouching;
        }

        static bool Doomed(Transform t) => t is object && (destroyQueue.Contains(t.gameObject) || Doomed(t.parent));

        internal static void Destroy(Object obj)
        {
            if (obj is object) destroyQueue.Add(obj);
        }

        static void DestroyQueued()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var obj in queue)
            {
                if (obj.IsDead) continue;
                if (obj is Component c)
                {
                    c.go.components.Remove(c);
                    c.destroyed = true;
                    continue;
                }
                var root = (GameObject)obj;
                var all = root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                foreach (var mb in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                    if (mb.awoken) Call(mb, "OnDestroy");
                root.transform.Detach();
                foreach (var g in all)
                {
                    g.destroyed = true;
                    scene.Remove(g);
                }
            }
        }

        /// <summary>Calls a script's message by name (private ones too); an exception is printed.</summary>
        internal static void Call(MonoBehaviour target, string name, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method is null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[(type, name)] = method;
            }
            if (method is null) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            ErrorCount++;
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine($"{e.GetType().Name}: {e.Message}\n  {at}");
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.active = true;
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active, hideFlags = source.hideFlags };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent is object) copy.transform.AttachLocal(parent);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var made = (Component)Activator.CreateInstance(c.GetType());
                made.go = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (var child in source.transform.kids.ToList()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Copies the serialized fields, pointing references inside the copy at their copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() is null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (value is Array array)
            {
                var fresh = (Array)array.Clone();
                for (int i = 0; i < fresh.Length; i++) fresh.SetValue(Remap(fresh.GetValue(i), map), i);
                return fresh;
            }
            return value;
        }

        // ---- show ----

        /// <summary>The object, or the whole scene, as a tree of its active objects.</summary>
        public static string Show(GameObject target = null)
        {
            var text = new StringBuilder();
            var roots = target is object ? new List<GameObject> { target } : scene.Where(g => g.transform.parent is null).ToList();
            foreach (var root in roots) ShowTree(root, 0, text);
            return text.ToString();
        }

        static void ShowTree(GameObject go, int depth, StringBuilder text)
        {
            if (!go.active || go.hideFlags != HideFlags.None) return;
            var t = go.transform;
            text.Append(' ', depth * 2).Append(go.name).Append(' ').Append(((Vector2)t.position).ToString());
            Vector3 s = t.localScale;
            if (s != Vector3.one) text.Append(" scale ").Append(((Vector2)s).ToString());
            float z = t.eulerAngles.z;
            if (Math.Abs(z) > 0.005f) text.Append(" z ").Append(Vector2.Show(z));
            foreach (var c in go.components)
            {
                if (c is EduUtils.Visual.ObjectSequence sequence) text.Append(" child ").Append(sequence.CurrentChildIndex);
                if (c is Animator a) text.Append(" anim ").Append(a.enabled ? a.state ?? "on" : "off");
                if (c is SpriteRenderer r)
                {
                    if (r.sprite is object) text.Append(" sprite ").Append(r.sprite.name);
                    if (r.color.a < 1) text.Append($" alpha {r.color.a:0.##}");
                }
                if (c is Renderer renderer && !renderer.enabled) text.Append(" off");
                if (c is LineRenderer) text.Append(" line");
            }
            text.Append('\n');
            foreach (var child in t.kids) ShowTree(child.gameObject, depth + 1, text);
        }
    }
}
