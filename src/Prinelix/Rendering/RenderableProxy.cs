/*
 * Component holding serialized references to a MeshFilter and a Renderer, exposed through
 * read-only properties.
 */
using System;
using UnityEngine;

namespace Prinelix.Rendering
{
	[System.Serializable]
	public class RenderableProxy : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private MeshFilter _meshFilter;

		[SerializeField]
		private Renderer _renderer;
		#endregion
		
		#region Properties

		public MeshFilter MeshFilter { get { return _meshFilter; } }

		public Renderer Renderer { get { return _renderer; } }
		#endregion
	}
}
