/*
 * Simulates a day–night cycle. Each frame Update places a sun light and a moon light on a sphere
 * around this object, using game time and a latitude, longitude and date model, and switches
 * between the two lights at the horizon. It then pushes their direction and intensity to global
 * shader values and re-renders a sky lookup texture through a material. Before each main or player
 * camera culls, the component moves itself under that camera and sets light colours and trilight
 * ambient colours from time-of-day gradients, the current weather event and underwater depth.
 * Awake must run first: it converts the inscatter table into a 3D texture and creates the lookup
 * texture and material that the later calls read.
 */
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

public class Atmosphere : Singleton<Atmosphere>
{
    /// <summary>
    /// Pairs a light with an optional visible renderer. Intensity is the full-strength target that
    /// the cycle writes into Light.intensity, and Gradient gives the light's colour over the
    /// normalized day.
    /// </summary>
    [System.Serializable]
    public class Illuminary
    {
        [SerializeField]
        private GameObject _gameObject;
        private Transform _transform;

        public Light Light;
        public Renderer Renderer;
        [Range(0.0f, 8.0f)]
        [SerializeField]
        private float _intensity;
        [SerializeField]
        private Gradient _gradient;

        public GameObject GameObject
        {
            get
            {
                return _gameObject;
            }
        }

        public Transform Transform
        {
            get
            {
                // Cached on first use; the serialized GameObject must be assigned, because it is
                // read here without a null check.
                if (!_transform)
                {
                    _transform = _gameObject.transform;
                }

                return _transform;
            }
        }

        public float Intensity
        {
            get
            {
                return _intensity;
            }
        }

        public Gradient Gradient
        {
            get
            {
                return _gradient;
            }
        }

        /// <summary>
        /// Light is required, while Renderer may be left unassigned, so only Renderer is
        /// null-checked in Enable and Disable.
        /// </summary>
        public void Enable()
        {
            Light.enabled = true;

            if (Renderer != null)
            {
                Renderer.enabled = true;
            }
        }

        public void Disable()
        {
            Light.enabled = false;

            if (Renderer != null)
            {
                Renderer.enabled = false;
            }
        }
    }

    [SerializeField]
    private Illuminary _sunIlluminary;
    [SerializeField]
    private Illuminary _moonIlluminary;

    [SerializeField]
    private MeshRenderer _skyDome;
    /// <summary>
    /// Starts false, so the first frame with the sun above the horizon counts as a transition and
    /// raises SunsetEvent.
    /// </summary>
    private bool _dayTime;

    /// <summary>
    /// Private, not serialized and never assigned in this class, so latitude and longitude stay at
    /// zero in the sun model.
    /// </summary>
    private float _latitude;
    private float _longitude;
    private float _theta;
    private float _sunOrbitRadius;

    private float _altitude;
    /// <summary>
    /// Feeds the declination and equation-of-time terms in CalculateIlluminaryPositions; nothing in
    /// this class changes it from 180.
    /// </summary>
    private float _date = 180;

    [SerializeField]
    private Gradient _skyColorPolariser;
    [SerializeField]
    private Gradient _ambientSkyColorGradient;
    [SerializeField]
    private Gradient _ambientGroundColorGradient;
    [SerializeField]
    private Gradient _ambientUnderwaterGroundColorGradient;

    [Range(0.0f, 1.0f)]
    [SerializeField]
    private float _mieG = 0.85f;
    [SerializeField]
    [HideInInspector]
    private Texture2D _transmittance;
    [SerializeField]
    [HideInInspector]
    private Texture2D _inscatter;
    /// <summary>
    /// Built in Awake from _inscatter and owned by this component, which destroys it in OnDestroy.
    /// </summary>
    private Texture3D _inscatterEncoded;
    [SerializeField]
    [HideInInspector]
    private Texture2D _irradiance;

    /// <summary>
    /// Serialized, but Awake replaces it with a new 512×512 texture before first use.
    /// </summary>
    [SerializeField]
    private RenderTexture _atmosphereLookupTexture;
    private Material _atmosphereLookupMaterial;
    private Color _ambientLightColor;
    private Color _ambientGroundColor;

    /// <summary>
    /// Raised on every switch between day and night, in both directions.
    /// </summary>
    public event EmptyEventHandler SunsetEvent;

