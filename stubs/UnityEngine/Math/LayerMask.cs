// Stand-in for UnityEngine.LayerMask (Unity engine): 32-bit layer mask and the project's layer-name table.
using System;

namespace UnityEngine
{
    /// <summary>Bit mask of layers; converts implicitly to and from int.</summary>
    [Serializable]
    public struct LayerMask
    {
        /// <summary>Layer names by index (32 slots); starts with Unity's built-in layers; the owner may fill the rest.</summary>
        public static readonly string[] LayerNames = new string[32]
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "",
        };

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
