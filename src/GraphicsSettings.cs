/*
 * Holds the graphics options and converts them to and from JSON under mostly lower-camel-case
 * keys; Grass and Clouds are capitalized. Save writes every option but skips an empty resolution.
 * Load reads most fields unconditionally, treats resolution and colorMode as optional, maps one
 * stored draw-distance name by hand, and finally lets the preset override ambient occlusion.
 * ShallowCopy gives callers a separate instance to edit.
 */
using Prinelix.Serialization.Json;

public class GraphicsSettings : ISaveable
{
	public Quality_Preset Preset;

	public string Resolution;

	public Quality_FixedFrameRate FixedFrameRate;

	public Quality_VerticalSync VerticalSync;

	public Quality_OFF_ON FullScreen;

	public float FieldOfView;

	public Quality_ColorMode ColorMode;

	public Quality_DrawDistance DrawDistance;

	public Quality_Textures TextureQuality;

	public Quality_Shadows ShadowQuality;

	public Quality_LOW_ULTRA ShaderQuality;

	public Quality_BillboardDensity BillboardDensity = Quality_BillboardDensity.HIGH;

	public Quality_Grass Grass;

	public Quality_VolumetricClouds Clouds;

	public Quality_Antialiasing Antialiasing;

	public Quality_AmbientOcclusion AmbientOcclusion;

	public Quality_MotionBlur MotionBlur;

	public Quality_Bloom Bloom;

	public Quality_OFF_ON LensEffects;

	public Quality_LAPTOP_ULTRA WaterQuality = Quality_LAPTOP_ULTRA.MEDIUM;

	public Quality_OFF_HIGH WaterReflections;

	public Quality_Caustics Caustics;

	public GraphicsSettings()
	{
	}

	/// <summary>
	/// MemberwiseClone copies every field. All of them are enums, a float or an immutable string,
	/// so edits to the copy never reach the original.
	/// </summary>
	public GraphicsSettings ShallowCopy()
	{
		return (GraphicsSettings)MemberwiseClone();
	}

	public JObject Save()
	{
		JObject jObject = new JObject();
		jObject.AddField("preset", JSerializer.Serialize(Preset));
		// A null or empty resolution is left out of the JSON. Any other resolution is stored with
		// surrounding whitespace trimmed, so a trailing space is dropped.
		if (!string.IsNullOrEmpty(Resolution))
		{
			jObject.AddField("resolution", JSerializer.Serialize(Resolution.Trim()));
		}
		jObject.AddField("fixedFrameRate", JSerializer.Serialize(FixedFrameRate));
		jObject.AddField("verticalSync", JSerializer.Serialize(VerticalSync));
		jObject.AddField("fullScreen", JSerializer.Serialize(FullScreen));
		jObject.AddField("fieldOfView", JSerializer.Serialize(FieldOfView));
		jObject.AddField("colorMode", JSerializer.Serialize(ColorMode));
		jObject.AddField("drawDistance", JSerializer.Serialize(DrawDistance));
		jObject.AddField("textureQuality", JSerializer.Serialize(TextureQuality));
		jObject.AddField("shadowQuality", JSerializer.Serialize(ShadowQuality));
		jObject.AddField("shaderQuality", JSerializer.Serialize(ShaderQuality));
		jObject.AddField("billboardDensity", JSerializer.Serialize(BillboardDensity));
		jObject.AddField("Grass", JSerializer.Serialize(Grass));
		jObject.AddField("Clouds", JSerializer.Serialize(Clouds));
		jObject.AddField("antialiasing", JSerializer.Serialize(Antialiasing));
		jObject.AddField("ambientOcclusion", JSerializer.Serialize(AmbientOcclusion));
		jObject.AddField("motionBlur", JSerializer.Serialize(MotionBlur));
		jObject.AddField("bloom", JSerializer.Serialize(Bloom));
		jObject.AddField("lensEffects", JSerializer.Serialize(LensEffects));
		jObject.AddField("waterQuality", JSerializer.Serialize(WaterQuality));
		jObject.AddField("waterReflections", JSerializer.Serialize(WaterReflections));
		jObject.AddField("caustics", JSerializer.Serialize(Caustics));
		return jObject;
	}

