/*
 * Base asset for slot arrangements. `Elements` caps how many views `DoLayout` positions, and
 * subclasses decide where they go.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class HotkeyLayout : ScriptableObject
	{
		[SerializeField] private int _elements;
		
		public int Elements => _elements;

		public abstract void DoLayout(IList<HotkeyElementView> hotkeyElements);
	}
}
