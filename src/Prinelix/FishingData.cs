using System;

namespace Prinelix
{
    /// <summary>
    /// What a fish gives when caught and how it fights on a line.
    /// </summary>
    [Serializable]
    public class FishingData
    {
        /// <summary>
        /// The item handed to the player when the fish is caught.
        /// </summary>
        public Interactive_FISH FishPrefab;
        /// <summary>
        /// Only bobbers of this size or larger draw a bite.
        /// </summary>
        public FishSize Size;
        /// <summary>
        /// Metres per second the fish takes line while pulling.
        /// </summary>
        public float Speed;
        /// <summary>
        /// Seconds the fish can pull before it tires.
        /// </summary>
        public float Endurance;
    }
}
