/*
 * Tweens a RectTransform's local rotation by interpolating Euler angles and converting the result
 * to a quaternion on each update. The static Begin obtains the component through uTweener.Begin
 * and configures it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
	/// <summary>
	/// Tween the object's rotation.
	/// </summary>

	[AddComponentMenu("uTools/Tween/Tween Rotation(uTools)")]
	public class uTweenRotation : uTweener
	{
		public Vector3 from;
		public Vector3 to;

		RectTransform mRectTransfrom;
		public RectTransform target;

		/// <summary>
		/// Cached rectTransfrom component
		/// </summary>

		public RectTransform cacheRectTransfrom
		{
			// Resolved again on every access, so assigning target later redirects the tween. With
			// no target, it rotates this object's own RectTransform.
			get
			{
				if (target == null)
				{
					mRectTransfrom = GetComponent<RectTransform>();
				}else
				{
					mRectTransfrom = target;
				}
				return mRectTransfrom;
			}
		}

		/// <summary>
		/// Tween's current value.
		/// </summary>

		public Quaternion value { get{return cacheRectTransfrom.localRotation;} set{cacheRectTransfrom.localRotation=value;} }

		protected override void OnUpdate (float _factor, bool _isFinished)
		{
			// Angles are interpolated per axis before conversion. From (0,0,0) to (0,0,90) at
			// factor 0.5 gives 45 degrees about z, and a target of 360 makes a full turn rather
			// than none.
			value = Quaternion.Euler(Vector3.Lerp(from, to, _factor));
		}

		/// <summary>
		/// Start the tweening operation.
		/// </summary>

		static public uTweenRotation Begin (GameObject go, Vector3 from, Vector3 to,float duration = 1f, float delay = 0f)
		{
			uTweenRotation comp = uTweener.Begin<uTweenRotation>(go, duration);
			comp.from = from;
			comp.to = to;
			comp.duration = duration;
			comp.delay = delay;
			// A zero or negative duration samples the end rotation at once and disables the
			// component instead of animating.
			if (duration <= 0f)
			{
				comp.Sample(1f, true);
				comp.enabled = false;
			}
			return comp;
		}
	}
}
