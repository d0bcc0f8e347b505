/*
 * Named constants for Rewired input action ids, so code refers to actions by name instead of raw
 * numbers. The ActionIdFieldInfo attribute from Rewired.Dev tags each constant with a category and
 * a display name that Rewired's editor tooling reads. Constants are grouped by category (Default,
 * Category0, UI), not by value. The ids are neither contiguous nor in declaration order, so
 * position in this list says nothing about a value.
 */
using System;
using Rewired.Dev;
using UnityEngine;

namespace Prinelix
{
	public static class RewiredAction
	{
		#region Actions

		/// <summary>
		/// Declared before Move_Horizontal yet given id 1 against 0. Declaration order carries no
		/// meaning here, and swapping the two values would swap the axes for every caller that uses
		/// these names.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Move Vertical Axis")]
		public const int Move_Vertical = 1;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Move Horizontal Axis")]
		public const int Move_Horizontal = 0;

		/// <summary>
		/// The look axes follow the same pattern: vertical is 3 and horizontal is 2.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Look Vertical Axis")]
		public const int Look_Vertical = 3;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Look Horizontal Axis")]
		public const int Look_Horizontal = 2;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Jump")]
		public const int Jump = 4;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Crouch")]
		public const int Crouch = 5;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Sprint")]
		public const int Sprint = 6;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Use Item")]
		public const int Use_Item = 7;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Drag Item")]
		public const int Drag_Item = 8;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Pickup Item")]
		public const int Pickup_Item = 9;

        /// <summary>
        /// Switch_Item sits between Pickup_Item (9) and Drop_Item (10) but has id 29, so an id
        /// cannot be inferred from its neighbours.
        /// </summary>
        [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Switch Item")]
        public const int Switch_Item = 29;

        [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Drop Item")]
		public const int Drop_Item = 10;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Watch")]
		public const int Watch = 11;

		/// <summary>
		/// The two watch cycle actions are 34 and 40, not adjacent values. A range check from 34 to
		/// 40 would also match Crafting_Navigate_Left (35), Crafting_Navigate_Right (36) and
		/// UI_Escape (39).
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Watch Cycle Forward")]
		public const int Watch_Cycle_Forward = 34;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Watch Cycle Backward")]
		public const int Watch_Cycle_Backward = 40;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Torch")]
		public const int Torch = 15;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Inventory Menu")]
		public const int Inventory_Menu = 12;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Crafting Menu")]
		public const int Crafting_Menu = 13;

		/// <summary>
		/// Navigate left and right are 35 and 36, directly after Watch_Cycle_Forward (34) even
		/// though they belong to crafting.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Crafting Navigate Left")]
		public const int Crafting_Navigate_Left = 35;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Crafting Navigate Right")]
		public const int Crafting_Navigate_Right = 36;

		/// <summary>
		/// Crafting_Menu_Pin takes 78, the id right after Hotkey_0 (77), not one near Crafting_Menu
		/// (13).
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Crafting Menu Pin")]
		public const int Crafting_Menu_Pin = 78;

		/// <summary>
		/// The display name marks Rotate_Object as an axis, like the move and look entries, rather
		/// than a button.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Rotate Object Axis")]
		public const int Rotate_Object = 16;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Free Hands")]
		public const int Free_Hands = 17;

		/// <summary>
		/// The radial menu horizontal and vertical axes are 25 apart from nothing else: 24 and 25,
		/// while the separate navigation axis is 63.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Radial Menu Horizontal Axis")]
		public const int Radial_Menu_Horizontal = 24;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Radial Menu Vertical Axis")]
		public const int Radial_Menu_Vertical = 25;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Radial Menu Navigation Axis")]
		public const int Radial_Menu_Navigation = 63;

		/// <summary>
		/// Fire lighting actions 79 and 80 are the highest ids in this class.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Fire Lighting Action 1")]
		public const int Fire_Lighting_Action_1 = 79;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Fire Lighting Action 2")]
		public const int Fire_Lighting_Action_2 = 80;

		/// <summary>
		/// Hotkeys 1 to 9 map to 67 and then 69 through 76, skipping 68, and Hotkey_0 is 77. A
		/// digit therefore cannot be turned into an id by simple addition: Hotkey_1 is 67, but
		/// Hotkey_2 is 69, not 68.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_1")]
		public const int Hotkey_1 = 67;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_2")]
		public const int Hotkey_2 = 69;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_3")]
		public const int Hotkey_3 = 70;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_4")]
		public const int Hotkey_4 = 71;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_5")]
		public const int Hotkey_5 = 72;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_6")]
		public const int Hotkey_6 = 73;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_7")]
		public const int Hotkey_7 = 74;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_8")]
		public const int Hotkey_8 = 75;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_9")]
		public const int Hotkey_9 = 76;

		[ActionIdFieldInfo(categoryName = "Default", friendlyName = "Hotkey_0")]
		public const int Hotkey_0 = 77;

		/// <summary>
		/// Entries from here through Vehicle_Sail belong to the Rewired category named Category0,
		/// which holds both editor and vehicle actions. The editor move axes X, Y and Z are 43, 45
		/// and 62.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Move X Axis")]
		public const int Editor_Move_X = 43;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Move Y Axis")]
		public const int Editor_Move_Y = 45;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Move Z Axis")]
		public const int Editor_Move_Z = 62;

		/// <summary>
		/// Editor_Delete through Editor_Focus take the consecutive ids 48 to 53.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Delete")]
		public const int Editor_Delete = 48;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Clone")]
		public const int Editor_Clone = 49;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Rotate")]
		public const int Editor_Rotate = 50;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Position")]
		public const int Editor_Position = 51;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Sprint")]
		public const int Editor_Sprint = 52;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Editor Focus")]
		public const int Editor_Focus = 53;

		/// <summary>
		/// Vehicle ascend and descend are 57 and 58. The sail axis, declared with them, is 64.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Vehicle Ascend")]
		public const int Vehicle_Ascend = 57;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Vehicle Descend")]
		public const int Vehicle_Descend = 58;

		[ActionIdFieldInfo(categoryName = "Category0", friendlyName = "Vehicle Sail Axis")]
		public const int Vehicle_Sail = 64;

		/// <summary>
		/// UI ids 30 to 33 cover confirm, cancel and the two navigation axes. Escape (39), delete
		/// (41) and secondary (66) lie outside that run.
		/// </summary>
		[ActionIdFieldInfo(categoryName = "UI", friendlyName = "UI Confirm")]
		public const int UI_Confirm = 30;

		[ActionIdFieldInfo(categoryName = "UI", friendlyName = "UI Cancel")]
		public const int UI_Cancel = 31;

		[ActionIdFieldInfo(categoryName = "UI", friendlyName = "UI Delete")]
		public const int UI_Delete = 41;

		[ActionIdFieldInfo(categoryName = "UI", friendlyName = "UI Escape")]
		public const int UI_Escape = 39;

		[ActionIdFieldInfo(categoryName = "UI", friendlyName = "UI Horizontal Axis")]
		public const int UI_Horizontal = 32;

		[ActionIdFieldInfo(categoryName = "UI", friendlyName = "UI Vertical Axis")]
		public const int UI_Vertical = 33;

		[ActionIdFieldInfo(categoryName = "UI", friendlyName = "UI Secondary Button")]
		public const int UI_Secondary = 66;

        #endregion
    }
}
