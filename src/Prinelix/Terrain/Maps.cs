/*
 * Saves, loads, checks and deletes maps, each stored as a folder of three files: editor data
 * written with BinaryFormatter, object data written as text, and a heightmap of 16-bit samples.
 * LoadMaps walks a set of folders and calls ValidateMapFolder then LoadMap for each, building up a
 * LoadingResult instead of throwing. LoadDefaultMaps, LoadLocalMaps and LoadRemoteMaps feed it
 * folder lists and store what loads in three static lists, which AllMapList joins. SaveMap and
 * LoadMap must agree on file names and on the heightmap's size and sample order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

using Prinelix;
using Prinelix.Utilities;
using Prinelix.Serialization.Json;

namespace Prinelix.Terrain
{
    public static class Maps
    {
        public static readonly string LOCAL_MAPS_FOLDER_PATH = FilePath.LOCAL_MAPS_FOLDER;
        public static readonly string DEFAULT_MAPS_FOLDER_PATH = FilePath.DEFAULT_MAPS_FOLDER;

        public const string MAP_EXTENSION = ".map";

        public const string MAP_PREFIX = "MAP_";
        public const string MAP_EDITOR_SUFFIX = "_EDITOR";
        public const string MAP_OBJECT_SUFFIX = "_OBJECT";
        public const string MAP_HEIGHT_SUFFIX = "_HEIGHT";

        public const string MAP_PROCEDURAL_ID = "INTERNAL_PROCEDURAL";

        public const string MAP_MISSION_ID = "INTERNAL_MISSION";

        /// <summary>
        /// Filled by LoadDefaultMaps. It is replaced only when at least one map loads, so a failed
        /// reload keeps the earlier list.
        /// </summary>
        private static List<Map> _defaultMapList = new List<Map>();

        /// <summary>
        /// Filled by LoadRemoteMaps and replaced under the same rule as the default list.
        /// </summary>
        private static List<Map> _remoteMaps = new List<Map>();

        /// <summary>
        /// Cleared on every LoadLocalMaps call, so a failed local load leaves it empty.
        /// </summary>
        private static List<Map> _userMapList = new List<Map>();

        /// <summary>
        /// Returned as IList, so callers can change the backing list directly.
        /// </summary>
        public static IList<Map> DefaultMapList
        {
            get { return _defaultMapList; }
        }

        public static IEnumerable<Map> RemoteMaps
        {
            get { return _remoteMaps; }
        }

        public static IEnumerable<Map> UserMapList
        {
            get { return _userMapList; }
        }

        public static IEnumerable<Map> AllMapList
        {
            // Concat is lazy, so enumerating later shows the lists as they are at that moment,
            // with default maps first, then user maps, then remote maps.
            get { return _defaultMapList.Concat(_userMapList).Concat(_remoteMaps); }
        }

        /// <summary>
        /// The binder lets a map editor file resolve only to MapEditorData and its biome. Any
        /// other type name throws, and LoadMap reports that as a failed load.
        /// </summary>
        private sealed class MapEditorDataBinder : SerializationBinder
        {
            /// <summary>
            /// Only the full type name is compared; assemblyName plays no part in the match.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(MapEditorData).FullName)
                {
                    return typeof(MapEditorData);
                }

                if (typeName == typeof(global::Zone.BiomeType).FullName)
                {
                    return typeof(global::Zone.BiomeType);
                }

                throw new SerializationException("Unexpected type in map editor file: " + typeName);
            }
        }

        /// <summary>
        /// As an explicit static constructor, this runs before the first use of any Maps member, so
        /// the variable is set before any serializer here runs.
        /// </summary>
        static Maps() 
        {
            // Sets serialization to be readable by all versions
            Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
        }

        /// <summary>
        /// Creates the local maps folder if it is missing. An IO or permission error becomes a
        /// failed LoadingResult carrying a message key and the exception text, instead of an
        /// exception.
        /// </summary>
        private static LoadingResult CreateMapFolders()
        {
            try
            {
                if (!Directory.Exists(LOCAL_MAPS_FOLDER_PATH))
                {
                    Directory.CreateDirectory(LOCAL_MAPS_FOLDER_PATH);
                }
            }
            catch (Exception e)
            {
                return new LoadingResult()
                {
                    Message = string.Format("{0} {1}", "MAP_MSG_MAP_DIR_NOT_FOUND", e.Message),
                    Succeeded = false
                };
            }

            return new LoadingResult
                    {
                        Succeeded = true,
                    };
        }

        /// <summary>
        /// Given folder ".../MAP_Foo" and name "MAP_Foo", this needs MAP_Foo_EDITOR.map,
        /// MAP_Foo_OBJECT.map and MAP_Foo_HEIGHT.map all to exist. It checks only that they exist,
        /// not their contents.
        /// </summary>
        public static bool ValidateMapFolder(string mapPath, string mapName)
        {
            return File.Exists(PathTools.Combine(mapPath, mapName + MAP_EDITOR_SUFFIX + MAP_EXTENSION)) && 
                File.Exists(PathTools.Combine(mapPath, mapName + MAP_OBJECT_SUFFIX + MAP_EXTENSION)) && 
                File.Exists(PathTools.Combine(mapPath, mapName + MAP_HEIGHT_SUFFIX + MAP_EXTENSION));
        }

        public static bool ValidateMapName(string mapName)
        {
            return !Directory.Exists(LOCAL_MAPS_FOLDER_PATH + MAP_PREFIX + mapName.FormatNameForSave());
        }

        public static void SaveMap(Map map, string directoryPath)
        {
            // The folder name and all three file names share this prefix. LoadMaps later reads the
            // folder name back as mapName to rebuild the file names.
            string folderName = MAP_PREFIX + map.EditorData.Id.FormatNameForSave();
            string folder = PathTools.Combine(directoryPath, folderName);

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Map Editor Data Save
            try
            {
                string mapEditorName = folderName + MAP_EDITOR_SUFFIX + MAP_EXTENSION;
                string mapEditorPath = PathTools.Combine(folder, mapEditorName);

                // FileMode.Create truncates an existing file, so saving again over the same Id
                // overwrites it. Each of the three writes rethrows after logging, so files written
                // before a failure stay on disk.
                using (FileStream mapfile = new FileStream(mapEditorPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    // Binary Serialized data
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(mapfile, map.EditorData);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Map::SaveMap:: Error saving map editor data: " + e.Message);
                throw;
            }

            // Map Object Data Save
            try
            {
                string mapObjectName = folderName + MAP_OBJECT_SUFFIX + MAP_EXTENSION;
                string mapObjectPath = PathTools.Combine(folder, mapObjectName);

                using (FileStream mapfile = new FileStream(mapObjectPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    // StreamWriter allows JObject to write Json straight to file stream
                    using (StreamWriter sw = new StreamWriter(mapfile))
                    {
                        sw.Write(map.ObjectData.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Map::SaveMap:: Error saving map object data: " + e.Message);
                throw;
            }

            // Map Heightmap Data Save
            try
            {
                string mapHeightmapName = folderName + MAP_HEIGHT_SUFFIX + MAP_EXTENSION;
                string mapHeightmapPath = PathTools.Combine(folder, mapHeightmapName);

                using (FileStream mapfile = new FileStream(mapHeightmapPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (BinaryWriter writer = new BinaryWriter(mapfile))
                    {
                        // The writer and LoadMap must use the same 257 by 257 size and the same
                        // x-outer, y-inner order, because the file holds only raw samples with no
                        // header: 66049 ushorts, 132098 bytes.
                        var xResolution = 257;
                        var yResolution = 257;
                        for (int x = 0; x < xResolution; x++)
                        {
                            for (int y = 0; y < yResolution; y++)
                            {
                                // Quantize the heightmap from float32 to ushort16
                                //  before it's saved to disk.
                                if (map.HeightmapData[x, y] > 1f)
                                {
                                    map.HeightmapData[x, y] = 1f;
                                }
                                if (map.HeightmapData[x, y] < 0f)
                                {
                                    map.HeightmapData[x, y] = 0f;
                                }
                                // The cast truncates. For example, 0.5 * 65535 = 32767.5 is stored
                                // as 32767, 1.0 becomes 65535 and 0.0 becomes 0.
                                ushort s = (ushort) (map.HeightmapData[x, y] * ushort.MaxValue);
                                writer.Write(s);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Map::SaveMap:: Error saving map heightmap data: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Loads the editor data, then optionally checks the version, then loads the object data
        /// and finally the heightmap. The first failure is logged and rethrown, so callers either
        /// get a complete Map or an exception.
        /// </summary>
        public static Map LoadMap(string mapPath, string mapName, bool checkVersion = false)
        {
            Map map = new Map();

            // Map Editor Data Load
            try
            {
                string mapEditorName = mapName + MAP_EDITOR_SUFFIX + MAP_EXTENSION;
                string mapEditorPath = PathTools.Combine(mapPath, mapEditorName);

                using (FileStream mapfile = new FileStream(mapEditorPath, FileMode.Open, FileAccess.Read))
                {
                    // Binary Serialized data
                    BinaryFormatter bf = new BinaryFormatter();
                    // With the binder, any type in the file other than MapEditorData or the biome
                    // enum makes Deserialize throw. The catch below logs and rethrows that.
                    bf.Binder = new MapEditorDataBinder();

                    MapEditorData mapEditorData = (MapEditorData)bf.Deserialize(mapfile);
                    map.EditorData = mapEditorData;

                    // LoadImage resizes the 1x1 texture to the size of the decoded image, so the
                    // starting size does not matter.
                    Texture2D texture = new Texture2D(1, 1);
                    UnityEngine.ImageConversion.LoadImage(texture, map.EditorData.LargePreviewImageBytes);
                    // Display map better
                    texture.wrapMode = TextureWrapMode.Clamp;
                    map.EditorData.LargePreviewImage = texture;

                    // Valid is set only after deserialization and preview decoding have both
                    // succeeded.
                    map.EditorData.Valid = true;
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Map::LoadMap:: Error loading map editor data:\n\n" + e.Message);
                throw;
            }

            if (checkVersion)
            {
                try
                {
                    // A null GameVersionNumber makes the Version constructor throw
                    // ArgumentNullException, which is caught below. A malformed string throws a
                    // different exception that is not caught here, so it passes to the caller as
                    // is.
                    var vMap = new System.Version(map.EditorData.GameVersionNumber);
                    if (!SaveManager.ValidateVersionNumber(vMap))
                    {
                        throw new VersionException(String.Format("Map [{0}] is out of date and no longer supported.", map.EditorData.Name));
                    }
                } 
                catch(ArgumentNullException)
                {
                    // Maps without a GameVersionNumber are no longer supported
                    throw new VersionException(String.Format("Map [{0}] is out of date and no longer supported.", map.EditorData.Name));
                }
            }

            // Map Object Data Load
            try
            {
                string mapObjectName = mapName + MAP_OBJECT_SUFFIX + MAP_EXTENSION;
                string mapObjectPath = PathTools.Combine(mapPath, mapObjectName);

                using (FileStream mapfile = new FileStream(mapObjectPath, FileMode.Open, FileAccess.Read))
                {
                    // StreamReader allows the buffer to read straight into the JObject
                    using (StreamReader sr = new StreamReader(mapfile))
                    {
                        try
                        {
                            // A JSerializerException is logged here with its bare message, then
                            // logged again by the outer catch with the map context before it
                            // reaches the caller.
                            var objectData = new JObject(sr.ReadToEnd());
                            map.ObjectData = objectData;
                        }
                        catch (JSerializerException e)
                        {
                            UnityEngine.Debug.LogError(e.Message );
                            throw;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Map::LoadMap:: Error loading map object data:\n\n" + e.Message);
                throw;
            }

            // Map Heightmap Data Load
            try
            {
                string mapHeightmapName = mapName + MAP_HEIGHT_SUFFIX + MAP_EXTENSION;
                string mapHeightmapPath = PathTools.Combine(mapPath, mapHeightmapName);
                using (FileStream mapfile = new FileStream(mapHeightmapPath, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(mapfile))
                    {
                        reader.BaseStream.Seek(0, SeekOrigin.Begin);
                        var xResolution = 257;
                        var yResolution = 257;
                        // A file shorter than 132098 bytes makes ReadUInt16 throw
                        // EndOfStreamException, which the catch reports as a heightmap load error.
                        // Extra trailing bytes are ignored.
                        var data = new float[xResolution, yResolution];
                        for (int x = 0; x < xResolution; x++)
                        {
                            for (int y = 0; y < yResolution; y++)
                            {
                                ushort s = reader.ReadUInt16();
                                // The inverse of the save step: the stored 32767 comes back as
                                // 32767 / 65535 ≈ 0.499992, so a save and load round trip can lose
                                // up to about 1/65535.
                                data[x, y] = (((float)s) / ushort.MaxValue);
                            }
                        }
                        map.HeightmapData = data;

                        // Grab heightmap image for preview
                        if(map.EditorData.Biome == Zone.BiomeType.MISSION)
                        {
                            map.EditorData.SmallPreviewImage = Resources.Load("Icons/WorldMap_Icon_Mission") as Texture2D;
                        }
                        else
                        {
                            map.EditorData.SmallPreviewImage = MapTools.CreateHeightmapTexture(data);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Map::LoadMap:: Error loading map heightmap data:\n\n" + e.Message);
                throw;
            }

            return map;
        }
        
        public static IEnumerable<Map> LoadDefaultMaps(out LoadingResult result)
        {
            // GetDirectories throws if the defaults folder is missing, and that exception is not
            // caught in this method.
            string[] directories = Directory.GetDirectories(DEFAULT_MAPS_FOLDER_PATH);

            var loadResult = LoadMaps(directories, out result);

            // In practice the list is replaced only when loadResult holds at least one map. If
            // every map fails, the earlier default maps are kept and returned, and the failure is
            // reported through result.
            if (result.Succeeded || loadResult.Count > 0)
            {
                if (loadResult.Count > 0)
                {
                    _defaultMapList.Clear();
                    _defaultMapList.AddRange(loadResult);
                }
            }

            return _defaultMapList;
        }

        public static IEnumerable<Map> LoadLocalMaps(out LoadingResult result)
        {
            // Unlike the default and remote lists, this one is cleared before loading, so a failed
            // load returns an empty list.
            _userMapList.Clear();

            // If the folder cannot be created, the method returns early with the failed result
            // from CreateMapFolders and never calls LoadMaps.
            result = CreateMapFolders();
            if (!result.Succeeded)
            {
                return _userMapList;
            }

            string[] directories = Directory.GetDirectories(LOCAL_MAPS_FOLDER_PATH);

            var loadResult = LoadMaps(directories, out result);

            if (result.Succeeded || loadResult.Count > 0)
            {
                if (loadResult.Count > 0)
                {
                    _userMapList.AddRange(loadResult);
                }
            }

            return _userMapList;
        }

        public static IEnumerable<Map> LoadRemoteMaps(IEnumerable<string> paths, out LoadingResult result)
        {
            var loadResult = LoadMaps(paths, out result);

            if (result.Succeeded || loadResult.Count > 0)
            {
                if(loadResult.Count > 0)
                {
                    _remoteMaps.Clear();
                    _remoteMaps.AddRange(loadResult);
                }
            }

            return _remoteMaps;
        }

        /// <summary>
        /// Returns every map that loaded, even when others failed. result.Succeeded is false if any
        /// folder failed, and Message collects one entry per failure, appended in folder order.
        /// </summary>
        private static IList<Map> LoadMaps(IEnumerable<string> paths, out LoadingResult result)
        {
            var loadedMaps = new List<Map>();
            result = new LoadingResult()
            {
                Succeeded = true
            };

            try
            {
                foreach (var directory in paths)
                {
                    // The folder's own name is taken as the file prefix, which matches what
                    // SaveMap writes, so folders saved under a name other than SaveMap's naming
                    // fail the file check.
                    string mapName = Path.GetFileName(directory);

                    if (ValidateMapFolder(directory, mapName))
                    {
                        try
                        {
                            // Passing true means out-of-date maps fail with VersionException here
                            // and are added to the error message, not to the list.
                            var map = LoadMap(directory, mapName, true);
                            loadedMaps.Add(map);
                        }
                        catch(Exception e)
                        {
                            result.Message += string.Format("{0} {1}\n\n{2}", "MAP_MSG_ERROR_LOADING_LOCAL_MAP", mapName, e.Message);
                            result.Succeeded = false;

                            UnityEngine.Debug.LogError("Map::LoadMaps:: " + e.Message);
                        }
                    }
                    else
                    {
                        result.Message += string.Format("{0} {1}", "MAP_MSG_ERROR_LOADING_LOCAL_MAP_FILES_NOT_FOUND", mapName);
                        result.Succeeded = false; 
                        UnityEngine.Debug.LogError(string.Format("Error loading map. Not all files were found: {0}", mapName));
                    }
                }
            }
            catch (Exception e)
            {
                // This catches errors from enumerating paths itself. It uses assignment, not
                // append, so messages from earlier failed folders are replaced.
                result.Message = string.Format("{0} {1}", "MAP_MSG_ERROR_LOADING_LOCAL_MAPS", e.Message);
                result.Succeeded = false;
                UnityEngine.Debug.LogError("Map::LoadMaps:: " + e.Message);
            }

            return loadedMaps;
        }

        public static void DeleteMap(Map map)
        {
            // Rebuilds the same folder path that SaveMap would use under the local folder, so only
            // local user maps are removed this way.
            string localMapPath = PathTools.Combine(LOCAL_MAPS_FOLDER_PATH, MAP_PREFIX + map.EditorData.Id.FormatNameForSave());

            DeleteMapFolder(new[] { localMapPath });
        }

        public static void DeleteMapFolder(string[] folder)
        {
            // Delete files and folder
            try
            {
                // The try wraps the whole loop, so the first folder that fails to delete stops the
                // loop and the rest are not attempted. The error is only logged, never thrown.
                foreach (var f in folder)
                {
                    DeleteFilesInFolder(f);
                    // Directory.Delete without the recursive flag needs an empty folder.
                    // Subfolders, or files that DeleteFilesInFolder could not remove, make it
                    // throw here.
                    Directory.Delete(f);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Map::DeleteMapFolder:: Error deleting map folder: " + e.Message);
            }
        }

        /// <summary>
        /// Removes only the files directly in the folder, not subfolders. Any error ends the loop
        /// and is logged instead of thrown, so the caller's Directory.Delete then fails on what is
        /// left.
        /// </summary>
        private static void DeleteFilesInFolder(string folder)
        {
            try
            {
                var filesInFolder = Directory.GetFiles(folder);
                foreach (var f in filesInFolder)
                {
                    FileInfo fInfo = new FileInfo(f);
                    fInfo.Delete();
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Map::DeleteFilesInFolder:: Error deleting files in folder: " + e.Message);
            }
        }
    }
}
