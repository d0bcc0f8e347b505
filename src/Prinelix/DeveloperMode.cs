/*
 * Provides a developer fly mode that moves the character controller directly from camera-relative
 * input, plus a helper that spawns prefabs in front of the camera. SwitchModes toggles the mode,
 * turning on GodMode and clearing the movement's contact state on entry, while FixedUpdate flies
 * only when the mode is on and the developer console is closed. SetPlayer must run before flying
 * starts, since both read the stored player.
 */
using System.Collections.Generic;
using Prinelix.Developer.UI;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Script used for developer functions
    /// </summary>
    public class DeveloperMode : MonoBehaviour, INeedPlayerComponent
    {
        public bool startInFlyMode = false;

        public KeyCode toggleMode = KeyCode.G;
        public KeyCode flyUp = KeyCode.E;
        public KeyCode flyDown = KeyCode.Q;

        [SerializeField]
        private List<GameObject> _items;

        [SerializeField]
        private List<GameObject> _tools;

        [SerializeField]
        private List<GameObject> _consumables;

        private float minFlySpeed = 20f;
        private float nrmFlySpeed = 35f;
        private float maxFlySpeed = 75f;
        private float curSpeed;

        /// Properties
        public bool InFlyMode => _inFlyMode;
        public IPlayer Player => _player;

        private bool _inFlyMode;
        private IPlayer _player;

        private CharacterController _characterController;

        private void Awake()
        {
            _characterController = GetComponent<CharacterController>();
            _inFlyMode = startInFlyMode;
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
        }

        public void Create(GameObject prefab, float offset = 0)
        {
            // Forward is flattened and normalized so the prefab spawns one unit ahead
            // horizontally; looking straight down leaves a zero vector and it spawns at the
            // player's position, raised by offset.
            Vector3 forward = Camera.main.transform.forward;
            forward.y = 0;
            forward.Normalize();
            Instantiate(prefab, transform.position + forward + Vector3.up * offset, Quaternion.identity);
        }

        private void FixedUpdate()
        {
            if (!_inFlyMode)
            {
                return;
            }
            if (DeveloperConsolePresenter.Instance && DeveloperConsolePresenter.Instance.IsOpen)
            {
                return;
            }

            float x = _player.Input.GetAxis(RewiredAction.Move_Horizontal);
            float y = _player.Input.GetAxis(RewiredAction.Move_Vertical);

            // Speed is 35 by default, 75 while sprinting and 20 while crouching; crouch wins when
            // both are held.
            curSpeed = nrmFlySpeed;

            if (_player.Input.GetButton(RewiredAction.Sprint) == true)
            {
                curSpeed = maxFlySpeed;
            }

            if (_player.Input.GetButton(RewiredAction.Crouch))
            {
                curSpeed = minFlySpeed;
            }

            Vector3 moveVector = new Vector3(x, 0, y);

            // TransformDirection includes the camera's pitch, so pushing forward while looking up
            // also climbs.
            moveVector = _player.PlayerCamera.transform.TransformDirection(moveVector);

            moveVector *= curSpeed;

            // Inside FixedUpdate Time.deltaTime returns the fixed step, so the speeds are in units
            // per second.
            _characterController.Move(moveVector * Time.deltaTime);
        }

        public void SwitchModes()
        {
            if (!_inFlyMode) // entering noclip mode
            {
                _player.Movement.GodMode = true;
                _player.Movement.falling = false;
                _player.Movement.grounded = false;
                _player.Movement.inWater = false;

                _player.Movement.activePlatform = null;
                _player.Movement.activeLadder = null;
                _player.Movement.activeLedge = null;

                _inFlyMode = true;
            }
            else if (_inFlyMode) // exiting noclip mode
            {
                // Exiting clears only the ladder and platform links; falling, grounded and inWater
                // are not restored here.
                _player.Movement.activeLadder = null;
                _player.Movement.activePlatform = null;

                _player.Movement.GodMode = false;
                _inFlyMode = false;
            }
        }
    }
}
