// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): scrolls a content rect inside a viewport; positions computed from the rects.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll view. The normalized positions are computed, as in Unity, from the content's bounds
    /// against the viewport's (this object's rect when no viewport is set); setting one moves the
    /// content's anchored position. There is no dragging, inertia or elasticity.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        private RectTransform m_Content;
        [SerializeField]
        private RectTransform m_Viewport;

        /// <summary>The rect that is scrolled.</summary>
        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>0 shows the content's left edge, 1 its right edge.</summary>
        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        /// <summary>0 shows the content's bottom edge, 1 its top edge.</summary>
        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        private RectTransform ViewRect
        {
            get { return m_Viewport != null ? m_Viewport : transform as RectTransform; }
        }

        private float GetNormalizedPosition(int axis)
        {
            Vector2 viewMin, viewMax, contentMin, contentMax;
            GetBounds(out viewMin, out viewMax, out contentMin, out contentMax);

            float viewSize = viewMax[axis] - viewMin[axis];
            float contentSize = contentMax[axis] - contentMin[axis];
            if (contentSize <= viewSize)
            {
                return viewMin[axis] > contentMin[axis] ? 1f : 0f;
            }
            return (viewMin[axis] - contentMin[axis]) / (contentSize - viewSize);
        }

        private void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null)
            {
                return;
            }

            Vector2 viewMin, viewMax, contentMin, contentMax;
            GetBounds(out viewMin, out viewMax, out contentMin, out contentMax);

            float hiddenLength = (contentMax[axis] - contentMin[axis]) - (viewMax[axis] - viewMin[axis]);
            float targetContentMin = viewMin[axis] - value * hiddenLength;

            Vector2 anchoredPosition = m_Content.anchoredPosition;
            float newPosition = anchoredPosition[axis] + targetContentMin - contentMin[axis];
            if (Mathf.Abs(newPosition - anchoredPosition[axis]) > 0.01f)
            {
                anchoredPosition[axis] = newPosition;
                m_Content.anchoredPosition = anchoredPosition;
            }
        }

        /// <summary>The view rect and the content's bounds, both in the view rect's local space.</summary>
        private void GetBounds(out Vector2 viewMin, out Vector2 viewMax, out Vector2 contentMin, out Vector2 contentMax)
        {
            RectTransform view = ViewRect;
            Rect viewRect = view != null ? view.rect : new Rect(0f, 0f, 0f, 0f);
            viewMin = viewRect.min;
            viewMax = viewRect.max;

            if (m_Content == null || view == null)
            {
                contentMin = Vector2.zero;
                contentMax = Vector2.zero;
                return;
            }

            Rect contentRect = m_Content.rect;
            Vector2[] corners =
            {
                new Vector2(contentRect.xMin, contentRect.yMin),
                new Vector2(contentRect.xMin, contentRect.yMax),
                new Vector2(contentRect.xMax, contentRect.yMax),
                new Vector2(contentRect.xMax, contentRect.yMin)
            };

            contentMin = new Vector2(float.MaxValue, float.MaxValue);
            contentMax = new Vector2(float.MinValue, float.MinValue);
            foreach (Vector2 corner in corners)
            {
                Vector3 world = m_Content.TransformPoint(new Vector3(corner.x, corner.y, 0f));
                Vector3 local = view.InverseTransformPoint(world);
                contentMin = Vector2.Min(contentMin, new Vector2(local.x, local.y));
                contentMax = Vector2.Max(contentMax, new Vector2(local.x, local.y));
            }
        }
    }
}
