using System;

namespace Prinelix
{
	/// <summary>
	/// Editor only: the prefab processor fills the marked field with the component of the field's type on the same object.
	/// Both [PREFAB_PROCESSOR_GetComponent] and [PREFAB_PROCESSOR_GetComponentAttribute] name this class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class PREFAB_PROCESSOR_GetComponentAttribute : Attribute
	{
	}
}
