// Stand-in for UnityEngine.LayerMask (Unity engine): 32-bit layer mask.
using System;

namespace UnityEngine
{
    /// <summary>Bit mask of layers; converts implicitly to and from int.</summary>
    [Serializable]
    public struct LayerMask
    {
        private int _mask;

        public int value
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask._mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m._mask = intVal;
            return m;
        }
    }
}
