/// A saveable interface for prefab references.
public interface ISaveablePrefab : ISaveableReference
{
    string PrefabId { get; set; }
}
