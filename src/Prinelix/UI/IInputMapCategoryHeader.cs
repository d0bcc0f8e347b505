/*
 * Category header with a transform, a label, and a container adapter for its subheadings.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public interface IInputMapCategoryHeader
	{
		Transform transform { get; }
		ILabelViewAdapter Label { get; }
		IGameObjectViewAdapter SubheadingsContainer { get; }
	}
}
