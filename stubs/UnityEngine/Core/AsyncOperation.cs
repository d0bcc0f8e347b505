// Stand-in for UnityEngine.AsyncOperation (Unity engine): an operation finished by the loop; coroutines can yield it.
namespace UnityEngine
{
    /// <summary>An operation (scene load, bundle open...) that reports when it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        private bool _isDone;

        public bool isDone
        {
            get { return _isDone; }
        }

        internal void Complete()
        {
            _isDone = true;
        }
    }
}
