/*
 * Adapts a ScrollRect: exposes its content as a transform adapter and passes the normalized scroll
 * positions through.
 */
using UnityEngine.UI;

namespace Prinelix.UI
{
    public class UScrollviewViewAdapter : ScrollviewViewAdapterBase<ScrollRect>
    {
        private TransformViewAdapter _content;

        public override ITransformViewAdapter Content
        {
            get
            {
                // The wrapper is built on first use and kept. If the ScrollRect's content is later
                // replaced, it still wraps the old transform.
                if (_content == null)
                {
                    _content = new TransformViewAdapter(Scrollview.content);
                }

                return _content;
            }
        }

        /// <summary>
        /// Normalized positions run from 0 to 1. 0 is the left edge horizontally and the bottom
        /// edge vertically.
        /// </summary>
        public override float NormalizedHorizontalPosition
        {
            get { return Scrollview.horizontalNormalizedPosition; }
            set { Scrollview.horizontalNormalizedPosition = value; }
        }

        public override float NormalizedVerticalPosition
        {
            get { return Scrollview.verticalNormalizedPosition; }
            set { Scrollview.verticalNormalizedPosition = value; }
        }
    }
}
