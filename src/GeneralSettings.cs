/*
 * Holds general gameplay and display options and converts them to and from JSON. The constructor
 * sets the defaults: item-name HUD; crosshair, highlighting and tutorial on; Fahrenheit;
 * first-person camera; and ocean rotation 0.25. Save writes eight of the options under their field
 * names, and Load reads them back, treating three as optional.
 */
using Prinelix.Serialization.Json;
using UnityEngine;

public class GeneralSettings : ISaveable
{
	public Quality_HUDInformation HudInformation;

	public Quality_OFF_ON ShowCrosshair;

	public Quality_OFF_ON ShowHighlighting;

	public Temperature Temperature;

	public Quality_OFF_ON Tutorial;

	public CameraViewMode CameraViewMode;

	public float OceanRotationIntensity;

	public bool AlwaysShowHotkeyBar;

	/// <summary>
	/// Starts empty rather than null and is saved as-is, including when empty.
	/// </summary>
	public string LangPath = string.Empty;

	public GeneralSettings()
	{
		HudInformation = Quality_HUDInformation.ITEM_NAMES;
		ShowCrosshair = Quality_OFF_ON.ON;
		ShowHighlighting = Quality_OFF_ON.ON;
		Temperature = global::Temperature.FAHRENHEIT;
		Tutorial = Quality_OFF_ON.ON;
		CameraViewMode = global::CameraViewMode.FIRST_PERSON;
		OceanRotationIntensity = 0.25f;
	}

	public JObject Save()
	{
		JObject jObject = new JObject();
		jObject.AddField("HudInformation", JSerializer.Serialize(HudInformation));
		jObject.AddField("ShowCrosshair", JSerializer.Serialize(ShowCrosshair));
		jObject.AddField("LangPath", JSerializer.Serialize(LangPath));
		jObject.AddField("ShowHighlighting", JSerializer.Serialize(ShowHighlighting));
		jObject.AddField("Temperature", JSerializer.Serialize(Temperature));
		jObject.AddField("Tutorial", JSerializer.Serialize(Tutorial));
		jObject.AddField("CameraViewMode", JSerializer.Serialize(CameraViewMode));
		jObject.AddField("OceanRotationIntensity", JSerializer.Serialize(OceanRotationIntensity));
		return jObject;
	}

	public void Load(JObject data)
	{
		// These five values are read without a presence check, so the data must contain them. Only
		// Tutorial, CameraViewMode and LangPath are guarded below.
		HudInformation = JSerializer.Deserialize<Quality_HUDInformation>(data.GetField("HudInformation"));
		ShowCrosshair = JSerializer.Deserialize<Quality_OFF_ON>(data.GetField("ShowCrosshair"));
		Temperature = JSerializer.Deserialize<Temperature>(data.GetField("Temperature"));
		ShowHighlighting = JSerializer.Deserialize<Quality_OFF_ON>(data.GetField("ShowHighlighting"));
		OceanRotationIntensity = data.GetField("OceanRotationIntensity").GetValue<float>();
		JObject field = data.GetField("Tutorial");
		if (field != null)
		{
			Tutorial = JSerializer.Deserialize<Quality_OFF_ON>(field);
		}
		JObject field2 = data.GetField("CameraViewMode");
		if (field2 != null)
		{
			CameraViewMode = JSerializer.Deserialize<CameraViewMode>(field2);
		}
		// When LangPath is missing, the current path, empty by default, is kept.
		JObject field3 = data.GetField("LangPath");
		if (field3 != null)
		{
			LangPath = field3.GetValue<string>();
		}
	}
}
