/*
 * Drives the sky's cloud layer each frame: it picks standard or volumetric cloud rendering from
 * the graphics options, tints the clouds over the day, and feeds wind-driven overcast values to
 * all shaders. Start decides once whether volumetric clouds can run, then LoadOptions applies the
 * quality level, and it runs again whenever options are applied. Update colours the shared cloud
 * material. If volumetric clouds are active, it then sets their top and base colours and blends
 * their sun and ambient strength between the two keyframes that bracket the sun angle, found by
 * KeyFrameForAngle. The keyframes must be sorted by angle, which Start does before the first
 * Update.
 */
using System;
using UnityEngine;
using kode80.Clouds;
using Sirenix.OdinInspector;
using Prinelix;
using Prinelix.Events;

public class AtmosphereClouds : MonoBehaviour
{  
    /// <summary>
    /// Shader put on the cloud material when volumetric clouds are off.
    /// </summary>
    [SerializeField]
    private Shader _standard;
    [SerializeField]
    private Shader _volumetric;

    [BoxGroup("Clouds Color")]
    [SerializeField]
    private Renderer _cloudsRenderer;

    [BoxGroup("Clouds Color")]
    [SerializeField]
    private Gradient _cloudColor;

    /// <summary>
    /// Scales the blend colour when the volumetric cloud base colour is built; the inspector keeps
    /// it at 1 or more.
    /// </summary>
    [BoxGroup("Clouds Color")]
    [SerializeField]
    [MinValue(1)]
    private float _cloudBaseColorMultiplier = 1;

    [BoxGroup("Clouds Color")]
    [SerializeField]
    public UnityEngine.Color _cloudBaseColorMultiplierBlendColor;

    /// <summary>
    /// Light scalars keyed by sun angle; Start sorts them by ascending angle because the bracket
    /// search assumes increasing angles.
    /// </summary>
    [BoxGroup("Clouds Color")]
    public TimeOfDayKeyFrame[] keyFrames;

    [BoxGroup("Overcast Clouds")]
    [SerializeField]
    private Texture2D _overcastTexture;

    [BoxGroup("Overcast Clouds")]
    [SerializeField]
    private float _overcastTextureScale = 1f;

    [BoxGroup("Overcast Clouds")]
    [SerializeField]
    private float _overcastTextureSpeed = 0.2f;

    private Vector2 _overcastTextureDirection;

    //Volumetric Clouds Module
    kode80Clouds _volumetricClouds;
    /// <summary>
    /// True only on Direct3D 11 devices; it gates every volumetric path and the sunset
    /// subscription.
    /// </summary>
    bool _volumetricCloudsSupported;

    private void Start()
    {
        _volumetricClouds = FindObjectOfType<kode80Clouds>();
        // Volumetric clouds count as supported only when the device reports a Direct3D 11 version
        // string; on any other API the cloud object is switched off, and nothing here turns it
        // back on.
        _volumetricCloudsSupported = SystemInfo.graphicsDeviceVersion.StartsWith("Direct3D 11");
        if (_volumetricCloudsSupported)
        {
            // Subscribed only in the supported branch; OnDestroy unsubscribes under the same
            // condition.
            Atmosphere.Instance.SunsetEvent += Atmosphere_SunsetEvent;
        }
        else
        {
            _volumetricClouds.gameObject.SetActive(false);
        }
        LoadOptions();

        EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
        // Sorting must come before the first Update, since UpdateVolumetricCloudsLighting relies
        // on ascending angles.
        SortKeyFrames();
    }

    private void OnDestroy()
    {
        EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
        // Atmosphere.Instance is tested through Unity's object truthiness, so a destroyed
        // singleton during teardown is skipped.
        if (_volumetricCloudsSupported && Atmosphere.Instance)
        {
            Atmosphere.Instance.SunsetEvent -= Atmosphere_SunsetEvent;
        }
    }

    private void EventManager_OptionsApplied(OptionsAppliedEvent e)
    {
        LoadOptions();
    }

