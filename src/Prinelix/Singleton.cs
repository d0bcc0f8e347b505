using UnityEngine;

namespace Prinelix
{
	/// <summary>
	/// A MonoBehaviour of which the scene holds one: Instance finds it and keeps it until it is
	/// destroyed.
	/// </summary>
	public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null && !Game.IsQuitting)
				{
					_instance = FindObjectOfType<T>();
				}

				return _instance;
			}
		}

		protected virtual void OnDestroy()
		{
			if (_instance == this)
			{
				_instance = null;
			}
		}
	}
}
