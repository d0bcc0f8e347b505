/*
 * Holds the position and rotation that spawners build, that modifiers adjust through a ref
 * parameter, and that validators check.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Prinelix.Utilities;

namespace Prinelix
{
    public struct Placement
    {
        public Vector3 Position;
        public Quaternion Rotation;

        public Placement(Vector3 position, Quaternion rotation)
        {
            Position = position;
            Rotation = rotation;
        }
    }
}
