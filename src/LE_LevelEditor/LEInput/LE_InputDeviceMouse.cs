using UnityEngine;

namespace LE_LevelEditor.LEInput
{
    /// <summary>
    ///     The mouse input device: the cursor, the left button as the cursor action, and dragging with the right button
    ///     to turn the camera or the middle button to circle it.
    /// </summary>
    public class LE_InputDeviceMouse : LE_InputDeviceBase
    {
        private Vector3 m_lastMousePosition;

        /// <summary>
        ///     Standard constructor. Passes the input handler to the dependency injection constructor
        /// </summary>
        public LE_InputDeviceMouse(LE_IInputHandler p_inputHandler) : base(p_inputHandler)
        {
            m_lastMousePosition = Input.mousePosition;
        }

        /// <summary>
        ///     The update loop to fetch the input information every frame.
        /// </summary>
        public override void Update()
        {
            var mousePosition = Input.mousePosition;

            m_inputHandler.SetCursorPosition(mousePosition);
            m_inputHandler.SetIsCursorAction(Input.GetKey(KeyCode.Mouse0));

            if (mousePosition != m_lastMousePosition)
            {
                if (Input.GetKey(KeyCode.Mouse1))
                    m_inputHandler.RotateCamera(m_lastMousePosition, mousePosition);
                else if (Input.GetKey(KeyCode.Mouse2))
                    m_inputHandler.RotateCameraAroundPivot(m_lastMousePosition, mousePosition);
            }

            m_lastMousePosition = mousePosition;
        }

        /// <summary>
        ///     Free things in the memory
        /// </summary>
        public override void Destroy()
        {
        }
    }
}
