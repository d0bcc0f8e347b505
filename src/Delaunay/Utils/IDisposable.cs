/*
 * Declares Dispose in its own namespace, so it is a different type from System.IDisposable.
 */
namespace Delaunay.Utils {

	public interface IDisposable {
		void Dispose();
	}

}
