using Sirenix.OdinInspector;
using UnityEngine;


namespace Prinelix.Testing
{
    /// <summary>
    /// This class contains the sun and moon directional lights which are
    /// orbiting horizontally around the globe. The movement and color of
    /// lights is controlled but the TimeOfDay parameter. The time of the
    /// day also effect the overall lighting and shadows.
    /// </summary>
    public class Lighting : MonoBehaviour
    {
        /// <summary>
        /// Sun directional light.
        /// </summary>
        [SerializeField]
        private Light _sunIlluminary;

        /// <summary>
        /// Moon directional light.
        /// </summary>
        [SerializeField]
        private Light _moonIlluminary;


        /// <summary>
        /// Sun light max intensity.
        /// </summary>
        [SerializeField]
        private float _sunLightIntensity;

        /// <summary>
        /// Moon light max intensity.
        /// </summary>
        [SerializeField]
        private float _moonLightIntensity;


        /// <summary>
        /// Sun light 24 hour color gradient.
        /// Starts at 00:00 and ends at 23:00.
        /// </summary>
        [SerializeField]
        private Gradient _sunLightColorGradient;
        
        [SerializeField]
        private Gradient _moonLightColorGradient;
        
        

        /// <summary>
        /// The latitude will be used to the rotation of the earth.
        /// Value equals '0' means the sun rises exactly on the east,
        /// and sets on the west moving above of the equator.
        /// 
        /// The latitude users can affect this movement slightly, that
        /// is why this float value is hidden in the ui.
        /// </summary>
        private float _latitude = 0f;

        /// <summary>
        /// The longitude will be used to the rotation of the sun.
        /// If the longitude different than '0' then it will effect
        /// time of the sunraise and sunset.
        /// </summary>
        private float _longitude;
        
        /// <summary>
        /// Orbit radius of the sun. The sun and the moon
        /// directional lights is located on this orbit.
        /// Their position will be calculated via parameters.
        /// </summary>
        private float _sunOrbitRadius;
        
        /// <summary>
        /// Sun altitude relative to the North (theta).
        /// </summary>
        private float _altitude;


        /// <summary>
        /// Ambient ground color 24 hour gradient.
        /// Starts at 00:00 and ends at 23:00.
        /// </summary>
        [SerializeField]
        private Gradient _ambientGroundColorGradient;

        /// <summary>
        /// Reflection probe to calculate the skydome in the correct direction.
        /// </summary>
        [SerializeField]
        private ReflectionProbe _environmentReflectionProbe;

        /// <summary>
        /// The sky dome material.
        /// </summary>
        private Material _skydomeMaterial;




        /// <summary>
        /// An array of transmission information.
        ///  - Transmittance between two points in space.
        ///  - Rg as the planet radius (in km).
        ///  - Rt as the atmosphere top radius (in km).
        /// </summary>
        [SerializeField]
        private Texture2D _transmittance;

        /// <summary>
        /// An array of in-scattered air-light information.
        ///  - mu as cosine of zenith view angle.
        ///  - muS as cosine of zenith sun angle.
        ///  - nu as cosine of sun-view angle.
        /// </summary>
        [SerializeField]
        private Texture2D _inscatter;

        /// <summary>
        /// Texture3D of _inscatter.
        /// </summary>
        private Texture3D _inscatterEncoded;

        /// <summary>
        /// An array of sky irradiance information.
        ///  - muS as cosine of zenith sun angle.
        /// </summary>
        [SerializeField]
        private Texture2D _irradiance;


        /// <summary>
        /// Ambient color texture.
        /// </summary>
        [SerializeField]
        private Texture2D _ambientLUT;

        /// <summary>
        /// The time of the day in hours.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private float _timeOfDay = 12.0f;

        /// <summary>
        /// The day of the year as a number between 0 (Jan 1st) and 365 (Dec 31st).
        /// </summary>
        private float _date = 180;


        /// <summary>
        /// The color of the ambient skylight.
        /// </summary>
        private Color _ambientLightColor;



