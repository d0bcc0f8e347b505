using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Language
{
	/// <summary>
	/// General scene component that handles localization.
	/// </summary>
	public class SceneLocalization : MonoBehaviour
	{
		// Singleton
		public static SceneLocalization Instance { get; private set; }

		private LocalizationHandler _localization;

		#region Getter Methods

		public LocalizationHandler GetLocalization()
		{
			return _localization;
		}

		#endregion

		#region Implementation

		private void Awake()
		{
			// A second instance destroys its own object and the first one stays.
			if(Instance != null)
			{
				BravaNia.Destroy(gameObject);
				return;
			}
			
			Instance = this;

			DontDestroyOnLoad(gameObject);

			// Load language settings
			Options.Load();

			// Initialize scene settings
			Initialize();
		}

		private void OnDestroy()
		{
			if(_localization != null)
			{
				_localization.Dispose();
			}

			if(Instance == this)
			{
				Instance = null;
			}
		}

		private void Initialize()
		{
			// Load language from options
			// 'Options' is the class used for saving game options/settings
			string languagePath = Options.GeneralSettings.LangPath;

			// Options.Load runs before this in Awake, so LangPath holds the saved setting.
			Instance._localization = new LocalizationHandler(languagePath);
		}

		#endregion
	}
}
