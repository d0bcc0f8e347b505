using System;

namespace Prinelix.Language
{
	/// <summary>
	/// Create a dropdown list of localization terms based in the most common localization handler.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class LocalizationTermDropdownAttribute : Attribute
	{
	
	}
}
