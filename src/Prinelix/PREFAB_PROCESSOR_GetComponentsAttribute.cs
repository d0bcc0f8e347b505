using System;

namespace Prinelix
{
	/// <summary>
	/// Editor only: the prefab processor fills the marked field with all components of the field's element type on the same object.
	/// Both [PREFAB_PROCESSOR_GetComponents] and [PREFAB_PROCESSOR_GetComponentsAttribute] name this class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class PREFAB_PROCESSOR_GetComponentsAttribute : Attribute
	{
	}
}
