/*
 * Wraps a keyboard view and a d-pad view created as children in `SetPlayer`, which must run before
 * `Initialize`. Both views are bound to the same slots. Each callback goes to whichever view
 * matches the player's current input, chosen by whether a joystick is present at the moment of the
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
    public class PlatformHotkeyViewProvider : HotkeyView, INeedPlayerComponent
    {
        [SerializeField] private HotkeyView _kbViewPrefab = null;
        [SerializeField] private HotkeyView _dpViewPrefab = null;

        private HotkeyView _kbView;
        private HotkeyView _dpView;
        private HotkeyView _view;

        private IPlayer _player;
        public IPlayer Player => _player;

        private HotkeyView GetView() => RewiredUtilities.HasJoystick(Player.Input) ? _dpView : _kbView;
        
        public override void OnAssignmentCreated() => GetView().OnAssignmentCreated();
        public override void OnAssignmentRemoved() => GetView().OnAssignmentRemoved();
        public override void OnAssignmentFailed() => GetView().OnAssignmentFailed();

        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _kbView = Instantiate(_kbViewPrefab);
            _kbView.transform.SetParent(transform, false);
            _kbView.transform.localPosition = Vector3.zero;
            _kbView.transform.localRotation = Quaternion.identity;
            
            _dpView = Instantiate(_dpViewPrefab);
            _dpView.transform.SetParent(transform, false);
            _dpView.transform.localPosition = Vector3.zero;
            _dpView.transform.localRotation = Quaternion.identity;
        }

        public override void Initialize(IEnumerable<HotkeyData> hotkeys)
        {
            _kbView.Initialize(hotkeys);
            _dpView.Initialize(hotkeys);
        }

        /// <summary>
        /// The chosen view is remembered, so `Hide` closes the view that was actually shown even if
        /// the input device changed in between.
        /// </summary>
        public override void Show()
        {
            _view = GetView();
            _view.Show();
        }

        public override void Hide()
        {
            // Does nothing when no view is showing.
            if(_view == null) return;
            
            _view.Hide();
            _view = null;
        }
    }
}
