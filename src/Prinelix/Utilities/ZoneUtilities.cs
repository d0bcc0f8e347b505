using System.Collections.Generic;
using Prinelix.Terrain;
using UnityEngine;

namespace Prinelix.Utilities
{
	/// <summary>
	/// Look-ups in the world's zones: zone bounds, and saved objects found again by their
	/// reference id (used when a load restores links between objects).
	/// </summary>
	public static class ZoneUtilities
	{
		/// <summary>
		/// True when the position lies in the zone's square (ZONE_SIZE wide on x and z around its
		/// centre); the lower edges belong to the zone and the upper ones to the next, so each
		/// point is in one zone only.
		/// </summary>
		public static bool InBounds(Zone zone, Vector3 position)
		{
			Vector3 centre = zone.WorldPosition;
			return position.x >= centre.x - StrandedWorld.ZONE_SIZE_HALF
				&& position.x < centre.x + StrandedWorld.ZONE_SIZE_HALF
				&& position.z >= centre.z - StrandedWorld.ZONE_SIZE_HALF
				&& position.z < centre.z + StrandedWorld.ZONE_SIZE_HALF;
		}

		/// <summary>
		/// The component T under root (root included, inactive objects too) whose reference id
		/// is the one given; null if none.
		/// </summary>
		public static T FindObject<T>(Transform root, string referenceId) where T : Component
		{
			T[] candidates = root.GetComponentsInChildren<T>(true);
			for (int i = 0; i < candidates.Length; i++)
			{
				if (HasReferenceId(candidates[i], referenceId))
					return candidates[i];
			}
			return null;
		}

		/// <summary> The first match in the save containers of the zones; null if none. </summary>
		public static T FindObject<T>(this IEnumerable<Zone> zones, string referenceId) where T : Component
		{
			foreach (Zone zone in zones)
			{
				T found = FindObject<T>(zone.SaveContainer, referenceId);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Like FindObject, but only the children of each zone's save container from startIndex
		/// on are searched (objects saved together lie next to each other): range children, e.g.
		/// (i + 1, 1) checks just the next sibling of child i. Without a range all children are
		/// searched, from startIndex to the last and then from the first.
		/// </summary>
		public static T FindObjectRanged<T>(this IEnumerable<Zone> zones, string referenceId, int startIndex, int range = -1) where T : Component
		{
			foreach (Zone zone in zones)
			{
				Transform container = zone.SaveContainer;
				int count = container.childCount;
				if (range < 0)
				{
					for (int offset = 0; offset < count; offset++)
					{
						T found = FindObject<T>(container.GetChild((Mathf.Max(startIndex, 0) + offset) % count), referenceId);
						if (found != null)
							return found;
					}
				}
				else
				{
					for (int i = Mathf.Max(startIndex, 0); i < Mathf.Min(startIndex + range, count); i++)
					{
						T found = FindObject<T>(container.GetChild(i), referenceId);
						if (found != null)
							return found;
					}
				}
			}
			return null;
		}

		private static bool HasReferenceId(Component component, string referenceId)
		{
			ISaveableReference reference = component as ISaveableReference;
			return reference != null && reference.ReferenceId == referenceId;
		}
	}
}
