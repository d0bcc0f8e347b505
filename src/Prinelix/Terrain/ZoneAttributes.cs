using System;
using System.Collections.Generic;

using Prinelix;
using Prinelix.Serialization.Json;

/// <summary>
/// What the players have done on a zone: the campfires placed there and the crops planted, counted
/// per plant type. Every plant type starts at zero, so the crop counts cover all plant types. Saved
/// with its zone.
/// </summary>
public class ZoneAttributes : ISaveable
{
  public int CampFires;

  public Dictionary<PlantType, int> Crops = new Dictionary<PlantType, int>();

  public ZoneAttributes()
  {
    foreach (PlantType plantType in Enum.GetValues(typeof(PlantType)))
    {
      if (plantType != PlantType.NONE)
      {
        Crops.Add(plantType, 0);
      }
    }
  }

  /// <summary>
  /// Crops are saved by plant type name.
  /// </summary>
  public JObject Save()
  {
    JObject crops = new JObject();
    foreach (KeyValuePair<PlantType, int> crop in Crops)
    {
      crops.AddField(crop.Key.ToString(), crop.Value);
    }

    JObject data = new JObject();
    data.AddField("CampFires", CampFires);
    data.AddField("Crops", crops);
    return data;
  }

  /// <summary>
  /// Plant types that the saved data does not name, or that no longer exist, keep their count.
  /// </summary>
  public void Load(JObject data)
  {
    JObject campFires = data.GetField("CampFires");
    if (campFires != null)
    {
      CampFires = campFires.GetValue<int>();
    }

    JObject crops = data.GetField("Crops");
    if (crops == null)
    {
      return;
    }

    for (int i = 0; i < crops.Count; i++)
    {
      PlantType plantType;
      if (Enum.TryParse(crops.Keys[i], out plantType) && Crops.ContainsKey(plantType))
      {
        Crops[plantType] = crops[i].GetValue<int>();
      }
    }
  }
}
