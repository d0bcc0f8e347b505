/*
 * Reparents an IBase: detach first, store the target, then call Parent().
 */
using UnityEngine;

namespace Prinelix {
	public static class IBaseMixins {
		public static void ParentTo(this IBase obj, Transform transform) {
			obj.transform.parent = null;

			obj.TransformParent = transform;
			obj.Parent();
		}
	}
}
