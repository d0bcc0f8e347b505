namespace Prinelix.Utilities
{
	/// <summary>   Holds the condition. </summary>
	public struct Condition
	{
		/// <summary>
		/// Counter struct; ++ and -- change a copy that is then assigned back to the caller's
		/// variable.
		/// </summary>
		private int _value;
		public int Value { get { return _value; } }

		/// <summary> Increments the condition. </summary>
		/// <param name="condition"> The condition. </param>
		/// <returns> The incremented condition. </returns>
		public static Condition operator ++(Condition condition)
		{
			condition._value++;
			return condition;
		}

		/// <summary> Decrements the condition. </summary>
		/// <param name="condition"> The condition. </param>
		/// <returns> The decremented condition. </returns>
		public static Condition operator --(Condition condition)
		{
			condition._value--;
			// Clamped so decrementing at zero stays at zero and never goes negative.
			if (condition._value < 0) condition._value = 0;
			return condition;
		}

		/// <summary> Checks if the condition is valid. </summary>
		/// <param name="condition"> The condition. </param>
		/// <returns> True if the condition is non-zero, false otherwise. </returns>
		public static implicit operator bool (Condition condition)
		{
			// True while at least one increment is unmatched.
			return condition._value > 0;
		}
	}
}
