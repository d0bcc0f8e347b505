// Stand-in for Rewired.ControllerStatusChangedEventArgs (Rewired input library): a controller (dis)connection.
namespace Rewired
{
    /// <summary>Names the controller that was connected or disconnected.</summary>
    public sealed class ControllerStatusChangedEventArgs
    {
        public ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType)
        {
            this.name = name;
            ControllerId = controllerId;
            this.controllerType = controllerType;
        }

        public string name { get; }

        internal int ControllerId { get; }

        public ControllerType controllerType { get; }

        /// <summary>The controller, or null when it is no longer known.</summary>
        public Controller controller
        {
            get { return ReInput.controllers.GetController(controllerType, ControllerId); }
        }
    }
}
