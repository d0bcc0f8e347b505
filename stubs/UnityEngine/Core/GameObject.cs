// Stand-in for UnityEngine.GameObject (Unity engine): a node of the scene graph holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A scene object: a Transform plus components, active or not.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        private readonly HashSet<Type> _addingComponents = new HashSet<Type>();
        private Transform _transform;
        private bool _activeSelf = true;
        private int _layer;
        private string _tag = "Untagged";
        internal int _sceneHandle;
        internal bool _isAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, ContainsRectTransform(components))
        {
            foreach (Type type in components)
            {
                if (type != typeof(Transform) && type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            _transform = rectTransform ? new RectTransform() : new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Engine.RegisterGameObject(this);
        }

        private static bool ContainsRectTransform(Type[] components)
        {
            return components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || _isDestroyed || _isAsset)
                {
                    return false;
                }
                Transform parent = _transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public int layer
        {
            get { return _layer; }
            // Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error
            // for other values.
            set { _layer = value; }
        }

        public string tag
        {
            get { return _tag; }
            // Any tag name is kept here, and null or empty becomes Untagged, whereas Unity throws
            // a UnityException for a tag not defined in the tag manager.
            set { _tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag)
        {
            // This stub only compares strings, whereas Unity also reports a tag that is not
            // defined in the tag manager.
            return _tag == tag;
        }

        /// <summary>Activates or deactivates the object, running OnEnable/OnDisable (and a first Awake) down the tree.</summary>
        public void SetActive(bool value)
        {
            // A destroyed object returns quietly here, whereas calling SetActive on a destroyed
            // GameObject in Unity throws MissingReferenceException.
            if (_activeSelf == value || _isDestroyed)
            {
                return;
            }
            bool before = activeInHierarchy;
            _activeSelf = value;
            bool after = activeInHierarchy;
            if (before != after)
            {
                Lifecycle.HierarchyActivationChanged(this, after);
            }
        }

        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        internal void MarkDontDestroyOnLoad()
        {
            _sceneHandle = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component; it wakes at once when the object is active in the hierarchy.</summary>
        public Component AddComponent(Type componentType)
        {
            if (_isDestroyed)
            {
                throw new MissingReferenceException("The GameObject has been destroyed but you are still trying to access it.");
            }
            if (componentType == typeof(Transform))
            {
                return _transform;
            }
            if (componentType == typeof(RectTransform))
            {
                if (!(_transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return _transform;
            }
            // Two components that require each other: the one being added is not added again.
            _addingComponents.Add(componentType);
            try
            {
                foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                    {
                        if (required != null && !required.IsAbstract && GetComponent(required) == null && !_addingComponents.Contains(required))
                        {
                            AddComponent(required);
                        }
                    }
                }
            }
            finally
            {
                _addingComponents.Remove(componentType);
            }
            Component component = CreateComponent(componentType);
            Lifecycle.ComponentAdded(component);
            return component;
        }

        internal Component CreateComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            Engine.RegisterComponent(component);
            return component;
        }

        internal void ReplaceTransform(Transform replacement)
        {
            Transform old = _transform;
            replacement._gameObject = this;
            replacement.TakeOver(old);
            _components[_components.IndexOf(old)] = replacement;
            _transform = replacement;
            old._isDestroyed = true;
        }

        public T GetComponent<T>()
        {
            // A destroyed GameObject is still searched here, whereas Unity throws
            // MissingReferenceException when GetComponent is called on one.
            foreach (Component component in _components)
            {
                if (component is T match && !component._isDestroyed)
                {
                    return match;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in _components)
            {
                if (type.IsInstanceOfType(component) && !component._isDestroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            GetComponents(result);
            return result.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component component in _components)
            {
                if (component is T match && !component._isDestroyed)
                {
                    results.Add(match);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        /// <summary>Depth first, this object first; inactive objects only when asked.</summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> all = new List<T>();
            CollectInChildren(this, includeInactive, all, true);
            return all.Count > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> all = new List<T>();
            CollectInChildren(this, includeInactive, all, false);
            return all.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> results, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go._components)
            {
                if (component is T match && !component._isDestroyed)
                {
                    results.Add(match);
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in go._transform._children)
            {
                CollectInChildren(child.gameObject, includeInactive, results, firstOnly);
                if (firstOnly && results.Count > 0)
                {
                    return;
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = _transform; !ReferenceEquals(t, null); t = t.parent)
            {
                GameObject go = t.gameObject;
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                T match = go.GetComponent<T>();
                if (match != null)
                {
                    return match;
                }
            }
            return default(T);
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component component in _components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour._isDestroyed)
                {
                    received |= Lifecycle.InvokeByName(behaviour, methodName, value, true);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

    }
}
