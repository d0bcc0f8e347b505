/*
 * Places up to `Elements` slot views a quarter turn apart, clockwise from the top, at
 * `_elementRadius`. For example, i=1 lands at (r,0) and i=2 at (0,-r).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
	public class DPadHotkeyLayout : HotkeyLayout
	{
		[SerializeField] private float _elementRadius = 0;
		
		public override void DoLayout(IList<HotkeyElementView> hotkeyElements)
		{
			int count = Mathf.Min(Elements, hotkeyElements.Count);
			for(int i = 0; i < count; i++)
			{
				var element = hotkeyElements[i];
				
				float angle = (Mathf.PI / 2) * i;

				float x = Mathf.Sin(angle);
				float y = Mathf.Cos(angle);
				
				element.transform.localPosition = new Vector3(x, y, 0) * _elementRadius;
			}
		}
	}
}
