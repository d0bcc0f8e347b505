using LE_LevelEditor.Core;
using Prinelix;
using Rewired;
using UnityEngine;

namespace LE_LevelEditor.LEInput
{
    /// <summary>
    ///     The keyboard input device. Reads its input through Rewired.
    /// </summary>
    public class LE_InputDeviceKeyboard : LE_InputDeviceBase
    {
        /// <summary>
        /// Speed per unit of axis input. With the factor held it becomes 18 * 5 = 90.
        /// </summary>
        private const float MOVE_SPEED = 18f;
        private const float MOVE_SPEED_SHIFT_FACTOR = 5f;

        /// <summary>
        ///     Standard constructor. Passes the input handler to the dependency injection constructor
        /// </summary>
        public LE_InputDeviceKeyboard(LE_IInputHandler p_inputHandler) : base(p_inputHandler)
        {
        }

        /// <summary>
        ///     The update loop to fetch the input information every frame.
        /// </summary>
        public override void Update()
        {
            var moveDirection = Vector3.zero;
            // CAMERA STUFF
            var player = ReInput.players.GetPlayer(0);
            // Rewired action ids for player 0. The axes add into one vector, so input on several
            // axes combines diagonally.
            moveDirection.x += player.GetAxis(RewiredAction.Editor_Move_X);
            moveDirection.y += player.GetAxis(RewiredAction.Editor_Move_Y);
            moveDirection.z += player.GetAxis(RewiredAction.Editor_Move_Z);
            if (player.GetButtonDown(RewiredAction.Editor_Rotate))
                LE_LevelEditorMain.Instance.OnObjectEditModeKey(LE_EObjectEditMode.ROTATE);
            if (player.GetButtonDown(RewiredAction.Editor_Position))
                LE_LevelEditorMain.Instance.OnObjectEditModeKey(LE_EObjectEditMode.MOVE);
            if (player.GetButtonDown(RewiredAction.Editor_Delete)) LE_LevelEditorMain.Instance.OnSelectedObjectDeleteKey();
            if (player.GetButtonDown(RewiredAction.Editor_Clone)) LE_LevelEditorMain.Instance.OnSelectedObjectDuplicateKey();
            // The factor scales the vector before MOVE_SPEED, so the two multiply.
            if (player.GetButton(RewiredAction.Editor_Sprint)) moveDirection *= MOVE_SPEED_SHIFT_FACTOR;
            moveDirection *= MOVE_SPEED;
            // The camera is not moved on frames where every axis is at rest.
            if (!Mathf.Approximately(moveDirection.sqrMagnitude, 0f))
                m_inputHandler.MoveCamera(Vector3.zero, moveDirection, false);
        }

        /// <summary>
        ///     Free things in the memory
        /// </summary>
        public override void Destroy()
        {
        }
    }
}
