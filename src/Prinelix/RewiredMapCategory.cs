/*
 * Integer ids of Rewired map categories. Unlike RewiredAction, these constants carry no
 * ActionIdFieldInfo attribute, and their values do not follow declaration order.
 */
using System;
using Rewired.Dev;
using UnityEngine;

namespace Prinelix
{
	public static class RewiredMapCategory
	{
		#region Action map categories

		public const int Default = 0;

		/// <summary>
		/// Intro is 9 yet is declared second. Dialogue, at 16, is the largest value here.
		/// </summary>
		public const int Intro = 9;

		public const int Watch = 3;

		public const int Inventory = 1;

		public const int Quick_Crafting = 6;

		public const int Crafting = 4;

		public const int Menu = 8;

		public const int Dialogue = 16;

		public const int Vehicle = 10;

		public const int Map_Editor = 11;

		public const int Fire_Lighter = 13;

		public const int Dragging = 14;

		public const int Placing = 15;

        #endregion
    }
}
