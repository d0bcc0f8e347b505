using System;

namespace Prinelix.Language
{
	/// <summary>
	/// Create a dropdown list of the Rewired actions for an action id field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class RewiredActionDropdownAttribute : Attribute
	{
	
	}
}
