// Stand-in for MEC.Timing (More Effective Coroutines): a small scheduler of IEnumerator<float> coroutines stepped in Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    /// <summary>
    /// Runs coroutines that yield floats. The yielded value is the time (in <see cref="Time.time"/>) at
    /// which the coroutine resumes; any value at or before the current time resumes on the next frame.
    /// The scheduler lives on a hidden GameObject kept across scene loads, created on first use.
    /// </summary>
    public class Timing : MonoBehaviour
    {
        /// <summary>
        /// Yield this to resume on the next frame.
        /// </summary>
        public const float WaitForOneFrame = float.NegativeInfinity;

        private sealed class Routine
        {
            public int Id;
            public IEnumerator<float> Enumerator;
            public float ResumeAt = float.NegativeInfinity;
            public int WaitingOnId;
            public int LastSteppedFrame = -1;
            public bool Finished;
        }

        private static Timing _instance;
        private static int _nextId;
        private static int _pendingWaitId;

        private readonly List<Routine> _routines = new List<Routine>();
        private readonly Dictionary<int, Routine> _routinesById = new Dictionary<int, Routine>();

        private static Timing Instance
        {
            get
            {
                if (_instance == null)
                {
                    var host = new GameObject("Timing Controller");
                    DontDestroyOnLoad(host);
                    _instance = host.AddComponent<Timing>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Starts a coroutine. Its first step runs at once, up to its first yield.
        /// </summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            if (coroutine == null)
                return default;

            var timing = Instance;
            var routine = new Routine { Id = ++_nextId, Enumerator = coroutine };
            timing._routines.Add(routine);
            timing._routinesById.Add(routine.Id, routine);
            timing.Step(routine);
            return new CoroutineHandle(routine.Id);
        }

        /// <summary>
        /// Stops the coroutine named by the handle. Returns the number of coroutines stopped (0 or 1).
        /// </summary>
        public static int KillCoroutines(CoroutineHandle handle)
        {
            if (_instance == null || !_instance._routinesById.TryGetValue(handle.Id, out var routine))
                return 0;

            _instance.Remove(routine);
            return 1;
        }

        /// <summary>
        /// Returns the time at which a coroutine yielding it resumes: <paramref name="waitTime"/> seconds from now.
        /// </summary>
        public static float WaitForSeconds(float waitTime)
        {
            if (float.IsNaN(waitTime))
                waitTime = 0f;

            return Time.time + waitTime;
        }

        /// <summary>
        /// Yielded by a coroutine, holds it until the other coroutine has finished or been killed.
        /// A coroutine that is no longer running lets the caller go on at the next frame.
        /// </summary>
        public static float WaitUntilDone(CoroutineHandle otherCoroutine)
        {
            if (!IsAlive(otherCoroutine))
                return 0f;

            _pendingWaitId = otherCoroutine.Id;
            return float.NaN;
        }

        internal static bool IsAlive(CoroutineHandle handle)
        {
            return handle.Id != 0 && _instance != null && _instance._routinesById.ContainsKey(handle.Id);
        }

        private void Update()
        {
            int frame = Time.frameCount;
            var snapshot = _routines.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                var routine = snapshot[i];
                if (!routine.Finished && routine.LastSteppedFrame != frame)
                    Step(routine);
            }
        }

        private void Step(Routine routine)
        {
            if (routine.WaitingOnId != 0)
            {
                if (_routinesById.ContainsKey(routine.WaitingOnId))
                    return;

                routine.WaitingOnId = 0;
            }

            if (routine.ResumeAt > Time.time)
                return;

            routine.LastSteppedFrame = Time.frameCount;

            int outerPendingWait = _pendingWaitId;
            _pendingWaitId = 0;
            bool alive;
            try
            {
                alive = routine.Enumerator.MoveNext();
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                alive = false;
            }

            int waitId = _pendingWaitId;
            _pendingWaitId = outerPendingWait;

            if (routine.Finished)
                return;

            if (!alive)
            {
                Remove(routine);
                return;
            }

            float resumeAt = routine.Enumerator.Current;
            if (float.IsNaN(resumeAt))
            {
                routine.WaitingOnId = waitId;
                routine.ResumeAt = float.NegativeInfinity;
            }
            else
            {
                routine.ResumeAt = resumeAt;
            }
        }

        private void Remove(Routine routine)
        {
            routine.Finished = true;
            _routines.Remove(routine);
            _routinesById.Remove(routine.Id);
        }
    }
}
