/*
 * Rebuilds the objects of an editor map from JSON in an MEC coroutine, and implements ILoader with
 * its own action lists and IsLoading flag. Each child of the data names a prefab in its prefab
 * field. The first matching reference in the level editor's MapObjectReferences is cloned into the
 * editor's ObjectDumpContainer, and then the saved Transform is applied to the clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Smooth.Slinq;
using Prinelix.Serialization.Json;
using Prinelix.Serialization;

public class MapLoader : ILoader
{
	public IList <System.Action> DeferredLoading { get { return _deferredLoading; } }
	public IList <System.Action> PostLoading { get { return _postLoading; } }
	public IList <System.Action> PhysicalLoading { get { return _physicalLoading; } }

	public bool IsLoading { get; set; }

	#region LOAD STATE MANAGEMENT

	private List <System.Action> _deferredLoading = new List<System.Action>();
	private List <System.Action> _postLoading = new List<System.Action>();
	private List <System.Action> _physicalLoading = new List<System.Action>();

	#endregion

	/// <summary>
	/// Starts the sequence and returns its handle, so the caller can wait on it or kill it.
	/// </summary>
	public MEC.CoroutineHandle LoadMap( JObject data )
	{
		return MEC.Timing.RunCoroutine ( LoadMap_Sequence ( data ) );
	}

	public IEnumerator <float> LoadMap_Sequence( JObject data )
	{
		// Editor objects are initialized and a frame passes before any prefab lookup.
		Prinelix.Singleton <LE_LevelEditor.LE_LevelEditorMain>.Instance.InitializeObjects();
		yield return 0;

		// Clones are spread 50 units apart along z from (0, 5000, 0): the first sits at z 0 and
		// the second at z 50, unless their saved Transform moves them.
		var position = new Vector3( 0, 5000, 0 );

		if ( data != null && !data.IsNull() )
		{
			data.Children.Slinq()
			.ForEach ( itemData =>
			{
				var prefabId_ = itemData.GetField ( "prefab" );

				if ( !prefabId_ )
				{
					Debug.LogError ( "MapLoader::LoadMap:: Error loading. No prefab id field found for object data." );
				}
				else
				{
					var prefabId = prefabId_.GetValue <string>();

					if ( string.IsNullOrEmpty ( prefabId ) )
						Debug.LogError ( "MapLoader::LoadMap:: Error loading instantiated object with empty prefab id." );
					else
					{
						GameObject instantiation = null;

						// Linear search in which the first reference with an equal PrefabId wins,
						// so duplicate ids resolve to the earliest one.
						foreach ( var reference in Prinelix.Singleton <LE_LevelEditor.LE_LevelEditorMain>.Instance.MapObjectReferences )
						{
							if ( reference.PrefabId == prefabId )
							{
								instantiation = UnityEngine.Object.Instantiate ( reference.gameObject );
								// Drops the (Clone) suffix that Unity appends, so the name matches
								// the prefab's.
								instantiation.name = instantiation.name.Replace ( "(Clone)", string.Empty );
								break;
							}
						}

						if ( instantiation != null )
						{
							instantiation.transform.position = position;
							instantiation.transform.parent = Prinelix.Singleton <LE_LevelEditor.LE_LevelEditorMain>.Instance.ObjectDumpContainer;

							// The slot advances only for objects that were instantiated.
							position += new Vector3 ( 0, 0, 50 );

							try
							{
								// A failure while applying the Transform is logged, and the loop
								// goes on with the next item.
								var data_ = itemData.GetField ( "Transform" );
								JSerializer.DeserializeInto ( data_, instantiation.gameObject.transform );
							}
							catch ( Exception exception )
							{
								Debug.LogError ( "MapLoader::LoadMap:: Error loading editor object. Object has now been destroyed. \n\nName: " + instantiation.name + "\nMessage: " + exception );
							}
						}
						else
						{
							Debug.LogError ( "mapLoader:: Error loading object " + prefabId + " :: no object to be instantiated!" );
						}
					}
				}
			});
		}
		else
		{
			Debug.LogError ( "mapLoader:: Error loading map data:: no data!" );
		}
	}
}
