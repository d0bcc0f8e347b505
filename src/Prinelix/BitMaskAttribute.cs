using System;

namespace Prinelix
{
	/// <summary>
	/// Editor only: draws an int or flags field as a mask of the given enum's members.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class BitMaskAttribute : Attribute
	{
		public readonly Type PropertyType;

		public BitMaskAttribute(Type propertyType)
		{
			PropertyType = propertyType;
		}
	}
}
