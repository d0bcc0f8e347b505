using System;

namespace Prinelix.Serialization.Json
{
	/// <summary>
	/// Marks an <see cref="IComponentSerializer"/> as the one JSerializer uses for a component type
	/// (and the types derived from it).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class ComponentSerializerForAttribute : Attribute
	{
		public Type ComponentType { get; private set; }

		public ComponentSerializerForAttribute(Type componentType)
		{
			ComponentType = componentType;
		}
	}
}
