using UnityEngine;

namespace uTools
{
	/// <summary>
	/// Tween the specified float.
	/// </summary>
	public class uTweenValue : uTweener
	{
        /// <summary>
        /// From Value.
        /// </summary>
        public float from;

        /// <summary>
        /// To Value.
        /// </summary>
		public float to;

		/// <summary>
		/// Only the last sampled number; nothing on the object is changed.
		/// </summary>
		private float mValue;

        /// <summary>
        /// Tween Value.
        /// </summary>
        public float value { get{return mValue; } set { mValue = value;}}

        /// <summary>
        /// Value update virtual function.
        /// </summary>
		protected virtual void ValueUpdate(float value, bool   isFinished){ }

        /// <summary>
        /// Called when [update].
        /// </summary>
		protected override void OnUpdate (float factor, bool   isFinished)
		{
			// value is assigned before ValueUpdate, so overrides see the same number through the
			// argument and the property.
			value    = this.from + factor * (this.to - this.from);
			ValueUpdate (value, isFinished);
		}
	}
}
