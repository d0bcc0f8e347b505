/*
 * Abstract checklist row view; while IsBusy is true, the checklist view waits before closing.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public abstract class ChecklistElementViewBase : MonoBehaviour
    {
        public abstract bool IsBusy { get; }

        public abstract void SetDescription(string description);
        
        public abstract void SetComplete();
    }
}