    public void LoadOptions()
    {
        // Creative difficulty and unsupported hardware both force OFF, whatever cloud quality is
        // chosen.
        Quality_VolumetricClouds quality = Options.CustomSettings.Difficulty == GameDifficulty.CREATIVE || !_volumetricCloudsSupported ? Quality_VolumetricClouds.OFF : Options.GraphicsSettings.Clouds;

        switch(quality)
        {
            case Quality_VolumetricClouds.OFF:
                _volumetricClouds.enabled = false;
                // Changing sharedMaterial alters the material that every renderer using it sees,
                // not a per-renderer copy.
                _cloudsRenderer.sharedMaterial.shader = _standard;
                break;
            // LOW and MEDIUM share the 4x4 sub-pixel size and differ only in iterations, 48
            // against 64; HIGH keeps 64 iterations but uses the finer 2x2 size.
            case Quality_VolumetricClouds.LOW:
                _volumetricClouds.enabled = true;
                _volumetricClouds.subPixelSize = kode80Clouds.SubPixelSize.Sub4x4;
                _volumetricClouds.maxIterations = 48;
                _cloudsRenderer.sharedMaterial.shader = _volumetric;
                break;
            case Quality_VolumetricClouds.MEDIUM:
                _volumetricClouds.enabled = true;
                _volumetricClouds.subPixelSize = kode80Clouds.SubPixelSize.Sub4x4;
                _volumetricClouds.maxIterations = 64;
                _cloudsRenderer.sharedMaterial.shader = _volumetric;
                break;
            case Quality_VolumetricClouds.HIGH:
                _volumetricClouds.enabled = true;
                _volumetricClouds.subPixelSize = kode80Clouds.SubPixelSize.Sub2x2;
                _volumetricClouds.maxIterations = 64;
                _cloudsRenderer.sharedMaterial.shader = _volumetric;
                break;
        }
    }

    private void Atmosphere_SunsetEvent()
    {
        // Uses the sun's light during the day and the moon's at night, so after each sunset event
        // the clouds are lit by whichever body is up.
        _volumetricClouds.sunLight = Atmosphere.Instance.DayTime ? Atmosphere.Instance.SunIlluminary.Light : Atmosphere.Instance.MoonIlluminary.Light;
    }

    private void Update()
    {
        // The gradient is sampled by normalized game time, so its 0 to 1 span maps across the day.
        UnityEngine.Color tintCol = _cloudColor.Evaluate(GameTime.Instance.NormalizedTime);
        _cloudsRenderer.sharedMaterial.SetColor("_CloudColor", tintCol);
        UpdateVolumetricCloudsColors();
        UpdateVolumetricCloudsLighting();

        #region OvercastTexture
        Vector2 overcastTextureDirection = Wind.Direction;
        // The offset grows with time since level load, which scrolls the texture along the wind;
        // for example, direction (1,0), speed 0.2 and 10 seconds give (2,0).
        overcastTextureDirection *= Time.timeSinceLevelLoad * _overcastTextureSpeed;
        // The whole vector, tiling and offset alike, is divided by the scale: with scale 2 the
        // example above becomes (0.5,0.5,1,0).
        Shader.SetGlobalVector("_OvercastTex_Coords", new Vector4(1, 1, overcastTextureDirection.x, overcastTextureDirection.y) * (1f/_overcastTextureScale));
        // The overcast amount is altitude raised to the power 0.3, which lifts small values; an
        // altitude of 0.5 gives about 0.81.
        Shader.SetGlobalFloat("_Overcast", Mathf.Max(Mathf.Pow(Atmosphere.Instance.Altitude, 0.3f)));
        Shader.SetGlobalTexture("_OvercastTex", _overcastTexture ?? Texture2D.whiteTexture);
        #endregion
    }

    /// <summary>
    /// Used to update the color of the volumetric clouds
    /// </summary>
    private void UpdateVolumetricCloudsColors()
    {
        // Both guards are needed: the first covers hardware without Direct3D 11, the second covers
        // the OFF quality setting, which disables the component.
        if (!_volumetricCloudsSupported)
            return;
        if (!_volumetricClouds.enabled)
            return;

        _volumetricClouds.cloudTopColor = _cloudColor.Evaluate(GameTime.Instance.NormalizedTime);
        // Colours multiply per channel, so the base colour is the ambient sky colour filtered by
        // the blend colour and brightened by the multiplier.
        _volumetricClouds.cloudBaseColor = RenderSettings.ambientSkyColor * (_cloudBaseColorMultiplierBlendColor * _cloudBaseColorMultiplier);
    }

