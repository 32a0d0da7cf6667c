// Stand-in for Unity's engine (UnityEngine), which can't be had here: objects, game objects and components.
// Only what the game's scripts call, plus the host-side calls that example/ and the tests need.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        internal bool _keep;
        private string _name;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null)) { return ReferenceEquals(b, null) || b._destroyed; }
            if (ReferenceEquals(b, null)) { return a._destroyed; }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Reference equality only, so a destroyed object is not Equals(null) here; Unity's Equals
        /// compares as == does.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static Object Instantiate(Object original)
        {
            Object copy = null;
            Engine.Build(() => copy = original.Clone());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal virtual Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            target._keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = Engine.Live(type);
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal readonly bool _isPrefab;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        private GameObject(string name, bool isPrefab)
        {
            this.name = name;
            _isPrefab = isPrefab;
            _transform = new Transform();
            _transform._gameObject = this;
            if (!isPrefab) { Engine.Register(this); }
        }

        // Host side: a prefab is an asset, not a scene object.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, true);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            component.Attached();
            return component;
        }

        public Component GetComponent(Type type)
        {
            return _components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's GameObject.Find also accepts a path through the
            // hierarchy with / separators.
            return (GameObject)Engine.Live(typeof(GameObject)).Find(o => o.name == name);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.Send(this, methodName, value);
        }

        internal override Object Clone()
        {
            GameObject copy = new GameObject(name);
            copy._transform.CopyLocal(_transform);
            foreach (Transform child in _transform._children)
            {
                ((GameObject)child.gameObject.Clone())._transform.SetParent(copy._transform, false);
            }
            foreach (Component component in _components)
            {
                copy.Attach(component.CloneComponent());
            }
            return copy;
        }

        private void Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
            Engine.Added(component);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        // Called when code adds the component (not when it is copied).
        internal virtual void Attached()
        {
        }

        internal virtual Component CloneComponent()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        internal override Component CloneComponent()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneComponent();
            copy._awoken = copy._started = false;
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }
}
