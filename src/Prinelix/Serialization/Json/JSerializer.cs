/*
 * Turns values into JObject trees and builds values back from them, testing the runtime type in a
 * fixed order: JObject, enums, primitives and DateTime, TimeSpan, Transform and Rigidbody, other
 * components, lists, then plain objects field by field. Deserialize creates a new value and passes
 * class and struct instances to DeserializeInto, which fills an existing object and calls
 * Deserialize again for each field or element. Engine objects cannot be created here, so callers
 * restore them with DeserializeInto on a live instance. Component serializers are found once by
 * reflection and kept in a shared static dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Prinelix.Serialization.Json
{
	/// <summary>
	/// Converts values to <see cref="JObject"/> and back: primitives, strings, enums (by name),
	/// DateTime (ticks), lists and arrays, Transform and Rigidbody state, components that have an
	/// <see cref="IComponentSerializer"/> marked with <see cref="ComponentSerializerForAttribute"/>,
	/// and other classes and structs by their public and [SerializeField] fields.
	/// </summary>
	public static class JSerializer
	{
		/// <summary>
		/// Stays null until the first component lookup fills it. It then maps a component type to
		/// the single serializer instance registered for that type.
		/// </summary>
		private static Dictionary<Type, IComponentSerializer> _componentSerializers;

		public static JObject Serialize(object value)
		{
			if (value == null)
			{
				return new JObject();
			}

			// A JObject is returned as the same instance, not wrapped, and Deserialize returns it
			// the same way when the target type is JObject.
			var jobject = value as JObject;
			if (jobject != null)
			{
				return jobject;
			}

			var type = value.GetType();
			// Enums are written by name, so a saved value still reads back if the enum's numbers
			// change; Deserialize also accepts an integer.
			if (type.IsEnum)
			{
				return JObject.CreateString(value.ToString());
			}

			switch (Type.GetTypeCode(type))
			{
				case TypeCode.String: return JObject.CreateString((string)value);
				case TypeCode.Boolean: return JObject.CreateBool((bool)value);
				case TypeCode.Char: return JObject.CreateString(value.ToString());
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
					// Every integral type up to 32 bits, signed or unsigned, fits in a long, and
					// so does Int64; UInt64 goes to the double branch with the floating types.
					return JObject.CreateInteger(Convert.ToInt64(value, CultureInfo.InvariantCulture));
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return JObject.CreateNumber(Convert.ToDouble(value, CultureInfo.InvariantCulture));
				case TypeCode.DateTime:
					// Only the tick count is stored, so the DateTime's Kind is lost and reads back
					// as Unspecified through new DateTime(ticks).
					return JObject.CreateInteger(((DateTime)value).Ticks);
			}

			// TimeSpan has TypeCode.Object, so the switch misses it and it needs its own check; it
			// is stored as ticks, like DateTime.
			if (value is TimeSpan)
			{
				return JObject.CreateInteger(((TimeSpan)value).Ticks);
			}

			// Transform and Rigidbody are tested before the general Component case because both
			// are components; otherwise each would need a registered component serializer.
			var transform = value as Transform;
			if (transform != null)
			{
				var data = new JObject();
				// Local values are stored, so the restored pose is taken relative to whatever
				// parent the transform has at that time.
				data.AddField("localPosition", Serialize(transform.localPosition));
				data.AddField("localRotation", Serialize(transform.localRotation));
				data.AddField("localScale", Serialize(transform.localScale));
				return data;
			}

			var rigidbody = value as Rigidbody;
			if (rigidbody != null)
			{
				var data = new JObject();
				data.AddField("position", Serialize(rigidbody.position));
				data.AddField("rotation", Serialize(rigidbody.rotation));
				data.AddField("velocity", Serialize(rigidbody.velocity));
				data.AddField("angularVelocity", Serialize(rigidbody.angularVelocity));
				data.AddField("isKinematic", Serialize(rigidbody.isKinematic));
				return data;
			}

			var component = value as Component;
			if (component != null)
			{
				return GetComponentSerializer(type).Serialize(component);
			}

			// Arrays implement IList, so they are written here too, each element serialized in
			// turn.
			var list = value as IList;
			if (list != null)
			{
				var array = JObject.CreateArray();
				foreach (var element in list)
				{
					array.Add(Serialize(element));
				}
				return array;
			}

			// Only engine objects that are neither components nor lists reach this point.
			if (value is UnityEngine.Object)
			{
				throw new JSerializerException("Cannot serialize an engine object of type " + type.Name);
			}

			var fields = new JObject();
			// Fields are read by reflection and serialized in turn, with the derived class's
			// fields before those of its base classes.
			foreach (var field in GetSerializedFields(type))
			{
				fields.AddField(field.Name, Serialize(field.GetValue(value)));
			}
			return fields;
		}

		public static T Deserialize<T>(JObject data)
		{
			return (T)Deserialize(data, typeof(T));
		}

		public static object Deserialize(JObject data, Type type)
		{
			if (data == null)
			{
				throw new JSerializerException("No data for a " + type.Name);
			}

			if (type == typeof(JObject))
			{
				return data;
			}

			// For a Nullable<T> target, JSON null gives null and any other data is read as T.
			var nullableType = Nullable.GetUnderlyingType(type);
			if (nullableType != null)
			{
				return data.IsNull() ? null : Deserialize(data, nullableType);
			}

			// Null data is accepted only for reference types; a struct or primitive target throws.
			if (data.IsNull())
			{
				if (type.IsValueType)
				{
					throw new JSerializerException("Null data for a " + type.Name);
				}
				return null;
			}

			try
			{
				if (type.IsEnum)
				{
					if (data.type == JObject.Type.STRING)
					{
						// Enum.Parse takes the name that Serialize writes. An unknown name throws,
						// and the catch below wraps that exception.
						return Enum.Parse(type, data.StringValue);
					}
					return Enum.ToObject(type, data.IntegerValue);
				}

				switch (Type.GetTypeCode(type))
				{
					case TypeCode.String:
						// Data of any other JSON kind is not rejected; the text its ToString gives
						// is used instead.
						return data.type == JObject.Type.STRING ? data.StringValue : data.ToString();
					case TypeCode.Boolean:
						Expect(data, JObject.Type.BOOL, type);
						return data.BoolValue;
					case TypeCode.Char:
						Expect(data, JObject.Type.STRING, type);
						// Only the first character is kept. An empty string throws
						// IndexOutOfRangeException, which the catch below wraps.
						return data.StringValue[0];
					case TypeCode.DateTime:
						Expect(data, JObject.Type.NUMBER, type);
						return new DateTime(data.IntegerValue);
					case TypeCode.Single:
					case TypeCode.Double:
					case TypeCode.Decimal:
						Expect(data, JObject.Type.NUMBER, type);
						return Convert.ChangeType(data.NumberValue, type, CultureInfo.InvariantCulture);
					case TypeCode.SByte:
					case TypeCode.Byte:
					case TypeCode.Int16:
					case TypeCode.UInt16:
					case TypeCode.Int32:
					case TypeCode.UInt32:
					case TypeCode.Int64:
					case TypeCode.UInt64:
						Expect(data, JObject.Type.NUMBER, type);
						// The stored integer is used when there is one; otherwise the double is
						// converted, and Convert rounds to nearest with ties to even, so 2.5 gives
						// 2 and 3.5 gives 4. Values out of range, such as 300 for a byte, throw
						// OverflowException, which is wrapped below.
						if (data.IsInteger)
						{
							return Convert.ChangeType(data.IntegerValue, type, CultureInfo.InvariantCulture);
						}
						return Convert.ChangeType(data.NumberValue, type, CultureInfo.InvariantCulture);
				}

				if (type == typeof(TimeSpan))
				{
					Expect(data, JObject.Type.NUMBER, type);
					return new TimeSpan(data.IntegerValue);
				}

				if (type.IsArray)
				{
					Expect(data, JObject.Type.ARRAY, type);
					var elementType = type.GetElementType();
					var array = Array.CreateInstance(elementType, data.Count);
					for (int i = 0; i < data.Count; i++)
					{
						array.SetValue(Deserialize(data[i], elementType), i);
					}
					return array;
				}

				// Engine objects cannot be built by reflection, so only an existing instance can
				// be restored.
				if (typeof(UnityEngine.Object).IsAssignableFrom(type))
				{
					throw new JSerializerException("Cannot create an engine object of type " + type.Name + "; use DeserializeInto");
				}

				object instance = CreateInstance(type);
				DeserializeInto(data, instance);
				return instance;
			}
			catch (JSerializerException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new JSerializerException("Could not read a " + type.Name + " from " + data, e);
			}
		}

		/// <summary>
		/// Restores data onto an existing instance: a Transform, a Rigidbody, a component with a
		/// component serializer, a list, or the fields of an object.
		/// </summary>
		public static void DeserializeInto(JObject data, object instance)
		{
			if (data == null || data.IsNull())
			{
				throw new JSerializerException("No data for " + instance);
			}

			var transform = instance as Transform;
			if (transform != null)
			{
				transform.localPosition = Deserialize<Vector3>(data.GetField("localPosition"));
				transform.localRotation = Deserialize<Quaternion>(data.GetField("localRotation"));
				transform.localScale = Deserialize<Vector3>(data.GetField("localScale"));
				return;
			}

			var rigidbody = instance as Rigidbody;
			if (rigidbody != null)
			{
				rigidbody.position = Deserialize<Vector3>(data.GetField("position"));
				rigidbody.rotation = Deserialize<Quaternion>(data.GetField("rotation"));
				rigidbody.velocity = Deserialize<Vector3>(data.GetField("velocity"));
				rigidbody.angularVelocity = Deserialize<Vector3>(data.GetField("angularVelocity"));
				rigidbody.isKinematic = Deserialize<bool>(data.GetField("isKinematic"));
				return;
			}

			var component = instance as Component;
			if (component != null)
			{
				GetComponentSerializer(instance.GetType()).Deserialize(data, component);
				return;
			}

			var list = instance as IList;
			if (list != null)
			{
				Expect(data, JObject.Type.ARRAY, instance.GetType());
				// The element type is a generic list's first type argument; a non-generic list
				// reads each element as object.
				var elementType = instance.GetType().IsGenericType ? instance.GetType().GetGenericArguments()[0] : typeof(object);
				// Clearing first leaves the list holding exactly the saved elements, in saved
				// order.
				list.Clear();
				for (int i = 0; i < data.Count; i++)
				{
					list.Add(Deserialize(data[i], elementType));
				}
				return;
			}

			Expect(data, JObject.Type.OBJECT, instance.GetType());
			foreach (var field in GetSerializedFields(instance.GetType()))
			{
				// Fields missing from the data keep their current value.
				var fieldData = data.GetField(field.Name);
				if (fieldData != null)
				{
					field.SetValue(instance, Deserialize(fieldData, field.FieldType));
				}
			}
		}

		private static void Expect(JObject data, JObject.Type expected, Type type)
		{
			if (data.type != expected)
			{
				throw new JSerializerException("Expected a JSON " + expected + " for a " + type.Name + " but found " + data.type);
			}
		}

		private static object CreateInstance(Type type)
		{
			if (type.IsValueType)
			{
				return Activator.CreateInstance(type);
			}
			// A parameterless constructor of any access is preferred, so field initializers run.
			// Without one, GetUninitializedObject creates the object without running a
			// constructor, every field is zero or null, and fields absent from the data stay that
			// way.
			var constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
		}

		private static IEnumerable<FieldInfo> GetSerializedFields(Type type)
		{
			// The walk goes from the type up through its base classes and stops before object.
			// DeclaredOnly makes each level list only its own fields, so private base fields are
			// reached and no field is listed twice.
			for (var current = type; current != null && current != typeof(object); current = current.BaseType)
			{
				foreach (var field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || field.IsInitOnly)
					{
						continue;
					}
					if (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
					{
						yield return field;
					}
				}
			}
		}

		private static IComponentSerializer GetComponentSerializer(Type componentType)
		{
			if (_componentSerializers == null)
			{
				_componentSerializers = new Dictionary<Type, IComponentSerializer>();
				// Only this class's assembly is scanned; interfaces count as abstract and are
				// skipped. Each attribute creates its own instance. If two serializers claim one
				// component type, the later one in GetTypes order wins.
				foreach (var type in typeof(JSerializer).Assembly.GetTypes())
				{
					if (type.IsAbstract || !typeof(IComponentSerializer).IsAssignableFrom(type))
					{
						continue;
					}
					foreach (ComponentSerializerForAttribute attribute in type.GetCustomAttributes(typeof(ComponentSerializerForAttribute), false))
					{
						_componentSerializers[attribute.ComponentType] = (IComponentSerializer)Activator.CreateInstance(type);
					}
				}
			}

			// Walking up the base types lets a serializer registered for a base class serve its
			// subclasses; for example, one registered for Collider would serve a BoxCollider.
			for (var current = componentType; current != null; current = current.BaseType)
			{
				IComponentSerializer serializer;
				if (_componentSerializers.TryGetValue(current, out serializer))
				{
					return serializer;
				}
			}
			throw new JSerializerException("No component serializer for " + componentType.Name);
		}
	}
}
