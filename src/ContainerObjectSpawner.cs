/*
 * Holds inspector-set spawn slots, each a transform with candidate prefabs and rarity values plus
 * a hidden occupied flag, exposed read-only.
 */
using System;
using UnityEngine;

public class ContainerObjectSpawner : MonoBehaviour
{
	[Serializable]
	public class Slot
	{
		public Transform slot;

		public SlotItem[] items;

		[HideInInspector]
		public bool occupied;
	}

	[Serializable]
	public class SlotItem
	{
		public GameObject prefab;

		public float rarity;
	}

	[SerializeField]
	private Slot[] _objectSlots;

	public Slot[] objectSlots => _objectSlots;
}
