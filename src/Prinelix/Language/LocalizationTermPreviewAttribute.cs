using System;

namespace Prinelix.Language
{
	/// <summary>
	/// Allow a preview of the localization based on the common localization handler.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class LocalizationTermPreviewAttribute : Attribute
	{
		/// <summary>
		/// Public field, so it can be set as a named argument on the attribute.
		/// </summary>
		public bool Preview;

		public LocalizationTermPreviewAttribute()
		{
		
		}
	}
}
