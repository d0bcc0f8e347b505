/*
 * Shows one required crafting material as an icon plus an "Nx" quantity label. When there is not
 * enough of it, the label is coloured and the selectable is made non-interactable. SetRequired
 * must run before SetEnough, because SetEnough reuses the text stored by SetRequired.
 */
using Prinelix.Crafting;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Prinelix.UI.Crafting
{
    public class UCombinationMaterialViewAdapter : CombinationMaterialViewAdapterBase
    {
        [SerializeField] private TMPLabelViewAdapter _quantityLabel;
        [SerializeField] private UImageViewAdapter _icon;
        [SerializeField] private USelectableViewAdapter _selectable;

        private string _quantityText;

        public override void SetIcon(CraftingType type)
        {
            // The small icon is chosen from the type's attribute and interactive type together.
            _icon.Sprite = Icons.GetSmallIcon(type.AttributeType, type.InteractiveType);
        }

        public override void SetRequired(int value)
        {
            // Stored so SetEnough can restyle the same text later. For example, value 3 gives
            // "3x".
            _quantityText = value + "x";
            _quantityLabel.Text = _quantityText;
        }

        public override void SetEnough(bool value)
        {
            // When value is false, the stored text is wrapped with a colour code by FormatColor.
            // When true, the plain text is restored.
            _quantityLabel.Text = (value) ? _quantityText : Prinelix.Utilities.UGUI.UGUITools.FormatColor(_quantityText, "953019");
            _selectable.Interactable = value;
        }
    }
}
