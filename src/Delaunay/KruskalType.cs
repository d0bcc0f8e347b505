/*
 * Min or Max selector; Min is zero and therefore the default.
 */
using Delaunay.Geo;

namespace Delaunay {
	public enum KruskalType { Min, Max } 

}
