using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Prinelix.Utilities
{
	/// <summary>
	/// Shared helpers: Unity's null rule for any reference, destroying, component look-ups,
	/// volume conversion and LINQ-like list queries that make no enumerator.
	/// </summary>
	public static class BravaNia
	{
		/// <summary>
		/// A destroyed UnityEngine.Object counts as null, also when it is held through an
		/// interface.
		/// </summary>
		public static bool IsNullOrDestroyed(this object obj)
		{
			if (ReferenceEquals(obj, null))
				return true;

			Object unityObject = obj as Object;
			return !ReferenceEquals(unityObject, null) && unityObject == null;
		}

		public static bool IsNotNullOrDestroyed(this object obj)
		{
			return !obj.IsNullOrDestroyed();
		}

		public static bool IsValid(this object obj)
		{
			return !obj.IsNullOrDestroyed();
		}

		/// <summary> Destroy at the end of the frame; null or destroyed objects are skipped. </summary>
		public static void Destroy<T>(this T obj) where T : Object
		{
			if (obj == null)
				return;

			Object.Destroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj == null)
				return;

			Object.DestroyImmediate(obj);
		}

		/// <summary> Destroy the child objects of the component's transform, last first. </summary>
		public static void DestroyAllChildren(this Component component)
		{
			Transform transform = component.transform;
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				Object.Destroy(transform.GetChild(i).gameObject);
			}
		}

		public static void DestroyAllChildrenImmediate(this Component component)
		{
			Transform transform = component.transform;
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				Object.DestroyImmediate(transform.GetChild(i).gameObject);
			}
		}

		/// <summary> The component of type T (a class or an interface) on the same object, or null. </summary>
		public static T GetInterface<T>(this Component component) where T : class
		{
			return component.GetComponent<T>();
		}

		public static T GetInterface<T>(this GameObject gameObject) where T : class
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary> The first child, or with activeOnly the first child whose object is active; null if none. </summary>
		public static Transform GetFirstChild(this Transform transform, bool activeOnly)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (!activeOnly || child.gameObject.activeSelf)
					return child;
			}

			return null;
		}

		/// <summary>
		/// Linear volume (0..1) to decibels: 20·log10(linear), e.g. 0.5 gives about -6 dB; 0 and
		/// anything quieter than -80 dB give -80 dB, the mixer's floor.
		/// </summary>
		public static float LinearToDecibel(float linear)
		{
			return Mathf.Max(20f * Mathf.Log10(linear), -80f);
		}

		/// <summary> Stop the coroutine when there is one; a null routine is ignored. </summary>
		public static void SafeStopCoroutine(MonoBehaviour behaviour, Coroutine routine)
		{
			if (routine != null)
				behaviour.StopCoroutine(routine);
		}

		public static bool Any_NonAlloc<T>(this IList<T> list, Func<T, bool> predicate)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (predicate(list[i]))
					return true;
			}
			return false;
		}

		public static bool Any_NonAlloc<T, TArg>(this IList<T> list, Func<T, TArg, bool> predicate, TArg arg)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (predicate(list[i], arg))
					return true;
			}
			return false;
		}

		public static bool Any_NonAlloc<T, TArg>(this IEnumerable<T> items, Func<T, TArg, bool> predicate, TArg arg)
		{
			foreach (T item in items)
			{
				if (predicate(item, arg))
					return true;
			}
			return false;
		}

		/// <summary> True for an empty list. </summary>
		public static bool All_NonAlloc<T>(this IList<T> list, Func<T, bool> predicate)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (!predicate(list[i]))
					return false;
			}
			return true;
		}

		public static bool All_NonAlloc<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			foreach (T item in items)
			{
				if (!predicate(item))
					return false;
			}
			return true;
		}

		public static T FirstOrDefault_NonAlloc<T>(this IList<T> list)
		{
			return list.Count > 0 ? list[0] : default(T);
		}

		public static T FirstOrDefault_NonAlloc<T, TArg>(this IList<T> list, Func<T, TArg, bool> predicate, TArg arg)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (predicate(list[i], arg))
					return list[i];
			}
			return default(T);
		}

		public static T LastOrDefault_NonAlloc<T>(this IList<T> list)
		{
			return list.Count > 0 ? list[list.Count - 1] : default(T);
		}

		public static void ForEach_NonAlloc<T>(this IList<T> list, Action<T> action)
		{
			for (int i = 0; i < list.Count; i++)
			{
				action(list[i]);
			}
		}

		/// <summary> Index of the first match, or -1. </summary>
		public static int FindIndex<T>(this IReadOnlyList<T> list, Predicate<T> match)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (match(list[i]))
					return i;
			}
			return -1;
		}

		/// <summary> True when index is the list's last index. </summary>
		public static bool IsLast<T>(this IList<T> list, int index)
		{
			return index == list.Count - 1;
		}

		public static bool DoesntContain<T>(this IList<T> list, T item)
		{
			return !list.Contains(item);
		}

		/// <summary> Shuffles the list in place (Fisher-Yates, with UnityEngine.Random). </summary>
		public static void Shuffle<T>(this IList<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
		}
	}
}
