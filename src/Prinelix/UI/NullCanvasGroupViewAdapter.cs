/*
 * Null canvas group adapter that stores Interactable and Alpha as plain values.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class NullCanvasGroupViewAdapter : NullViewAdapter<NullCanvasGroupViewAdapter>, ICanvasGroupViewAdapter
	{
		public bool Interactable { get; set; }
		public float Alpha { get; set; }
		/// <summary>
		/// Explicitly maps the interface's transform to the inherited one.
		/// </summary>
		Transform ICanvasGroupViewAdapter.transform { get { return transform; } }
	}
}
