// Stand-in for Steamworks.Callback<T> (Steamworks.NET): a listener for one kind of broadcast result.
namespace Steamworks
{
    /// <summary>
    /// Receives every result of type <typeparamref name="T"/> delivered by <see cref="SteamAPI.RunCallbacks"/>.
    /// </summary>
    public sealed class Callback<T> : ICallbackTarget
    {
        /// <summary>Handler of one result.</summary>
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate _func;

        private Callback(DispatchDelegate func)
        {
            _func = func;
        }

        /// <summary>
        /// Creates and registers a listener.
        /// </summary>
        public static Callback<T> Create(DispatchDelegate func)
        {
            var callback = new Callback<T>(func);
            CallbackDispatcher.RegisterCallback(typeof(T), callback);
            return callback;
        }

        void ICallbackTarget.Deliver(object payload, bool ioFailure)
        {
            _func?.Invoke((T)payload);
        }
    }
}
