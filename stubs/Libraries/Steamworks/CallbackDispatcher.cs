// Stand-in for the Steamworks.NET callback dispatcher: queues results and hands them out on SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    internal interface ICallbackTarget
    {
        void Deliver(object payload, bool ioFailure);
    }

    /// <summary>
    /// Holds the results waiting for <see cref="SteamAPI.RunCallbacks"/>: broadcasts go to every
    /// <see cref="Callback{T}"/> of the payload's type, call results to the <see cref="CallResult{T}"/> set on their call.
    /// </summary>
    internal static class CallbackDispatcher
    {
        private struct Pending
        {
            public ulong Call;
            public object Payload;
            public bool IOFailure;
            public Action BeforeDelivery;
        }

        private static readonly List<Pending> _pending = new List<Pending>();
        private static readonly Dictionary<Type, List<ICallbackTarget>> _callbacks = new Dictionary<Type, List<ICallbackTarget>>();
        private static readonly Dictionary<ulong, ICallbackTarget> _callResults = new Dictionary<ulong, ICallbackTarget>();
        private static ulong _nextCall;

        /// <summary>
        /// Results here come only from Broadcast and Complete within this process and wait in the
        /// queue until RunPending, whereas Steamworks.NET takes them from the Steam client when
        /// callbacks are run.
        /// </summary>
        public static void Broadcast(object payload, Action beforeDelivery = null)
        {
            _pending.Add(new Pending { Call = 0, Payload = payload, BeforeDelivery = beforeDelivery });
        }

        public static SteamAPICall_t Complete(object payload, bool ioFailure)
        {
            var call = new SteamAPICall_t(++_nextCall);
            _pending.Add(new Pending { Call = call.m_SteamAPICall, Payload = payload, IOFailure = ioFailure });
            return call;
        }

        public static void RegisterCallback(Type type, ICallbackTarget target)
        {
            if (!_callbacks.TryGetValue(type, out var list))
            {
                list = new List<ICallbackTarget>();
                _callbacks.Add(type, list);
            }

            list.Add(target);
        }

        public static void SetCallResult(ulong call, ICallbackTarget target)
        {
            _callResults[call] = target;
        }

        public static void CancelCallResult(ulong call, ICallbackTarget target)
        {
            if (_callResults.TryGetValue(call, out var current) && current == target)
                _callResults.Remove(call);
        }

        public static void RunPending()
        {
            if (_pending.Count == 0)
                return;

            var batch = _pending.ToArray();
            _pending.Clear();

            foreach (var item in batch)
            {
                item.BeforeDelivery?.Invoke();
                if (item.Call == 0)
                {
                    if (_callbacks.TryGetValue(item.Payload.GetType(), out var list))
                    {
                        foreach (var target in list.ToArray())
                            target.Deliver(item.Payload, false);
                    }
                }
                else if (_callResults.TryGetValue(item.Call, out var target))
                {
                    _callResults.Remove(item.Call);
                    target.Deliver(item.Payload, item.IOFailure);
                }
            }
        }

        public static void Clear()
        {
            _pending.Clear();
            _callbacks.Clear();
            _callResults.Clear();
        }
    }
}
