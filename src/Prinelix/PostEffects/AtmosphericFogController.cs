/*
 * Connects a camera's post-processing profile to the atmospheric fog settings. On enable it finds
 * those settings, or disables itself if the profile or settings are absent. It then pushes the
 * serialized height and start distance into the settings and records them as the originals. Before
 * each render it switches the fog off while the camera is below the ocean surface.
 */
using Prinelix.PostEffects;
using Ceto;
using UnityEngine;

namespace Prinelix.PostEffects
{
	public class AtmosphericFogController : MonoBehaviour
	{
		[SerializeField] private Camera _camera;

		private float _originalHeight;
		private float _originalStartDistance;

		[SerializeField] private float _height;
		[SerializeField] private float _startDistance;

		private AtmosphericFogSettings _settings;
		
		public float OriginalHeight => _originalHeight;
		public float OriginalStartDistance => _originalStartDistance;

		public float Height
		{
			set
			{
				_height = value;
				if (_settings != null)
				{
					_settings.Height.Override(_height);
				}
			}
		}

		public float StartDistance
		{
			set
			{
				_startDistance = value;
				if (_settings != null)
				{
					_settings.StartDistance.Override(_startDistance);
				}
			}
		}

		private void OnEnable()
		{
			PrinelixPfxProfile profile = _camera.GetComponent<PrinelixPfxLayer>().Profile;
			if (profile == null || !profile.TryGetSettings(out _settings))
			{
				enabled = false;
				return;
			}

			Height = _height;
			StartDistance = _startDistance;

			_originalHeight = _height;
			_originalStartDistance = _startDistance;
		}

		private void OnPreRender()
		{
			if (Ceto.Ocean.Instance == null)
			{
				return;
			}

			// The surface is lowered by just over half the largest wave displacement. For example,
			// level 0 and displacement 2 give -1.02, so a camera at y -1.5 counts as underwater.
			float waterLevel = Ceto.Ocean.Instance.level - Ceto.Ocean.Instance.FindMaxDisplacement(true) * 0.51f;
			bool underwater = _camera.transform.position.y < waterLevel;
			
			_settings.enabled.Override(!underwater);
		}
	}
}
