// Stand-in for Sirenix.Serialization.UnitySerializationUtility (Odin Serializer): writes the members Odin serializes on a Unity object and reads them back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Sirenix.Serialization
{
    /// <summary>
    /// Serializes the members of a <see cref="SerializedMonoBehaviour"/> that Odin takes over from
    /// Unity: the [OdinSerialize] fields, and the public or [SerializeField] ones of a type Unity does
    /// not serialize (an interface, an abstract or generic type...). Values are written whole with
    /// their types (public, [SerializeField] and [OdinSerialize] fields, lists, arrays, dictionaries),
    /// an object met twice only once; engine objects are written as indices into a list of
    /// references, which Unity's copy points at the copied objects.
    /// </summary>
    internal static class UnitySerializationUtility
    {
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private enum Entry : byte
        {
            Null,
            UnityReference,
            SharedReference,
            Value,
        }

        /// <summary>The owner's Odin members as bytes; the engine objects they hold are added to the references.</summary>
        public static byte[] SerializeUnityObject(SerializedMonoBehaviour owner, List<Object> references)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
                // Only fields are walked, so a property marked [OdinSerialize] is neither written
                // nor read in this stub, whereas Odin serializes auto-properties that carry that
                // attribute.
                foreach (FieldInfo field in OdinMembers(owner.GetType()))
                {
                    // Each value is written without its field name, so reading relies on the same
                    // fields coming back in the same order; Odin stores member names, so it can
                    // still read data saved before a field was added or removed, and this stub
                    // cannot.
                    Write(writer, field.GetValue(owner), references, ids);
                }

                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>Sets the owner's Odin members from the bytes and references that SerializeUnityObject gave.</summary>
        public static void DeserializeUnityObject(SerializedMonoBehaviour owner, byte[] data, Object[] references)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                List<object> objects = new List<object>();
                foreach (FieldInfo field in OdinMembers(owner.GetType()))
                {
                    field.SetValue(owner, Read(reader, references, objects));
                }
            }
        }

        private static IEnumerable<FieldInfo> OdinMembers(Type type)
        {
            foreach (FieldInfo field in SerializedFields(type, typeof(SerializedMonoBehaviour)))
            {
                if (field.IsDefined(typeof(OdinSerializeAttribute), true) || !UnitySerializes(field.FieldType))
                {
                    yield return field;
                }
            }
        }

        /// <summary>
        /// Odin's guess whether Unity serializes a field of this type: engine objects, primitives,
        /// enums, strings and non-generic [Serializable] types, alone or in an array or a List.
        /// </summary>
        private static bool UnitySerializes(Type type)
        {
            if (type.IsArray)
            {
                type = type.GetElementType();
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                type = type.GetGenericArguments()[0];
            }

            return typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string)
                || (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsGenericType);
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(DeclaredInstance))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true) || field.IsDefined(typeof(OdinSerializeAttribute), true))
                        && !field.IsNotSerialized && !field.IsInitOnly && !field.IsLiteral)
                    {
                        yield return field;
                    }
                }
            }
        }

        private static void Write(BinaryWriter writer, object value, List<Object> references, Dictionary<object, int> ids)
        {
            // A destroyed engine object is null by Unity's rule.
            if (value == null || value is Delegate || (value is Object destroyed && destroyed == null))
            {
                // A delegate ends up here as null, whereas Odin's serializer writes delegates.
                writer.Write((byte)Entry.Null);
                return;
            }

            if (value is Object reference)
            {
                int index = references.IndexOf(reference);
                if (index < 0)
                {
                    index = references.Count;
                    references.Add(reference);
                }

                writer.Write((byte)Entry.UnityReference);
                writer.Write(index);
                return;
            }

            Type type = value.GetType();
            if (ids.TryGetValue(value, out int id))
            {
                writer.Write((byte)Entry.SharedReference);
                writer.Write(id);
                return;
            }

            writer.Write((byte)Entry.Value);
            writer.Write(type.AssemblyQualifiedName);
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
            {
                writer.Write(Convert.ToString(value, CultureInfo.InvariantCulture));
                return;
            }

            if (!type.IsValueType)
            {
                ids.Add(value, ids.Count);
            }

            if (value is IList list)
            {
                writer.Write(list.Count);
                foreach (object item in list)
                {
                    Write(writer, item, references, ids);
                }
            }
            else if (value is IDictionary dictionary)
            {
                writer.Write(dictionary.Count);
                foreach (DictionaryEntry pair in dictionary)
                {
                    Write(writer, pair.Key, references, ids);
                    Write(writer, pair.Value, references, ids);
                }
            }
            else
            {
                foreach (FieldInfo field in SerializedFields(type, null))
                {
                    Write(writer, field.GetValue(value), references, ids);
                }
            }
        }

        private static object Read(BinaryReader reader, Object[] references, List<object> objects)
        {
            switch ((Entry)reader.ReadByte())
            {
                case Entry.Null:
                    return null;
                case Entry.UnityReference:
                    return references[reader.ReadInt32()];
                case Entry.SharedReference:
                    return objects[reader.ReadInt32()];
            }

            Type type = Type.GetType(reader.ReadString(), true);
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
            {
                string text = reader.ReadString();
                return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }

            object value;
            if (type.IsArray)
            {
                value = Array.CreateInstance(type.GetElementType(), reader.ReadInt32());
            }
            else
            {
                try
                {
                    value = Activator.CreateInstance(type, true);
                }
                catch (MissingMethodException)
                {
                    value = RuntimeHelpers.GetUninitializedObject(type);
                }
            }

            if (!type.IsValueType)
            {
                objects.Add(value);
            }

            if (value is Array array)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Read(reader, references, objects), i);
                }
            }
            else if (value is IList list)
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    list.Add(Read(reader, references, objects));
                }
            }
            else if (value is IDictionary dictionary)
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    dictionary.Add(Read(reader, references, objects), Read(reader, references, objects));
                }
            }
            else
            {
                foreach (FieldInfo field in SerializedFields(type, null))
                {
                    field.SetValue(value, Read(reader, references, objects));
                }
            }

            return value;
        }
    }
}
