/*
 * Resets the first `Elements` slot views, capped at the list's count, to zero local position and
 * identity rotation. Any remaining views are left unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
	public class KeyboardHotkeyLayout : HotkeyLayout
	{
		public override void DoLayout(IList<HotkeyElementView> hotkeyElements)
		{
			int count = Mathf.Min(Elements, hotkeyElements.Count);
			for(int i = 0; i < count; i++)
			{
				var element = hotkeyElements[i];

				element.transform.localPosition = Vector3.zero;
				element.transform.localRotation = Quaternion.identity;
			}
		}
	}
}
