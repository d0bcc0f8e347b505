using System.Collections;
using UnityEngine;

namespace Prinelix.Utilities
{
	/// <summary>
	/// Runs coroutines for code that is not a MonoBehaviour, on one hidden object that is made on
	/// first use and kept across scene loads.
	/// </summary>
	public class CoroutineHelper : MonoBehaviour
	{
		private static CoroutineHelper _instance;

		public static new Coroutine StartCoroutine(IEnumerator routine)
		{
			if (_instance == null)
			{
				GameObject host = new GameObject("CoroutineHelper");
				DontDestroyOnLoad(host);
				_instance = host.AddComponent<CoroutineHelper>();
			}

			return ((MonoBehaviour)_instance).StartCoroutine(routine);
		}
	}
}