        /// <summary>
        /// Skydome transform.
        /// </summary>
        private Transform _transform;

        /// <summary>
        /// Main camera transform.
        /// </summary>
        private Transform _mainCameraTransform;


        public Light SunIlluminary { get { return _sunIlluminary; } }
        public Light MoonIlluminary { get { return _moonIlluminary; } }


        public float TimeOfDay { get { return _timeOfDay; } set { _timeOfDay = value; } }

        public Gradient AmbientGroundColorGradient {  get { return _ambientGroundColorGradient; } set { _ambientGroundColorGradient = value; } }
        
        
        public Texture2D Transmittance { get { return _transmittance; } set { _transmittance = value; } }
        public Texture2D Inscatter { get { return _inscatter; } set { _inscatter = value; } }
        public Texture2D Irradiance { get { return _irradiance; } set { _irradiance = value; } }


        

        private void Awake()
        {
            _transform = GetComponent<Transform>();
            _mainCameraTransform = Camera.main.GetComponent<Transform>();
            // The orbit radius is 0.999 of the skydome's x scale, so the sun and moon sit just
            // inside the dome that this transform scales.
            _sunOrbitRadius = _transform.localScale.x * 0.999f;

            // This must run before InitializeMaterial below, because the material is given
            // _inscatterEncoded, which is only created here.
            ConvertLookUpTable(_inscatter);
            InitializeShaders();

            // Both lights use the same shadow strength, so shadows look alike whether the sun or
            // the moon is active.
            _sunIlluminary.shadowStrength = 0.98f;
            _moonIlluminary.shadowStrength = 0.98f;

            RenderSettings.ambientIntensity = 1f;

            // The reflection probe is only switched on for Direct3D 11. CalculateSunAndMoonColor
            // checks activeSelf before it writes to the probe.
            if (SystemInfo.graphicsDeviceVersion.StartsWith("Direct3D 11"))
                _environmentReflectionProbe.gameObject.SetActive(true);

            _skydomeMaterial = GetComponent<Renderer>().sharedMaterial;
            InitializeMaterial(_skydomeMaterial);
        }

        /// <summary>
        /// Rebuilds the 2D inscatter strip as a 3D LUT of 16 x height x 16 texels. A null texture
        /// only logs an error, and _inscatterEncoded is left as it was.
        /// </summary>
        private void ConvertLookUpTable(Texture2D texture)
        {
            if (texture)
            {
                // Height must equal floor(sqrt(width)). For example, a 256 x 16 strip passes and
                // gives 16 * 16 * 16 = 4096 texels, the same as its pixel count.
                if (texture.height != Mathf.FloorToInt(Mathf.Sqrt(texture.width)))
                {
                    Debug.LogWarning(("Atmosphere::ConvertLookUpTable(): The given 2D texture " + texture.name + " cannot be used as a 3D LUT."));
                    return;
                }

                int dimR = 16;
                int dimMu = texture.height;
                int dimMuS = 16;

                Color[] color = texture.GetPixels(0);
                Color[] buffer = new Color[color.Length];

                for (int x = 0; x < dimR; x++)
                {
                    for (int y = 0; y < dimMu; y++)
                    {
                        for (int z = 0; z < dimMuS; z++)
                        {
                            // In the source, the 16 muS slices sit side by side along each row,
                            // each dimR wide. The destination runs x fastest, then y, then z,
                            // which is the order SetPixels on a Texture3D takes.
                            buffer[x + (y * dimR) + (z * dimR * dimMu)] = color[x + (y * dimR * dimMuS) + (z * dimR)];
                        }
                    }
                }

                // Any previous 3D texture is destroyed before a new one is made, so calling this
                // again does not leave the old one alive.
                if (_inscatterEncoded)
                    DestroyImmediate(_inscatterEncoded);

                _inscatterEncoded = new Texture3D(dimR, dimMu, dimMuS, TextureFormat.ARGB32, false);
                _inscatterEncoded.wrapMode = TextureWrapMode.Clamp;
                _inscatterEncoded.filterMode = FilterMode.Bilinear;
                _inscatterEncoded.SetPixels(buffer);
                _inscatterEncoded.Apply();
            }
            else
            {
                Debug.LogError("Atmosphere::ConvertLookUpTable(): Couldn't load 3D LUT texture. Texture3D will be disabled.");
            }
        }

