/*
 * A UI handle that can be shown, hidden and placed on screen, with its position and sprite exposed
 * through IMapHandle.
 */
using UnityEngine;

namespace Prinelix.UI.MapEditor
{
    public class UMapHandle : ViewAdapterBase, IMapHandle
    {
        [SerializeField]
        private UTextureViewAdapter _handleSprite;
        public Vector3 Position { get { return transform.position; } }
        public ITextureViewAdapter HandleSprite { get { return _handleSprite; } }

        public override void Show()
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                base.Show();
            }
        }

        public override void Hide()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                base.Hide();
            }
        }

        /// <summary>
        /// Converts screen pixels into the parent RectTransform's size units, scaling each axis
        /// separately: with a parent of 800 by 600 on a 1600 by 1200 screen, point (400, 300) gives
        /// anchoredPosition (200, 150).
        /// </summary>
        public void SetPosition(Vector2 screenPosition)
        {
            var parent = (RectTransform)transform.parent;
            var scaleFactorX = parent.sizeDelta.x / Screen.width;
            var scaleFactorY = parent.sizeDelta.y / Screen.height;

            var newPosition = new Vector2((screenPosition.x * scaleFactorX), (screenPosition.y * scaleFactorY));
            ((RectTransform)transform).anchoredPosition = newPosition;
        }
    }
}
