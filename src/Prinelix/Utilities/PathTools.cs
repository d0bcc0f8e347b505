using System.IO;

namespace Prinelix.Utilities
{
	public static class PathTools
	{
		/// <summary> Join path parts with the platform's separator, e.g. ("a", "b") gives "a/b". </summary>
		public static string Combine(params string[] paths)
		{
			return Path.Combine(paths);
		}
	}
}
