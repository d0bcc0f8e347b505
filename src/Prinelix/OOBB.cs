/*
 * An oriented bounding box built from a transform's position and axes plus a full size, with a
 * separating-axis test for overlap between two such boxes. Intersects projects both boxes onto 15
 * candidate axes: each box's three axes and the nine cross products between them. It returns false
 * as soon as one axis separates the boxes, and reports them as intersecting only when none does.
 */
using UnityEngine;

namespace Prinelix
{
    public struct OOBB
    {
        public readonly Vector3 Center;
        public readonly Vector3 Forward;
        public readonly Vector3 Right;
        public readonly Vector3 Up;
        public readonly Vector3 Size;

        /// <summary>
        /// Size is the full extent along Right, Up and Forward (x, y, z); the transform's scale is
        /// not read, so a scaled transform needs its size passed in already scaled.
        /// </summary>
        public OOBB(Transform transform, Vector3 size)
        {
            Center = transform.position;
            Forward = transform.forward;
            Right = transform.right;
            Up = transform.up;
            Size = size;
        }

        public bool Intersects(OOBB oobb)
        {
            // Cross products of parallel axes are zero, and normalising keeps them at zero.
            Vector3[] axes = new Vector3[15]
            {
                Forward,
                Right,
                Up,
                oobb.Forward,
                oobb.Right,
                oobb.Up,
                Vector3.Cross(Forward, oobb.Forward).normalized,
                Vector3.Cross(Forward, oobb.Right).normalized,
                Vector3.Cross(Forward, oobb.Up).normalized,
                Vector3.Cross(Right, oobb.Forward).normalized,
                Vector3.Cross(Right, oobb.Right).normalized,
                Vector3.Cross(Right, oobb.Up).normalized,
                Vector3.Cross(Up, oobb.Forward).normalized,
                Vector3.Cross(Up, oobb.Right).normalized,
                Vector3.Cross(Up, oobb.Up).normalized
            };

            Vector3 centerDifference = Center - oobb.Center;

            // These four half-diagonals cover the corner directions; the other four are their
            // negatives and give the same absolute projection. The box's half-width on an axis is
            // the largest of them, so an axis-aligned box of size (2,4,6) tested on its own Right
            // axis has a half-width of 1.
            Vector3 sizeRightForward = (0.5f * (Right * Size.x + Up * Size.y + Forward * Size.z));
            Vector3 sizeRightForwardNeg = (0.5f * (Right * Size.x + Up * Size.y - Forward * Size.z));
            Vector3 sizeRightNegForward = (0.5f * (Right * Size.x - Up * Size.y + Forward * Size.z));
            Vector3 sizeRightNegForwardNeg = (0.5f * (Right * Size.x - Up * Size.y - Forward * Size.z));

            Vector3 oobbSizeRightForward = (0.5f * (oobb.Right * oobb.Size.x + oobb.Up * oobb.Size.y + oobb.Forward * oobb.Size.z));
            Vector3 oobbSizeRightForwardNeg = (0.5f * (oobb.Right * oobb.Size.x + oobb.Up * oobb.Size.y - oobb.Forward * oobb.Size.z));
            Vector3 oobbSizeRightNegForward = (0.5f * (oobb.Right * oobb.Size.x - oobb.Up * oobb.Size.y + oobb.Forward * oobb.Size.z));
            Vector3 oobbSizeRightNegForwardNeg = (0.5f * (oobb.Right * oobb.Size.x - oobb.Up * oobb.Size.y - oobb.Forward * oobb.Size.z));

            float cda;
            float[] satSizeList = new float[2];
            float[] satSizeListA = new float[2];
            float[] satSizeListB = new float[2];
            float[] satSizeListC = new float[2];

            for (uint i = 0; i < 15; i++)
            {
                // A zero cross product from a parallel pair gives no direction to test, so it is
                // skipped.
                if (axes[i] == Vector3.zero)
                    continue;

                // cda is the centre distance along this axis. For two world-aligned unit cubes 1.5
                // apart in x, the Right axis gives |cda| 1.5 > 0.5 + 0.5, so they do not
                // intersect.
                cda = Vector3.Dot(centerDifference, axes[i]);
                satSizeList[0] = Vector3.Dot(sizeRightForward, axes[i]);
                satSizeList[1] = Vector3.Dot(sizeRightForwardNeg, axes[i]);

                satSizeListA[0] = Vector3.Dot(oobbSizeRightForward, axes[i]);
                satSizeListA[1] = Vector3.Dot(oobbSizeRightForwardNeg, axes[i]);

                satSizeListB[0] = Vector3.Dot(sizeRightNegForward, axes[i]);
                satSizeListB[1] = Vector3.Dot(sizeRightNegForwardNeg, axes[i]);

                satSizeListC[0] = Vector3.Dot(oobbSizeRightNegForward, axes[i]);
                satSizeListC[1] = Vector3.Dot(oobbSizeRightNegForwardNeg, axes[i]);

                // Separated on this axis only when the centre distance beats the sum of the widest
                // corner projection of each box.
                if (Mathf.Abs(cda) > Mathf.Max(Mathf.Abs(satSizeList[0]), Mathf.Abs(satSizeList[1]), Mathf.Abs(satSizeListB[0]), Mathf.Abs(satSizeListB[1])) +
                    Mathf.Max(Mathf.Abs(satSizeListA[0]), Mathf.Abs(satSizeListA[1]), Mathf.Abs(satSizeListC[0]), Mathf.Abs(satSizeListC[1])))
                    return false;
            }

            // No axis separated the boxes, so they overlap; boxes that exactly touch, where the
            // distance equals the sum, also count as intersecting.
            return true;
        }
    }
}