    public Illuminary SunIlluminary { get { return _sunIlluminary; } }
    public Illuminary MoonIlluminary { get { return _moonIlluminary; } }
    /// <summary>
    /// Flips when the altitude crosses zero in CalculateIlluminaryPositions; the colour and ambient
    /// code edits whichever light this returns.
    /// </summary>
    public Illuminary CurrentIlluminary { get { return _dayTime ? _sunIlluminary : _moonIlluminary; } }
    public bool DayTime { get { return _dayTime; } }
    public float Altitude { get { return _altitude; } }

    public Gradient AmbientGroundColorGradient
    {
        get
        {
            return _ambientGroundColorGradient;
        }
    }

    public Gradient AmbientUnderwaterGroundColorGradient
    {
        get
        {
            return _ambientUnderwaterGroundColorGradient;
        }
    }
    
    public Texture2D Transmittance
    {
        get
        {
            return _transmittance;
        }
    }

    public Texture2D Inscatter
    {
        get
        {
            return _inscatter;
        }
    }

    public Texture2D Irradiance
    {
        get
        {
            return _irradiance;
        }
    }

    protected virtual void OnSunsetEvent()
    {
        // With no subscribers the event field is null, so invoking it would throw.
        if (SunsetEvent == null)
        {
            return;
        }

        SunsetEvent();
    }

    private void Awake()
    {
        // Precalculate the sun orbit radius from the sky dome.
        _sunOrbitRadius = _skyDome.transform.localScale.x * 0.99f;

        // Must come before any SetMaterialUniforms call, including the one inside
        // CreateBRDFMaterial, because those calls bind _inscatterEncoded.
        _inscatterEncoded = ConvertLookUpTable(_inscatter);

        _atmosphereLookupTexture = CreateBRDFTexture();
        _atmosphereLookupMaterial = CreateBRDFMaterial();

        SetStaticShaderUniforms();

        // Render skydome with atmosphere.
        SetMaterialUniforms(_skyDome.sharedMaterial);

        // Trilight makes Unity use the sky, equator and ground colours that CalculateAmbientColor
        // writes on each camera pre-cull.
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
        RenderSettings.ambientIntensity = 1.0f;
    }

    public RenderTexture CreateBRDFTexture()
    {
        // Half-float storage keeps values above 1, and mips are regenerated after each Blit
        // because autoGenerateMips is set. The new texture is also stored in the field as well as
        // returned.
        RenderTexture atmoshpereLookupTexture = _atmosphereLookupTexture = new RenderTexture(512, 512, 0, RenderTextureFormat.ARGBHalf);

        atmoshpereLookupTexture.filterMode = FilterMode.Bilinear;
        atmoshpereLookupTexture.useMipMap = true;
        atmoshpereLookupTexture.autoGenerateMips = true;

        return atmoshpereLookupTexture;
    }

    public Material CreateBRDFMaterial()
    {
        Shader shader = Shader.Find("BravaNia/Atmosphere/Atmosphere BRDF");

        // Shader.Find returns null when the shader is not available in the build; in that case the
        // method logs and returns null.
        if (shader != null)
        {
            Material atmosphereLookupMaterial = new Material(shader);
            SetMaterialUniforms(atmosphereLookupMaterial);

            return atmosphereLookupMaterial;
        }

        Debug.LogError("Atmosphere::Start: Atmosphere BRDF Shader could not be found.");

        return null;
    }

    private void Start()
    {
        // Camera.onPreCull is a static event, so OnDestroy must unsubscribe or the handler would
        // outlive this component.
        Camera.onPreCull += Camera_OnPreCull;
    }

    protected override void OnDestroy()
    {
        // Releases the three objects this component created at runtime.
        BravaNia.Destroy(_atmosphereLookupMaterial);
        BravaNia.Destroy(_atmosphereLookupTexture);
        BravaNia.Destroy(_inscatterEncoded);
        Camera.onPreCull -= Camera_OnPreCull;

        base.OnDestroy();
    }

