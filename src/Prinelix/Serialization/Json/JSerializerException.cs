using System;

namespace Prinelix.Serialization.Json
{
	/// <summary>
	/// Thrown when JSON text cannot be read or a value cannot be converted.
	/// </summary>
	public class JSerializerException : Exception
	{
		public JSerializerException(string message) : base(message)
		{
		}

		public JSerializerException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
