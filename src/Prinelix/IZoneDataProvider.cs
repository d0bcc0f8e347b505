/*
 * Returns the data for a Zone as a JSON object.
 */
using Prinelix.Serialization.Json;

namespace Prinelix
{
    public interface IZoneDataProvider
    {
        JObject GetZoneData(Zone zone);
    }
}
