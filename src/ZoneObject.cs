using UnityEngine;

/// <summary>
/// Simple reference wrapper for a generation object. Wrapped in the class so its more readable in the inspector. Float value can be used also to determine rarity of spawn etc....
/// </summary>
public class ZoneObject
{
	//--------------------------------------------------------------
	// INSPECTOR PROPERTIES
	//--------------------------------------------------------------

	[SerializeField]
	private IGenerationObject _obj;

	/// <summary>
	/// A relative weight against the other entries in the same group, not a percent. An entry of 50
	/// beside one of 25 is picked twice as often.
	/// </summary>
	[SerializeField]
	private float _rarity = 50f;

	//--------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------

	public IGenerationObject Obj
	{
		get
		{
			return _obj;
		}
	}

	public float Rarity
	{
		get
		{
			return _rarity;
		}
	}
}
