// Stand-in for Rewired.InputAction (Rewired input library): an action defined in the input configuration.
namespace Rewired
{
    /// <summary>An action (button or axis) from the configuration the host set up.</summary>
    public sealed class InputAction
    {
        internal InputAction(int id, string name, InputActionType type, int categoryId, string descriptiveName, string positiveDescriptiveName, string negativeDescriptiveName, bool userAssignable)
        {
            this.id = id;
            this.name = name;
            this.type = type;
            CategoryId = categoryId;
            this.descriptiveName = descriptiveName ?? string.Empty;
            this.positiveDescriptiveName = positiveDescriptiveName ?? string.Empty;
            this.negativeDescriptiveName = negativeDescriptiveName ?? string.Empty;
            UserAssignable = userAssignable;
        }

        public int id { get; }

        public string name { get; }

        public InputActionType type { get; }

        internal int CategoryId { get; }

        public string descriptiveName { get; }

        public string positiveDescriptiveName { get; }

        public string negativeDescriptiveName { get; }

        internal bool UserAssignable { get; }
    }
}
