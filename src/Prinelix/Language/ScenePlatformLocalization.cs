/*
 * Persistent singleton that builds the platform handler from a ControllerGlyphs resource and keeps
 * a registry of Localizers. On each Rewired controller change event it refreshes the registered
 * Localizers that have an action, so their glyphs follow the current device. A duplicate instance
 * destroys its own GameObject in Awake.
 */
using System;
using System.Collections.Generic;
using Prinelix;
using Prinelix.Events;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Language
{
	/// <summary>
	/// General scene component that handles platform localization.
	/// </summary>
	public class ScenePlatformLocalization : MonoBehaviour
	{
		// Singleton
		public static ScenePlatformLocalization Instance { get; private set; }

		[SerializeField]
		private PlatformLocalizationHandler _platformLocalization;

		private List<Localizer> _localizers = new List<Localizer>();

		#region Getter Methods

		public PlatformLocalizationHandler GetPlatformLocalization()
		{
			return _platformLocalization;
		}

		#endregion
 
		#region Implementation

		private void Awake()
		{
			if(Instance != null)
			{
				BravaNia.Destroy(gameObject);
				return;
			}
			
			Instance = this;

			DontDestroyOnLoad(gameObject);

			// If the asset is missing, Instance stays set but the handler stays null and no
			// controller-change listener is added.
			ControllerGlyphs glyphs = Resources.Load<ControllerGlyphs>("Localization/ControllerGlyphs");
			if(glyphs == null)
			{
				Debug.LogError("ScenePlatformLocalization:: Failed to load glyphs asset.");
				return;
			}

			_platformLocalization = new PlatformLocalizationHandler(glyphs);

			EventManager.AddListener<RewiredControllerChangedEvent>(EventManager_RewiredControllerChanged);
		}

		private void OnDestroy()
		{
			EventManager.RemoveListener<RewiredControllerChangedEvent>(EventManager_RewiredControllerChanged);

			// A destroyed duplicate must not clear the live singleton.
			if(Instance == this)
			{
				Instance = null;
			}
		}

		public void AddLocalizer(Localizer localizer)
		{
			// The check keeps each Localizer listed at most once, so each one refreshes once per
			// event.
			if(!_localizers.Contains(localizer))
			{
				_localizers.Add(localizer);
			}
		}

		public void RemoveLocalizer(Localizer localizer)
		{
			_localizers.Remove(localizer);
		}

		private void EventManager_RewiredControllerChanged(RewiredControllerChangedEvent e)
		{
			Refresh();
		}
		
		private void Refresh()
		{
			Debug.Log("ScenePlatformLocalization:: Refreshing widgets...");

			for(int i = 0; i < _localizers.Count; i++)
			{
				Localizer localizer = _localizers[i];
				
				// Localizers with action -1 have no glyphs to update.
				if(localizer.RewiredAction != -1)
				{
					localizer.Refresh();
				}
			}
		}

		#endregion
	}
}
