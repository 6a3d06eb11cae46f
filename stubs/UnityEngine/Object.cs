// Stand-in for Unity's object model (not Unity's code): objects, game objects, components,
// behaviours and transforms, with Unity's null on destroy, Instantiate and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object o)
        {
            if (o)
            {
                Engine.Destroy(o);
            }
        }

        internal virtual void MarkDestroyed()
        {
            destroyed = true;
        }

        /// <summary>
        /// Only a GameObject can be passed here, and any other Object, such as a component, throws
        /// an InvalidCastException. Unity also accepts a component, clones its game object and
        /// returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ((GameObject)original).Clone(position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        private bool active = true;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.Objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating only sends Awake to components that are not yet awoken, and deactivating
        /// sends nothing. Unlike Unity, no OnEnable or OnDisable message is sent.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                WakeIfActive();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Add(c);
            if (activeInHierarchy && !Engine.Building)
            {
                c.Wake();
            }
            return c;
        }

        private void Add(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyed);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                received |= b.Call(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// A tag that no active object carries gives null here, even when the tag is not defined,
        /// whereas Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        /// <summary>
        /// An undefined tag gives an empty array here, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal void CallAll(string method, object arg = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.enabled && b.awoken)
                {
                    b.Call(method, arg);
                }
            }
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (GameObject g in child.gameObject.Hierarchy())
                {
                    yield return g;
                }
            }
        }

        internal void WakeIfActive()
        {
            if (Engine.Building || !activeInHierarchy)
            {
                return;
            }
            foreach (GameObject g in Hierarchy())
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.components.ToList())
                    {
                        c.Wake();
                    }
                }
            }
        }

        internal override void MarkDestroyed()
        {
            foreach (GameObject g in Hierarchy().ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
            transform.parent = null;
        }

        /// <summary>
        /// Copies the object, its children and components; references into its own hierarchy
        /// point at the copy.
        /// </summary>
        internal GameObject Clone(Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> originals = Hierarchy().ToList();
            foreach (GameObject g in originals)
            {
                GameObject copy = (GameObject)g.MemberwiseClone();
                map[g] = copy;
                foreach (Component c in g.components)
                {
                    map[c] = c.CloneComponent();
                }
            }
            foreach (GameObject g in originals)
            {
                GameObject copy = (GameObject)map[g];
                copy.isAsset = false;
                copy.destroyed = false;
                typeof(GameObject).GetField(nameof(components), BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(copy, g.components.Select(c => (Component)map[c]).ToList());
                foreach (Component c in copy.components)
                {
                    c.owner = copy;
                    Remap(c, map);
                }
                Engine.Objects.Add(copy);
            }
            GameObject root = (GameObject)map[this];
            root.name = name + "(Clone)";
            root.transform.parent = null;
            root.transform.localPosition = position;
            root.transform.rotation = rotation;
            root.WakeIfActive();
            return root;
        }

        private static void Remap(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(target);
                    if (value is Object o && map.TryGetValue(o, out Object copy))
                    {
                        f.SetValue(target, copy);
                    }
                    else if (value is List<Transform> list)
                    {
                        f.SetValue(target, list.Select(x => map.TryGetValue(x, out Object c) ? (Transform)c : x).ToList());
                    }
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        internal virtual Component CloneComponent()
        {
            Component copy = (Component)MemberwiseClone();
            copy.awoken = false;
            copy.destroyed = false;
            return copy;
        }

        internal virtual void Wake()
        {
            awoken = true;
        }

        internal override void MarkDestroyed()
        {
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component CloneComponent()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneComponent();
            copy.started = false;
            return copy;
        }

        internal override void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
        }

        /// <summary>
        /// Calls the named method, with or without its one argument; false when there is none.
        /// </summary>
        internal bool Call(string method, object arg = null)
        {
            MethodInfo m = Engine.Method(GetType(), method);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] parameters = m.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { Convert(arg, parameters[0].ParameterType) };
            try
            {
                m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static object Convert(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg))
            {
                return arg ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            }
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns nothing here, whereas Unity returns a Coroutine that StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // World position is the parent's world position plus localPosition, so the parent's
            // rotation and scale are ignored; Unity applies both. For example, a child at local
            // (1, 0, 0) under a parent at (5, 0, 0) with scale 2 sits at (6, 0, 0) here, not (7,
            // 0, 0).
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal override Component CloneComponent()
        {
            Transform copy = (Transform)base.CloneComponent();
            typeof(Transform).GetField(nameof(children), BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(copy, new List<Transform>(children));
            return copy;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
