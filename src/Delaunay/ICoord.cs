/*
 * Exposes a single read-only Vector2 coordinate through the Coord property.
 */
using UnityEngine;

namespace Delaunay {

	public interface ICoord {
		Vector2 Coord { get; }
	}

}
