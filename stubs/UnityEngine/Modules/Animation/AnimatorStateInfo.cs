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

        /// <summary>Hash of the state's name.</summary>
        public int shortNameHash
        {
            get { return _shortNameHash; }
        }

        /// <summary>Playback position in clip lengths.</summary>
        public float normalizedTime
        {
            get { return _normalizedTime; }
        }

        /// <summary>Length of the state's clip in seconds.</summary>
        public float length
        {
            get { return _length; }
        }

        /// <summary>Whether the state has this name.</summary>
        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == _shortNameHash;
        }
    }
}
