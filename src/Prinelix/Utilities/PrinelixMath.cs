using UnityEngine;

namespace Prinelix.Utilities
{
	public static class PrinelixMath
	{
		/// <summary>
		/// Get the value squared.
		/// </summary>
		/// <param name="value">Value to get.</param>
		public static float Sqr(this float value)
		{
			return value * value;
		}

		public static float Normalize(float value, float min, float max)
		{
			// Unclamped: 5 in 0..10 gives 0.5 and 15 gives 1.5; equal bounds divide by zero.
			return (value - min) / (max - min);
		}

		/// <summary> Wrap an integer.</summary>
		/// <param name="value">The value to stay in range.</param>
		/// <param name="min">   The minimum.</param>
		/// <param name="max">   The maximum.</param>
		/// <returns>   The wrapped value.</returns>
		public static int IntWrap(this int value, int min, int max)
		{
			// Not modular: anything below min jumps to max, e.g. IntWrap(-3, 0, 4) gives 4.
			if (value < min)
				return max;
			if (value > max)
				return min;
			return value;
		}
	}
}
