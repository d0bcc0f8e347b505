// Stand-in for UnityEngine.Coroutine (Unity engine): a running IEnumerator stepped by the loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A coroutine started by a MonoBehaviour; may itself be yielded to wait for its end.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal string _methodName;
        private readonly List<IEnumerator> _stack = new List<IEnumerator>();
        private object _waitingFor;
        private int _resumeFrame;
        private float _resumeTime;
        internal bool _finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            _owner = owner;
            _root = routine;
            _methodName = methodName;
            _stack.Add(routine);
        }

        internal bool WaitsForEndedCoroutine
        {
            get { return !_finished && _waitingFor is Coroutine other && other._finished; }
        }

        internal void Stop()
        {
            if (_finished)
            {
                return;
            }
            _finished = true;
            _stack.Clear();
            _waitingFor = null;
            if (!ReferenceEquals(_owner, null))
            {
                _owner._coroutines.Remove(this);
            }
        }

        /// <summary>Whether what the coroutine waits for has come (checked in the coroutine phase of a frame).</summary>
        internal bool IsReady(bool endOfFramePhase)
        {
            if (_finished)
            {
                return false;
            }
            object wait = _waitingFor;
            if (wait is WaitForEndOfFrame)
            {
                return endOfFramePhase && Time.frameCount >= _resumeFrame;
            }
            if (endOfFramePhase)
            {
                return false;
            }
            if (Time.frameCount < _resumeFrame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.time >= _resumeTime;
            }
            if (wait is Coroutine other)
            {
                return other._finished;
            }
            if (wait is AsyncOperation operation)
            {
                return operation.isDone;
            }
            // Any other yielded value, null included, resumes in the next frame's coroutine phase
            // after Update. WaitForFixedUpdate gets no case of its own here, whereas Unity resumes
            // it right after the next FixedUpdate calls.
            return true;
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        internal void Step()
        {
            _waitingFor = null;
            while (!_finished)
            {
                if (_stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = _stack[_stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (_finished)
                {
                    return;
                }
                if (!moved)
                {
                    _stack.RemoveAt(_stack.Count - 1);
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    _stack.Add(nested);
                    continue;
                }
                Wait(yielded);
                return;
            }
        }

        private void Wait(object yielded)
        {
            _waitingFor = yielded;
            if (yielded is WaitForEndOfFrame)
            {
                _resumeFrame = Engine.IsBeforeEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                return;
            }
            _resumeFrame = Time.frameCount + 1;
            if (yielded is WaitForSeconds seconds)
            {
                _resumeTime = Time.time + seconds.m_Seconds;
            }
        }
    }
}
