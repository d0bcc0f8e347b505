using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// Creates one root object on demand and hands out its transform. It is created again if the
	/// old one was destroyed. Unlike NullGameObject it logs nothing.
	/// </summary>
	public class NullTransform
	{
		private static GameObject _Instance;
		public static Transform Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new GameObject("~NullTransform");
				}

				return _Instance.transform;
			}
		}
	}
}