    private void Camera_OnPreCull(Camera camera)
    {
        // Only cameras tagged MainCamera or PlayerCamera move the sky or change the lighting.
        if (camera == null || (!camera.CompareTag("MainCamera") && !camera.CompareTag("PlayerCamera")))
        {
            return;
        }

        // Pre-cull runs after Update in the frame, so the colours and intensities set here are the
        // ones used for rendering. SetDynamicShaderUniforms in the next Update therefore reads the
        // colours from this pass.
        ClampSkyPosition(camera.transform.position);
        CalculateIlluminaryColors(camera);
        CalculateAmbientColor(camera);
    }

    public static Texture3D ConvertLookUpTable(Texture2D texture)
    {
        if (texture)
        {
            // Accepts only a strip whose height is the integer square root of its width, such as
            // 256×16; any other shape yields null.
            if (texture.height != Mathf.FloorToInt(Mathf.Sqrt(texture.width)))
            {
                Debug.LogWarning("Atmosphere::ConvertLookUpTable: The given 2D texture " + texture.name + " cannot be used as a 3D LUT.");
                return null;
            }

            // The loops assume 16 slices of 16 pixels. Source row y holds the slices side by side,
            // with slice z in columns z*16 to z*16+15, and the result is laid out x-fastest, then
            // y, then z. Example: source row 1, column 53 is x = 5, z = 3, so it is read from
            // index 5 + 256 + 48 = 309 and written to 5 + 16 + 768 = 789.
            int size = 16;
            int width = texture.height;
            int height = 16;
            Color[] pixels = texture.GetPixels();
            Color[] newPixels = new Color[pixels.Length];

            for (var x = 0; x < size; x++)
            {
                for (var y = 0; y < width; y++)
                {
                    for (var z = 0; z < height; z++)
                    {
                        newPixels[x + (y * size) + (z * size * width)] = pixels[x + (y * size * height) + (z * size)];
                    }
                }
            }

            Texture3D texture3D = new Texture3D(size, width, height, TextureFormat.ARGB32, false);
            // Clamp keeps samples at the table edges from blending with the opposite side.
            texture3D.wrapMode = TextureWrapMode.Clamp;
            texture3D.filterMode = FilterMode.Bilinear;
            texture3D.SetPixels(newPixels);
            texture3D.Apply();

            return texture3D;
        }
        else
        {
            // On this path the method returns null, so SetMaterialUniforms later binds null for
            // _Inscatter.
            Debug.LogError("Atmosphere::ConvertLookUpTable(): Couldn't load 3D LUT texture. Texture3D will be disabled.");
        }

        return null;
    }

    /// <summary>
    /// The random seed is drawn once, in Awake, so it differs between runs but stays fixed for the
    /// lifetime of this component.
    /// </summary>
    private void SetStaticShaderUniforms()
    {
        // Cloud
        Shader.SetGlobalFloat("_RandomSeed", Random.Range(0.0f, 1000.0f));
        
        // Stars
        Shader.SetGlobalFloat("_SkyFade", 0);

        // Storm
        Shader.SetGlobalFloat("_StormFade", 0);
    }

    /// <summary>
    /// Reads the light colour set in the previous pre-cull, plus the intensity and transforms set
    /// by CalculateIlluminaryPositions this frame. Each light looks at the sky centre, so its
    /// negated forward vector points from the centre toward the body.
    /// </summary>
    private void SetDynamicShaderUniforms()
    {
        // Atmosphere
        Shader.SetGlobalColor("_SunColor", _sunIlluminary.Light.color.linear);
        Shader.SetGlobalFloat("_SunIntensity", _sunIlluminary.Light.intensity);
        Shader.SetGlobalVector("_SunPosition", _sunIlluminary.Transform.position);
        Shader.SetGlobalVector("_SunDirection", _sunIlluminary.Transform.forward * -1);
        Shader.SetGlobalVector("_MoonDirection", _moonIlluminary.Transform.forward * -1);
    }

