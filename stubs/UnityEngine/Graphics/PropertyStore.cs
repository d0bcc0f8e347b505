// Stand-in helper (no Unity counterpart): typed reads of the property tables (id -> value) that Material, MaterialPropertyBlock and Renderer keep.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Typed reads of a shader property table (property id -> value). The tables are plain
    /// dictionaries so that Instantiate gives a copy its own table.
    /// </summary>
    internal static class PropertyStore
    {
        public static void CopyInto(Dictionary<int, object> source, Dictionary<int, object> target)
        {
            target.Clear();
            foreach (KeyValuePair<int, object> pair in source)
            {
                target[pair.Key] = pair.Value;
            }
        }

        public static Color GetColor(Dictionary<int, object> values, int nameID)
        {
            object value;
            if (values.TryGetValue(nameID, out value))
            {
                if (value is Color)
                {
                    return (Color)value;
                }

                if (value is Vector4)
                {
                    Vector4 vector = (Vector4)value;
                    return new Color(vector.x, vector.y, vector.z, vector.w);
                }
            }

            return new Color(0f, 0f, 0f, 0f);
        }

        public static T Get<T>(Dictionary<int, object> values, int nameID, T fallback)
        {
            object value;
            return values.TryGetValue(nameID, out value) && value is T ? (T)value : fallback;
        }
    }
}
