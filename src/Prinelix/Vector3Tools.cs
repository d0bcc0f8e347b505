/*
 * Vector helpers for ignoring axes. The xy, xz and yz masks zero one component, Mask multiplies
 * per component, and the distance helpers measure only the kept axes; the xz distance between
 * (0,5,0) and (3,100,4) is 5.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    public static class Vector3Tools
    {
        public static Vector3 xy { get { return new Vector3(1f, 1f, 0f); } }
        public static Vector3 xz { get { return new Vector3(1f, 0f, 1f); } }
        public static Vector3 yz { get { return new Vector3(0f, 1f, 1f); } }

        public static Vector3 Mask(this Vector3 a, Vector3 axis)
        {
            return new Vector3(a.x * axis.x, a.y * axis.y, a.z * axis.z);
        }

        public static float DistanceOnAxis(Vector3 a, Vector3 b, Vector3 axis)
        {
            return (a - b).Mask(axis).magnitude;
        }

        public static float SqrDistanceOnAxis(Vector3 a, Vector3 b, Vector3 axis)
        {
            return (a - b).Mask(axis).sqrMagnitude;
        }

        /// <summary>
        /// Each component is truncated toward zero at two decimals, so 1.234 and 1.239 hash alike;
        /// shifts bind tighter than ^, giving x ^ (y &lt;&lt; 2) ^ (z &gt;&gt; 2).
        /// </summary>
        public static int Hash(this Vector3 value)
        {
            double x = Math.Truncate(value.x * 100f) / 100;
            double y = Math.Truncate(value.y * 100f) / 100;
            double z = Math.Truncate(value.z * 100f) / 100;

            return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
        }
    }
}
