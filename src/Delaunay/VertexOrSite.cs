/*
 * Tags an item as Vertex or Site; Vertex is the zero default.
 */
namespace Delaunay {

	public enum VertexOrSite { Vertex, Site }

}