        private void InitializeShaders()
        {
            Shader.SetGlobalFloat("_SkyFade", 0f);
            Shader.SetGlobalFloat("_StormFade", 0f);
        }

        /// <summary>
        /// Sets the required parameters of the given material.
        /// </summary>
        /// <param name="material">The target material.</param>
        public void InitializeMaterial(Material material)
        {
            // A null material is skipped, so this can be called every frame even if the renderer
            // has no material.
            if (!material)
                return;

            material.SetTexture("_Transmittance", _transmittance);
            material.SetTexture("_Inscatter", _inscatterEncoded);
            material.SetTexture("_Irradiance", _irradiance);

            material.SetFloat("_MieG", 0.800f);
            material.SetFloat("Rg", 6360000.0f);
            material.SetFloat("Rt", 6420000.0f);
            material.SetFloat("Rl", 6421000.0f);
            // RES_R and RES_MU_S match dimR and dimMuS used when the LUT was built. RES_MU equals
            // dimMu only when the inscatter height is 16.
            material.SetFloat("RES_R", 16f);
            material.SetFloat("RES_MU", 16f);
            material.SetFloat("RES_MU_S", 16f);
            material.SetFloat("RES_NU", 1f);
        }

        private void Update()
        {
            // The dome is moved to the camera first, because the sun and moon positions are set
            // relative to the dome's current position.
            ClampSkyPosition();
            AdvanceTimeOfDay();
            // This must run before CalculateSunAndMoonPosition, because the colour step reads
            // _ambientLightColor.
            CalculateAmbientColor();
            CalculateSunAndMoonPosition();
            InitializeMaterial(_skydomeMaterial);

            Shader.SetGlobalColor("_SunColor", _sunIlluminary.color.linear);
            Shader.SetGlobalFloat("_SunIntensity", _sunIlluminary.intensity);
            Shader.SetGlobalVector("_SunPosition", _sunIlluminary.transform.position);
            // Both lights look at the dome centre, so their negated forward vector points from the
            // centre toward the light.
            Shader.SetGlobalVector("_SunDirection", _sunIlluminary.transform.forward * -1);
            Shader.SetGlobalVector("_MoonDirection", _moonIlluminary.transform.forward * -1);
        }



        private void AdvanceTimeOfDay()
        {
            if (Input.GetKey(KeyCode.KeypadPlus))
            {
                _timeOfDay += Time.deltaTime;

                // Past 24 the time resets to exactly 0, so any fraction past 24 is dropped.
                if (_timeOfDay > 24)
                    _timeOfDay = 0;
            }

            else if (Input.GetKey(KeyCode.KeypadMinus))
            {
                _timeOfDay -= Time.deltaTime;

                if (_timeOfDay < 0)
                    _timeOfDay = 24;
            }
        }

        private void ClampSkyPosition()
        {
            Vector3 _currentPosition = _mainCameraTransform.position;
            _currentPosition.y = 0f;

            _transform.position = _currentPosition;
        }

