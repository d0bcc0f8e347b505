// Stand-in helper for Rewired (Rewired input library): the hidden behaviour that gives ReInput its per-frame work.
using UnityEngine;

namespace Rewired
{
    /// <summary>Runs <see cref="ReInput"/>'s per-frame work from the engine loop.</summary>
    internal sealed class ReInputUpdater : MonoBehaviour
    {
        private void Update()
        {
            ReInput.Tick();
        }
    }
}
