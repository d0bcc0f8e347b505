/*
 * Shows a radial fill bar with an icon for the attribute of whatever object the player's raycaster
 * is on. Raycast enter filters the target and starts a MEC coroutine that keeps the fill in step
 * with the attribute each frame; raycast leave kills that coroutine and fades the bar out over 0.2
 * seconds before Reset hides it. Suspend and Refresh reuse the same entry path with the
 * raycaster's current object, and the shared _displayable field is what the coroutine reads each
 * frame.
 */
using Prinelix.Crafting;
using Prinelix.Utilities;
using MEC;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
    public class RadialBarPresenter : ControllerBase, INeedPlayerComponent, IRefresh
    {
        #region Serialized
        [SerializeField]
        private RadialBarViewAdapterBase _view = null;
        #endregion

        #region Fields
        // External references
        private IPlayer _player;
        private Raycaster _raycaster;

        // State
        private IHaveAttribute _displayable = null;
        /// <summary>
        /// Handle of the running Show_Sequence, so leaving the object can stop it.
        /// </summary>
        private CoroutineHandle _showSequence;
        private bool _suspended = false;
        #endregion

        #region Properties
        IPlayer INeedPlayerComponent.Player
        {
            get { return _player; }
        }
        #endregion

        #region Methods
        private void Start()
        {
            if (_view == null)
            {
                Debug.LogError("RadialBarPresenter:: No view component found!");
                _view = NullRadialBarViewAdapter.Instance;
            }
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as RadialBarViewAdapterBase;
            if (_view == null)
            {
                Debug.LogError("RadialBarPresenter:: No view component found!");
                _view = NullRadialBarViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;

            // References that will be used later
            _raycaster = _player.GameInput.Raycaster;
            _raycaster.EnterObject += Raycaster_EnterObject;
            _raycaster.LeaveObject += Raycaster_LeaveObject;
        }
     
        private void OnDestroy()
        {
            if (_raycaster != null)
            {
                _raycaster.EnterObject -= Raycaster_EnterObject;
                _raycaster.LeaveObject -= Raycaster_LeaveObject;
            }
        }        

        private void Raycaster_EnterObject(IBase obj)
        {
            if (_suspended) return;
            if (obj.IsNullOrDestroyed()) return;

            var worldSpaceDisplay = obj.transform.GetComponent<WorldSpaceAttributeController>();
            // Objects with their own world-space attribute display are left to it, and the bar is
            // not touched.
            if (worldSpaceDisplay != null) return;

            _displayable = obj as IHaveAttribute;
            if (_displayable.IsNullOrDestroyed())
            {
                // Targets without an attribute hide the bar.
                _view.CanvasGroup.transform.gameObject.SetActive(false);
                return;
            }

            // Hide radial bar if construction is complete
            var constructable = obj as IConstructable;
            // Finished construction is detected by an exact value of 1.0; any lower value still
            // shows the bar.
            if (!constructable.IsNullOrDestroyed() &&
                _displayable.Type == IconType.Construction && _displayable.GetValue() == 1.0f)
            {
                _view.CanvasGroup.transform.gameObject.SetActive(false);
                return;
            }
            // Reset cancels a pending fade and hides the bar before the sequence turns it back on
            // with fresh values.
            Reset();
            _showSequence = Timing.RunCoroutine(Show_Sequence());
        }

        private void Raycaster_LeaveObject(IBase obj)
        {
            Timing.KillCoroutines(_showSequence);
            FadeOutAndReset();
        }        

        private IEnumerator<float> Show_Sequence()
        {
            // The first fill is set directly so the bar does not sweep from the previous target's
            // value; negative values are clamped to 0.
            _view.RadialBar.Fill = Mathf.Max(0.0f, _displayable.GetValue());
            _view.SetIcon(_displayable.Type);
            _view.CanvasGroup.transform.gameObject.SetActive(true);

            // Runs until the attribute holder is null or destroyed, or until Raycaster_LeaveObject
            // kills the coroutine; yielding 0 waits one frame.
            while (!_displayable.IsNullOrDestroyed())
            {
                _view.RadialBar.SmoothFill(Mathf.Max(0.0f, _displayable.GetValue()), 15.0f);
                yield return 0.0f;
            }            
        }

        private void FadeOutAndReset()
        {
            LeanTween.value(gameObject, FadeCallback, 1.0f, 0.0f, 0.2f)
                .setOnComplete(Reset);
        }

        private void Reset()
        {
            // Cancel the fade sequence
            LeanTween.cancel(gameObject);

            _view.CanvasGroup.Alpha = 1.0f;
            _view.CanvasGroup.transform.gameObject.SetActive(false);
        }

        public void Suspend(bool suspend)
        {
            _suspended = suspend;
            Refresh(_suspended ? RefreshUIMode.Clear : RefreshUIMode.Refresh);
        }

        public void Refresh(RefreshUIMode mode)
        {
            if (mode == RefreshUIMode.Clear)
            {
                Reset();
            }
            else if (mode == RefreshUIMode.Refresh)
            {
                // Refresh goes through the normal enter path, so the suspension check applies here
                // too.
                Raycaster_EnterObject(_raycaster.CurrentObject);
            }
        }

        private void FadeCallback(float value)
        {
            _view.CanvasGroup.Alpha = value;
        }
        #endregion
    }
}
