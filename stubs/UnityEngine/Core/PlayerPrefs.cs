// Stand-in for UnityEngine.PlayerPrefs (Unity engine): key/value preferences kept in a text file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Preferences kept in &lt;persistentDataPath&gt;/PlayerPrefs.txt; written by Save (and on quit).</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        private static Dictionary<string, object> s_values;
        private static string s_loadedFrom;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value ?? string.Empty;
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values().TryGetValue(key, out value) && value is string text ? text : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static void DeleteAll()
        {
            Values().Clear();
        }

        /// <summary>Writes all preferences to the file.</summary>
        public static void Save()
        {
            if (s_values == null)
            {
                return;
            }
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in s_values)
            {
                string kind;
                string text;
                if (pair.Value is int number)
                {
                    kind = "int";
                    text = number.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    kind = "string";
                    text = (string)pair.Value;
                }
                builder.Append(kind).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(text)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(s_loadedFrom));
            File.WriteAllText(s_loadedFrom, builder.ToString());
        }

        internal static void ResetCache()
        {
            s_values = null;
            s_loadedFrom = null;
        }

        /// <summary>The values of the current persistentDataPath, read from its file on first use.</summary>
        private static Dictionary<string, object> Values()
        {
            // This stub keys the store by persistentDataPath: a new path drops unsaved values and
            // reads that path's file. Unity keeps one per-platform store that does not follow
            // persistentDataPath (the registry on Windows).
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (s_values != null && s_loadedFrom == path)
            {
                return s_values;
            }
            s_values = new Dictionary<string, object>();
            s_loadedFrom = path;
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3)
                    {
                        continue;
                    }
                    string key = Uri.UnescapeDataString(parts[1]);
                    string text = Uri.UnescapeDataString(parts[2]);
                    switch (parts[0])
                    {
                        case "int":
                            s_values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                            break;
                        default:
                            s_values[key] = text;
                            break;
                    }
                }
            }
            return s_values;
        }
    }
}
