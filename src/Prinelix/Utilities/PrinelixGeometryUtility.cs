using UnityEngine;

namespace Prinelix.Utilities
{
	public static class PrinelixGeometryUtility
	{
		/// <summary>
		/// Fill the six frustum planes of a world-to-projection matrix (projection * worldToCamera)
		/// into an existing array, in Unity's order: left, right, bottom, top, near, far. Normals
		/// point into the frustum.
		/// </summary>
		public static void CalculateFrustumPlanes(Plane[] planes, Matrix4x4 worldToProjectionMatrix)
		{
			Matrix4x4 m = worldToProjectionMatrix;
			planes[0] = CreatePlane(m.m30 + m.m00, m.m31 + m.m01, m.m32 + m.m02, m.m33 + m.m03);
			planes[1] = CreatePlane(m.m30 - m.m00, m.m31 - m.m01, m.m32 - m.m02, m.m33 - m.m03);
			planes[2] = CreatePlane(m.m30 + m.m10, m.m31 + m.m11, m.m32 + m.m12, m.m33 + m.m13);
			planes[3] = CreatePlane(m.m30 - m.m10, m.m31 - m.m11, m.m32 - m.m12, m.m33 - m.m13);
			planes[4] = CreatePlane(m.m30 + m.m20, m.m31 + m.m21, m.m32 + m.m22, m.m33 + m.m23);
			planes[5] = CreatePlane(m.m30 - m.m20, m.m31 - m.m21, m.m32 - m.m22, m.m33 - m.m23);
		}

		private static Plane CreatePlane(float a, float b, float c, float d)
		{
			// The distance is scaled with the normal so the plane stays the same.
			float length = Mathf.Sqrt(a * a + b * b + c * c);
			return new Plane(new Vector3(a, b, c), d / length);
		}
	}
}
