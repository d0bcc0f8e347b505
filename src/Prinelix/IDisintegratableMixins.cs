/*
 * Fades out an IDisintegratable and then destroys it. The object first moves to the ignore-raycast
 * layer. An MEC coroutine then raises a stipple float on every material of its renderers from 0 to
 * 1 over three seconds before calling Destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;

namespace Prinelix
{
    public static class IDisintegratableMixins
    {
        private const float DISINTEGRATE_TIME = 3f;
        
        public static void Disintegrate(this IDisintegratable disintegratable)
        {
            disintegratable.transform.SetLayerRecursively(Layers.IGNORE_RAYCAST);

            Timing.RunCoroutine(Disintegrate_Sequence(disintegratable));
        }

        private static IEnumerator<float> Disintegrate_Sequence(IDisintegratable disintegratable)
        {
            float timer = 0;
            // One third matches DISINTEGRATE_TIME, so timer * rate reaches 1 at three seconds; at
            // 1.5 s the value is 0.5.
            float rate = 1f / 3f;

            while(timer < DISINTEGRATE_TIME)
            {
                timer += Time.deltaTime;

                Stipple(disintegratable, Mathf.Clamp01(timer * rate));

                yield return 0f;
            }

            disintegratable.Destroy();
        }

        private static void Stipple(IDisintegratable disintegratable, float value)
        {
            for(int r = 0; r < disintegratable.renderers.Length; r++)
            {
                for(int m = 0; m < disintegratable.renderers[r].materials.Length; m++)
                {
                    disintegratable.renderers[r].materials[m].SetFloat("Prinelix_LODFade", value);
                }
            }
        }
    }
}
