/*
 * Concrete prompt row whose four sub-adapters are assigned in the inspector and returned as they
 * are, so an unassigned slot comes back null rather than as a null adapter; HudPresenter writes
 * only to PressLabel.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class TMPActionHudElementViewAdapter : ActionHudElementViewAdapterBase
    {
        [SerializeField]
        private TMPLabelViewAdapter _pressLabel = null;

        [SerializeField]
        private TMPLabelViewAdapter _keyLabel = null;

        [SerializeField]
        private UFilledImageViewAdapter _keyFill = null;

        [SerializeField]
        private TMPLabelViewAdapter _actionLabel = null;

        public override ILabelViewAdapter PressLabel
        {
            get { return _pressLabel; }
        }
        public override ILabelViewAdapter KeyLabel
        {
            get { return _keyLabel; }
        }
        public override IFilledImageViewAdapter KeyFill
        {
            get { return _keyFill; }
        }
        public override ILabelViewAdapter ActionLabel
        {
            get { return _actionLabel; }
        }
    }
}
