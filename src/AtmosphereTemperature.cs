/*
 * Gives ocean temperature by depth from a fixed thermocline curve, scaled by a surface temperature
 * of 78, plus a UV index. Awake sets the surface value and resets the curve's keys to a fixed
 * table before any query.
 */
using UnityEngine;
using Prinelix;
using Prinelix.Utilities;

public class AtmosphereTemperature : Singleton<AtmosphereTemperature>
{
    #region Fields


    [SerializeField]
    AnimationCurve _oceanTemperatureThermocline;
    float _oceanTemperature;

    #endregion
    #region Methods

    // Use this for initialization
    void Awake()
    {
        _oceanTemperature = 78f;
        InitializeOceanTemperature();
    }

    void InitializeOceanTemperature()
    {
        _oceanTemperatureThermocline.keys = null;

        // The keys are normalized, depth in meters over 7000 and temperature over 75, so the
        // surface key is 1; for example, 500 m becomes x≈0.071, y≈0.907.
        float metersTofactor = 1 / 7000f;
        float temperatureTofactor = 1 / 75f;
        _oceanTemperatureThermocline.AddKey(0 * metersTofactor, 75 * temperatureTofactor);
        _oceanTemperatureThermocline.AddKey(500 * metersTofactor, 68 * temperatureTofactor);
        _oceanTemperatureThermocline.AddKey(700 * metersTofactor, 53.6f * temperatureTofactor);
        _oceanTemperatureThermocline.AddKey(900 * metersTofactor, 46.4f * temperatureTofactor);
        _oceanTemperatureThermocline.AddKey(1250 * metersTofactor, 41.8f * temperatureTofactor);
        _oceanTemperatureThermocline.AddKey(1500 * metersTofactor, 41 * temperatureTofactor);
        _oceanTemperatureThermocline.AddKey(2000 * metersTofactor, 40.1f * temperatureTofactor);
        _oceanTemperatureThermocline.AddKey(3500 * metersTofactor, 39.2f * temperatureTofactor);
        _oceanTemperatureThermocline.AddKey(7000 * metersTofactor, 33.8f * temperatureTofactor);
    }

    public float GetOceanTemperatureForDepth(float depth)
    {
        // A negative depth is divided by 128 before the lookup, so depth -64 reads the 3500 m key,
        // 39.2/75≈0.52, giving about 40.8. Zero or positive depth returns 78.
        return _oceanTemperature * (depth < 0 ? _oceanTemperatureThermocline.Evaluate(Mathf.Abs(depth*(1/128f))) : 1);
    }

    public UVIndex GetUVIndex()
    {
        // Always High.
        return UVIndex.High;
    }

    #endregion
}
