using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    /// <summary>
    /// A Button component is required on the same object. A click on it runs PerformClick, so a
    /// subclass that picks another sender gets it for real clicks too.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class UButtonViewAdapter : ButtonViewAdapterBase<Button>
    {
        /// <summary>
        /// The colour of the button's target graphic.
        /// </summary>
        public override Color Color
        {
            get { return Button.targetGraphic.color; }
            set { Button.targetGraphic.color = value; }
        }

        public override bool Interactable
        {
            get { return Button.interactable; }
            set { Button.interactable = value; }
        }

        /// <summary>
        /// A disabled button ignores clicks while it stays on screen.
        /// </summary>
        public override bool Enabled
        {
            get { return Button.enabled; }
            set { Button.enabled = value; }
        }

        public override Button GetUnderlyingElement()
        {
            return Button;
        }

        /// <summary>
        /// Selects the button in its EventSystem, which raises Selected through the select handler.
        /// </summary>
        public override void Select()
        {
            Button.Select();
        }

        /// <summary>
        /// Clearing first stops a repeated Awake from registering the handler twice.
        /// </summary>
        protected virtual void Awake()
        {
            Button.onClick.RemoveAllListeners();
            Button.onClick.AddListener(PerformClick);
        }

        protected override void OnDestroy()
        {
            Button.onClick.RemoveAllListeners();

            base.OnDestroy();
        }
    }
}
