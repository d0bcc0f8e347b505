/*
 * Provides base classes for MonoBehaviours that save to and load from a JObject. SaveableReference
 * writes the object's name and a GUID reference id that is created lazily. SaveablePrefab adds the
 * prefab id that LoadPrefabFromJData reads to choose which prefab to instantiate.
 */
using System;
using Prinelix.Serialization.Json;
using UnityEngine;

public abstract class Saveable : MonoBehaviour, ISaveable
{
	public abstract JObject Save();

	public abstract void Load(JObject data);
}

public abstract class SaveableReference : Saveable, ISaveableReference
{
	private string _referenceId = string.Empty;

	public string ReferenceId
	{
		get
		{
			// A GUID is created on first read and then kept. Load or the setter can replace it.
			if (string.IsNullOrEmpty(_referenceId))
			{
				_referenceId = Guid.NewGuid().ToString();
			}

			return _referenceId;
		}

		set
		{
			_referenceId = value;
		}
	}

	public override JObject Save()
	{
        JObject data = new JObject();
        data.AddField("name", JSerializer.Serialize(gameObject.name));
        data.AddField("reference", JSerializer.Serialize(ReferenceId));

        return data;
	}

	public override void Load(JObject data)
	{
        JObject reference = data.GetField("reference");
        // Without a "reference" field the current id stays, and the "name" field is never read
        // back.
        if (reference != null)
        {
			_referenceId = reference.GetValue<string>();
        }
    }
}

public abstract class SaveablePrefab : SaveableReference, ISaveablePrefab, IGenerationObject, Prinelix.IMapEditorObject
{
	/// <summary>
	/// Serialized so the id stays stored on the asset and is copied by Instantiate, while being
	/// hidden in the inspector.
	/// </summary>
	[SerializeField, HideInInspector]
	private string _prefabId = string.Empty;

	public string PrefabId
	{
		get { return _prefabId; }
		set { _prefabId = value; }
	}

	public virtual void OnCustomMapLoaded() { }

	public override JObject Save()
	{
        JObject data = base.Save();
        data.AddField("prefab", JSerializer.Serialize(_prefabId));

        return data;
	}

	/// <summary>
	/// Explicit interface implementation that returns the component's own GameObject.
	/// </summary>
	GameObject IGenerationObject.gameObject
	{
		get { return base.gameObject; }
	}
}

public class VersionException : Exception
{
	public VersionException(string message) : base(message) { }
}
