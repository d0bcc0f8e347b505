/*
 * Keeps a case-insensitive registry of sprite names read from a comma-separated Resources text
 * asset. It loads each sprite from the Resources "Sprites/" folder only when first requested, and
 * counts references to it. The static constructor fills the registry with empty entries on first
 * use of the class. GetSprite loads on demand and increments the count, while ReturnSprite
 * decrements it and unloads the asset at zero. A finalizer object held in a static field calls
 * Unload, which unloads loaded sprites and empties the registry.
 */
using Prinelix.Utilities;
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Prinelix
{
	public static class SpriteDictionary
	{
		#region fields

		public const string SPRITE_ASSETS_LIST_FILE_NAME = "Sprites/SpriteAssetList";
		public const string SPRITE_ASSETS_PATH = "Sprites/";

		/// <summary>
		/// Instance whose finalizer calls Unload; this static field keeps it alive as long as the
		/// class.
		/// </summary>
		private static readonly SpriteDictionaryFinalizer _finalizer;

		private static Dictionary<string, SpriteRef> _sprites = new Dictionary<string, SpriteRef>(StringComparer.CurrentCultureIgnoreCase);

		private static bool _initialzed = false;

		#endregion fields

		#region constructors

		static SpriteDictionary()
		{
			_finalizer = new SpriteDictionaryFinalizer();

			Load();
		}

		#endregion constructors

		#region methods

		private static void Load()
		{
			if (_initialzed)
			{
				return;
			}

			var spriteAssetsList = Resources.Load<TextAsset>(SPRITE_ASSETS_LIST_FILE_NAME);

			// Names are split on commas with no trimming, so surrounding spaces become part of the
			// key.
			var spritesNames = spriteAssetsList.text.Split(',');

			foreach (var spriteName in spritesNames)
			{
				// Dictionary.Add throws on an existing key, so repeated names in the list are
				// skipped.
				if (_sprites.ContainsKey(spriteName))
				{
					continue;
				}

				_sprites.Add(spriteName, new SpriteRef());
			}

			Resources.UnloadAsset(spriteAssetsList);

			_initialzed = true;
		}

		private static void Unload()
		{
			foreach (var sprite in _sprites)
			{
				var spriteTemp = sprite.Value?.Sprite;
				if (!BravaNia.IsNullOrDestroyed(spriteTemp))
				{
					Resources.UnloadAsset(spriteTemp);
				}
			}

			_sprites.Clear();

			_initialzed = false;
			Debug.Log($"{nameof(SpriteDictionary)}::{nameof(Unload)}:: Success.");
		}

		public static Sprite GetSprite(string spriteName)
		{
			// A name missing from the list returns null without trying to load, even if the asset
			// exists.
			_sprites.TryGetValue(spriteName, out var spriteRef);
			if (spriteRef != null)
			{
				if (BravaNia.IsNullOrDestroyed(spriteRef.Sprite))
				{
					// For example, "Coin" loads "Sprites/Coin"; if the load fails, nothing is
					// counted and null is returned.
					var spriteFromResources = Resources.Load<Sprite>(SPRITE_ASSETS_PATH + spriteName);
					if (spriteFromResources != null)
					{
						spriteRef.Sprite = spriteFromResources;
						spriteRef.Refs++;
						return spriteRef.Sprite;
					}
				}
				else
				{
					spriteRef.Refs++;
					return spriteRef.Sprite;
				}
			}

			return null;
		}

		public static void ReturnSprite(Sprite sprite)
		{
			if (sprite == null)
			{
				return;
			}

			// The lookup uses the sprite's asset name, so it must match a listed name (case is
			// ignored).
			_sprites.TryGetValue(sprite.name, out var spriteRef);
			if (spriteRef != null)
			{
				spriteRef.Refs--;
				// Each GetSprite should be matched by one ReturnSprite; at zero the asset is
				// unloaded and the next GetSprite reloads it.
				if (spriteRef.Refs == 0 && spriteRef.Sprite != null)
				{
					Resources.UnloadAsset(spriteRef.Sprite);
					spriteRef.Sprite = null;
				}
			}
		}

		#endregion methods

		#region inner types

		private sealed class SpriteDictionaryFinalizer
		{
			~SpriteDictionaryFinalizer()
			{
				Unload();
			}
		}

		private class SpriteRef
		{
			public Sprite Sprite;
			public int Refs;
		}

		#endregion inner types
	}
}
