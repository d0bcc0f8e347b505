/*
 * Shows one slot, with its number label, a lock icon tied to `Locked`, and an item icon that
 * appears only when `CraftingType` is not `Empty`. `Initialize` subscribes to both values and
 * calls each handler once, so the display matches the current data immediately. The item icon
 * comes from the crafting type's attribute and interactive types.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class HotkeyElementView : ViewAdapterBase
	{
		[SerializeField] private TMPLabelViewAdapter _numberLabel = null;
		[SerializeField] private UImageViewAdapter _lockedIcon = null;
		[SerializeField] private UImageViewAdapter _icon = null;

		public void Initialize(HotkeyData hotkeyData)
		{
			_numberLabel.Text = hotkeyData.Number.ToString();
			
			hotkeyData.Locked.ValueChanged += HotkeyData_LockedValueChanged;
			HotkeyData_LockedValueChanged(hotkeyData.Locked.Value);
			
			hotkeyData.CraftingType.ValueChanged += HotkeyData_CraftingTypeValueChanged;
			HotkeyData_CraftingTypeValueChanged(hotkeyData.CraftingType.Value);
		}

		private void HotkeyData_LockedValueChanged(bool locked)
		{
			_lockedIcon.Enabled = locked;
		}
		
		private void HotkeyData_CraftingTypeValueChanged(Prinelix.Crafting.CraftingType craftingType)
		{
			_icon.Enabled = craftingType != Prinelix.Crafting.CraftingType.Empty;
			if(_icon.Enabled)
			{
				_icon.Sprite = Icons.GetSmallIcon(craftingType.AttributeType, craftingType.InteractiveType);
			}
		}
	}
}
