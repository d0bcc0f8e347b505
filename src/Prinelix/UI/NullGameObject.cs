/*
 * Lazily creates one shared placeholder object at the origin as the first root sibling, and logs
 * an error on every access, including later ones.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class NullGameObject
	{
		private static GameObject _Instance;
		public static GameObject Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new GameObject("~NullGameObject");
					_Instance.transform.SetAsFirstSibling();
					_Instance.transform.position = Vector3.zero;
					_Instance.transform.rotation = Quaternion.identity;
				}
				
				Debug.LogError("NullGameObject:: ");
                
				return _Instance;
			}
		}
	}
}
