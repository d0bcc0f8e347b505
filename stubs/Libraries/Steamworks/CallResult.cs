// Stand-in for Steamworks.CallResult<T> (Steamworks.NET): receives the result of one asynchronous call.
using System;

namespace Steamworks
{
    /// <summary>
    /// Receives the result of the call it was <see cref="Set"/> on, once, at a later <see cref="SteamAPI.RunCallbacks"/>.
    /// </summary>
    public sealed class CallResult<T> : ICallbackTarget, IDisposable
    {
        /// <summary>Handler of the result; <c>bIOFailure</c> is true when the call could not be carried out.</summary>
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private APIDispatchDelegate _func;
        private ulong _call;

        private CallResult(APIDispatchDelegate func)
        {
            _func = func;
        }

        /// <summary>
        /// Creates a call result not yet bound to a call.
        /// </summary>
        public static CallResult<T> Create(APIDispatchDelegate func = null)
        {
            return new CallResult<T>(func);
        }

        /// <summary>
        /// Binds to a call, replacing any earlier binding.
        /// </summary>
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null)
                _func = func;

            if (_call != 0)
                CallbackDispatcher.CancelCallResult(_call, this);

            _call = hAPICall.m_SteamAPICall;
            if (_call != 0)
                CallbackDispatcher.SetCallResult(_call, this);
        }

        /// <summary>
        /// Cancels the binding; a result arriving later is not delivered.
        /// </summary>
        public void Dispose()
        {
            if (_call != 0)
                CallbackDispatcher.CancelCallResult(_call, this);

            _call = 0;
        }

        void ICallbackTarget.Deliver(object payload, bool ioFailure)
        {
            _call = 0;
            _func?.Invoke((T)payload, ioFailure);
        }
    }
}
