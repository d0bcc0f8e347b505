/*
 * Reads and writes go through the CanvasGroup property, which fetches the component on first use
 * and again after it is destroyed, so no setup call is needed.
 */
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A CanvasGroup is required on the same object, and both values forward to it.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class UCanvasGroupViewAdapter : ViewAdapterBase, ICanvasGroupViewAdapter
    {
        private CanvasGroup _canvasGroup;

        protected CanvasGroup CanvasGroup
        {
            get
            {
                // Unity's boolean check also counts a destroyed component as missing.
                if (!_canvasGroup)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }

                return _canvasGroup;
            }
        }

        public bool Interactable
        {
            get { return CanvasGroup.interactable; }
            set { CanvasGroup.interactable = value; }
        }

        public float Alpha
        {
            // Alpha scales the opacity of every graphic under the group; for example, 0.5 draws
            // them half transparent.
            get { return CanvasGroup.alpha; }
            set { CanvasGroup.alpha = value; }
        }
    }
}
