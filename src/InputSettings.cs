/*
 * Holds input options, per-player controller assignments and a Rewired data string, and converts
 * them to and from JSON. Save writes the toggles and mouse values, a list-style object of
 * assignment entries and, when present, the Rewired data parsed as JSON. Load restores the options
 * and hands the assignments node to LoadControllerAssignments, which rebuilds the dictionary.
 */
using System.Collections.Generic;
using Prinelix;
using Prinelix.Serialization.Json;
using UnityEngine;

public class InputSettings : ISaveable
{
    public Quality_OFF_ON ToggleRadialMenus = Quality_OFF_ON.OFF;

    public Quality_OFF_ON CrouchToggle;

    public Quality_OFF_ON SprintToggle;
    public Quality_OFF_ON AutoWalk;

    public Quality_OFF_ON InvertY = Quality_OFF_ON.OFF;

    public float MouseSensitivity = 0.5f;

    public float MouseSmoothness = 0.2f;

    public string RewiredJsonData;

    /// <summary>
    /// Keyed by controller GUID, since LoadControllerAssignments uses each entry's id field as the
    /// key.
    /// </summary>
    public Dictionary<string, ControllerAssignment> ControllerAssignments = new Dictionary<string, ControllerAssignment>();

    public JObject Save()
    {
        JObject jObject = new JObject();
        jObject.AddField("ToggleRadialMenus", JSerializer.Serialize(ToggleRadialMenus));
        jObject.AddField("CrouchToggle", JSerializer.Serialize(CrouchToggle));
        jObject.AddField("SprintToggle", JSerializer.Serialize(SprintToggle));
        jObject.AddField("AutoWalk", JSerializer.Serialize(AutoWalk));
        jObject.AddField("InvertY", JSerializer.Serialize(InvertY));
        jObject.AddField("MouseSmoothness", JSerializer.Serialize(MouseSmoothness));
        jObject.AddField("MouseSensitivity", JSerializer.Serialize(MouseSensitivity));
        // Each assignment becomes a child object with pId (written as a float), name and id, added
        // in the dictionary's value order.
        JObject jObject2 = new JObject();
        foreach (ControllerAssignment value in ControllerAssignments.Values)
        {
            JObject jObject3 = new JObject();
            jObject3.AddField("pId", (float)value.PlayerId);
            jObject3.AddField("name", value.ControllerName);
            jObject3.AddField("id", value.ControllerGuid);
            jObject2.Add(jObject3);
        }
        jObject.AddField("ControllerAssignments", jObject2);
        // The string is parsed into a JObject, so it must hold JSON text. A null or empty string
        // leaves out the RewiredData field.
        if (!string.IsNullOrEmpty(RewiredJsonData))
        {
            JObject jObject4 = new JObject(RewiredJsonData);
            jObject.AddField("RewiredData", jObject4);
        }
        return jObject;
    }

    public void Load(JObject data)
    {
        // ToggleRadialMenus, CrouchToggle, InvertY and the two mouse values are read unguarded and
        // must be present. SprintToggle and AutoWalk keep their current values when absent.
        ToggleRadialMenus = JSerializer.Deserialize<Quality_OFF_ON>(data.GetField("ToggleRadialMenus"));
        CrouchToggle = JSerializer.Deserialize<Quality_OFF_ON>(data.GetField("CrouchToggle"));
        JObject field = data.GetField("SprintToggle");
        if (field != null)
        {
            SprintToggle = JSerializer.Deserialize<Quality_OFF_ON>(field);
        }
        JObject field2 = data.GetField("AutoWalk");
        if (field2 != null)
        {
            AutoWalk = JSerializer.Deserialize<Quality_OFF_ON>(field2);
        }
        InvertY = JSerializer.Deserialize<Quality_OFF_ON>(data.GetField("InvertY"));
        MouseSmoothness = data.GetField("MouseSmoothness").GetValue<float>();
        MouseSensitivity = data.GetField("MouseSensitivity").GetValue<float>();
        JObject field3 = data.GetField("ControllerAssignments");
        LoadControllerAssignments(field3);
    }

    private void LoadControllerAssignments(JObject controllerAssignmentsData)
    {
        // Null or a JSON null leaves the existing assignments untouched. The warning is logged
        // only when the build's minor version is at least 50.
        if (controllerAssignmentsData == null || controllerAssignmentsData.IsNull())
        {
            if (BuildInformation.BuildVersion.Minor >= 50)
            {
                Debug.LogWarning("LoadControllerAssignments:: Null or empty.");
            }
            return;
        }
        // Cleared only once usable data is known, so loaded entries replace earlier ones rather
        // than adding to them.
        ControllerAssignments.Clear();
        for (int i = 0; i < controllerAssignmentsData.Children.Count; i++)
        {
            JObject jObject = controllerAssignmentsData.Children[i];
            int value = jObject.GetField("pId").GetValue<int>();
            string value2 = jObject.GetField("id").GetValue<string>();
            // The name defaults to the GUID when the entry has no name field.
            string value3 = value2;
            JObject field = jObject.GetField("name");
            if (field != null)
            {
                value3 = field.GetValue<string>();
            }
            ControllerAssignment controllerAssignment = new ControllerAssignment();
            controllerAssignment.ControllerName = value3;
            controllerAssignment.ControllerGuid = value2;
            controllerAssignment.PlayerId = value;
            // Dictionary.Add throws on a repeated id, so every entry's id must be unique.
            ControllerAssignments.Add(value2, controllerAssignment);
            Debug.Log($"LoadControllerAssignments:: [{value}/{value3}] assignment loaded.");
        }
    }
}
