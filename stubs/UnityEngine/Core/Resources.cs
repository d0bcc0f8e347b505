// Stand-in for UnityEngine.Resources (Unity engine): loads text files from <base>/Resources, blank prefabs for components and blank art objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets by path: a file under &lt;AppContext.BaseDirectory&gt;/Resources as a TextAsset; for a
    /// component type a blank prefab (a GameObject outside the scenes) holding it (or the type derived
    /// from it that is named like the asset, which an abstract type requires); for ScriptableObject
    /// and art types (Sprite, Texture2D, AudioClip...) a new blank instance named after the path.
    /// The same path and type return the same object until unloaded.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string key = systemTypeInstance.FullName + "|" + path;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached)
            {
                return cached;
            }
            Object loaded = LoadUncached(path, systemTypeInstance);
            if (loaded != null)
            {
                s_cache[key] = loaded;
            }
            return loaded;
        }

        /// <summary>The assets of a folder under Resources (text files only), by file name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> assets = new List<T>();
            string directory = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
            if (!Directory.Exists(directory))
            {
                return assets.ToArray();
            }
            string[] files = Directory.GetFiles(directory);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                T asset = Load(path + "/" + Path.GetFileNameWithoutExtension(file), typeof(T)) as T;
                if (asset != null)
                {
                    assets.Add(asset);
                }
            }
            return assets.ToArray();
        }

        private static Object LoadUncached(string path, Type type)
        {
            string assetName = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null)
                {
                    TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                    asset.name = assetName;
                    return asset;
                }
                return null;
            }
            if (typeof(Component).IsAssignableFrom(type) && (type.IsAbstract || type.Name != assetName))
            {
                Type named = FindComponentType(type, assetName);
                if (named == null && type.IsAbstract)
                {
                    return null;
                }
                type = named ?? type;
            }
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                GameObject prefab = new GameObject(assetName, type == typeof(RectTransform));
                prefab._isAsset = true;
                return prefab.AddComponent(type);
            }
            if (type == typeof(GameObject))
            {
                GameObject prefab = new GameObject(assetName, false);
                prefab._isAsset = true;
                return prefab;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                ScriptableObject scriptable = ScriptableObject.CreateInstance(type);
                scriptable.name = assetName;
                return scriptable;
            }
            if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = assetName;
                return art;
            }
            return null;
        }

        /// <summary>The loaded type derived from baseType whose name is the asset name, or null.</summary>
        private static Type FindComponentType(Type baseType, string assetName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type candidate in types)
                {
                    if (candidate != null && candidate.Name == assetName && !candidate.IsAbstract && baseType.IsAssignableFrom(candidate))
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
            string directory = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(directory))
            {
                return null;
            }
            foreach (string candidate in Directory.GetFiles(directory, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(candidate) == name && !candidate.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    return candidate;
                }
            }
            return null;
        }

        /// <summary>Forgets a loaded asset; a later Load gives a fresh one.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> pair in s_cache)
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    keys.Add(pair.Key);
                }
            }
            foreach (string key in keys)
            {
                s_cache.Remove(key);
            }
        }

        /// <summary>Nothing is held that is not referenced; completes at once.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }

        internal static void ResetCache()
        {
            s_cache.Clear();
        }
    }
}
