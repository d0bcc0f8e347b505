namespace Prinelix.Language
{
	/// <summary>
	/// Entry point to the localization of the current scene.
	/// </summary>
	public static class Localization
	{
		public static LocalizationHandler GetLanguageHandler()
		{
			return SceneLocalization.Instance.GetLocalization();
		}
	}
}