        private void CalculateSunAndMoonPosition()
        {
            // With _latitude at 0, sin is 0 and cos is 1, and the latitude terms below drop out.
            float _dayToRadian = Mathf.Deg2Rad * _latitude;
            float _sinLatitude = Mathf.Sin(_dayToRadian);
            float _cosLatitude = Mathf.Cos(_dayToRadian);
            
            float _longitudeRadian = Mathf.Deg2Rad * _longitude;

            /// Approximate solar declanation for day 'A' is:
            float _solarDeclanation = 0.4093f * Mathf.Sin(2f * Mathf.PI * (_date - 81f) / 368f);

            float _sinSolarDeclanation = Mathf.Sin(_solarDeclanation);
            float _cosSolarDeclanation = Mathf.Cos(_solarDeclanation);

            /// Equation of time (including longitude correction), gives
            /// the apparent position of the sun relative to mean sun time.
            /// Eq. 2 on page 4-5. UV Index Users Guide (Environmental Protection Agency)
            float _timeCoordinate = (int)(_longitude / 15f);
            // The longitude is cut to whole 15-degree zones. For a longitude of 40 this gives 2
            // zones, or 30 degrees, and the (12/PI)*(30-40 degrees in radians) term shifts the
            // time by about -0.67 hours.
            float _solarTime = 15 * _timeCoordinate * Mathf.Deg2Rad;
            float _solarTimeCorrection = _timeOfDay + (0.17f * Mathf.Sin((4f * Mathf.PI * (_date - 80) / 373))) - (0.129f * Mathf.Sin((2 * Mathf.PI * (_date - 8) / 355))) + ((12 / Mathf.PI) * (_solarTime - _longitudeRadian));

            /// Hour angle is the angle through which earth must LOCALLY rotate
            /// until the sun is centered on the meridian.
            float _hourAngle = 15 * _solarTimeCorrection * Mathf.Deg2Rad;

            // At 12h the hour angle is PI, and at 6h it is PI/2.
            float _sinHourAngle = Mathf.Sin(_hourAngle);
            float _cosHourAngle = Mathf.Cos(_hourAngle);

            /// Finally calculating the solar elevation angle in radians.
            /// In here latitude is positive north and negative south.
            float _solarElevation = (_sinLatitude * _sinSolarDeclanation) - (_cosLatitude * _cosSolarDeclanation * _cosHourAngle);
            // Because cos(hourAngle) is subtracted, noon is overhead. With latitude 0 and
            // declination 0, the elevation is -cos(PI) = 1, which is 90 degrees, at 12h, and 0 at
            // 6h.
            float _solarElevationAngle = Mathf.Asin(_solarElevation);

            /// Calculating the solar azimuth angle in radians.
            /// Bot common equations dose not always generate correct output, in order to get the correct azimuth
            /// angle then we need to use the 'float atan2(y, x)' where,
            ///  y = -(cos(A) * sin(hourAngle))                                      - which is y component of atan2(y,x) function.
            ///  x = cos(latitude) * sin(A) - sin(latitude) * cos(A) * cos(hourAngle) - which is x component of atan2(y,x) function.
            float _azimuthY = -_cosSolarDeclanation * _sinHourAngle;
            float _azimuthX = (_cosLatitude * _sinSolarDeclanation) - (_sinLatitude * _cosSolarDeclanation * _cosHourAngle);
            // Atan2 keeps the quadrant, which a plain arctangent would lose.
            float _solarAzimuthAngle = Mathf.Atan2(_azimuthY, _azimuthX);

            

            /// Calculating the angle of the sun in spherical coordinate, theta angle will
            /// be used to render under horizon color calculation.
            float _theta = (Mathf.PI / 2f) - _solarElevationAngle;
            // Theta is measured from the dome's up axis, which is what SphericalToCartesian
            // expects.
            float _phi = _solarAzimuthAngle;

            _sunIlluminary.transform.position = _transform.position + _transform.rotation * SphericalToCartesian(_sunOrbitRadius, _theta, _phi);
            _sunIlluminary.transform.LookAt(_transform.position);

            // Adding PI to theta flips both the sine and the cosine, so the moon sits directly
            // opposite the sun through the dome centre.
            _moonIlluminary.transform.position = _transform.position + _transform.rotation * SphericalToCartesian(_sunOrbitRadius, (_theta + Mathf.PI), _phi);
            _moonIlluminary.transform.LookAt(_transform.position);


            CalculateSunAndMoonColor(_theta);
        }

