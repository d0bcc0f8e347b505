using System;
using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// Wraps a transform, either assigned in the inspector or given to the constructor.
	/// </summary>
	[Serializable]
	public class TransformViewAdapter : ITransformViewAdapter
	{
		[SerializeField] private Transform _transform;

		public TransformViewAdapter(Transform transform)
		{
			_transform = transform;
		}

		public Transform Transform { get { return _transform; } }
	}
}
