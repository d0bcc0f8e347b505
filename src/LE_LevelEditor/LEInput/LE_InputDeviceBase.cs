namespace LE_LevelEditor.LEInput
{
    /// <summary>
    ///     A base class for all the input devices of the level editor. All devices must implement the input handler interface.
    /// </summary>
    public abstract class LE_InputDeviceBase
    {
        /// <summary>
        /// Subclasses report their input only through this handler. It is stored as given, without
        /// a null check.
        /// </summary>
        protected LE_IInputHandler m_inputHandler;

        /// <summary>
        ///     Standard constructor. Needs a input handler instance in order to set the different input state blocks via the
        ///     interface
        /// </summary>
        public LE_InputDeviceBase(LE_IInputHandler p_inputHandler)
        {
            // Every device built by LE_Input receives the same handler instance.
            m_inputHandler = p_inputHandler;
        }

        /// <summary>
        ///     This is like a standard unity MonoBehaviour Update loop to be called every frame.
        /// </summary>
        public abstract void Update();

        /// <summary>
        ///     Free all the space on the heap in order to avoid memory issues
        /// </summary>
        public abstract void Destroy();
    }
}