    /// <summary>
    /// A null material is ignored, which covers the lookup material when its shader was not found.
    /// </summary>
    public void SetMaterialUniforms(Material material)
    {
        if (material == null)
        {
            return;
        }

        // Atmosphere
        material.SetTexture("_Transmittance", _transmittance);
        material.SetTexture("_Inscatter", _inscatterEncoded);
        material.SetTexture("_Irradiance", _irradiance);

        // Atmosphere BRDF
        material.SetFloat("_MieG", _mieG);
        material.SetFloat("Rg", 6360000.0f);
        material.SetFloat("Rt", 6420000.0f);
        material.SetFloat("Rl", 6421000.0f);
        // The three 16s agree with the 16-pixel size that ConvertLookUpTable uses for every axis.
        material.SetFloat("RES_R", 16);
        material.SetFloat("RES_MU", 16);
        material.SetFloat("RES_MU_S", 16);
        material.SetFloat("RES_NU", 1);
    }

    /// <summary>
    /// The sky is not real, so it must be kept a certain distance away. Always take 0 from the actual height of the observer.
    /// </summary>
    private void ClampSkyPosition(Vector3 position)
    {
        Vector3 newPosition = position;
        // Only y is zeroed, so the sky follows the camera horizontally while its centre stays at
        // world height 0.
        newPosition.y = 0;
        transform.position = newPosition;
    }

    /// <summary>
    /// Order matters: positions and intensities come first, then the globals that read them, then
    /// the material values, then the lookup render that uses those values.
    /// </summary>
    private void Update()
    {
        // Update the atmosphere.
        CalculateIlluminaryPositions();

        SetDynamicShaderUniforms();

        // Render skydome with atmosphere.
        SetMaterialUniforms(_skyDome.sharedMaterial);

        SetMaterialUniforms(_atmosphereLookupMaterial);

        ComputeAtmosphereLookupTexture(_atmosphereLookupMaterial, GameTime.Instance.NormalizedTime);
    }

    public void ComputeAtmosphereLookupTexture(Material lookupMaterial, float normalizedTime)
    {
        // The same polariser gradient also tints the ambient sky light in CalculateAmbientColor.
        lookupMaterial.SetColor("_PolarisingColor", _skyColorPolariser.Evaluate(normalizedTime));

        // Blit with a null source renders the material alone into the lookup texture, which is
        // then exposed to all shaders as _SkyMap.
        Graphics.Blit(null, _atmosphereLookupTexture, lookupMaterial);
        Shader.SetGlobalTexture("_SkyMap", _atmosphereLookupTexture);
    }

