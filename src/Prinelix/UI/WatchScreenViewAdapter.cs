/*
 * Drives the 3D watch: SetWatchMesh shows the male or female body and moves the screen onto that
 * body's anchor, SetWatchTexture sets the screen image, and SetBacklight, which does nothing until
 * a mesh is chosen, sets the light and emission.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class WatchScreenViewAdapter : WatchScreenViewAdapterBase
	{
		[SerializeField] private Renderer _watchScreenRenderer;

		private Renderer _watchRenderer;

		[SerializeField] private Renderer _watchRendererMale;
		[SerializeField] private Renderer _watchRendererFemale;
		[SerializeField] private Transform _watchMaleScreenPos;
		[SerializeField] private Transform _watchFemaleScreenPos;
		[SerializeField] private Light _light;

		public override void SetWatchMesh(int type)
		{
			// Only 0 selects the male mesh; any other value selects the female one.
			if (type == 0)
			{
				_watchRenderer = _watchRendererMale;
				_watchRendererMale.enabled = true;
				_watchRendererFemale.enabled = false;
				_watchScreenRenderer.transform.position = _watchMaleScreenPos.position;
			}
			else
			{
				_watchRenderer = _watchRendererFemale;
				_watchRendererFemale.enabled = true;
				_watchRendererMale.enabled = false;
				_watchScreenRenderer.transform.position = _watchFemaleScreenPos.position;
			}
		}

		public override void SetWatchTexture(Texture texture)
		{
			_watchScreenRenderer.material.mainTexture = texture;
		}

		public override void SetBacklight(bool enabled)
		{
			if (_watchRenderer == null) { return; }

			_light.intensity = enabled
				? 1.0f  // On
				: 0.3f; // Off

			// Editing sharedMaterials changes the material assets themselves, so every renderer
			// using them follows; emission becomes grey 0.5 when on and grey 0.2 when off.
			for (int i = 0; i < _watchRenderer.sharedMaterials.Length; i++)
			{
				_watchRenderer.sharedMaterials[i].EnableKeyword("_EMISSION");
				_watchRenderer.sharedMaterials[i].SetColor(
					"_EmissionColor",
					enabled
						? UnityEngine.Color.Lerp(UnityEngine.Color.black, UnityEngine.Color.white, 0.5f) // On
						: UnityEngine.Color.Lerp(UnityEngine.Color.black, UnityEngine.Color.white, 0.2f) // Off
					);
			}
		}
	}
}
