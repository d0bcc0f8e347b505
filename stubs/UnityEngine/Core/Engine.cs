// Stand-in only (no Unity counterpart): the host's entry to the engine loop; tests and the example drive frames through it.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop: <see cref="Frame"/> advances Time and runs pending scene loads, Start, FixedUpdate,
    /// Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines and the frame's destroys.
    /// </summary>
    public static class Engine
    {
        private static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<MonoBehaviour> s_invokers = new List<MonoBehaviour>();
        private static readonly List<ScriptableObject> s_scriptableObjects = new List<ScriptableObject>();
        private static readonly List<KeyValuePair<Object, float>> s_pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly HashSet<Object> s_destroying = new HashSet<Object>();
        private static bool s_inFrame;
        private static bool s_pastEndOfFrame;
        private static bool s_quitNotified;

        /// <summary>Seconds of game time each frame advances (before Time.timeScale); default 1/60.</summary>
        public static float DeltaTime { get; set; } = 1f / 60f;

        /// <summary>Set by Application.Quit; Run stops when it is set.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static bool IsBeforeEndOfFrame
        {
            get { return s_inFrame && !s_pastEndOfFrame; }
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            s_inFrame = true;
            s_pastEndOfFrame = false;
            try
            {
                SceneManager.ProcessPendingLoads();
                // Game time advances by the set DeltaTime each frame, not by measured wall-clock
                // time as in Unity.
                Time.BeginFrame(DeltaTime);
                RunStarts();
                while (Time.NextFixedStep())
                {
                    RunStarts();
                    Time.SetInFixedTimeStep(true);
                    try
                    {
                        CallAll(LifecycleMethod.FixedUpdate);
                    }
                    finally
                    {
                        Time.SetInFixedTimeStep(false);
                    }
                }
                RunStarts();
                CallAll(LifecycleMethod.Update);
                RunInvokes();
                RunCoroutines(false);
                CallAll(LifecycleMethod.LateUpdate);
                s_pastEndOfFrame = true;
                RunCoroutines(true);
                ProcessDestroys();
            }
            finally
            {
                s_inFrame = false;
            }
            // After a quit request, only OnApplicationQuit and a PlayerPrefs save run, and the
            // behaviours stay alive with no OnDisable or OnDestroy. Unity destroys every object
            // after OnApplicationQuit. Frame also keeps running when it is called again after the
            // quit.
            if (QuitRequested && !s_quitNotified)
            {
                s_quitNotified = true;
                foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
                {
                    if (!behaviour._isDestroyed)
                    {
                        Lifecycle.Call(behaviour, LifecycleMethod.OnApplicationQuit);
                    }
                }
                PlayerPrefs.Save();
            }
        }

        /// <summary>Runs up to <paramref name="frames"/> frames, stopping early once Application.Quit was called; returns the frames run.</summary>
        public static int Run(int frames)
        {
            int run = 0;
            while (run < frames && !QuitRequested)
            {
                Frame();
                run++;
            }
            return run;
        }

        /// <summary>Destroys every object, clears scenes and resets Time, PlayerPrefs' cache and the loop (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_gameObjects.ToArray())
            {
                if (!go._isDestroyed && ReferenceEquals(go.transform.parent, null))
                {
                    DestroyNow(go);
                }
            }
            // A destroy callback can make an object (a lazy singleton's getter); it goes too.
            if (s_gameObjects.Count > 0)
            {
                Reset();
                return;
            }
            foreach (ScriptableObject scriptable in s_scriptableObjects.ToArray())
            {
                DestroyNow(scriptable);
            }
            s_gameObjects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokers.Clear();
            s_scriptableObjects.Clear();
            s_pendingDestroys.Clear();
            s_destroying.Clear();
            s_inFrame = false;
            s_pastEndOfFrame = false;
            s_quitNotified = false;
            QuitRequested = false;
            DeltaTime = 1f / 60f;
            Time.Reset();
            PlayerPrefs.ResetCache();
            Resources.ResetCache();
            SceneManager.ResetScenes();
            Application.ResetState();
            GraphicsStatics.Reset();
            Physics.ResetState();
            AudioListener.ResetState();
        }

        // ----- registries -----

        internal static void RegisterGameObject(GameObject go)
        {
            go._sceneHandle = SceneManager.ActiveSceneHandle;
            s_gameObjects.Add(go);
        }

        internal static void RegisterComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                s_behaviours.Add(behaviour);
            }
        }

        internal static void RegisterCoroutine(Coroutine coroutine)
        {
            s_coroutines.Add(coroutine);
        }

        internal static void RegisterInvoker(MonoBehaviour behaviour)
        {
            if (!s_invokers.Contains(behaviour))
            {
                s_invokers.Add(behaviour);
            }
        }

        internal static void RegisterScriptableObject(ScriptableObject scriptable)
        {
            s_scriptableObjects.Add(scriptable);
        }

        /// <summary>Live scene objects (not prefab assets), in creation order.</summary>
        internal static List<GameObject> LiveGameObjects()
        {
            List<GameObject> result = new List<GameObject>(s_gameObjects.Count);
            foreach (GameObject go in s_gameObjects)
            {
                if (!go._isDestroyed && !go._isAsset)
                {
                    result.Add(go);
                }
            }
            return result;
        }

        internal static int RootIndex(GameObject go)
        {
            int index = 0;
            foreach (GameObject other in s_gameObjects)
            {
                if (ReferenceEquals(other, go))
                {
                    return index;
                }
                if (!other._isDestroyed && !other._isAsset && ReferenceEquals(other.transform.parent, null) && other._sceneHandle == go._sceneHandle)
                {
                    index++;
                }
            }
            return index;
        }

        /// <summary>Objects of the type on active scene objects, or live ScriptableObjects of the type.</summary>
        internal static List<Object> FindObjects(Type type, bool firstOnly)
        {
            List<Object> result = new List<Object>();
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(ScriptableObject)))
            {
                foreach (ScriptableObject scriptable in s_scriptableObjects)
                {
                    if (!scriptable._isDestroyed && type.IsInstanceOfType(scriptable))
                    {
                        result.Add(scriptable);
                        if (firstOnly)
                        {
                            return result;
                        }
                    }
                }
            }
            foreach (GameObject go in s_gameObjects.ToArray())
            {
                if (go._isDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    result.Add(go);
                }
                else
                {
                    foreach (Component component in go._components)
                    {
                        if (!component._isDestroyed && type.IsInstanceOfType(component))
                        {
                            result.Add(component);
                        }
                    }
                }
                if (firstOnly && result.Count > 0)
                {
                    return result;
                }
            }
            return result;
        }

        // ----- destroy -----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_pendingDestroys.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.time + delay : float.NegativeInfinity));
        }

        private static void ProcessDestroys()
        {
            if (s_pendingDestroys.Count == 0)
            {
                return;
            }
            List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
            for (int i = s_pendingDestroys.Count - 1; i >= 0; i--)
            {
                if (s_pendingDestroys[i].Value <= Time.time)
                {
                    due.Add(s_pendingDestroys[i]);
                    s_pendingDestroys.RemoveAt(i);
                }
            }
            due.Reverse();
            foreach (KeyValuePair<Object, float> entry in due)
            {
                DestroyNow(entry.Key);
            }
        }

        /// <summary>Destroys at once, with OnDisable/OnDestroy, as DestroyImmediate.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._isDestroyed || !s_destroying.Add(obj))
            {
                return;
            }
            try
            {
                if (obj is GameObject go)
                {
                    DestroyGameObject(go);
                }
                else if (obj is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                }
                else if (obj is Component component)
                {
                    DestroyComponent(component);
                    component.gameObject?._components.Remove(component);
                }
                else if (obj is ScriptableObject scriptable)
                {
                    scriptable.CallDestroyCallbacks();
                    scriptable._isDestroyed = true;
                    s_scriptableObjects.Remove(scriptable);
                }
                else
                {
                    obj._isDestroyed = true;
                }
            }
            finally
            {
                s_destroying.Remove(obj);
            }
        }

        private static void DestroyComponent(Component component)
        {
            RunDestroyCallbacks(component);
            component._isDestroyed = true;
        }

        private static void RunDestroyCallbacks(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Lifecycle.DestroyBehaviour(behaviour);
                s_behaviours.Remove(behaviour);
                s_invokers.Remove(behaviour);
            }
        }

        /// <summary>
        /// As in Unity, every script of the tree gets its callbacks while the other components are
        /// still alive; only then is the whole tree marked destroyed.
        /// </summary>
        private static void DestroyGameObject(GameObject go)
        {
            var tree = new List<GameObject>();
            CollectTree(go, tree);
            foreach (GameObject member in tree)
            {
                foreach (Component component in member._components.ToArray())
                {
                    if (!(component is Transform) && !component._isDestroyed)
                    {
                        RunDestroyCallbacks(component);
                    }
                }
            }
            foreach (GameObject member in tree)
            {
                foreach (Component component in member._components)
                {
                    component._isDestroyed = true;
                }
                member._isDestroyed = true;
                s_gameObjects.Remove(member);
            }
            go.transform.DetachForDestroy();
        }

        private static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform._children)
            {
                if (!child._isDestroyed && !s_destroying.Contains(child.gameObject))
                {
                    CollectTree(child.gameObject, tree);
                }
            }
        }

        // ----- frame phases -----

        private static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (!behaviour._isDestroyed && !behaviour._started && behaviour._enableCalled)
                {
                    behaviour._started = true;
                    Lifecycle.Call(behaviour, LifecycleMethod.Start);
                }
            }
        }

        private static void CallAll(LifecycleMethod which)
        {
            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (!behaviour._isDestroyed && behaviour._started && behaviour._enableCalled)
                {
                    Lifecycle.Call(behaviour, which);
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (MonoBehaviour behaviour in s_invokers.ToArray())
            {
                if (behaviour._isDestroyed)
                {
                    s_invokers.Remove(behaviour);
                    continue;
                }
                foreach (InvokeEntry entry in behaviour._invokes.ToArray())
                {
                    if (behaviour._isDestroyed || !behaviour._invokes.Contains(entry) || Time.time < entry.NextTime)
                    {
                        continue;
                    }
                    if (entry.RepeatRate > 0f)
                    {
                        entry.NextTime += entry.RepeatRate;
                    }
                    else
                    {
                        behaviour._invokes.Remove(entry);
                    }
                    if (!Lifecycle.InvokeByName(behaviour, entry.MethodName, null, false))
                    {
                        Debug.LogError("Trying to Invoke method: " + behaviour.GetType().Name + "." + entry.MethodName + " couldn't be called.");
                    }
                }
                if (behaviour._invokes.Count == 0)
                {
                    s_invokers.Remove(behaviour);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (!coroutine._finished && coroutine._owner._isDestroyed)
                {
                    coroutine.Stop();
                }
                if (coroutine.IsReady(endOfFrame))
                {
                    coroutine.Step();
                }
            }
            // A coroutine that waited for another one that has just ended resumes in the same frame.
            bool resumed = true;
            while (resumed)
            {
                resumed = false;
                foreach (Coroutine coroutine in s_coroutines.ToArray())
                {
                    if (coroutine.WaitsForEndedCoroutine && coroutine.IsReady(endOfFrame))
                    {
                        coroutine.Step();
                        resumed = true;
                    }
                }
            }
            s_coroutines.RemoveAll(coroutine => coroutine._finished);
        }
    }
}
