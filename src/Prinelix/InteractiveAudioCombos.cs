/*
 * Extends the default interaction sound with a second clip chosen by what the object interacted
 * with. PlayRange first plays the base class's default clip. It then finds the first combination
 * whose crafting type equals the event's other type and plays its clips at the event position, so
 * both sounds can overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prinelix.Crafting;
using Smooth.Slinq;
using UnityEngine;
using UnityEngine.Serialization;

namespace Prinelix
{
    public class InteractiveAudioCombos : InteractiveAudioHelper
    {
        [System.Serializable]
        public class AudioTypeCombo
        {
            [SerializeField]
            private CraftingType _type = CraftingType.Empty;

            [SerializeField]
            private AudioClip[] _audioClips = null;

            public CraftingType Type { get { return _type; } }

            public AudioClip[] AudioClips { get { return _audioClips; } }
        }

        [Header("COMBINATION AUDIO CLIP RANGES")]

        [FormerlySerializedAs("_comboClipsTemp")]
        [SerializeField]
        private List<AudioTypeCombo> _combinationClips = null;

        public override void PlayRange(IBase sender, IBaseActionEventData data)
        {
            base.PlayRange(sender, data);

            // With duplicate types, the earliest list entry wins; with no match this is null and
            // the player receives a null clip array.
            AudioTypeCombo matchingCombo = _combinationClips.Slinq().FirstOrDefault(combo => combo.Type == data.OtherType);

            AudioManager.GetAudioPlayer().Play3D(matchingCombo?.AudioClips, data.Position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }
    }
}
