/*
 * Shows storage contents in a radial menu for one player, with a fixed backpack element at 180
 * degrees and a blur effect behind the menu while it is shown. SetPlayer supplies the input and
 * the camera's menu effects controller; without a player, a null-object controller is used.
 * Entering an element shows its classification and localized health text, and Clear blanks both
 * labels.
 */
using System;
using System.Collections.Generic;
using Prinelix.Language;
using Prinelix.PostEffects;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.UI
{
    public class StorageRadialMenuPresenter : RadialMenuPresenterBase<InventoryData, InventoryRadialMenuElement, InventoryRadialMenuViewAdapterBase>, INeedPlayerComponent
    {
        IPlayer INeedPlayerComponent.Player
        {
            get
            {
                return _player;
            }
        }

        private IPlayer _player;
        private IMenuEffectsController _menuEffects;
        private InventoryRadialMenuElement _backpackElement;
        
        protected override void Start()
        {
            // Keeps a controller already set by SetPlayer before Start; otherwise falls back so
            // that Show and Hide never dereference null.
            _menuEffects = _menuEffects ?? NullObject<NullMenuEffectsController>.Instance;
            base.Start();
        }
        
        public void SetPlayer(IPlayer player)
        {
            _player = player;
            Input = _player.Input;
            _menuEffects = (IMenuEffectsController)_player.PlayerCamera.Camera.GetComponent<MainMenuEffectsController>() ?? NullObject<NullMenuEffectsController>.Instance;
        }
        
        protected override void Layout()
        {
            // The backpack element is built once and reused; each Layout inserts it again before
            // the base layout places the other elements.
            if (_backpackElement == null)
            {
                _backpackElement = Instantiate(View.EmptyHandElementPrefab);
                _backpackElement.Initialize(new List<InventoryData>() { new BackpackInventoryData() });
            }
            
            InsertElementAtAngle(_backpackElement, 180, false);
            
            base.Layout();
        }

        public override void Show()
        {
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
            View.ClassificationLabel.Text = String.Empty;
            View.HealthLabel.Text = string.Empty;
        }

        protected override void Element_Enter(InventoryRadialMenuElement element)
        {
            base.Element_Enter(element);
            View.ClassificationLabel.Text = element.SelectedValue.GetClassification();
            // The health text is a localized format string filled in with the element's health
            // value.
            View.HealthLabel.Text = Localization.GetLanguageHandler()
                .Localize(element.SelectedValue.GetHealth()).Format(element.SelectedValue.GetHealthValue()); 
        }
    }
}
