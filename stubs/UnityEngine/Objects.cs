// Stand-in for the Unity engine (not Unity's code): scene objects and the components that the
// game's scripts use, written from their calls. It renders nothing and solves no physics; the
// host (example/) delivers contacts and input.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Clones the original's GameObject with a copy of every component, placed at the given
        /// position and rotation; for a component, returns the clone's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.activeSelf = source.activeSelf;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            for (int i = 1; i < source.components.Count; i++)
            {
                clone.components.Add(source.components[i].CopyTo(clone));
            }
            if (clone.activeSelf)
            {
                Engine.Awaken(clone);
            }
            if (original is GameObject)
            {
                return clone as T;
            }
            return (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.Destroy(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, awoken;

        public string name;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;

        /// <summary>
        /// Creates an object in the loaded scene; Engine.Prefab takes one out of it.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Add(this);
        }

        /// <summary>
        /// Adds a component without sending it any message: the scene loader, SetActive and
        /// Instantiate send Awake and OnEnable.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (!Engine.IsLive(this))
            {
                return;
            }
            if (value)
            {
                Engine.Awaken(this);
            }
            else
            {
                Engine.Send(this, "OnDisable", null);
            }
        }

        /// <summary>
        /// Calls the method of that name, public or private, on each script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            Engine.Send(this, methodName, value);
        }

        /// <summary>
        /// The first active object of that name in the scene, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects.Find(o => o.activeSelf && o.name == name);
        }

        /// <summary>
        /// The active objects with that tag, oldest first.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.FindAll(o => o.activeSelf && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script)
            {
                script.started = false;
            }
            return copy;
        }
    }

    /// <summary>
    /// A script: the engine finds its messages (Awake, Start, Update, OnTriggerEnter...) by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.AddTimer(this, methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddTimer(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelTimers(t => t.owner == this && t.methodName == methodName);
        }
    }

    public sealed class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>
        /// Turns by Euler angles in degrees, in local space.
        /// </summary>
        public void Rotate(Vector3 eulerAngles)
        {
            rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    /// <summary>
    /// Each physics step moves the body by its velocity; nothing else is simulated.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader { get; set; }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    public class Shader
    {
        public string name { get; private set; }

        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; }
    }

    /// <summary>
    /// Plays no sound: Play and Stop write a line and keep whether the source plays.
    /// </summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("[sound] " + gameObject.name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("[sound] " + gameObject.name + " stops");
        }
    }
}
