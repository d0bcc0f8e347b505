/*
 * Serializable mission settings edited in the inspector: localization terms for the name and
 * description, the reward provider, two music track types and an intro track length. Each is
 * exposed read-only through IMissionData.
 */
using Prinelix.Language;
using System;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Represents the models for the missions.
    /// </summary>
    [Serializable]
    public class MissionData : IMissionData
    {
        /// <summary>
        /// Holds a localization term key, not display text, so callers must resolve it before
        /// showing it.
        /// </summary>
        [SerializeField]
        [LocalizationTermDropdown]
        [LocalizationTermPreview]
        private string _name;
        public string Name { get { return _name; } }

        [SerializeField]
        [LocalizationTermDropdown]
        [LocalizationTermPreview]
        private string _description;
        public string Description { get { return _description; } }

        /// <summary>
        /// Exposed only as IMissionRewardProvider, so callers can use the provider but cannot
        /// replace it.
        /// </summary>
        [SerializeField]
        private MissionRewardProvider _rewardProvider;
        public IMissionRewardProvider RewardProvider { get { return _rewardProvider; } }
        
        [SerializeField]
        private TrackType _introTrack;
        public TrackType IntroTrack { get { return _introTrack; } }

        [SerializeField]
        private TrackType _loopTrack;
        public TrackType LoopTrack { get { return _loopTrack; } }

        [SerializeField]
        private float _introTrackLength;
        public float IntroTrackLength { get { return _introTrackLength; } }
    }
}
