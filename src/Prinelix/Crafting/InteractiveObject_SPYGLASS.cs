/*
 * Drives a held spyglass. While it is held, pressing the drag-item button with no object under the
 * raycaster and no ladder climb starts SpyglassSequence, and holding the button keeps the camera
 * in first person. The sequence plays the primary animation and needs about 0.7 s of held button.
 * It then shows the spyglass overlay and maps the use-item axis to zoom until the button is
 * released or the item leaves the hand. From the animation callback, HideWhileUsing hides the
 * character after a delay, leaving the spyglass casting only shadows. Store and Hold(false) call
 * CleanUp whenever a sequence is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prinelix.Serialization.Json;
using Prinelix;

namespace Prinelix.Crafting
{
    public class InteractiveObject_SPYGLASS : InteractiveObject
    {
        //These variables handle how smooth or fast to transition
        const float HIDE_DELAY = 0.8f;
        /// <summary>
        /// Zoom only updates when the axis has moved more than this since the last applied value,
        /// so a change from 0.30 to 0.33 is ignored but 0.30 to 0.36 is applied.
        /// </summary>
        const float MIN_AXIS_DIFFERENCE = 0.05f;

        bool _holding = false;
        /// <summary>
        /// Shared cancel flag: the animation callback, HideWhileUsing and the end of
        /// SpyglassSequence all check it, and CleanUp clears it.
        /// </summary>
        bool _sequenceRunning = false;

        void Update()
        {
            if (!_holding)
            {
                return;
            }

            //-- Check if the button is holded to start the spyglass sequence
            if (Owner.Input.GetButton(RewiredAction.Drag_Item))
            {
                // Only the press frame starts a sequence; keeping the button held afterwards just
                // keeps forcing first person.
                if (Owner.Input.GetButtonDown(RewiredAction.Drag_Item))
                {
                    if (Owner.GameInput.Raycaster.CurrentObject == null)
                    {
                        if (!Owner.Movement.ClimbingLadder)
                        {
                            StartCoroutine(SpyglassSequence());
                        }
                    }
                }
                Owner.PlayerCamera.ForceFirstPersonView();
            }
        }

        /// <summary>
        /// Always returns false, rejecting every object for the primary action.
        /// </summary>
        public override bool ValidatePrimary(IBase obj)
        {
            return false;
        }

        /// <summary>
        /// Clears _holding first so the sequence's loops exit on their next frame, and cleans up at
        /// once if a sequence is running.
        /// </summary>
        public override bool Store()
        {
            _holding = false;

            //-- Cancel the sequence on store the spyglass
            if (_sequenceRunning)
            {
                CleanUp();
            }

            return base.Store();
        }

        /// <summary>
        /// Putting the item down cancels a running sequence immediately; taking it in hand only
        /// sets the flag.
        /// </summary>
        public override void Hold(bool holding)
        {
            base.Hold(holding);
            _holding = holding;

            if (!_holding)
            {
                //-- Cancel the sequence on replacing it
                if (_sequenceRunning)
                {
                    CleanUp();
                }
            }
        }

        IEnumerator HideWhileUsing()
        {
            if (Owner == null) { yield return null; }

            Owner.Character.PlayIdleAnimation(AnimationType.SPYGLASS_IDLE);

            bool thirdPerson = Owner.PlayerCamera.CameraMode == PlayerCameraMode.Third;

            // Waits 0.8 s in first person and 3 × 0.8 = 2.4 s in third person before hiding the
            // character.
            yield return new WaitForSeconds(HIDE_DELAY * (thirdPerson ? 3 : 1));

            // Checked again after the wait because the sequence may have been cancelled in the
            // meantime; without this, the model could stay hidden after the spyglass is put away.
            if (_sequenceRunning)
            {
                Owner.Character.SpyGlassRendering(true);
                ToggleShadowsOnly(true);
            }
        }

        /// <summary>
        /// ShadowsOnly keeps the spyglass renderers casting shadows while they are invisible; false
        /// restores normal rendering with shadows on.
        /// </summary>
        void ToggleShadowsOnly(bool value)
        {
            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    if (renderers[i] != null)
                    {
                        renderers[i].shadowCastingMode = value ? UnityEngine.Rendering.ShadowCastingMode.ShadowsOnly : UnityEngine.Rendering.ShadowCastingMode.On;
                    }
                }
            }
        }

        IEnumerator SpyglassSequence()
        {
            _sequenceRunning = true;

            //-- Play the spyglass animation
            Owner.Character.Animater.Play(Primary, () =>
            {
                if (_sequenceRunning)
                {
                    StartCoroutine(HideWhileUsing());
                }
            });

            //-- Start timer
            float _waitingTime = 0.7f;
            float _timer = 0;
            // Phase one waits for up to 0.7 s of held button and ends early if the item is put
            // away, the owner is lost or the button is released.
            while (_holding && Owner != null && Owner.Input.GetButton(RewiredAction.Drag_Item) && _timer <= _waitingTime)
            {
                _timer += Time.deltaTime;
                yield return null;
            }

            //-- Cancel in case the button was released before the waiting time
            if (_timer < _waitingTime)
            {
                // The button was released early, with the timer still below 0.7, so the animation
                // is reversed and rendering restored without ever showing the overlay.
                _sequenceRunning = false;
                if (Owner != null)
                {
                    Owner.Character.Animater.Play(AnimationType.SPYGLASS_OUT);
                    Owner.Character.PlayIdleAnimation(Idle);
                    Owner.Character.SpyGlassRendering(false);
                }
                ToggleShadowsOnly(false);
                yield break;
            }

            //-- Show the spyglass on the player screen
            _waitingTime = 0.5f;
            // Phase two: for the first 0.5 s the zoom stays at 0 while the overlay appears, and
            // after that the use-item axis drives the zoom percent every frame.
            _timer = 0;
            if (Owner != null)
            {
                Owner.SpyGlass.Setup(true);
                Owner.SpyGlass.SetZoomPercent(0);
            }

            float lastPercent = 0f;
            float currentPercent = 0f;

            while (_holding && Owner != null && Owner.Input.GetButton(RewiredAction.Drag_Item))
            {
                if (_timer <= _waitingTime)
                {
                    _timer += Time.deltaTime;
                }
                else
                {
                    currentPercent = Owner.Input.GetAxis(RewiredAction.Use_Item);
                    // lastPercent starts at 0, so the first axis reading above 0.05 is applied.
                    if (Mathf.Abs(lastPercent - currentPercent) > MIN_AXIS_DIFFERENCE)
                    {
                        Owner.SpyGlass.SetZoomPercent(currentPercent);
                        lastPercent = currentPercent;
                    }
                }

                yield return null;
            }

            // Reached when the button is released or the item is stored or swapped; the exit
            // animation is played before cleanup.
            if (Owner != null)
            {
                Owner.Character.Animater.Play(AnimationType.SPYGLASS_OUT);
                Owner.Character.PlayIdleAnimation(Idle);
            }

            // Skipped if Store or Hold has already run CleanUp, since that cleared the flag.
            if (_sequenceRunning)
            {
                CleanUp();
            }
        }

        /// <summary>
        /// Clears the flag first so a pending animation callback or a HideWhileUsing wait does not
        /// hide the model again afterwards.
        /// </summary>
        void CleanUp()
        {
            _sequenceRunning = false;

            if (Owner != null)
            {
                Owner.SpyGlass.Setup(false);
                Owner.SpyGlass.SetZoomPercent(0);
                Owner.Character.SpyGlassRendering(false);
                ToggleShadowsOnly(false);
            }
        }
    }
}
