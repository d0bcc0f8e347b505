/*
 * Serializable wrapper that exposes an assigned scene object's transform and active flag.
 */
using System;
using UnityEngine;

namespace Prinelix.UI
{
	[Serializable]
	public class GameObjectViewAdapter : IGameObjectViewAdapter
	{
		[SerializeField] private GameObject _gameObject;
		
		public Transform Transform { get { return _gameObject.transform; } }

		public bool Active
		{
			// With no object assigned, this reads false and ignores writes.
			get { return _gameObject != null ? _gameObject.activeSelf : false; }
			set { if (_gameObject != null) { _gameObject.SetActive(value); } }
		}
	}
}
