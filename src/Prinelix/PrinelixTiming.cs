/*
 * Gives a wait value for use inside MEC coroutines, counted either in scaled game time or in real
 * time.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;

namespace Prinelix
{
	public static class PrinelixTiming
	{
		/// <summary>
		/// Unscaled mode runs a helper coroutine that adds up Time.unscaledDeltaTime, which ignores
		/// timeScale, and waits until that coroutine ends.
		/// </summary>
		public static float WaitForSeconds( float seconds, TimingUpdateMode mode = TimingUpdateMode.Scaled ) =>
			mode == TimingUpdateMode.Scaled
			? Timing.WaitForSeconds( seconds )
			: Timing.WaitUntilDone( Timing.RunCoroutine( WaitForSecondsUnscaled_Sequence( seconds ) ) )
		;

		private static IEnumerator<float> WaitForSecondsUnscaled_Sequence( float seconds )
		{
			float timer = 0f;
			while( timer < seconds )
			{
				timer += Time.unscaledDeltaTime;
				yield return 0f;
			}
		}
	}
}
