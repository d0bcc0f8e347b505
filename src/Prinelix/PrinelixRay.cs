/*
 * A Unity ray paired with a length, giving a bounded segment for sphere casts and end-point
 * queries.
 */
using UnityEngine;

namespace Prinelix
{
    public struct PrinelixRay
    {
        private Ray _ray;

        private float _length;

        public PrinelixRay(Vector3 origin, Vector3 direction, float length)
        {
            _ray = new Ray(origin, direction);
            _length = length;
        }

        public PrinelixRay(Ray ray, float length)
        {
            _ray = ray;
            _length = length;
        }

        public Ray BaseRay { get { return _ray; } }

        public Vector3 OriginPoint { get { return _ray.origin; } set { _ray.origin = value; } }

        public Vector3 Direction { get { return _ray.direction; } }

        /// <summary>
        /// Ray normalises its direction, so the length is in world units; origin (0,0,0), direction
        /// (0,0,2) and length 5 give an end point of (0,0,5).
        /// </summary>
        public Vector3 EndPoint { get { return _ray.origin + (_ray.direction * _length); } }

        public float Length { get { return _length; } set { _length = value; } }

        /// <summary>
        /// Uses the same normalised direction, ignoring the stored length.
        /// </summary>
        public Vector3 GetPoint(float distance)
        {
            return _ray.origin + (_ray.direction * distance);
        }
    }
}