        private void CalculateSunAndMoonColor(float theta)
        {
            // This turns theta back into elevation, so a positive _altitude means the sun is above
            // the horizon.
            _altitude = (Mathf.PI / 2f) - theta;
            float _absoluteAltitude = Mathf.Abs(_altitude);

            // The sun goes from 0 to full intensity over the first degree above the horizon. The
            // moon takes PI/15, which is 12 degrees.
            float _sunsetAngle = (Mathf.PI / 180.0f);
            
            float _moonsetAngle = (Mathf.PI / 15);

            ///-- LIGHT INTENSITY CALCULATION -----------------------------------------///
            if (_altitude > 0f)
            {
                // Only one of the two lights is ever enabled, chosen by which one is above the
                // horizon.
                _moonIlluminary.enabled = false;
                _sunIlluminary.enabled = true;

                float _sunIntensity = Mathf.Lerp(0f, _sunLightIntensity, _absoluteAltitude / _sunsetAngle);
                _sunIlluminary.intensity = (_absoluteAltitude < _sunsetAngle) ? _sunIntensity : _sunLightIntensity;
            }
            else
            {
                _moonIlluminary.enabled = true;
                _sunIlluminary.enabled = false;

                float _moonIntensity = Mathf.Lerp(0f, _moonLightIntensity, _absoluteAltitude / _moonsetAngle);
                _moonIlluminary.intensity = (_absoluteAltitude < _moonsetAngle) ? _moonIntensity : _moonLightIntensity;
            }

            ///-- LIGHT COLOR CALCULATION ---------------------------------------------///

            /// A day has 24 hours, each hour is 4.16666 percent (0.0416666) of a day.
            /// We need to get the percentage of the hours as normalized value between 0f and 1f.
            float _timeGradient = 0.0416666f * _timeOfDay;

            Color _sunLightColor = _sunLightColorGradient.Evaluate(_timeGradient);
            Color _moonLightColor = _moonLightColorGradient.Evaluate(_timeGradient);
            _sunIlluminary.color = _sunLightColor;
            _moonIlluminary.color = _moonLightColor;

            Color _gradientColorAmbient = _ambientGroundColorGradient.Evaluate(_timeGradient);

            // setting fixed ambient sky color to RenderSettings directly doesn't work, then the ambient color will not respect individual light color.
            RenderSettings.ambientLight = _ambientLightColor;
            // The equator colour is a 60% blend from the ground gradient toward the LUT sky
            // colour.
            RenderSettings.ambientEquatorColor = Color.Lerp(_gradientColorAmbient, _ambientLightColor, 0.6f);
            RenderSettings.ambientGroundColor = _gradientColorAmbient;

            // The probe is only active on Direct3D 11, as set in Awake.
            if (_environmentReflectionProbe.gameObject.activeSelf)
                _environmentReflectionProbe.backgroundColor = _gradientColorAmbient;
        }

        private void CalculateAmbientColor()
        {
            // The LUT is read along row 0 with one pixel per hour. For example, 13.25h blends
            // pixels 13 and 14 at 0.25.
            int _outerTime = (int)_timeOfDay;
            int _innerTime = _outerTime + 1;
            float _lerpTime = _timeOfDay - (int)_timeOfDay;

            Color _leftColor = _ambientLUT.GetPixel(_outerTime, 0);
            Color _rightColor = _ambientLUT.GetPixel(_innerTime, 0);

            _ambientLightColor = Color.Lerp(_leftColor, _rightColor, _lerpTime);
        }

        /// <summary>
        /// Theta is measured from +y, and phi turns around y from +x toward +z. For example, theta
        /// 0 gives (0, radius, 0).
        /// </summary>
        private Vector3 SphericalToCartesian(float radius, float theta, float phi)
        {
            float _sinTheta = Mathf.Sin(theta);
            float _cosTheta = Mathf.Cos(theta);
            float _sinPhi = Mathf.Sin(phi);
            float _cosPhi = Mathf.Cos(phi);

            Vector3 _value;
            _value = Vector3.zero;
            _value.x = radius * _sinTheta * _cosPhi;
            _value.y = radius * _cosTheta;
            _value.z = radius * _sinTheta * _sinPhi;

            return _value;
        }
    }
}
