/*
 * Fades two ocean ambience sources by camera height and muffles them underwater. Start sets up
 * both low-pass filters and waits for level loading to finish. Outside GameState.None it then
 * subscribes to the local player camera's underwater toggle. Only after that does Update set
 * volumes; until then it holds both sources at zero. OnDestroy removes the subscription if the
 * player camera still exists.
 */
using System.Collections;
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

public class EnvironmentAudio : MonoBehaviour
{
	[SerializeField]
	private AudioSource _oceanCalm;

	[SerializeField]
	private AudioSource _oceanDeep;

	private AudioLowPassFilter _oceanLowPass;

	private AudioLowPassFilter _oceanDeepLowPass;

	private bool _update;

	private IEnumerator Start()
	{
		_oceanCalm.priority = 64;
		_oceanLowPass = _oceanCalm.GetComponent<AudioLowPassFilter>();
		_oceanLowPass.lowpassResonanceQ = 2f;
		_oceanLowPass.cutoffFrequency = 250f;
		_oceanDeep.priority = 64;
		_oceanDeepLowPass = _oceanDeep.GetComponent<AudioLowPassFilter>();
		_oceanDeepLowPass.lowpassResonanceQ = 2f;
		_oceanDeepLowPass.cutoffFrequency = 80f;
		while (LevelLoader.IsLoading())
		{
			yield return null;
		}
		if (Game.State != GameState.None)
		{
			PlayerRegistry.LocalPlayer.PlayerCamera.ToggleUnderwater += Cameras_ToggleUnderwater;
		}
		_update = true;
	}

	private void OnDestroy()
	{
		if (PlayerRegistry.LocalPlayer != null && PlayerRegistry.LocalPlayer.PlayerCamera != null)
		{
			PlayerRegistry.LocalPlayer.PlayerCamera.ToggleUnderwater -= Cameras_ToggleUnderwater;
		}
	}

	private void Cameras_ToggleUnderwater(bool underwater)
	{
		if (underwater)
		{
			_oceanLowPass.enabled = true;
			_oceanDeepLowPass.enabled = true;
		}
		else
		{
			_oceanLowPass.enabled = false;
			_oceanDeepLowPass.enabled = false;
		}
	}

	private void Update()
	{
		if (!_update)
		{
			_oceanCalm.volume = 0f;
			_oceanDeep.volume = 0f;
		}
		else if (Game.State == GameState.None)
		{
			float y = Camera.main.transform.position.y;
			// Above water the calm layer plays at its full 0.5 at or below height 0 and is silent
			// from height 10 up; at y = 5, (1 - 0.5) * 0.5 gives 0.25. The deep layer peaks at 0.1
			// and reaches zero near y = 66.7.
			_oceanCalm.volume = Mathf.Clamp01(1f - Mathf.Clamp01(y * 0.1f)) * 0.5f;
			_oceanDeep.volume = Mathf.Clamp01(1f - Mathf.Clamp01(y * 0.015f)) * 0.1f;
		}
		else
		{
			float y2 = PlayerRegistry.LocalPlayer.PlayerCamera.Camera.transform.position.y;
			if (Cameras.IsUnderwater(PlayerRegistry.LocalPlayer.PlayerCamera.Camera.transform))
			{
				// Underwater the height is negated, so volume falls with depth. At y2 = -10 the
				// calm layer gives (1 - 0.5) * 0.5 = 0.25, and the deep layer is already silent.
				_oceanCalm.volume = Mathf.Clamp01(1f - Mathf.Clamp01(0f - y2 * 0.05f)) * 0.5f;
				_oceanDeep.volume = Mathf.Clamp01(1f - Mathf.Clamp01(0f - y2 * 0.1f)) * 0.5f;
			}
			else
			{
				_oceanCalm.volume = Mathf.Clamp01(1f - Mathf.Clamp01(y2 * 0.1f)) * 0.5f;
				_oceanDeep.volume = Mathf.Clamp01(1f - Mathf.Clamp01(y2 * 0.015f)) * 0.1f;
			}
		}
	}
}
