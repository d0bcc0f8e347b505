using UnityEngine;

namespace Prinelix
{
    public class NullCheckBounds : NullObject<NullCheckBounds>, ICheckBounds
    {
        public bool InBounds(Vector3 position)
        {
            Debug.LogError("NullCheckBounds::InBounds:: Not implemented.");
            // Returning false makes every position count as out of bounds.
            return false;
        }
    }

    public class NullTerrainProvider : NullObject<NullTerrainProvider>, ITerrainProvider
    {
        public float GetHeight(Vector3 worldPosition)
        {
            Debug.LogError("NullTerrainProvider::GetHeight:: Not implemented.");
            return 0f;
        }

        public Vector3 GetNormal(Vector3 worldPosition)
        {
            Debug.LogError("NullTerrainProvider::GetNormal:: Not implemented.");
            return Vector3.zero;
        }
    }
}
