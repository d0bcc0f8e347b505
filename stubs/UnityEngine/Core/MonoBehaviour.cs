// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script components with lifecycle, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of scripts: the loop calls its Awake/OnEnable/Start/Update... found by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _enableCalled;
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();

        internal override void OnEnabledChanged()
        {
            if (enabled)
            {
                if (_awoken && !_enableCalled && gameObject.activeInHierarchy)
                {
                    _enableCalled = true;
                    Lifecycle.Call(this, LifecycleMethod.OnEnable);
                }
            }
            else if (_enableCalled)
            {
                _enableCalled = false;
                Lifecycle.Call(this, LifecycleMethod.OnDisable);
            }
        }

        /// <summary>Starts a coroutine; its first step runs at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (_isDestroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine, null);
            _coroutines.Add(coroutine);
            Engine.RegisterCoroutine(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Lifecycle.FindMethod(GetType(), methodName, value != null ? 1 : 0);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, value != null ? new[] { value } : null);
            Coroutine coroutine = StartCoroutine(routine);
            if (coroutine != null)
            {
                coroutine._methodName = methodName;
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                coroutine.Stop();
            }
        }

        /// <summary>Calls the named method after <paramref name="time"/> scaled seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            _invokes.Add(new InvokeEntry(methodName, Time.time + time, -1f));
            Engine.RegisterInvoker(this);
        }

        /// <summary>Calls the named method after <paramref name="time"/> seconds, then every <paramref name="repeatRate"/> seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f && repeatRate != 0f)
            {
                throw new UnityException("Invoke repeat rate has to be larger than 0.00001F)");
            }
            _invokes.Add(new InvokeEntry(methodName, Time.time + time, repeatRate));
            Engine.RegisterInvoker(this);
        }

        public void CancelInvoke()
        {
            _invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            _invokes.RemoveAll(entry => entry.MethodName == methodName);
        }
    }

    /// <summary>A pending Invoke/InvokeRepeating call.</summary>
    internal sealed class InvokeEntry
    {
        public readonly string MethodName;
        public float NextTime;
        public readonly float RepeatRate;

        public InvokeEntry(string methodName, float nextTime, float repeatRate)
        {
            MethodName = methodName;
            NextTime = nextTime;
            RepeatRate = repeatRate;
        }
    }
}
