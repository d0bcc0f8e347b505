using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
	/// <summary>
	/// uTools / Internal / Drag Object
	/// 拖拽组件 
	/// </summary>
	[AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
	public class uDragObject : MonoBehaviour, IDragHandler
	{
		public RectTransform target;

		/// <summary>
		/// Falls back to this object's own RectTransform when no target is set.
		/// </summary>
		RectTransform cacheTarget
		{
			get
			{
				if (target == null)
				{
					target = GetComponent<RectTransform>();
				}

				return target;
			}
		}

		void Start()
		{
		}

		void Update()
		{
		}

		public void OnDrag(PointerEventData eventData)
		{
			var form = cacheTarget.localPosition;
			var to = cacheTarget.localPosition + new Vector3(eventData.delta.x, eventData.delta.y, 0f);
			// Tweens the target's GameObject over 0.02 s, moving it by the pointer delta from the target's
			// local position.
			uTweenPosition.Begin(cacheTarget.gameObject, form, to, 0.02f, 0f);
		}
	}
}
