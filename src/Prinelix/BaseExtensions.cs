/*
 * Sets a transform and its whole hierarchy to a layer; objects on the projectiles layer keep
 * theirs, but their children are still changed.
 */
using Prinelix.Crafting;
using Prinelix.Utilities;
using UnityEngine;
using Prinelix.Serialization;

namespace Prinelix
{
	public static class BaseExtensions {
		public static void SetLayerRecursively(this Transform transform, int layer) {
			if(transform.gameObject.layer != Layers.PROJECTILES) {
				transform.gameObject.layer = layer;
			}
			foreach(Transform child in transform) {
				SetLayerRecursively(child, layer);
			}
		}
	}
}
