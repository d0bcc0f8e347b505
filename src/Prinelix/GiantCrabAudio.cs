/*
 * Specializes the shared animal audio behaviour for the giant crab, adding no members.
 */
using UnityEngine;

namespace Prinelix
{
    public class GiantCrabAudio : AnimalAudioBase<GiantCrab>
    {
    }
}