    private void CalculateIlluminaryPositions()
    {
        // Formulas for the geometric calculation of the sun position.
        // https://maps.forgeusercontent.com/forge-blog/Sun/doc/AstronomiqueSoleil.pdf

        float latRotationInRadians = Mathf.Deg2Rad * _latitude;
        float sinLat = Mathf.Sin(latRotationInRadians);
        float cosLat = Mathf.Cos(latRotationInRadians);

        float longRotationInRadians = Mathf.Deg2Rad * _longitude;

        // A simplified calculation of the solar declination (equation of time).
        float solarDeclinationInRadians = 0.40930f * Mathf.Sin(0.017073873f * (_date - 81.0f));
        float sinSolDec = Mathf.Sin(solarDeclinationInRadians);
        float cosSolDec = Mathf.Cos(solarDeclinationInRadians);

        // Number of hours we are ahead of the prime meridian.
        int timezone = (int)(_longitude / 15.0f);
        // The cast truncates toward zero. For example, longitude 100 gives 6.67, so the timezone
        // is 6 and the offset is 90 degrees in radians.
        float timeOffset = (Mathf.Deg2Rad * 15) * timezone;

        // Convert hours to radians by multiplying by 15 degrees (360/24 hours).
        float hourRotationInRadians = ((15.0f * Mathf.Deg2Rad) * (GameTime.Instance.MilitaryTime + // UTC time in hours.
            0.170f * Mathf.Sin(0.03369f * (_date - 80.0f)) - // Overall equation of time correction.
            0.129f * Mathf.Sin(0.017699113f * (_date - 8.0f)) + // Missing equation for declination.
            ((timeOffset - longRotationInRadians) / (15 * Mathf.Deg2Rad)))); // Timezone correction.

        // The hour angle is reused under the name declination; its sine and cosine feed both the
        // elevation and the azimuth.
        float declinationInRadians = hourRotationInRadians;
        float sinDec = Mathf.Sin(declinationInRadians);
        float cosDec = Mathf.Cos(declinationInRadians);

        // Calculate the sun's elevation.
        float elevation = sinLat * sinSolDec - cosLat * cosSolDec * cosDec;
        // Asin returns values from −π/2 to π/2, so the elevation is in radians and is positive
        // above the horizon.
        float elevationInRadians = Mathf.Asin(elevation);

        // Calculate the solar azimuth.
        float azimuthCosTheta = -cosSolDec * sinDec;
        float azimuthSinTheta = cosLat * sinSolDec - sinLat * cosSolDec * cosDec;
        float azimuthInRadians = Mathf.Atan2(azimuthCosTheta, azimuthSinTheta);

        // +Z is the position at 12pm (local time) because that will then project the sun overhead which is 0 degrees.
        _theta = (Mathf.PI / 2) - elevationInRadians;
        float phi = azimuthInRadians;

        // The sun sits on a sphere of _sunOrbitRadius around this object and rotates with it.
        // Theta is measured from +Y, so an elevation of π/2 gives theta 0 and places the sun
        // straight overhead.
        _sunIlluminary.Transform.position = transform.position + transform.rotation * SphericalToCartesian(_sunOrbitRadius, _theta, phi);
        _sunIlluminary.Transform.LookAt(transform.position);

        // Adding π to theta negates the offset from SphericalToCartesian, which puts the moon at
        // the point opposite the sun.
        _moonIlluminary.Transform.position = transform.position + transform.rotation * SphericalToCartesian(_sunOrbitRadius, _theta + Mathf.PI, phi);
        _moonIlluminary.Transform.LookAt(transform.position);

        // This equals the elevation computed above; its sign alone decides day or night below.
        _altitude = (Mathf.PI / 2) - _theta;

        // Max transition angle between day and night. 
        float maxAngle = Mathf.Abs(_altitude);

        // End of day start of night.
        float maxAngleSun = Mathf.Deg2Rad * 1.0f;

        // 12 degrees of night.
        float maxAngleMoon = Mathf.Deg2Rad * 12.0f;

        // Check what time of day it is. > 0 is day. < 0 is night.
        if (_altitude > 0)
        {
            // Lerp clamps its factor, so the sun fades in over the first degree above the horizon.
            // At 0.5 degrees it gets half of Intensity; from 1 degree upward it gets the full
            // value.
            _sunIlluminary.Enable();
            _moonIlluminary.Disable();

            // Blend daytime sun light to nighttime. Doesn't have to reach max settings during transition.
            float sunTransitionIntensity = Mathf.Lerp(0.0f, _sunIlluminary.Intensity, maxAngle / maxAngleSun); // Blends light to zero on exit and blends in on entry.

            // Use unlit value after full entry into day time.
            _sunIlluminary.Light.intensity = maxAngle < maxAngleSun ? sunTransitionIntensity : _sunIlluminary.Intensity;

            if(!_dayTime)
            {
                _dayTime = true;
                OnSunsetEvent();
            }
        }
        else
        { 
            // The moon fades over 12 degrees below the horizon, so at −6 degrees altitude it
            // receives half of its Intensity.
            _moonIlluminary.Enable();
            _sunIlluminary.Disable();

            // Blend nightime moon light to daytime. Doesn't have to reach max settings during transition.
            float moonTransitionIntensity = Mathf.Lerp(0.0f, _moonIlluminary.Intensity, maxAngle / maxAngleMoon); // Blends light to zero on exit and blends in on entry.

            // Use unlit value after full entry into night time.
            _moonIlluminary.Light.intensity = maxAngle < maxAngleMoon ? moonTransitionIntensity : _moonIlluminary.Intensity;

            if (_dayTime)
            {
                _dayTime = false;
                OnSunsetEvent();
            }
        }
    }

