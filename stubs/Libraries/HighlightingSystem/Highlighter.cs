// Stand-in for HighlightingSystem.Highlighter (Highlighting System asset): the per-object highlight; state kept, nothing rendered.
using UnityEngine;

namespace HighlightingSystem
{
    /// <summary>
    /// Outlines an object's renderers in a colour while it is switched on.
    /// </summary>
    public class Highlighter : MonoBehaviour
    {
        /// <summary>Whether the highlight shows through occluding objects.</summary>
        public bool seeThrough = true;

        private bool _on;
        private Color _color = Color.white;

        /// <summary>Sets the colour used while the highlight is on.</summary>
        public void OnParams(Color color)
        {
            _color = color;
        }

        /// <summary>Switches the highlight on in the set colour.</summary>
        public void On()
        {
            _on = true;
        }

        /// <summary>Switches the highlight off.</summary>
        public void Off()
        {
            _on = false;
        }
    }
}
