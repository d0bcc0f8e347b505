using System;
using System.IO;
using UnityEngine;

namespace Prinelix
{
	/// <summary>
	/// Checks of what this machine can do.
	/// </summary>
	public static class SystemSpecs
	{
		/// <summary> DirectX 11 class hardware has shader model 5.0 (level 50) or higher. </summary>
		public static bool CheckDirectX11Support()
		{
			return SystemInfo.graphicsShaderLevel >= 50;
		}

		/// <summary>
		/// True when the folder can be created and a file written to and deleted from it.
		/// </summary>
		public static bool HasFilePermissions(string folderPath)
		{
			try
			{
				Directory.CreateDirectory(folderPath);
				string testFile = Path.Combine(folderPath, "permissions.tmp");
				File.WriteAllText(testFile, string.Empty);
				File.Delete(testFile);
				return true;
			}
			catch (Exception e)
			{
				Debug.LogError("SystemSpecs::HasFilePermissions:: No write access to " + folderPath + "\n\n" + e.Message);
				return false;
			}
		}
	}
}
