// Stand-in internals of Unity's Object.Instantiate (Unity engine): copies a GameObject tree and the serialized fields of its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies objects as Instantiate does: scripts keep their public and [SerializeField] fields (lists and
    /// [Serializable] classes copied, Object references into the copied tree pointed at the copies);
    /// engine stand-in components keep all their state.
    /// </summary>
    internal static class Cloner
    {
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 10;

        private static readonly HashSet<string> s_engineAssemblies = new HashSet<string>
        {
            "UnityEngine", "UnityEngine.UI", "Rewired", "Libraries",
        };

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original._isDestroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceObject = original as GameObject;
            if (sourceObject == null && original is Component component)
            {
                sourceObject = component.gameObject;
            }
            if (sourceObject == null)
            {
                return CloneAsset(original);
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneStructure(sourceObject, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyComponent(pair.Key, pair.Value, map);
            }
            copy.name = sourceObject.name + "(Clone)";

            Transform copyTransform = copy.transform;
            Transform sourceTransform = sourceObject.transform;
            if (position.HasValue)
            {
                if (!ReferenceEquals(parent, null))
                {
                    copyTransform.SetParent(parent, false);
                }
                copyTransform.position = position.Value;
                copyTransform.rotation = rotation.Value;
            }
            else if (!ReferenceEquals(parent, null))
            {
                if (worldSpace)
                {
                    copyTransform.localPosition = sourceTransform.position;
                    copyTransform.localRotation = sourceTransform.rotation;
                    copyTransform.localScale = sourceTransform.lossyScale;
                    copyTransform.SetParent(parent, true);
                }
                else
                {
                    copyTransform.SetParent(parent, false);
                }
            }
            else
            {
                copyTransform.localPosition = sourceTransform.position;
                copyTransform.localRotation = sourceTransform.rotation;
                copyTransform.localScale = sourceTransform.lossyScale;
            }

            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                pair.Value.gameObject._isAsset = false;
            }
            if (copy.activeInHierarchy)
            {
                Lifecycle.HierarchyActivationChanged(copy, true);
            }
            return map[original];
        }

        private static GameObject CloneStructure(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            copy._isAsset = true;
            copy.SetActiveSilently(source.activeSelf);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.hideFlags = source.hideFlags;
            map[source] = copy;
            map[source.transform] = copy.transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));
            foreach (Component component in source._components)
            {
                if (component is Transform || component._isDestroyed)
                {
                    continue;
                }
                Component componentCopy = copy.CreateComponent(component.GetType());
                map[component] = componentCopy;
                pairs.Add(new KeyValuePair<Component, Component>(component, componentCopy));
            }
            foreach (Transform child in source.transform._children)
            {
                if (child._isDestroyed)
                {
                    continue;
                }
                GameObject childCopy = CloneStructure(child.gameObject, map, pairs);
                copy.transform.AttachClonedChild(childCopy.transform);
            }
            return copy;
        }

        private static void CopyComponent(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Transform sourceTransform)
            {
                ((Transform)target).CopyPoseFrom(sourceTransform);
                if (source is RectTransform sourceRect)
                {
                    ((RectTransform)target).CopyRectFrom(sourceRect);
                }
                return;
            }
            if (source is Behaviour sourceBehaviour)
            {
                ((Behaviour)target).SetEnabledSilently(sourceBehaviour.enabled);
            }
            SerializedCopy(source, target, map);
        }

        /// <summary>Copies the fields of every declared type from the object's own type up to (not including) the engine's bases.</summary>
        private static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                bool engineType = s_engineAssemblies.Contains(t.Assembly.GetName().Name);
                foreach (FieldInfo field in t.GetFields(DeclaredInstance))
                {
                    if (field.IsInitOnly && !engineType)
                    {
                        continue;
                    }
                    if (engineType && !field.IsNotSerialized)
                    {
                        field.SetValue(target, CopyEngineValue(field.GetValue(source), map));
                    }
                    else if (IsSerialized(field))
                    {
                        object value = CopySerializedValue(field.GetValue(source), field.FieldType, map, depth);
                        if (value != Skip)
                        {
                            field.SetValue(target, value);
                        }
                    }
                }
            }
        }

        private static readonly object Skip = new object();

        /// <summary>Copies fields with the serialization callbacks Unity calls around an Instantiate.</summary>
        private static void SerializedCopy(object source, object target, Dictionary<Object, Object> map)
        {
            if (source is ISerializationCallbackReceiver sourceReceiver)
            {
                sourceReceiver.OnBeforeSerialize();
            }
            CopyFields(source, target, source.GetType(), map, 0);
            if (target is ISerializationCallbackReceiver targetReceiver)
            {
                targetReceiver.OnAfterDeserialize();
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsNotSerialized || field.IsLiteral)
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
        }

        /// <summary>Engine stand-in state: references remapped, collections given their own copy.</summary>
        private static object CopyEngineValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object reference)
            {
                return Remap(reference, map);
            }
            // The copy is a new event with no listeners at all, unlike Unity, whose Instantiate
            // carries over the persistent listeners stored with the event.
            if (value is Events.UnityEventBase)
            {
                // Runtime listeners are not serialized, so the copy starts with none of its own.
                return Activator.CreateInstance(value.GetType());
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    if (copy.GetValue(i) is Object element)
                    {
                        copy.SetValue(Remap(element, map), i);
                    }
                }
                return copy;
            }
            if (value != null && value.GetType().IsGenericType && value is ICollection && !(value is Delegate))
            {
                Type collectionType = value.GetType();
                Type definition = collectionType.GetGenericTypeDefinition();
                if (definition == typeof(List<>) || definition == typeof(Dictionary<,>) || definition == typeof(HashSet<>))
                {
                    return Activator.CreateInstance(collectionType, value);
                }
            }
            return value;
        }

        private static Object Remap(Object reference, Dictionary<Object, Object> map)
        {
            Object mapped;
            return !ReferenceEquals(reference, null) && map.TryGetValue(reference, out mapped) ? mapped : reference;
        }

        /// <summary>A value as Unity's serializer would carry it; Skip where Unity does not serialize the type.</summary>
        private static object CopySerializedValue(object value, Type fieldType, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(fieldType))
            {
                return Remap((Object)value, map);
            }
            if (fieldType.IsPrimitive || fieldType.IsEnum || fieldType == typeof(string) || fieldType == typeof(decimal))
            {
                return value;
            }
            if (typeof(Delegate).IsAssignableFrom(fieldType) || fieldType.IsInterface || fieldType.IsAbstract || fieldType.IsPointer)
            {
                return Skip;
            }
            // A null array, list or [Serializable] class field is left as the new component's
            // field initializer made it, unlike Unity, whose serializer gives the clone an empty
            // array or list or a new instance of the class in place of null.
            if (value == null)
            {
                return fieldType.IsValueType ? value : Skip;
            }
            if (depth >= MaxDepth)
            {
                return Skip;
            }
            if (fieldType.IsArray && fieldType.GetArrayRank() == 1)
            {
                Type elementType = fieldType.GetElementType();
                Array source = (Array)value;
                Array copy = Array.CreateInstance(elementType, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element = CopySerializedValue(source.GetValue(i), elementType, map, depth + 1);
                    copy.SetValue(element == Skip ? null : element, i);
                }
                return copy;
            }
            if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elementType = fieldType.GetGenericArguments()[0];
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(fieldType);
                foreach (object item in source)
                {
                    object element = CopySerializedValue(item, elementType, map, depth + 1);
                    copy.Add(element == Skip ? null : element);
                }
                return copy;
            }
            if (fieldType.IsValueType)
            {
                if (!fieldType.IsDefined(typeof(SerializableAttribute), false) || s_engineAssemblies.Contains(fieldType.Assembly.GetName().Name))
                {
                    return value;
                }
                object boxed = Activator.CreateInstance(fieldType);
                CopyFields(value, boxed, fieldType, map, depth + 1);
                return boxed;
            }
            if (!fieldType.IsDefined(typeof(SerializableAttribute), false) || fieldType.IsGenericType)
            {
                return Skip;
            }
            object instance;
            try
            {
                instance = Activator.CreateInstance(value.GetType(), true);
            }
            catch (MissingMethodException)
            {
                // Like Unity's serializer: a class without a parameterless constructor is made uninitialized.
                instance = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
            }
            // Unity calls the serialization callbacks of nested [Serializable] classes too.
            (value as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            CopyFields(value, instance, value.GetType(), map, depth + 1);
            (instance as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return instance;
        }

        /// <summary>Instantiate of a non-scene object (ScriptableObject, Material, Sprite...): a copy with its own identity.</summary>
        private static Object CloneAsset(Object original)
        {
            Type type = original.GetType();
            Object copy;
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                copy = (Object)Activator.CreateInstance(type, true);
            }
            else
            {
                copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                copy.AssignNewInstanceId();
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            SerializedCopy(original, copy, map);
            copy.name = original.name + "(Clone)";
            copy.hideFlags = original.hideFlags;
            if (copy is ScriptableObject scriptable)
            {
                ScriptableObject.Register(scriptable);
            }
            return copy;
        }
    }
}