    /// <summary>
    /// Used to update the lighting of the volumetric clouds
    /// </summary>
    private void UpdateVolumetricCloudsLighting()
    {
        if (!_volumetricCloudsSupported)
            return;
        if (!_volumetricClouds.enabled)
            return;
        // With no keyframes, KeyFrameForAngle would return null, so the lighting is left as it is.
        if (keyFrames.Length < 1) return;

        float lerp;
        // Unity reports localEulerAngles in the 0 to 360 range, so keyframe angles are compared
        // against values in that range.
        float angle = Atmosphere.Instance.SunIlluminary.Transform.localEulerAngles.x;
        TimeOfDayKeyFrame lowerKeyFrame = KeyFrameBelowAngle(angle);
        TimeOfDayKeyFrame higherKeyFrame = KeyFrameAboveAngle(angle);

        // Example: keyframes at 0 and 90 with the sun at 30 degrees give a range of 90 and a lerp
        // of 30/90, about 0.33.
        float range = higherKeyFrame.angle - lowerKeyFrame.angle;
        // The range is zero when the angle lies beyond either end and both lookups return the same
        // frame; 0.5 then blends that frame with itself.
        if (range == 0)
            lerp = .5f;
        else
            lerp = (angle - lowerKeyFrame.angle) / range;

        _volumetricClouds.sunScalar = Mathf.Lerp(lowerKeyFrame.SunScalar, higherKeyFrame.SunScalar, lerp);
        _volumetricClouds.ambientScalar = Mathf.Lerp(lowerKeyFrame.AmbientScalar, higherKeyFrame.AmbientScalar, lerp);
    }

    /// <summary>
    /// Sorts keyframes by angle.
    /// Make sure keyframes are sorted by increasing angle for correct
    /// behavior.
    /// </summary>
    public void SortKeyFrames()
    {
        // Orders the array in place by ascending angle; it runs only from Start, so any later
        // change to keyFrames needs another call.
        System.Array.Sort(keyFrames, (TimeOfDayKeyFrame a, TimeOfDayKeyFrame b) => { return a.angle.CompareTo(b.angle); });
    }

    /// <summary>
    /// Finds the key frame with the largest angle that's less than or equal to
    /// the given angle.
    /// </summary>
    /// <param name="angle">Angle measured in degrees.</param>
    /// <returns></returns>
    TimeOfDayKeyFrame KeyFrameBelowAngle(float angle)
    {
        return KeyFrameForAngle(angle, false);
    }

    /// <summary>
    /// Finds the key frame with the smallest angle that's greater than or equal
    /// to the given angle.
    /// </summary>
    /// <param name="angle">Angle measured in degrees.</param>
    /// <returns></returns>
    TimeOfDayKeyFrame KeyFrameAboveAngle(float angle)
    {
        return KeyFrameForAngle(angle, true);
    }

    /// <summary>
    /// Returns the keyframe closest to the given angle. Optionally searches
    /// for the lower or upper value if the angle specified has no exact match.
    /// </summary>
    /// <param name="angle">Angle measured in degrees.</param>
    /// <param name="findGreaterThan">If true the next greatest key frame will be found if there's no exact match. 
    /// If false, the next least key frame will be found if there's no exact match.</param>
    /// <returns></returns>
    TimeOfDayKeyFrame KeyFrameForAngle(float angle, bool findGreaterThan)
    {
        // Below the first keyframe or above the last, the end frame is returned, which clamps the
        // angle; null comes back only for an empty array.
        if (keyFrames.Length > 0)
        {
            TimeOfDayKeyFrame first = keyFrames[0];
            TimeOfDayKeyFrame last = keyFrames[keyFrames.Length - 1];

            if (angle <= first.angle)
            {
                return first;
            }
            else if (angle >= last.angle)
            {
                return last;
            }
            else
            {
                // Walks adjacent pairs and stops at the first pair whose angles bracket the input;
                // findGreaterThan decides whether the pair's upper or lower frame is returned.
                for (int i = 0; i < keyFrames.Length; i++)
                {
                    first = keyFrames[i];
                    // At the final index the pair collapses to a single frame, so the loop never
                    // reads past the array.
                    last = i < keyFrames.Length - 1 ? keyFrames[i + 1] : first;

                    if (angle >= first.angle && angle <= last.angle)
                    {
                        if (findGreaterThan)
                        {
                            return last;
                        }

                        return first;
                    }
                }
            }
        }

        return null;
    }
}
