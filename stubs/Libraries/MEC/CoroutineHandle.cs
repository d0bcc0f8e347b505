// Stand-in for MEC.CoroutineHandle (More Effective Coroutines): a value that names one coroutine run by Timing.
namespace MEC
{
    /// <summary>
    /// Names one coroutine started by <see cref="Timing.RunCoroutine(System.Collections.Generic.IEnumerator{float})"/>.
    /// The default value names no coroutine.
    /// </summary>
    public struct CoroutineHandle
    {
        private readonly int _id;

        internal CoroutineHandle(int id)
        {
            _id = id;
        }

        internal int Id => _id;

        /// <summary>
        /// True while the coroutine has neither finished nor been killed.
        /// </summary>
        public bool IsRunning => Timing.IsAlive(this);
    }
}
