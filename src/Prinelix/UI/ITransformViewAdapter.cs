using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// A transform that other views are parented under.
	/// </summary>
	public interface ITransformViewAdapter
	{
		Transform Transform { get; }
	}
}
