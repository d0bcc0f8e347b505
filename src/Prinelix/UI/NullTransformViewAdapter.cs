using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// Hands out the shared NullTransform, so whatever is parented here stays out of the way.
	/// </summary>
	public class NullTransformViewAdapter : NullObject<NullTransformViewAdapter>, ITransformViewAdapter
	{
		public Transform Transform { get { return NullTransform.Instance; } }
	}
}
