using System;

namespace Prinelix.Editor
{
	/// <summary>
	/// Editor only: the label the inspector shows for the field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class NameAttribute : Attribute
	{
		public readonly string Name;

		public NameAttribute(string name)
		{
			Name = name;
		}
	}
}
