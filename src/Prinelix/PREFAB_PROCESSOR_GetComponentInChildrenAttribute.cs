using System;

namespace Prinelix
{
	/// <summary>
	/// Editor only: the prefab processor fills the marked field with the component of the field's type on the object or its children.
	/// Both [PREFAB_PROCESSOR_GetComponentInChildren] and [PREFAB_PROCESSOR_GetComponentInChildrenAttribute] name this class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class PREFAB_PROCESSOR_GetComponentInChildrenAttribute : Attribute
	{
	}
}
