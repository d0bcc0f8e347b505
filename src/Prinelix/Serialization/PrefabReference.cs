/*
 * Plain holder pairing a saveable prefab with a path and an id string.
 */
namespace Prinelix.Serialization
{
    public class PrefabReference
    {
        public SaveablePrefab Prefab;
        public string Path;
        public string Id;
    }
}
