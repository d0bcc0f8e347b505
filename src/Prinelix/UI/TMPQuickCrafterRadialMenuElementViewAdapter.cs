/*
 * Holds the serialized view parts of one quick-crafting radial element. The selectable is what the
 * element's Enter and Exit select and deselect. The icon image is set from the combination's
 * crafting type, and the marker image is active only for the Repeat element type.
 */
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A concrete implementation of a UGUI adapter for a radial menu element.
    /// </summary>
    public class TMPQuickCrafterRadialMenuElementViewAdapter : ViewAdapterBase, IRadialMenuElementViewAdapter
    {
        [SerializeField]
        private SelectableBase _selectable;
        [SerializeField]
        private UFilledImageViewAdapter _image;
        [SerializeField]
        private UImageViewAdapter _elementTypeImage;

        public SelectableBase Selectable
        {
            get { return _selectable; }
        }
        public IFilledImageViewAdapter Image
        {
            get { return _image; }
        }

        public IImageViewAdapter ElementTypeImage
        {
            get { return _elementTypeImage; }
        }
    }
}
