// Stand-in for the Unity engine's player loop (not Unity's code): the host and the tests drive it.
// It runs frames, wakes and updates behaviours, runs coroutines and invokes, finds contacts, loads
// the registered scenes and hands the scripts one frame of input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Scene name to the builder that makes its objects.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>
        /// Resources path to a prefab: an asset, never in a scene.
        /// </summary>
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        public static bool QuitAsked { get; internal set; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<string> Printed = new List<string>();
        internal static int Frame;
        internal static bool Building;
        internal static string PendingScene;
        internal static AsyncOperation PendingOperation;

        private static readonly List<KeyCode> nextKeys = new List<KeyCode>();
        private static Vector2? nextTap;
        internal static List<KeyCode> Keys = new List<KeyCode>();
        internal static Vector2? TapPoint;

        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Repeat> repeats = new List<Repeat>();
        private static readonly List<Clip> clips = new List<Clip>();
        private static readonly List<(int frame, Action action)> later = new List<(int frame, Action action)>();
        private static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static readonly List<Object> destroyed = new List<Object>();

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            foreach (GameObject go in prefab.Hierarchy())
            {
                Objects.Remove(go);
                go.isAsset = true;
            }
            Prefabs[path] = prefab;
        }

        /// <summary>
        /// The key goes down in the next frame.
        /// </summary>
        public static void Key(KeyCode key)
        {
            nextKeys.Add(key);
        }

        /// <summary>
        /// A touch begins at this screen point in the next frame; it is also a left click there.
        /// </summary>
        public static void Tap(Vector2 screenPoint)
        {
            nextTap = screenPoint;
        }

        /// <summary>
        /// Gives a trigger of this animator a clip whose end sends the event method to its object.
        /// </summary>
        public static void SetClip(Animator animator, string trigger, float length, string eventMethod)
        {
            animator.clips[trigger] = (length, eventMethod);
        }

        /// <summary>
        /// Loads a scene at once, as the player does at start.
        /// </summary>
        public static void Load(string scene)
        {
            if (!Scenes.TryGetValue(scene, out Action builder))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded: it is not registered");
                PendingScene = null;
                return;
            }
            foreach (GameObject go in Objects.ToList())
            {
                go.MarkDestroyed();
            }
            Objects.Clear();
            coroutines.Clear();
            repeats.Clear();
            clips.Clear();
            touching.Clear();
            destroyed.Clear();
            PendingScene = null;
            PendingOperation = null;
            Application.loadedLevelName = scene;
            Building = true;
            try
            {
                builder();
            }
            finally
            {
                Building = false;
            }
            foreach (GameObject go in Objects.ToList())
            {
                go.WakeIfActive();
            }
        }

        /// <summary>
        /// One frame of 1/60 s.
        /// </summary>
        public static void Step()
        {
            Frame++;
            // Every step is exactly 1/60 s of scaled time, and FixedUpdate below runs once per
            // step; Unity measures real frame time and runs FixedUpdate zero or more times per
            // frame on its own timestep.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Keys = new List<KeyCode>(nextKeys);
            nextKeys.Clear();
            TapPoint = nextTap;
            nextTap = null;

            foreach (MonoBehaviour b in Live())
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            if (TapPoint.HasValue && Camera.main != null)
            {
                Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(TapPoint.Value));
                if (hit != null)
                {
                    hit.gameObject.CallAll("OnMouseDown");
                }
            }
            Each("FixedUpdate");
            Contacts();
            Each("Update");
            RunCoroutines();
            RunRepeats();
            RunClips();
            foreach (var l in later.Where(l => l.frame < Frame).ToList())
            {
                later.Remove(l);
                l.action();
            }
            Each("LateUpdate");
            foreach (Object o in destroyed.ToList())
            {
                o.MarkDestroyed();
            }
            destroyed.Clear();
            Objects.RemoveAll(g => g.destroyed);
            if (PendingScene != null)
            {
                AsyncOperation operation = PendingOperation;
                string scene = PendingScene;
                if (operation != null && operation.progress < 0.9f)
                {
                    operation.progress = 0.9f;
                }
                else
                {
                    Load(scene);
                    if (operation != null)
                    {
                        operation.isDone = true;
                    }
                }
            }
        }

        internal static void AskLoad(string scene, AsyncOperation operation)
        {
            PendingScene = scene;
            PendingOperation = operation;
        }

        /// <summary>
        /// Runs the action in the next frame, as a service's answer comes back.
        /// </summary>
        internal static void Later(Action action)
        {
            later.Add((Frame, action));
        }

        internal static void Print(string line)
        {
            Printed.Add(line);
            Console.WriteLine(line);
        }

        internal static void Destroy(Object o)
        {
            destroyed.Add(o);
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in Objects.ToList())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToList())
                    {
                        if (c is MonoBehaviour b && b.enabled && !b.destroyed && b.awoken)
                        {
                            yield return b;
                        }
                    }
                }
            }
        }

        private static void Each(string method)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.started && b.gameObject.activeInHierarchy && b.enabled)
                {
                    b.Call(method);
                }
            }
        }

        private static void Contacts()
        {
            List<BoxCollider2D> boxes = Physics2D.Enabled().OfType<BoxCollider2D>().ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    // Only the Enter messages exist here: overlaps that go on or end send nothing,
                    // whereas Unity also sends Stay and Exit messages.
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.CallAll("OnTriggerEnter2D", b);
                        b.gameObject.CallAll("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.CallAll("OnCollisionEnter2D", new Collision2D(b));
                        b.gameObject.CallAll("OnCollisionEnter2D", new Collision2D(a));
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c))
            {
                coroutines.Add(c);
            }
        }

        private static bool Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                return false;
            }
            c.frame = Frame;
            // Any yield other than WaitForSeconds, including a nested IEnumerator, resumes on the
            // next frame; Unity waits for a nested coroutine to finish.
            c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (c.frame < Frame && Time.time >= c.until && !Advance(c))
                {
                    coroutines.Remove(c);
                }
            }
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate)
        {
            repeats.Add(new Repeat { owner = owner, method = method, next = Time.time + delay, rate = rate });
        }

        private static void RunRepeats()
        {
            foreach (Repeat r in repeats.ToList())
            {
                if (!r.owner)
                {
                    repeats.Remove(r);
                }
                else if (r.owner.isActiveAndEnabled && Time.time >= r.next)
                {
                    r.next += r.rate;
                    r.owner.Call(r.method);
                }
            }
        }

        internal static void PlayClip(Animator animator, string trigger)
        {
            if (animator.clips.TryGetValue(trigger, out var clip))
            {
                clips.Add(new Clip { animator = animator, end = Time.time + clip.length, method = clip.method });
            }
        }

        private static void RunClips()
        {
            foreach (Clip c in clips.ToList())
            {
                if (!c.animator || !c.animator.gameObject.activeInHierarchy)
                {
                    clips.Remove(c);
                }
                else if (Time.time >= c.end)
                {
                    clips.Remove(c);
                    c.animator.gameObject.SendMessage(c.method, null, SendMessageOptions.RequireReceiver);
                }
            }
        }

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                found = methods[(type, name)] = FindMethod(type, name);
            }
            return found;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length)
                    .FirstOrDefault();
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        private class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public float until;
        }

        private class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        private class Clip
        {
            public Animator animator;
            public float end;
            public string method;
        }
    }
}
