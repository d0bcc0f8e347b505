using Prinelix.PostEffects;

namespace Prinelix.UI
{
    /// <summary>
    /// A presenter for the quick crafter radial menu to allow selecting crafting combinations.
    /// </summary>
    public class QuickCrafterRadialMenuPresenter : RadialMenuPresenterBase<CraftingData, QuickCrafterRadialMenuElement, QuickCrafterRadialMenuViewAdapterBase>, INeedPlayerComponent
    {
        private IPlayer _player;
        private IMenuEffectsController _menuEffects;

        /// <summary>
        /// Set to the previously selected crafting combination's name that we crafted so that we can switch logo to Repeat.
        /// </summary>
        public string PreviousComboName { get; set; }
        IPlayer INeedPlayerComponent.Player => _player;

        protected override void Start()
        {
            // Falls back to the null effects controller if SetPlayer has not supplied one yet.
            _menuEffects = _menuEffects ?? NullObject<NullMenuEffectsController>.Instance;
            base.Start();
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
            Input = _player.Input;
            IMenuEffectsController menuEffects = _player.PlayerCamera.Camera.GetComponent<MainMenuEffectsController>();
            // Uses the null controller when the player camera has no effects component, so Show
            // need not check.
            _menuEffects = menuEffects ?? NullObject<NullMenuEffectsController>.Instance;
        }

        public override void Show()
        {
            // The mask must be set before the effect shows.
            _menuEffects.SetMaskTexture(View.BlurMaskTexture);
            _menuEffects.Show();
            base.Show();
        }

        public override void Hide()
        {
            if (_menuEffects != null)
            {
                _menuEffects.Hide();
            }
            base.Hide();
        }

        protected override void Layout()
        {
            base.Layout();
            foreach (var item in ActiveElements)
            {
                // Runs after base layout so every active element is marked against the current
                // PreviousComboName.
                item.ElementType = item.SelectedValue.Value.Name == PreviousComboName ? QuickCrafterRadialElementType.Repeat : QuickCrafterRadialElementType.Base;
            }
        }
    }
}
