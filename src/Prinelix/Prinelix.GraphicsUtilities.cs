/*
 * Applies display timing settings from quality enums: the vertical sync count, the target frame
 * rate and the physics step. The physics rate is held at 120 Hz or more, so fixedDeltaTime never
 * exceeds 1/120 s whatever frame rate is chosen.
 */
using Prinelix.Utilities.Reflection;
using UnityEngine;

namespace Prinelix
{
    public static class GraphicsUtilities
    {
        public static void SetVSync(Quality_VerticalSync quality)
        {
            // Any other enum value leaves vSyncCount as it was.
            switch (quality)
            {
                case Quality_VerticalSync.TWO_FRAMES:
                    QualitySettings.vSyncCount = 2;
                    break;
                case Quality_VerticalSync.ONE_FRAME:
                    QualitySettings.vSyncCount = 1;
                    break;
                case Quality_VerticalSync.OFF:
                    QualitySettings.vSyncCount = 0;
                    break;
                default:
                    break;
            }
        }

        public static void SetFixedFrameRate(Quality_FixedFrameRate fixedFrameRate)
        {
            int frameRate;
            float refreshRate = UnityEngine.Screen.currentResolution.refreshRate;
            if (fixedFrameRate == Quality_FixedFrameRate.OFF)
            {
                // -1 asks Unity for the platform's default frame rate, and the physics step still
                // falls to 1/120 s.
                frameRate = -1;
                SetFrameRateAndTimeStep(frameRate);
            }
            else
            {
                // The number before the closing _FPS of the Description key (for example
                // QUALITY_FIXED_FRAME_RATE_30_FPS) is read as the rate. Outside 30–120 it falls
                // back to 60, and a non-number uses the display refresh rate unchecked.
                string key = fixedFrameRate.GetAttribute<DescriptionAttribute>().Text;
                string[] words = key.Split('_');
                int result;
                if (int.TryParse(words[words.Length - 2], out result))
                {
                    if (result < 30 || result > 120)
                    {
                        result = 60;
                        Debug.LogError("GraphicsUtilities::SetFixedFrameRate:: Something went wrong. Saved frame rate value was out of bounds." + "Frame rate is now set to 60 FPS.");
                    }
                }
                else
                {
                    result = (int)refreshRate;
                }
                frameRate = result;
                SetFrameRateAndTimeStep(frameRate);
            }

            Debug.Log($"Refresh Rate: {refreshRate}Hz");
            Debug.Log($"Application Target Frame Rate: {frameRate}FPS");
            Debug.Log($"Physics Timestep: {Mathf.Max(120, frameRate)}Hz");
        }

        static void SetFrameRateAndTimeStep(float rate)
        {
            UnityEngine.Application.targetFrameRate = (int)rate;
            // A 60 FPS cap gives 1 / Max(120, 60) = 1/120 s, while a refresh-rate fallback of 144
            // gives 1/144 s. The rate is truncated to an int for targetFrameRate.
            UnityEngine.Time.fixedDeltaTime = 1f / Mathf.Max(120f, rate);
        }
    }
}
