// Stand-in for Unity's engine (not Unity's code): objects, their components and the scene's hierarchy,
// written from what the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool Gone => false;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, Quaternion.identity);
        }

        /// <summary>
        /// The copy here is always shown and only public fields are copied; Unity keeps the
        /// original's active state and also copies serialized private fields.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            GameObject copy = original.Copy(copies, null);
            foreach (KeyValuePair<object, object> pair in copies.Where(pair => pair.Key is Component && !(pair.Key is Transform)))
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out object twin) ? twin : value);
                }
            }
            copy.transform.position = position;
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Only a GameObject is destroyed here, and at once; Unity also destroys components and
        /// other objects, and waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject && !gameObject.Gone)
            {
                gameObject.Remove();
            }
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Run(null, DestroyLater(obj, t));
        }

        static IEnumerator DestroyLater(Object obj, float t)
        {
            yield return new WaitForSeconds(t);
            Destroy(obj);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool gone;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal override bool Gone => gone;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Enable();
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A tag that was never defined gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.FirstOrDefault(gameObject => gameObject.tag == tag && gameObject.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Switched(!was);
            }
        }

        // Awake and OnEnable for what is shown, OnDisable and the end of the coroutines of what is hidden, down the hierarchy.
        void Switched(bool on)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (on)
                {
                    behaviour.Enable();
                }
                else
                {
                    behaviour.StopAllCoroutines();
                    behaviour.Send("OnDisable");
                }
            }
            foreach (Transform child in transform.children.ToList().Where(child => child.gameObject.activeSelf))
            {
                child.gameObject.Switched(on);
            }
        }

        // A copy of this object and its children, hidden at the top; copies maps each original to its copy.
        internal GameObject Copy(Dictionary<object, object> copies, Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = parent != null && activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                var twin = (Component)System.Activator.CreateInstance(component.GetType());
                copies[component] = twin;
                copy.Attach(twin);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copies, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// No OnDestroy message is sent here, unlike Unity.
        /// </summary>
        internal void Remove()
        {
            if (activeInHierarchy)
            {
                Switched(false);
            }
            transform.parent = null;
            Forget();
        }

        void Forget()
        {
            gone = true;
            all.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Forget();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Gone => gameObject.Gone;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Parent rotation and scale are ignored here: world position is the parent's position plus
        /// the local one, where Unity applies both.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        // As in Unity, a new parent keeps the object where it stands in the world.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        /// <summary>
        /// Only direct children are matched by exact name here; Unity also takes a slash-separated
        /// path.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(child => child.name == name);
        }
    }
}
