/*
 * Keeps a particle system animating while the game is nearly paused by stepping it, and its
 * children, with unscaled frame time.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem _particleSystem;

	private void Update()
	{
		if (Time.timeScale < 0.01f)
		{
			_particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
		}
	}
}
