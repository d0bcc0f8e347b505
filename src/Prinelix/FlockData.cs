/*
 * Holds one flock species' inspector configuration: prefab, population, spawn chance, hour window
 * and audio clip. It also holds the runtime state FlockController keeps for that species: the
 * Active and Migrating flags, its children, current waypoint, audio instance and container.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    [System.Serializable]
    public class FlockData
    {
        [Header("Species")]
        [SerializeField]
        private FlockSpecies _species;
        public FlockSpecies Species { get { return _species; } }

        [SerializeField]
        private FlockChild _prefab;
        public FlockChild Prefab { get { return _prefab; } }

        [Space]
        [SerializeField]
        private int _population;
        public int Population { get { return _population; } }

        [Range(0, 100)]
        [SerializeField]
        private int _percentage;
        /// <summary>
        /// Chance in percent that each once-a-second poll starts the flock while it is inside its
        /// hour window.
        /// </summary>
        public int Percentage { get { return _percentage; } }

        [Range(0, 24)]
        [SerializeField]
        private float _startTime;
        /// <summary>
        /// Start and end hour of the window; an end earlier than the start wraps over midnight, and
        /// equal values mean all day.
        /// </summary>
        public float StartTime { get { return _startTime; } }

        [Range(0, 24)]
        [SerializeField]
        private float _endTime;
        public float EndTime { get { return _endTime; } }

        [SerializeField]
        private AudioClip _flockAudioClip;
        public AudioClip FlockAudioClip { get { return _flockAudioClip; } }

        private bool _active;
        public bool Active { get { return _active; } set { _active = value; } }
        [HideInInspector]
        public bool Migrating { get; set; }

        private List<FlockChild> _children = new List<FlockChild>();
        public IList<FlockChild> Children { get { return _children; } }

        [HideInInspector]
        public Vector3 Waypoint { get; set; }

        [HideInInspector]
        public FlockAudio Audio { get; set; }
        [HideInInspector]
        public GameObject Container { get; set; }
    }
}
