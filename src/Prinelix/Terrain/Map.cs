/*
 * Holds a serializable map: editor metadata, the placed objects as JSON, and a heightmap grid.
 * MapEditorData fills its defaults at construction, including a new GUID id, the current build
 * version and the creation date. The preview textures and the Valid flag are NonSerialized, so
 * only the preview bytes are saved.
 */
using System;

using Prinelix.Serialization.Json;

namespace Prinelix.Terrain
{
	[Serializable]
	public class Map
	{
		public MapEditorData EditorData;
		public JObject ObjectData;
		public float[,] HeightmapData;

		public Map()
		{
			EditorData = new MapEditorData();
		}

		/// <summary>
		/// A map is custom when its id lacks INTERNAL_PROCEDURAL; a null EditorData counts as not
		/// custom.
		/// </summary>
		public bool IsCustomMap()
		{
			bool isCustom =
				EditorData != null
				&& !EditorData.Id.Contains ( "INTERNAL_PROCEDURAL" );

			return isCustom;
		}
	}

	[Serializable]
	public class MapEditorData
	{
		public string Id = Guid.NewGuid().ToString();
		public int VersionNumber;
		public string GameVersionNumber = global::BuildInformation.BuildVersion.ToPaddedString();
		public byte[] LargePreviewImageBytes;

		[NonSerialized]
		public UnityEngine.Texture2D LargePreviewImage;

		[NonSerialized]
		public UnityEngine.Texture2D SmallPreviewImage;

		public global::Zone.BiomeType Biome = global::Zone.BiomeType.ISLAND;

		public string Name = "NEW MAP";
		public string Author = "BravaNia";
		public string Description = "A short description goes here.";
		/// <summary>
		/// Formatted in the current culture's short date pattern when the object is constructed.
		/// </summary>
		public string DateCreated = DateTime.Now.ToShortDateString();
		public string DateEdited = "--";
		public string DateAdded = "--";
		public string Status = "--";

		[NonSerialized]
		public bool Valid = true;
	}
}
