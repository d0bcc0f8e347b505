/*
 * Moves a camera rig toward a target transform each LateUpdate, adding random shake and a tilt
 * that follows the platform or vehicle the player is on. SetPlayer stores the player and points
 * the target at the player's camera rig, and it must run before the first LateUpdate since
 * DoMovement reads both. The rig position is smoothed toward the target, while the separate
 * _cameraRotation transform receives the target's local rotation combined with the smoothed
 * platform tilt. Options events rescale the tilt strength, and Freeze turns the whole update off
 * by disabling the component.
 */
using UnityEngine;
using Prinelix.Utilities;
using Prinelix.Events;

namespace Prinelix
{
    public class CameraMovement : MonoBehaviour, INeedPlayerComponent
    {
        [SerializeField]
        private Transform _cameraRotation;

        private Transform _cameraTarget;
        private float _targetSpeed = 0.0f;

        private float _shakeElapsed = 0.0f;
        private float _duration = 0;
        private float _cameraShakeMagnitude;

        private float _rotationSmoothness = 75f;
        private Quaternion _movingPlatformRotation = Quaternion.identity;

        private float _oceanRotationIntensity;
        private IPlayer _player;

        public Condition IsBusy;

        /// Properties
        public float CameraOffset => Mathf.Abs(_cameraRotation.transform.localPosition.z);
        IPlayer INeedPlayerComponent.Player => _player;

        /// Methods
        void Start()
        {
            EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
            LoadOptions();
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
            ResetCameraTarget();
        }

        private void OnDestroy()
        {
            EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
        }

        private void EventManager_OptionsApplied(OptionsAppliedEvent e)
        {
            LoadOptions();
        }

        public void LoadOptions()
        {
            // Stored at 90% of the configured ocean rotation intensity; it multiplies the tilt
            // smoothing rate while on a platform.
            _oceanRotationIntensity = Options.GeneralSettings.OceanRotationIntensity * 0.9f;
            Debug.Log("CameraMovement:: Loaded settings.");
        }

        public void Freeze(bool freeze)
        {
            // Disabling the component stops LateUpdate, so the camera stays where it was until
            // unfrozen.
            enabled = !freeze;
        }

        public void SetPosition(Transform target)
        {
            transform.position = target.position;
        }

        public void SetRotation(Transform target)
        {
            Vector3 rotation = target.localEulerAngles;
            if (target == _player.Character.CameraRigTransform)
            { // Because we also rotate the targets transform to fix the rotation to a platform
                rotation.y = 0;
            }
            // Applied on top of the current rotation rather than replacing it, so repeated calls
            // accumulate.
            _cameraRotation.rotation = _cameraRotation.rotation * Quaternion.Euler(rotation);
        }

        public void SetCameraTarget(Transform target)
        {
            if (target == null)
            {
                return;
            }
            _cameraTarget = target;
        }

        public void ResetCameraTarget()
        {
            _cameraTarget = _player.Character.CameraRigTransform;
        }

        void LateUpdate()
        {
            if (LevelLoader.IsLoadingScene() == true)
            {
                return;
            }
            DoMovement();
        }

        void DoMovement()
        {
            if (Time.timeScale > 0.0f && Time.deltaTime > 0.0f)
            {

                // Follow speed ramps from 0 toward 256 at 8 units per second, and Lerp clamps its
                // factor at 1: at 60 fps the factor reaches 1 once speed passes 60, about 7.5 s
                // in, after which the rig snaps to the target each frame.
                _targetSpeed = Mathf.MoveTowards(_targetSpeed, 256, Time.smoothDeltaTime * 8f);
                Vector3 location = Vector3.Lerp(transform.position, _cameraTarget.position, Time.smoothDeltaTime * _targetSpeed);

                // A duration of -1 keeps this branch running indefinitely.
                if (_shakeElapsed < _duration || _duration == -1)
                {
                    _shakeElapsed += Time.deltaTime;
                    //calculate percentage on curve
                    float p_elapsed = _shakeElapsed / 20f;
                    // The fade uses a fixed 20 s span, not the duration: full strength until 15 s,
                    // then linear to zero at 20 s; for example 17.5 s gives p 0.875 and a
                    // multiplier of 0.5.
                    float shakeMultiplier = 1f - Mathf.Clamp((4 * p_elapsed - 3), 0f, 1f);

                    float x = ((Random.value * 2f) - 1f);
                    float y = ((Random.value * 2f) - 1f);

                    //shake decay over time
                    x *= _cameraShakeMagnitude * shakeMultiplier;
                    y *= _cameraShakeMagnitude * shakeMultiplier;

                    location += new Vector3(x, y, 0.0f);
                }

                Vector3 movingPlatformRotation = Vector3.zero;

                // This makes the player rotate with the moving platform
                float rotationIntensity = _oceanRotationIntensity;
                // A driven vehicle's operating position takes precedence over the platform the
                // player stands on.
                Transform platform = _player.Movement.Vehicle != null ? _player.Movement.Vehicle.VehicleMovement.OperatingPosition : _player.Movement.activePlatform;
                if (platform != null)
                {
                    float yDot = Vector3.Dot(platform.up, Vector3.up);
                    movingPlatformRotation = platform.rotation.eulerAngles;
                    movingPlatformRotation.y = 0;
                    if (yDot < 0)
                    {
                        movingPlatformRotation.z -= 180;
                    }
                }
                else
                {
                    // With no platform the tilt target is identity and it eases back at a fixed
                    // 0.3 intensity, about 0.375 of the way per frame at 60 fps.
                    rotationIntensity = 0.3f;
                }
                _movingPlatformRotation = Quaternion.Lerp(_movingPlatformRotation, Quaternion.Euler(movingPlatformRotation), Time.smoothDeltaTime * _rotationSmoothness * rotationIntensity);



                transform.position = location;

                Vector3 localRotation = _cameraTarget.localEulerAngles;
                if (_cameraTarget == _player.Character.CameraRigTransform)
                { // Because we also rotate the targets transform to fix the rotation to a platform
                    localRotation.y = 0;
                }
                _cameraRotation.localRotation = Quaternion.Euler(localRotation) * _movingPlatformRotation;
            }
        }

        public void ShakeCamera(float duration, float magnitude)
        {
            // Resetting elapsed time makes a new shake replace any one in progress.
            _shakeElapsed = 0f;
            this._duration = duration;
            this._cameraShakeMagnitude = magnitude;
        }
    }
}
