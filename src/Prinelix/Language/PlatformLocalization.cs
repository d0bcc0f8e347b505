/*
 * Returns the singleton's handler, or the null handler when that is null.
 */
using UnityEngine;

namespace Prinelix.Language
{
	public static class PlatformLocalization
	{
		public static IPlatformLocalizationHandler GetHandler()
		{
			IPlatformLocalizationHandler handler = ScenePlatformLocalization.Instance.GetPlatformLocalization();
			if(handler == null)
			{
				handler = NullPlatformLocalizationHandler.Instance;
			}
			
			return handler;
		}
	}
}
