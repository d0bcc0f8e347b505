using UnityEngine;

namespace AmplifyImpostors
{
	/// <summary>
	/// 2D vector helpers.
	/// </summary>
	public static class Vector2Ex
	{
		/// <summary>
		/// Z of the cross product of OA and OB: positive when O, A, B turn counter-clockwise,
		/// negative when clockwise, zero when they are in line.
		/// </summary>
		public static float Cross( this Vector2 O, Vector2 A, Vector2 B )
		{
			return ( A.x - O.x ) * ( B.y - O.y ) - ( A.y - O.y ) * ( B.x - O.x );
		}
	}
}
