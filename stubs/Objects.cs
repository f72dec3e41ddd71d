// Stand-in for the Unity engine: scene objects (GameObject, Component, Transform, MonoBehaviour)
// and the host's part of running a scene. Only what the quiz scripts and the console start call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Copies the whole hierarchy with copies of its components, then runs Awake on the copy's
        /// MonoBehaviours, as the engine does.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(original.name + "(Clone)");
            copy.transform.localPosition = position;
            SceneHost.Call(copy.GetComponentsInChildren<MonoBehaviour>(), "Awake");
            return copy;
        }

        public static T FindAnyObjectByType<T>() where T : Component
        {
            return SceneHost.roots.Select(root => root.GetComponentInChildren<T>())
                .FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Takes the object out of the scene at once; the engine does it at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.transform.SetParent(null);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public string name { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Every object here is a UI object, so each gets a RectTransform.
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Awake is not run here: the host runs it for the whole scene (SceneHost.Run).
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// The object itself, then its children depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return Hierarchy().SelectMany(gameObject => gameObject.components.OfType<T>()).ToArray();
        }

        IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform)
            {
                foreach (GameObject gameObject in child.gameObject.Hierarchy())
                {
                    yield return gameObject;
                }
            }
        }

        internal GameObject Copy(string copyName)
        {
            GameObject copy = new GameObject(copyName) { activeSelf = activeSelf };
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.CopyTo(copy));
            }

            foreach (Transform child in transform)
            {
                child.gameObject.Copy(child.gameObject.name).transform.SetParent(copy.transform);
            }

            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        /// <summary>
        /// The fields are copied as they are; the copy belongs to owner.
        /// </summary>
        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component, IEnumerable<Transform>
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        // A copy, so that a child can be moved or destroyed while its parent is walked.
        public IEnumerator<Transform> GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    /// <summary>
    /// The host's part of loading a scene: its root objects become the live scene, then Awake runs
    /// on every MonoBehaviour of the scene, then Start on every one.
    /// </summary>
    public static class SceneHost
    {
        internal static GameObject[] roots = new GameObject[0];

        public static void Run(params GameObject[] sceneRoots)
        {
            roots = sceneRoots;
            Application.isQuitRequested = false;
            MonoBehaviour[] behaviours =
                roots.SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>()).ToArray();
            Call(behaviours, "Awake");
            Call(behaviours, "Start");
        }

        internal static void Call(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.GetType()
                    .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
