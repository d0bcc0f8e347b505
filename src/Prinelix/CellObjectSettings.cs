/*
 * Holds inspector-set placement rules for one prefab and exposes them read-only. The rules are a
 * distribution type, an instance cap, a rarity from 0 to 100, the world height band for the
 * object's center, x and z position jitter, and arrays of placement modifiers and validators. The
 * IPlacementSettings size is taken from the prefab's bounds each time it is read.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Defines a generation behavior to the spawning a particular kind of object in each cell
    /// </summary>
    [Serializable]
    public class CellObjectSettings<TCellObject> : IPlacementSettings where TCellObject : MonoBehaviour, ICellObject
    {
        [SerializeField]
        private TCellObject _prefab;

        [SerializeField]
        private DistributionType _distributionType;
        
        [SerializeField]
        private int _maximumInstances;

        /// <summary>
        /// Range only limits the inspector slider to 0 to 100; values reached in other ways are not
        /// bounded here.
        /// </summary>
        [SerializeField, Range(0, 100)]
        private float _rarity;

        //Range of height for the center of the object
        [SerializeField]
        private float _minimumWorldHeight;

        [SerializeField]
        private float _maximumWorldHeight;

        [SerializeField]
        private float _xPositionJitter;

        [SerializeField]
        private float _zPositionJitter;

        [SerializeField]
        private PlacementModifier[] _placementModifiers;

        [SerializeField]
        private PlacementValidator[] _placementValidators;

        public TCellObject Prefab { get { return _prefab; } }
        public DistributionType DistributionType { get { return _distributionType; } }
        public int MaximumInstances { get { return _maximumInstances; } }
        public float Rarity { get { return _rarity; } }
        public float MinimumWorldHeight { get { return _minimumWorldHeight; } }
        public float MaximumWorldHeight {  get { return _maximumWorldHeight; } }
        public float XPositionJitter { get { return _xPositionJitter; } }
        public float ZPositionJitter { get { return _zPositionJitter; } }
        public PlacementModifier[] PlacementModifiers { get { return _placementModifiers; } }
        public PlacementValidator[] PlacementValidators { get { return _placementValidators; } }

        /// <summary>
        /// Reachable only through the interface. It calls GetBounds on the prefab on every access,
        /// so a prefab must be assigned.
        /// </summary>
        Vector3 IPlacementSettings.Size { get { return _prefab.GetBounds().size; } }
    }
}