	public void Load(JObject data)
	{
		// Fields read without a guard here must exist in the data. Only resolution and colorMode
		// are checked for presence.
		Preset = JSerializer.Deserialize<Quality_Preset>(data.GetField("preset"));
		FixedFrameRate = JSerializer.Deserialize<Quality_FixedFrameRate>(data.GetField("fixedFrameRate"));
		VerticalSync = JSerializer.Deserialize<Quality_VerticalSync>(data.GetField("verticalSync"));
		FullScreen = JSerializer.Deserialize<Quality_OFF_ON>(data.GetField("fullScreen"));
		FieldOfView = data.GetField("fieldOfView").GetValue<float>();
		JObject field = data.GetField("drawDistance");
		// The raw string "VERY_NEAR" becomes NEAR instead of being handed to the enum
		// deserializer; any other value is deserialized normally. The field is read as a string
		// first, so drawDistance must be present.
		if (field.GetValue<string>() == "VERY_NEAR")
		{
			DrawDistance = Quality_DrawDistance.NEAR;
		}
		else
		{
			DrawDistance = JSerializer.Deserialize<Quality_DrawDistance>(field);
		}
		TextureQuality = JSerializer.Deserialize<Quality_Textures>(data.GetField("textureQuality"));
		ShadowQuality = JSerializer.Deserialize<Quality_Shadows>(data.GetField("shadowQuality"));
		ShaderQuality = JSerializer.Deserialize<Quality_LOW_ULTRA>(data.GetField("shaderQuality"));
		Antialiasing = JSerializer.Deserialize<Quality_Antialiasing>(data.GetField("antialiasing"));
		AmbientOcclusion = JSerializer.Deserialize<Quality_AmbientOcclusion>(data.GetField("ambientOcclusion"));
		Bloom = JSerializer.Deserialize<Quality_Bloom>(data.GetField("bloom"));
		LensEffects = JSerializer.Deserialize<Quality_OFF_ON>(data.GetField("lensEffects"));
		// Without a resolution field, the current Resolution is kept; it is null for a fresh
		// instance.
		JObject field2 = data.GetField("resolution");
		if (field2 != null)
		{
			Resolution = field2.GetValue<string>();
		}
		BillboardDensity = JSerializer.Deserialize<Quality_BillboardDensity>(data.GetField("billboardDensity"));
		MotionBlur = JSerializer.Deserialize<Quality_MotionBlur>(data.GetField("motionBlur"));
		Grass = JSerializer.Deserialize<Quality_Grass>(data.GetField("Grass"));
		Clouds = JSerializer.Deserialize<Quality_VolumetricClouds>(data.GetField("Clouds"));
		WaterQuality = JSerializer.Deserialize<Quality_LAPTOP_ULTRA>(data.GetField("waterQuality"));
		WaterReflections = JSerializer.Deserialize<Quality_OFF_HIGH>(data.GetField("waterReflections"));
		Caustics = JSerializer.Deserialize<Quality_Caustics>(data.GetField("caustics"));
		JObject field3 = data.GetField("colorMode");
		if (field3 != null)
		{
			ColorMode = JSerializer.Deserialize<Quality_ColorMode>(field3);
		}
		// The preset decides ambient occlusion after all fields are read. ULTRA forces HIGH,
		// CUSTOM keeps the loaded value, and any other preset forces OFF. For example, a preset
		// other than ULTRA or CUSTOM with a stored ambientOcclusion of HIGH loads as OFF.
		if (Preset == Quality_Preset.ULTRA)
		{
			AmbientOcclusion = Quality_AmbientOcclusion.HIGH;
		}
		else if (Preset != Quality_Preset.CUSTOM)
		{
			AmbientOcclusion = Quality_AmbientOcclusion.OFF;
		}
	}
}
