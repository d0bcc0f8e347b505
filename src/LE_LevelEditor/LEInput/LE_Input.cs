namespace LE_LevelEditor.LEInput
{
    /// <summary>
    ///     Input class for the level editor. Contains basic interfaces to all the different input devices that the level editor
    ///     supports.
    /// </summary>
    public class LE_Input
    {
        private readonly LE_InputDeviceBase[] m_inputDevices;

        /// <summary>
        ///     Standard constructor. Needs a LE_IInputHandler instance to process the input.
        /// </summary>
        public LE_Input(LE_IInputHandler p_inputHandler)
        {
            // Both devices get the same handler, so keyboard and mouse drive one shared camera and
            // edit state.
            m_inputDevices = new LE_InputDeviceBase[2];
            m_inputDevices[0] = new LE_InputDeviceKeyboard(p_inputHandler);
            m_inputDevices[1] = new LE_InputDeviceMouse(p_inputHandler);
        }

        /// <summary>
        ///     Calls the individual update loops of the different input sources. Basically the same as unity MonoBehaviours update
        ///     function gets called per frame.
        /// </summary>
        public void Update()
        {
            // Devices update in array order, keyboard first and then mouse, so within a frame the
            // mouse acts after the keyboard.
            for (var i = 0; i < m_inputDevices.Length; i++) m_inputDevices[i].Update();
        }

        /// <summary>
        ///     Free all the space on the heap in order to avoid memory issues
        /// </summary>
        public void Destroy()
        {
            // Each device must release its own resources; the array itself stays referenced.
            for (var i = 0; i < m_inputDevices.Length; i++) m_inputDevices[i].Destroy();
        }
    }
}