    private void CalculateIlluminaryColors(Camera camera)
    {
        bool isUnderwater = Cameras.IsUnderwater(camera.transform);

        float normalizedTime = GameTime.Instance.NormalizedTime;
        Color sunColor = _sunIlluminary.Gradient.Evaluate(normalizedTime);
        Color moonColor = _moonIlluminary.Gradient.Evaluate(normalizedTime);

        // Without an AtmosphereStorm instance, or before its event has started, the gradient
        // colours are used unchanged.
        WeatherEvent weatherEvent = AtmosphereStorm.Instance?.CurrentWeatherEvent;

        //Colour Sky Light based on weather 
        if (weatherEvent != null && weatherEvent.HasStarted)
        {
            sunColor = weatherEvent.GetSunColor(sunColor);
            moonColor = weatherEvent.GetMoonColor(moonColor);
        }

        _sunIlluminary.Light.color = sunColor;
        _moonIlluminary.Light.color = moonColor;

        if (isUnderwater)
        {
            // Calculate how deep the player is.
            float depth = CetoSettings.Instance.BelowVisibility * 1.5f; // Some whats greater than deepest water level. Add a bit extra to avoid a sudden cut off point.
                                                                        // Performs an adjustment so the colours don't change as much below the ocean surface level.
            float delta = Mathf.Clamp01((camera.transform.position.y + depth) / depth);

            // delta = clamp((y + depth) / depth). With BelowVisibility 20, depth is 30, and a
            // camera at y = −15 gets 0.5: half-way to the blue-green tint and at half intensity.
            // At y ≤ −30 the light is fully tinted and has zero intensity. Only the current light
            // is adjusted.
            CurrentIlluminary.Light.color = Color.Lerp(CurrentIlluminary.Light.color * new Color(0.5f, 0.9f, 1.0f), CurrentIlluminary.Light.color, delta);
            // Update assigns the intensity again next frame, so this scaling lasts only until
            // then.
            CurrentIlluminary.Light.intensity *= delta;
        }
    }

    private void CalculateAmbientColor(Camera camera)
    {
        bool isUnderwater = Cameras.IsUnderwater(camera.transform);

        //Blend Wind Storm colours in to ambient light based on current wind storm
        float normalizedTime = GameTime.Instance.NormalizedTime;
        // Sky ambient is the sky gradient multiplied by the same polariser colour that drives the
        // lookup texture.
        _ambientLightColor = _ambientSkyColorGradient.Evaluate(normalizedTime) * _skyColorPolariser.Evaluate(normalizedTime);
        _ambientGroundColor = isUnderwater ? _ambientUnderwaterGroundColorGradient.Evaluate(normalizedTime) : _ambientGroundColorGradient.Evaluate(normalizedTime);

        WeatherEvent weatherEvent = AtmosphereStorm.Instance?.CurrentWeatherEvent;

        //Colour Sky Light based on weather 
        if (weatherEvent != null && weatherEvent.HasStarted)
        {
            _ambientLightColor = weatherEvent.GetAmbientSkyColor(_ambientLightColor);
            _ambientGroundColor = weatherEvent.GetAmbientGroundColor(_ambientGroundColor);
        }

        if (isUnderwater)
        {
            // Calculate how deep the player is.
            float depth = CetoSettings.Instance.BelowVisibility * 1.5f; // Some whats greater than deepest water level. Add a bit extra to avoid a sudden cut off point.
                                                                        // Performs an adjustment so the colours don't change as much below the ocean surface level.
            float delta = Mathf.Clamp01((camera.transform.position.y + depth) / depth);

            // Both ambient colours reach black at the depth where delta is 0.
            _ambientLightColor *= delta;
            _ambientGroundColor *= delta;
        }

        RenderSettings.sun = CurrentIlluminary.Light;
        RenderSettings.ambientLight = _ambientLightColor;
        // A Lerp factor of 0.6 makes the equator colour 40% ground and 60% sky.
        RenderSettings.ambientEquatorColor = Color.Lerp(_ambientGroundColor, _ambientLightColor, 0.6f);
        RenderSettings.ambientGroundColor = _ambientGroundColor;
    }

    /// <summary>
    /// Theta is the angle from +Y and phi the angle in the XZ plane from +X toward +Z; theta = 0
    /// gives (0, radius, 0).
    /// </summary>
    private Vector3 SphericalToCartesian(float radius, float theta, float phi)
    {
        float sinTheta = Mathf.Sin(theta);
        float cosTheta = Mathf.Cos(theta);
        float sinPhi = Mathf.Sin(phi);
        float cosPhi = Mathf.Cos(phi);
        
        Vector3 position = Vector3.zero;
        position.x = radius * sinTheta * cosPhi;
        position.y = radius * cosTheta;
        position.z = radius * sinTheta * sinPhi;

        return position;
    }
}
