using System;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// An attaching anchor with a fixed pose. As a serialized field it is an offset in its
    /// owner's space; built from a transform it keeps that transform's world pose at that moment.
    /// It never moves, so it always counts as kinematic.
    /// </summary>
    [Serializable]
    public class StaticAttachingAnchor : IAttachingAnchor
    {
        [SerializeField]
        private Vector3 _position;
        /// <summary>
        /// Kept as Euler angles, so an unset anchor has no rotation.
        /// </summary>
        [SerializeField]
        private Vector3 _rotation;

        public StaticAttachingAnchor(Vector3 position, Quaternion rotation)
        {
            _position = position;
            _rotation = rotation.eulerAngles;
        }

        public StaticAttachingAnchor(Transform transform) : this(transform.position, transform.rotation)
        {
        }

        public Vector3 GetPosition()
        {
            return _position;
        }

        public Quaternion GetRotation()
        {
            return Quaternion.Euler(_rotation);
        }

        public bool IsKinematic()
        {
            return true;
        }
    }
}
