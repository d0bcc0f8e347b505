// Stand-in for SENaturalBloomAndDirtyLens (Sonic Ether Natural Bloom & Dirty Lens asset): the bloom image effect; nothing rendered.
using UnityEngine;

/// <summary>
/// The bloom image effect on a camera; src only switches it on and off.
/// </summary>
public class SENaturalBloomAndDirtyLens : MonoBehaviour
{
}
