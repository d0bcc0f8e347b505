// Stand-in for UnityEngine.ScriptableObject (Unity engine): data objects outside scenes, with Awake/OnEnable/OnDisable/OnDestroy.
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A data object not attached to a GameObject.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        /// <summary>Creates the object and calls its Awake and OnEnable.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Register(instance);
            return instance;
        }

        internal static void Register(ScriptableObject instance)
        {
            Engine.RegisterScriptableObject(instance);
            instance.CallMagic("Awake");
            instance.CallMagic("OnEnable");
        }

        internal void CallDestroyCallbacks()
        {
            CallMagic("OnDisable");
            CallMagic("OnDestroy");
        }

        private void CallMagic(string methodName)
        {
            for (Type t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    Lifecycle.Invoke(this, method, null);
                    return;
                }
            }
        }
    }
}
