/*
 * Radial presenter for the inventory menu. Each layout adds one bottom element: a storage element
 * naming InventoryMenuPresenter's DestinationStorage when one is set, otherwise an empty-hand
 * element. Both elements are instantiated lazily and then reused. Showing and hiding also drives
 * the camera's menu effects, and entering an element fills the classification label and the
 * localized health label.
 */
using Rewired;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Language;
using Prinelix.PostEffects;
using Prinelix.Utilities;
using System.Collections.Generic;

namespace Prinelix.UI
{
    public class InventoryRadialMenuPresenter : RadialMenuPresenterBase<InventoryData, InventoryRadialMenuElement, InventoryRadialMenuViewAdapterBase>, INeedPlayerComponent, IHotkeySource
    {
        private IPlayer _player;
        private IMenuEffectsController _menuEffects;

        private InventoryRadialMenuElement _bottomElement;
        private InventoryRadialMenuElement _storageElement;
        private InventoryRadialMenuElement _emptyHandElement;

        public InventoryMenuPresenter Inventory { get; set; }

        IPlayer INeedPlayerComponent.Player => _player;
        IPickupable IHotkeySource.CurrentObject => CurrentElement?.SelectedValue?.Value;

        protected override void Start()
        {
            // Falls back to a do-nothing effects controller if SetPlayer has not supplied one, so
            // Show and Hide can call it unconditionally.
            _menuEffects = _menuEffects ?? NullObject<NullMenuEffectsController>.Instance;

            base.Start();
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
            Input = _player.Input;
            // Uses the camera's MainMenuEffectsController when one is present, otherwise the null
            // controller.
            _menuEffects = (IMenuEffectsController)_player.PlayerCamera.Camera.GetComponent<MainMenuEffectsController>() ?? NullObject<NullMenuEffectsController>.Instance;
        }

        protected override void Layout()
        {
            // add within lower area
            if (Inventory.DestinationStorage.IsNotNullOrDestroyed())
            {
                if (_storageElement == null)
                {
                    _storageElement = UnityEngine.Object.Instantiate(View.StorageElementPrefab);
                }

                // The storage element is reinitialized on every layout because the destination can
                // differ between openings. The empty-hand element's data never changes, so it is
                // initialized only once.
                _storageElement.Initialize(new List<InventoryData>() { new StorageInventoryData<IPickupable>(Inventory.DestinationStorage) });
                _bottomElement = _storageElement;
            }
            else
            {
                if (_emptyHandElement == null)
                {
                    _emptyHandElement = UnityEngine.Object.Instantiate(View.EmptyHandElementPrefab);
                    _emptyHandElement.Initialize(new List<InventoryData>() { new EmptyHandInventoryData() });
                }

                _bottomElement = _emptyHandElement;
            }

            InsertElement(_bottomElement, 5);
            base.Layout();
        }

        public override void Show()
        {
            // The blur mask is set on the effects before they and the menu are shown.
            _menuEffects.SetMaskTexture(View.BlurMaskTexture);
            _menuEffects.Show();
            base.Show();
        }

        public override void Hide()
        {
            _menuEffects?.Hide();
            base.Hide();
        }

        protected override void Clear()
        {
            base.Clear();
            View.ClassificationLabel.Text = string.Empty;
            View.HealthLabel.Text = string.Empty;
        }

        protected override void Element_Enter(InventoryRadialMenuElement element)
        {
            base.Element_Enter(element);
            View.ClassificationLabel.Text = element.SelectedValue.GetClassification();
            // The item's health term is localized, then formatted with GetHealthValue as its only
            // argument.
            View.HealthLabel.Text = string_safemethods.Format(Localization.GetLanguageHandler().Localize(element.SelectedValue.GetHealth(), System.Array.Empty<string>()), new object[] { element.SelectedValue.GetHealthValue() });
        }
    }
}
