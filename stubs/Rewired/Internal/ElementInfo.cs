// Stand-in helper for Rewired (Rewired input library): one element (button or axis) of a controller.
namespace Rewired
{
    /// <summary>Identity of one controller element: its id, its name and whether it is a button or an axis.</summary>
    internal readonly struct ElementInfo
    {
        public readonly int Id;
        public readonly string Name;
        public readonly ControllerElementType Type;

        public ElementInfo(int id, string name, ControllerElementType type)
        {
            Id = id;
            Name = name;
            Type = type;
        }
    }
}
