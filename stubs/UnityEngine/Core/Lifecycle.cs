// Stand-in internals of the Unity engine's script lifecycle: finds and calls the magic methods of MonoBehaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal enum LifecycleMethod
    {
        Awake,
        OnEnable,
        Start,
        FixedUpdate,
        Update,
        LateUpdate,
        OnDisable,
        OnDestroy,
        OnApplicationQuit,
        Count,
    }

    /// <summary>Reflection lookups and the activation rules of scripts.</summary>
    internal static class Lifecycle
    {
        private const BindingFlags InstanceAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, MethodInfo[]> s_methods = new Dictionary<Type, MethodInfo[]>();

        /// <summary>The most derived instance method with the name and parameter count, of any access.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(InstanceAll))
                {
                    if (method.Name == name && method.GetParameters().Length == parameterCount && !method.IsGenericMethodDefinition)
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        private static MethodInfo[] MethodsOf(Type type)
        {
            MethodInfo[] methods;
            if (!s_methods.TryGetValue(type, out methods))
            {
                methods = new MethodInfo[(int)LifecycleMethod.Count];
                for (int i = 0; i < methods.Length; i++)
                {
                    methods[i] = FindMethod(type, ((LifecycleMethod)i).ToString(), 0);
                }
                s_methods[type] = methods;
            }
            return methods;
        }

        internal static bool Has(MonoBehaviour behaviour, LifecycleMethod which)
        {
            return MethodsOf(behaviour.GetType())[(int)which] != null;
        }

        /// <summary>Calls a magic method if the script has it; exceptions are logged as Unity does.</summary>
        internal static void Call(MonoBehaviour behaviour, LifecycleMethod which)
        {
            MethodInfo method = MethodsOf(behaviour.GetType())[(int)which];
            if (method == null)
            {
                return;
            }
            object result = Invoke(behaviour, method, null);
            if (which == LifecycleMethod.Start && result is IEnumerator routine && !behaviour._isDestroyed)
            {
                behaviour.StartCoroutine(routine);
            }
        }

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Calls a method by name (SendMessage, Invoke); returns whether the script has it.</summary>
        internal static bool InvokeByName(MonoBehaviour behaviour, string methodName, object value, bool allowArgument)
        {
            MethodInfo method = null;
            if (allowArgument && value != null)
            {
                method = FindMethod(behaviour.GetType(), methodName, 1);
            }
            if (method == null)
            {
                method = FindMethod(behaviour.GetType(), methodName, 0);
                value = null;
            }
            if (method == null && allowArgument && value == null)
            {
                method = FindMethod(behaviour.GetType(), methodName, 1);
                if (method != null)
                {
                    ParameterInfo parameter = method.GetParameters()[0];
                    value = parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
                    Invoke(behaviour, method, new[] { value });
                    return true;
                }
            }
            if (method == null)
            {
                return false;
            }
            object result = Invoke(behaviour, method, method.GetParameters().Length == 1 ? new[] { value } : null);
            if (result is IEnumerator routine && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.StartCoroutine(routine);
            }
            return true;
        }

        /// <summary>A component was added: a script wakes at once when its object is active.</summary>
        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy)
            {
                Activate(behaviour);
            }
        }

        /// <summary>Awake once, then OnEnable when enabled.</summary>
        internal static void Activate(MonoBehaviour behaviour)
        {
            if (behaviour._isDestroyed)
            {
                return;
            }
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                Call(behaviour, LifecycleMethod.Awake);
                if (behaviour._isDestroyed || !behaviour.gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (behaviour.enabled && !behaviour._enableCalled)
            {
                behaviour._enableCalled = true;
                Call(behaviour, LifecycleMethod.OnEnable);
            }
        }

        /// <summary>OnDisable when it was enabled; the object's coroutines stop.</summary>
        internal static void Deactivate(MonoBehaviour behaviour)
        {
            if (behaviour._enableCalled)
            {
                behaviour._enableCalled = false;
                Call(behaviour, LifecycleMethod.OnDisable);
            }
            behaviour.StopAllCoroutines();
        }

        /// <summary>An object became active or inactive in the hierarchy: its subtree follows.</summary>
        internal static void HierarchyActivationChanged(GameObject root, bool active)
        {
            List<MonoBehaviour> affected = new List<MonoBehaviour>();
            CollectAffected(root, affected, true);
            foreach (MonoBehaviour behaviour in affected)
            {
                if (behaviour._isDestroyed || behaviour.gameObject.activeInHierarchy != active)
                {
                    continue;
                }
                if (active)
                {
                    Activate(behaviour);
                }
                else
                {
                    Deactivate(behaviour);
                }
            }
        }

        private static void CollectAffected(GameObject go, List<MonoBehaviour> affected, bool isRoot)
        {
            if (!isRoot && !go.activeSelf)
            {
                return;
            }
            foreach (Component component in go._components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    affected.Add(behaviour);
                }
            }
            foreach (Transform child in go.transform._children)
            {
                CollectAffected(child.gameObject, affected, false);
            }
        }

        /// <summary>The end of a script: OnDisable if enabled, OnDestroy if it ever woke.</summary>
        internal static void DestroyBehaviour(MonoBehaviour behaviour)
        {
            if (behaviour._enableCalled)
            {
                behaviour._enableCalled = false;
                Call(behaviour, LifecycleMethod.OnDisable);
            }
            behaviour.StopAllCoroutines();
            behaviour.CancelInvoke();
            if (behaviour._awoken)
            {
                Call(behaviour, LifecycleMethod.OnDestroy);
            }
        }
    }
}
