// Stand-in for the Unity engine (not Unity's code): the scene loader and the frame loop that
// deliver the scripts' messages, and SceneManager. The host hands Load the method that builds
// the scene and calls Frame to run the game.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double FrameTime = 1.0 / 60, FixedStep = 0.02;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due, repeatRate;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Action buildScene;
        static bool building, reloadPending;
        static long physicsSteps;
        internal static double time;

        /// <summary>
        /// Destroys the loaded scene, builds a new one with buildScene, then sends Awake and
        /// OnEnable to each active object's scripts in the order they were made, and Start.
        /// </summary>
        public static void Load(Action build)
        {
            foreach (GameObject obj in Objects.ToArray())
            {
                Remove(obj);
            }
            timers.Clear();
            doomed.Clear();
            buildScene = build;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject obj in Objects.ToArray())
            {
                if (obj.activeSelf)
                {
                    Awaken(obj);
                }
            }
            StartScripts();
        }

        /// <summary>
        /// A GameObject kept outside the scene, as a prefab asset is: only its clones take part.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            Objects.Remove(prefab);
            prefab.inScene = false;
            return prefab;
        }

        /// <summary>
        /// One frame of 1/60 s: physics steps of 0.02 s of scaled time (bodies move by their
        /// velocity, then FixedUpdate), Update, the due Invoke timers, LateUpdate, then the
        /// objects destroyed in the frame and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            StartScripts();
            time += FrameTime * Time.timeScale;
            while ((physicsSteps + 1) * FixedStep <= time + 1e-9)
            {
                physicsSteps++;
                Time.deltaTime = (float)FixedStep;
                foreach (GameObject obj in Objects.ToArray())
                {
                    Rigidbody body = obj.GetComponent<Rigidbody>();
                    if (body != null && obj.activeSelf)
                    {
                        obj.transform.position = obj.transform.position + body.velocity * Time.deltaTime;
                    }
                }
                SendAll("FixedUpdate");
            }
            Time.deltaTime = (float)(FrameTime * Time.timeScale);
            SendAll("Update");
            RunTimers();
            SendAll("LateUpdate");
            Input.touches = new Touch[0];
            foreach (GameObject obj in doomed.ToArray())
            {
                Remove(obj);
            }
            doomed.Clear();
            if (reloadPending)
            {
                reloadPending = false;
                Load(buildScene);
            }
        }

        internal static void Add(GameObject obj)
        {
            Objects.Add(obj);
            obj.inScene = true;
        }

        internal static bool IsLive(GameObject obj)
        {
            return obj.inScene && !building;
        }

        internal static void Destroy(GameObject obj)
        {
            if (!doomed.Contains(obj))
            {
                doomed.Add(obj);
            }
        }

        internal static void ReloadAtFrameEnd()
        {
            reloadPending = true;
        }

        static void Remove(GameObject obj)
        {
            if (!obj.inScene)
            {
                return;
            }
            if (obj.activeSelf && obj.awoken)
            {
                Send(obj, "OnDisable", null);
            }
            if (obj.awoken)
            {
                Send(obj, "OnDestroy", null);
            }
            obj.inScene = false;
            Objects.Remove(obj);
            CancelTimers(t => t.owner.gameObject == obj);
        }

        internal static void Awaken(GameObject obj)
        {
            bool first = !obj.awoken;
            obj.awoken = true;
            foreach (MonoBehaviour script in Scripts(obj))
            {
                if (first)
                {
                    Call(script, "Awake", null);
                }
                Call(script, "OnEnable", null);
            }
        }

        static void StartScripts()
        {
            foreach (GameObject obj in Objects.ToArray())
            {
                foreach (MonoBehaviour script in Scripts(obj))
                {
                    if (obj.activeSelf && !script.started)
                    {
                        script.started = true;
                        Call(script, "Start", null);
                    }
                }
            }
        }

        static void SendAll(string methodName)
        {
            foreach (GameObject obj in Objects.ToArray())
            {
                if (obj.activeSelf && obj.inScene)
                {
                    Send(obj, methodName, null);
                }
            }
        }

        internal static void Send(GameObject obj, string methodName, object value)
        {
            foreach (MonoBehaviour script in Scripts(obj))
            {
                Call(script, methodName, value);
            }
        }

        static List<MonoBehaviour> Scripts(GameObject obj)
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (Component component in obj.components)
            {
                if (component is MonoBehaviour script)
                {
                    scripts.Add(script);
                }
            }
            return scripts;
        }

        /// <summary>
        /// Calls the script's method of that name, public or private, with the value when it takes
        /// one. As in Unity, an exception is logged and the game goes on.
        /// </summary>
        static void Call(MonoBehaviour script, string methodName, object value)
        {
            (Type, string) key = (script.GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = null;
                foreach (MethodInfo candidate in key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (candidate.Name == methodName && candidate.GetParameters().Length <= 1)
                    {
                        method = candidate;
                        break;
                    }
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void AddTimer(MonoBehaviour owner, string methodName, float delay, float repeatRate)
        {
            timers.Add(new Timer { owner = owner, methodName = methodName, due = time + delay, repeatRate = repeatRate });
        }

        internal static void CancelTimers(Predicate<Timer> match)
        {
            timers.RemoveAll(match);
        }

        /// <summary>
        /// Each due timer runs once a frame, earliest first; a repeating one is rescheduled first.
        /// </summary>
        static void RunTimers()
        {
            List<Timer> due = timers.FindAll(t => t.due <= time + 1e-9);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Timer timer in due)
            {
                if (!timers.Contains(timer))
                {
                    continue;
                }
                if (timer.repeatRate > 0)
                {
                    timer.due += timer.repeatRate;
                }
                else
                {
                    timers.Remove(timer);
                }
                Call(timer.owner, timer.methodName, null);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is destroyed and built again at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.ReloadAtFrameEnd();
        }
    }
}
