/*
 * Holds wind, rain and vegetation lighting settings and pushes them into global shader properties,
 * all of them in Awake and the wind-related ones again every frame. Update varies the wind's x and
 * z with products of sines over time. It packs wave timing, grass wave size, grass wind strength
 * and a squared detail distance into one vector. The properties only store values. Changes to wind
 * fields reach shaders through Update, while rain and the lighting values are sent only in Awake.
 */
using Prinelix;
using UnityEngine;

public class TreeManager : Singleton<TreeManager>
{
	public InteractiveObject_PALM_LOG[] TreeSegments;
	public InteractiveObject_PALM_LOG TreeTopSegement;

	[SerializeField]
	[HideInInspector]
	private float _detailDistanceForGrassShader = 80f;

	[SerializeField]
	[HideInInspector]
	private float _rainAmount;

	[SerializeField]
	[HideInInspector]
	private float _specPower = 1f;

	[SerializeField]
	[HideInInspector]
	private float _vertexLitShadowStrength = 0.8f;

	[SerializeField]
	[HideInInspector]
	private float _vertexLitShininess = 0.2f;

	[SerializeField]
	[HideInInspector]
	private Color _vertexLitTranslucencyColor = new Color(0.73f, 0.85f, 0.4f, 1f);

	[SerializeField]
	[HideInInspector]
	private float _vertexLitTranslucencyViewDependency = 0.7f;

	[SerializeField]
	[HideInInspector]
	private Vector4 _wind = new Vector4(0.85f, 0.075f, 0.4f, 0.5f);

	[SerializeField]
	[HideInInspector]
	private float _waveSizeFoliage = 10f;

	[SerializeField]
	[HideInInspector]
	private float _waveSizeGrassDetail = 10f;

	[SerializeField]
	[HideInInspector]
	private float _windMultiplierGrassDetail = 1f;

	[SerializeField]
	[HideInInspector]
	private float _windFrequency = 0.75f;

	public Vector4 Wind
	{
		get
		{
			return _wind;
		}
		set
		{
			_wind = value;
		}
	}

	public float WindFrequency
	{
		get
		{
			return _windFrequency;
		}
		set
		{
			_windFrequency = value;
		}
	}

	public float WaveSizeFoliage
	{
		get
		{
			return _waveSizeFoliage;
		}
		set
		{
			_waveSizeFoliage = value;
		}
	}

	public float WaveSizeGrassDetail
	{
		get
		{
			return _waveSizeGrassDetail;
		}
		set
		{
			_waveSizeGrassDetail = value;
		}
	}

	public float WindMultiplierGrassDetail
	{
		get
		{
			return _windMultiplierGrassDetail;
		}
		set
		{
			_windMultiplierGrassDetail = value;
		}
	}

	public float RainAmount
	{
		get
		{
			return _rainAmount;
		}
		set
		{
			_rainAmount = value;
		}
	}

	public float SpecPower
	{
		get
		{
			return _specPower;
		}
		set
		{
			_specPower = value;
		}
	}

	public Color VertexLitTranslucencyColor
	{
		get
		{
			return _vertexLitTranslucencyColor;
		}
		set
		{
			_vertexLitTranslucencyColor = value;
		}
	}

	public float VertexLitTranslucencyViewDependency
	{
		get
		{
			return _vertexLitTranslucencyViewDependency;
		}
		set
		{
			_vertexLitTranslucencyViewDependency = value;
		}
	}

	public float VertexLitShadowStrength
	{
		get
		{
			return _vertexLitShadowStrength;
		}
		set
		{
			_vertexLitShadowStrength = value;
		}
	}

	public float VertexLitShininess
	{
		get
		{
			return _vertexLitShininess;
		}
		set
		{
			_vertexLitShininess = value;
		}
	}

	/// <summary>
	/// Its backing field feeds the squared distance in the fourth component of _AfsWaveAndDistance.
	/// </summary>
	public float VetailDistanceForGrassShader
	{
		get
		{
			return _detailDistanceForGrassShader;
		}
		set
		{
			_detailDistanceForGrassShader = value;
		}
	}

	private void Awake()
	{
		Shader.SetGlobalVector("_Wind", _wind);
		Shader.SetGlobalFloat("_AfsWaveSize", _waveSizeFoliage);
		// Grass wind strength is the average of the wind's x and z; the defaults 0.85 and 0.4 give
		// 0.625.
		float time = (_wind.x + _wind.z) * 0.5f;
		// The first component scales time by 5% of the frequency (0.75 gives 0.0375 per second).
		// The fourth is the detail distance plus 10, squared, so 80 gives 8100.
		Shader.SetGlobalVector("_AfsWaveAndDistance", new Vector4(Time.time * (_windFrequency * 0.05f), 0.5f / _waveSizeGrassDetail, time * _windMultiplierGrassDetail, (_detailDistanceForGrassShader + 10f) * (_detailDistanceForGrassShader + 10f)));
		Shader.SetGlobalFloat("_AfsRainamount", _rainAmount);
		Shader.SetGlobalFloat("_AfsSpecPower", _specPower);
		// Shininess is kept within 0.03 to 1 before upload.
		Shader.SetGlobalFloat("_AfsShininess", Mathf.Clamp(_vertexLitShininess, 0.03f, 1f));
		Shader.SetGlobalColor("_AfsTranslucencyColor", _vertexLitTranslucencyColor);
		Shader.SetGlobalFloat("_AfsTranslucencyViewDependency", _vertexLitTranslucencyViewDependency);
		Shader.SetGlobalFloat("_AfsShadowStrength", _vertexLitShadowStrength);
	}

	private void Update()
	{
		Vector4 wind = _wind;
		// The sine product stays within -1 to 1, so the factor ranges from 0.125 to 1.125; the
		// default x of 0.85 varies between about 0.106 and 0.956.
		wind.x *= (1.25f + Mathf.Sin(Time.time * _windFrequency) * Mathf.Sin(Time.time * 0.375f)) * 0.5f;
		// z uses 0.193 instead of 0.375, so its variation does not follow x.
		wind.z *= (1.25f + Mathf.Sin(Time.time * _windFrequency) * Mathf.Sin(Time.time * 0.193f)) * 0.5f;
		wind.w = _wind.w;
		float time = (wind.x + wind.z) * 0.5f;
		Shader.SetGlobalVector("_Wind", wind);
		// Here the value sent is 0.5 divided by the wave size (10 becomes 0.05), not the raw value
		// sent in Awake.
		Shader.SetGlobalFloat("_AfsWaveSize", 0.5f / _waveSizeFoliage);
		Shader.SetGlobalVector("_AfsWaveAndDistance", new Vector4(Time.time * (_windFrequency * 0.05f), 0.5f / _waveSizeGrassDetail, time * _windMultiplierGrassDetail, (_detailDistanceForGrassShader + 10f) * (_detailDistanceForGrassShader + 10f)));
	}
}
