/*
 * Serialized references for one radial element's view, exposed through read-only properties.
 * InventoryRadialMenuElement sets the filled icon, its depleted copy, and the count label and
 * group.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class UInventoryRadialMenuElementViewAdapter : ViewAdapterBase, IRadialMenuElementViewAdapter
    {
        [SerializeField]
        private SelectableBase _selectable = null;
        [SerializeField]
        private UFilledImageViewAdapter _image = null;
        [SerializeField]
        private UImageViewAdapter _depletedImage = null;
        [SerializeField]
        private GameObject _quantityGroup = null;
        [SerializeField]
        private TMPLabelViewAdapter _quantityLabel = null;

        public SelectableBase Selectable => _selectable;
        public IFilledImageViewAdapter Image => _image;
        public IImageViewAdapter DepletedImage => _depletedImage;
        public GameObject QuantityGroup => _quantityGroup;
        public ILabelViewAdapter QuantityLabel => _quantityLabel;
    }
}
