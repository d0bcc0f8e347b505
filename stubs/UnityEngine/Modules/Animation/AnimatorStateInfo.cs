// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): the state an Animator layer is in.
namespace UnityEngine
{
    /// <summary>Information about an animator layer's current state.</summary>
    public struct AnimatorStateInfo
    {
        private readonly int _shortNameHash;
        private readonly float _normalizedTime;
        private readonly float _length;

        internal AnimatorStateInfo(int shortNameHash, float normalizedTime, float length)
        {
            _shortNameHash = shortNameHash;
            _normalizedTime = normalizedTime;
            _length = length;
        }

        /// <summary>Length of the state's clip in seconds.</summary>
        public float length
        {
            get { return _length; }
        }
    }
}
