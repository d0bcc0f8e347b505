/*
 * Keeps one GameUI in a static field and looks up its serialized components by their exact runtime
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.UI
{
	public class GameUI : MonoBehaviour
	{
		private static GameUI _Instance;

		[SerializeField]
		private List<MonoBehaviour> _components;

		private void Awake()
		{
			// A second GameUI passes its own game object to BravaNia.Destroy; only the first one
			// registers.
			if (GameUI._Instance != null)
			{
				BravaNia.Destroy<GameObject>(base.gameObject);
			}
			else
			{
				GameUI._Instance = this;
			}
		}

		private void OnDestroy()
		{
			// Only the registered instance clears the field, so tearing down a duplicate does not
			// unset the live one.
			if (GameUI._Instance != this)
			{
				return;
			}
			GameUI._Instance = null;
		}

		public static T GetUIComponent<T>() where T : Component
		{
			// GetType() must equal T exactly, so subclasses of T are not found. With no instance
			// or no match, the result is null.
			return (((object)GameUI._Instance == null) ? null : GameUI._Instance._components.FirstOrDefault((MonoBehaviour thing) => thing.GetType() == typeof(T))) as T;
		}
	}
}
