/*
 * Tweens this object's RectTransform local scale linearly between from and to. A static Begin sets
 * up the component through uTweener.Begin.
 */
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
	/// <summary>
	/// Tween the object's scale.
	/// </summary>

	[AddComponentMenu("uTools/Tween/Tween Scale(uTools)")]
	public class uTweenScale : uTweener
	{
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.one;

		RectTransform mRectTransform;
		public RectTransform cachedRectTransform
		{
			get
			{
				// Looked up once and then cached. Unlike the rotation tween, there is no separate
				// target.
				if (mRectTransform == null) mRectTransform = GetComponent<RectTransform>();
				return mRectTransform;
			}
		}

		/// <summary>
		/// Tween's current value.
		/// </summary>

		public Vector3 value { get { return cachedRectTransform.localScale; } set{ cachedRectTransform.localScale = value; } }

		/// <summary>
		/// With the default zero-to-one range, factor 0.5 gives a scale of (0.5, 0.5, 0.5).
		/// </summary>
		protected override void OnUpdate (float factor, bool isFinished) { value = from + factor * (to - from); }

		/// <summary>
		/// Start the tweening operation.
		/// </summary>

		static public uTweenScale Begin (GameObject go, Vector3 from, Vector3 to,float duration = 1f, float delay = 0f)
		{
			uTweenScale comp = uTweener.Begin<uTweenScale>(go, duration);
			comp.from = from;
			comp.to = to;
			comp.duration = duration;
			comp.delay = delay;
			// A zero or negative duration samples the end scale at once and disables the component
			// instead of animating.
			if (duration <= 0f)
			{
				comp.Sample(1f, true);
				comp.enabled = false;
			}
			return comp;
		}
	}
}
