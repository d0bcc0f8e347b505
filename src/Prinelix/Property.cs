using System;

namespace Prinelix
{
	/// <summary>
	/// A value that tells its listeners each time it is set, so views bound to it follow it.
	/// </summary>
	public class Property<T>
	{
		private T _value;

		public event Action<T> ValueChanged;

		public Property(T value)
		{
			_value = value;
		}

		/// <summary>
		/// Every set raises ValueChanged, also when the new value equals the old one.
		/// </summary>
		public T Value
		{
			get { return _value; }
			set
			{
				_value = value;
				ValueChanged?.Invoke(value);
			}
		}
	}
}
