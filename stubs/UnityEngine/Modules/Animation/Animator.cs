// Stand-in for UnityEngine.Animator (Unity engine): parameters, layer weights and the played state kept; no pose is evaluated.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// An animator. There is no state machine to run: parameters (by name or hash) are kept and
    /// returned, triggers stay set until reset, and Play records the state each layer is in.
    /// </summary>
    public class Animator : Behaviour
    {
        private static readonly uint[] _crcTable = BuildCrcTable();

        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();
        private readonly Dictionary<int, AnimatorStateInfo> _states = new Dictionary<int, AnimatorStateInfo>();

        /// <summary>The controller asset (kept).</summary>
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>Whether root motion moves the object (kept).</summary>
        public bool applyRootMotion { get; set; }

        /// <summary>Which clock the animator follows (kept).</summary>
        public AnimatorUpdateMode updateMode { get; set; } = AnimatorUpdateMode.Normal;

        /// <summary>Unity's name hash: the CRC-32 of the UTF-8 bytes of the name.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc = _crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return unchecked((int)(crc ^ 0xFFFFFFFFu));
        }

        public void SetFloat(string name, float value)
        {
            _floats[StringToHash(name)] = value;
        }

        public float GetFloat(string name)
        {
            return GetFloat(StringToHash(name));
        }

        public float GetFloat(int id)
        {
            float value;
            return _floats.TryGetValue(id, out value) ? value : 0f;
        }

        public void SetBool(string name, bool value)
        {
            _bools[StringToHash(name)] = value;
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }

        public bool GetBool(int id)
        {
            bool value;
            return _bools.TryGetValue(id, out value) && value;
        }

        public void SetInteger(string name, int value)
        {
            _ints[StringToHash(name)] = value;
        }

        /// <summary>Sets a trigger; with no transitions to consume it, it stays set until ResetTrigger.</summary>
        public void SetTrigger(string name)
        {
            _bools[StringToHash(name)] = true;
        }

        public void ResetTrigger(string name)
        {
            _bools[StringToHash(name)] = false;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            _layerWeights[layerIndex] = weight;
        }

        /// <summary>Puts a layer (-1 = the base layer) into the named state.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        /// <summary>Puts a layer (-1 = the base layer) into the state with this name hash.</summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int index = layer < 0 ? 0 : layer;
            float start = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            _states[index] = new AnimatorStateInfo(stateNameHash, start, 0f);
        }

        /// <summary>Cross-fades a layer to the named state; with nothing to blend, it switches at once.</summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            Play(StringToHash(stateName), layer, normalizedTimeOffset);
        }

        /// <summary>
        /// Steps the animator by <paramref name="deltaTime"/>. There are no transitions to take and no
        /// clip lengths to advance against, so the kept state does not change.
        /// </summary>
        public void Update(float deltaTime)
        {
        }

        /// <summary>The state a layer was last put in (no clip data, so its length is 0).</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            return _states.TryGetValue(layerIndex, out info) ? info : default(AnimatorStateInfo);
        }

        private static uint[] BuildCrcTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }
    }
}
