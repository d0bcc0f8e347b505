/*
 * Radial bar whose canvas group, fill image and icon image are assigned in the inspector, with one
 * sprite slot per attribute type that SetIcon chooses from.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class URadialBarViewAdapter : RadialBarViewAdapterBase
    {
        #region Serialized
        [SerializeField]
        private UCanvasGroupViewAdapter _canvasGroup = null;

        [SerializeField]
        private UFilledImageViewAdapter _radialBar = null;

        [SerializeField]
        private UImageViewAdapter _iconImage = null;

        [SerializeField]
        private Sprite _healthSprite = null;

        [SerializeField]
        private Sprite _waterSprite = null;

        [SerializeField]
        private Sprite _fuelSprite = null;

        [SerializeField]
        private Sprite _completionSprite = null;

        [SerializeField]
        private Sprite _constructionSprite = null;
        #endregion

        #region Properties
        public override ICanvasGroupViewAdapter CanvasGroup
        {
            get { return _canvasGroup; }
        }
        public override IFilledImageViewAdapter RadialBar
        {
            get { return _radialBar; }
        }
        #endregion

        #region Methods
        public override void SetIcon(IconType iconType)
        {
            Sprite iconSprite = null;

            // Health, Durability and any type without its own case use the health sprite; a sprite
            // slot left unassigned is applied as null.
            switch(iconType)
            {
                case IconType.Water:
                    iconSprite = _waterSprite;
                    break;
                case IconType.Fuel:
                    iconSprite = _fuelSprite;
                    break;
                case IconType.Completion:
                    iconSprite = _completionSprite;
                    break;
                case IconType.Construction:
                    iconSprite = _constructionSprite;
                    break;
                case IconType.Health:
                case IconType.Durability:
                default:
                    iconSprite = _healthSprite;
                    break;
            }

            _iconImage.Sprite = iconSprite;
        }
        #endregion
    }
}
