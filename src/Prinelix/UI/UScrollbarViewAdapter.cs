/*
 * Passes a single Unity Scrollbar's value through unchanged; only one such adapter fits per
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Scrollbar))]
    public class UScrollbarViewAdapter : ScrollbarViewAdapterBase<Scrollbar>
    {
        public override float Value
        {
            get { return Scrollbar.value; }
            set { Scrollbar.value = value; }
        }
    }
}
