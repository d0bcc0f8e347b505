// Stand-in for UnityEngine.Object (Unity engine): identity, Unity's null rule, Destroy, Instantiate, Find.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        private static int s_nextInstanceId;

        private int _instanceId;
        private string _name;
        private HideFlags _hideFlags;
        internal bool _isDestroyed;

        public Object()
        {
            _instanceId = Interlocked.Increment(ref s_nextInstanceId);
        }

        /// <summary>The name; for components it is the name of their GameObject.</summary>
        public string name
        {
            get { return GetNameCore(); }
            set { SetNameCore(value); }
        }

        public HideFlags hideFlags
        {
            get { return _hideFlags; }
            set { _hideFlags = value; }
        }

        /// <summary>
        /// This base version returns the stored name even after the object is destroyed, while
        /// Unity throws when a destroyed object's name is read.
        /// </summary>
        internal virtual string GetNameCore()
        {
            return _name ?? string.Empty;
        }

        internal virtual void SetNameCore(string value)
        {
            _name = value;
        }

        internal void AssignNewInstanceId()
        {
            _instanceId = Interlocked.Increment(ref s_nextInstanceId);
        }

        public int GetInstanceID()
        {
            return _instanceId;
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x._isDestroyed;
            bool yNull = ReferenceEquals(y, null) || y._isDestroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists._isDestroyed;
        }

        /// <summary>Destroys the object at the end of the frame (or after <paramref name="t"/> seconds).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!obj)
            {
                return;
            }
            Engine.ScheduleDestroy(obj, t);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
            {
                return;
            }
            Engine.DestroyNow(obj);
        }

        /// <summary>Keeps a root GameObject (or the object of a component) alive across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component component)
            {
                go = component.gameObject;
            }
            if (go == null)
            {
                return;
            }
            go.transform.root.gameObject.MarkDontDestroyOnLoad();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, true, position, rotation);
        }

        /// <summary>The first live object of the type on an active GameObject (or a live ScriptableObject).</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = Engine.FindObjects(type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = Engine.FindObjects(typeof(T), false);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = (T)found[i];
            }
            return result;
        }
    }
}
