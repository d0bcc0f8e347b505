using Prinelix.Serialization.Json;

/// An interface for saving and loading states.
public interface ISaveable
{
    JObject Save();
    void Load(JObject data);
}
