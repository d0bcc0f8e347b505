// Stand-in for UnityEngine.RectTransform (Unity engine): a Transform with a rectangle laid out against its parent's.
namespace UnityEngine
{
    /// <summary>A Transform holding a rectangle: anchors, pivot, size and anchored position.</summary>
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// No public property sets the anchors or the pivot in this stub, so they keep these
        /// centred values (Unity's own defaults for a new RectTransform) unless CopyRectFrom copies
        /// them from another transform; Unity exposes anchorMin, anchorMax and pivot for setting
        /// them.
        /// </summary>
        private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);
        private Vector2 _sizeDelta = new Vector2(100f, 100f);

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set
            {
                Vector2 anchored = anchoredPosition;
                _sizeDelta = value;
                anchoredPosition = anchored;
            }
        }

        /// <summary>The pivot's position relative to the anchor reference point in the parent's rectangle.</summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 local = localPosition;
                Vector2 reference = AnchorReference();
                return new Vector2(local.x - reference.x, local.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                Vector3 local = localPosition;
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, local.z);
            }
        }

        /// <summary>The rectangle in local space: the parent's size between the anchors plus sizeDelta, placed around the pivot.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get
            {
                Vector2 anchored = anchoredPosition;
                return new Vector2(anchored.x - _sizeDelta.x * _pivot.x, anchored.y - _sizeDelta.y * _pivot.y);
            }
            set
            {
                Vector2 current = offsetMin;
                Vector2 offset = new Vector2(value.x - current.x, value.y - current.y);
                Vector2 anchored = anchoredPosition;
                _sizeDelta = new Vector2(_sizeDelta.x - offset.x, _sizeDelta.y - offset.y);
                anchoredPosition = new Vector2(anchored.x + offset.x * (1f - _pivot.x), anchored.y + offset.y * (1f - _pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get
            {
                Vector2 anchored = anchoredPosition;
                return new Vector2(anchored.x + _sizeDelta.x * (1f - _pivot.x), anchored.y + _sizeDelta.y * (1f - _pivot.y));
            }
            set
            {
                Vector2 current = offsetMax;
                Vector2 offset = new Vector2(value.x - current.x, value.y - current.y);
                Vector2 anchored = anchoredPosition;
                _sizeDelta = new Vector2(_sizeDelta.x + offset.x, _sizeDelta.y + offset.y);
                anchoredPosition = new Vector2(anchored.x + offset.x * _pivot.x, anchored.y + offset.y * _pivot.y);
            }
        }

        private Vector2 Size()
        {
            Vector2 parentSize = ParentSize();
            return new Vector2(
                parentSize.x * (_anchorMax.x - _anchorMin.x) + _sizeDelta.x,
                parentSize.y * (_anchorMax.y - _anchorMin.y) + _sizeDelta.y);
        }

        private Vector2 ParentSize()
        {
            RectTransform parentRect = parent as RectTransform;
            if (ReferenceEquals(parentRect, null))
            {
                return Vector2.zero;
            }
            Rect r = parentRect.rect;
            return new Vector2(r.width, r.height);
        }

        /// <summary>The point in the parent's local space that anchoredPosition is measured from.</summary>
        private Vector2 AnchorReference()
        {
            RectTransform parentRect = parent as RectTransform;
            if (ReferenceEquals(parentRect, null))
            {
                return Vector2.zero;
            }
            Rect r = parentRect.rect;
            float ax = _anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x;
            float ay = _anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y;
            return new Vector2(r.xMin + r.width * ax, r.yMin + r.height * ay);
        }

        internal void CopyRectFrom(RectTransform source)
        {
            _anchorMin = source._anchorMin;
            _anchorMax = source._anchorMax;
            _pivot = source._pivot;
            _sizeDelta = source._sizeDelta;
        }
    }
}
