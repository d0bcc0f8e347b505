using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// One step of the tutorial sequence. Tutorial initializes the nodes, links each to the one
    /// after it, executes the first, and kills them all when the tutorial is switched off.
    /// </summary>
    public abstract class SequenceNodeBase : MonoBehaviour
    {
        /// <summary>
        /// The node that follows this one; null on the last node.
        /// </summary>
        public SequenceNodeBase NextSequenceNode { get; set; }

        public abstract void Initialize();

        public abstract void Execute();

        /// <summary>
        /// Stops the node for good.
        /// </summary>
        public abstract void Kill();
    }
}
