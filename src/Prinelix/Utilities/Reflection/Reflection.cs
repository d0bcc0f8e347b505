using System;
using System.Collections.Generic;
using System.Linq;

namespace Prinelix.Utilities.Reflection
{
	public static class Reflection
	{
		/// <summary> Get the first value of a specific attribute on an enum</summary>
		public static T GetAttribute<T>(this Enum enumerator)
		{
			Type type = enumerator.GetType();

			// Looks up the field for this enum member by its name.
			System.Reflection.FieldInfo info = type.GetField(enumerator.ToString());

			object[] attributes = info.GetCustomAttributes(typeof(T), false);
			object attribute = attributes.FirstOrDefault_NonAlloc();

			if (attribute != null)
				return (T) attribute;

			// With no matching attribute the result is default(T), which is null for reference
			// types.
			return default(T);
		}

		/// <summary> Gets an enumerator of all attributes of a specific type on a class</summary>
		public static IEnumerable<T> GetAttributes<T>(this Type type)
		{
			// Only public static fields are scanned, which for an enum are its members.
			return type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
				.SelectMany( field => field.GetCustomAttributes(typeof (T), false) ).Cast<T>();
		}

		/// <summary> Gets the index of an enum value as an integer</summary>
		public static Int32 GetIndex(this Enum enumerator)
		{
			string enumeratorString = enumerator.ToString();
			// GetNames orders by underlying value, so the result is a position, e.g.
			// TrackType.Intro gives 3; -1 when no name matches.
			string[] names = Enum.GetNames(enumerator.GetType());

			for (int i = 0; i < names.Length; i++)
			{
				if (names[i].Equals(enumeratorString, StringComparison.InvariantCultureIgnoreCase))
				{
					return i;
				}
			}

			return -1;
		}
	}
}
