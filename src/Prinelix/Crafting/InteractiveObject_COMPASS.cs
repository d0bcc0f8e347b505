/*
 * Handheld compass whose pointer eases every frame toward a fixed world direction. Its lid swings
 * open each time the item is held. Using it forces first-person view and records an achievement.
 * The waypoint members store the owner's position and show or hide a marker there.
 */
using UnityEngine;
using UnityEngine.Serialization;

using Prinelix.UI;

namespace Prinelix.Crafting
{
    public class InteractiveObject_COMPASS : InteractiveObject
    {
        [SerializeField]
        private Transform _lid;
        [SerializeField]
        private Transform compassPointer;
        [SerializeField]
        private Transform _waypoint;
        
        private Vector3 _waypointPosition;

        private float turnSpeed = 3;
        /// <summary>
        /// Fixed horizontal direction treated as north; only its normalized direction matters.
        /// </summary>
        private Vector3 trueNorth = new Vector3(-60, 0, -20);

        public override void Hold(bool holding)
        {
            if(holding && _lid)
            {
                // Cancels any running lid tween and snaps the lid closed, then opens it to -99
                // degrees about X over half a second.
                LeanTween.cancel(gameObject);
                _lid.localRotation = Quaternion.identity;
                LeanTween.value(gameObject, AnimateLid, 0f, -99f, 0.5f).setEase(LeanTweenType.easeInOutQuad);
            }
            
            base.Hold(holding);
        }

        public override void Use()
        {
            Owner.PlayerCamera.ForceFirstPersonView();
            Owner.Achievements.UsedCompass();
            
            base.Use();
        }

        private void Update()
        {
            RotateCompass();
        }
        private void RotateCompass()
        {
            compassPointer.rotation = Quaternion.Lerp(compassPointer.rotation, Quaternion.LookRotation(trueNorth.normalized), Time.deltaTime * turnSpeed);
            // After the lerp, the local rotation is rebuilt from its yaw alone, so the pointer
            // only spins about its local up axis.
            compassPointer.localRotation = Quaternion.Euler(new Vector3(0, compassPointer.localEulerAngles.y, 0));
        }
        private void AnimateLid(float rotation)
        {
            _lid.localRotation = Quaternion.Euler(rotation * Vector3.right);
        }

        private void SetWaypoint()
        {
            _waypointPosition = Owner.Movement.transform.position;
        }

        private void DisplayWaypoint(bool display)
        {
            if(_waypoint == null)
                return;

            if(display)
            {
                _waypoint.gameObject.SetActive(true);
                _waypoint.position = _waypointPosition;
            }
            else
            {
                _waypoint.gameObject.SetActive(false);
            }
        }
    }
}
