using System;

namespace Prinelix.Utilities.Reflection
{
	public static class ExtensionMethods
	{
		/// <summary> A Type extension method that query if 'type' is a native type</summary>
		public static bool IsJNative(this Type type)
		{
			// True for primitives, enums, string and decimal; other structs such as DateTime
			// return false.
			return type.IsPrimitive ||
			       type.IsEnum ||
			       type == typeof (String) ||
			       type == typeof (Decimal)
				;
		}

		/// <summary> A Type extension method that query if 'type' is nullable</summary>
		public static bool IsNullable(this Type type)
		{
			// Only Nullable<T> counts; reference types return false.
			return type.IsGenericType &&
			       type.GetGenericTypeDefinition() == typeof (Nullable<>)
				;
		}

		/// <summary> A Type extension method that gets the default value of this type</summary>
		public static Object GetDefaultValue(this Type type)
		{
			// Value types get a boxed zero instance.
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
	}
}
