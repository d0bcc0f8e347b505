using System;

namespace Prinelix.Utilities
{
	public static class DateTimeTools
	{
		/// <summary> Subtract hours from the time. </summary>
		/// <param name="time">   The time. </param>
		/// <param name="hours"> The amount. </param>
		/// <returns>   A DateTime. </returns>
		public static DateTime RemoveHours(this DateTime time, float hours)
		{
			// Fractional hours work: 1.5 subtracts 90 minutes; negative hours add time.
			return time.AddHours(-hours);
		}
	}
}
