// Stand-in for Unity's object model: game objects, components, transforms and behaviours, with
// only the members that the game, the example and the tests call. Host plays the engine's frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => Host.Destroy(obj);

        /// <summary>The copy keeps its local pose under the parent.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Host.Instantiate(original, parent, t => { });
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Host.Instantiate(original, null, t => { t.position = position; t.rotation = rotation; });
        }

        /// <summary>Active objects only, as in Unity.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.Cast<Object>().Prepend(o)).OfType<T>().ToArray();
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            var before = Host.Live(this);
            activeSelf = value;
            Host.Changed(before, Host.Live(this));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) Host.Awaken(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>This object and its active descendants, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return transform.Subtree().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        /// <summary>Calls the method of that name on every behaviour of this object, when it is active.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                Host.Send(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        /// <summary>The copy that Instantiate makes, bound to the cloned object.</summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Host.Routine> routines = new List<Host.Routine>();

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneFor(owner);
            copy.awoken = copy.started = false;
            copy.routines = new List<Host.Routine>();
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Transform parent => _parent;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : new Quaternion { yaw = _parent.rotation.yaw + localRotation.yaw };
            set => localRotation = new Quaternion { yaw = value.yaw - (_parent == null ? 0 : _parent.rotation.yaw) };
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Matrix4x4 worldToLocalMatrix => new Matrix4x4 { rotation = new Quaternion { yaw = -rotation.yaw } };

        public Vector3 InverseTransformDirection(Vector3 direction) => worldToLocalMatrix * direction;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation.yaw += yAngle;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 keptPosition = position;
            Quaternion keptRotation = rotation;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        internal IEnumerable<Transform> Subtree() => children.ToList().SelectMany(c => c.Subtree()).Prepend(this);

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Transform)base.CloneFor(owner);
            copy._parent = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
    }
}
