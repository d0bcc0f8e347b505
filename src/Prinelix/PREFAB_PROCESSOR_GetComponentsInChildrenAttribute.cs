using System;

namespace Prinelix
{
	/// <summary>
	/// Editor only: the prefab processor fills the marked field with all components of the field's element type on the object and its children.
	/// Both [PREFAB_PROCESSOR_GetComponentsInChildren] and [PREFAB_PROCESSOR_GetComponentsInChildrenAttribute] name this class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class PREFAB_PROCESSOR_GetComponentsInChildrenAttribute : Attribute
	{
	}
}
