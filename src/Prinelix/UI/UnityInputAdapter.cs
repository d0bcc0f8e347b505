/*
 * Supplies IInputProvider's AnyKey from Unity's legacy Input.anyKey, true while any key or mouse
 * button is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI
{
	public class UnityInputAdapter : IInputProvider
    {
        #region Properties

        public bool AnyKey { get { return Input.anyKey; } }
        #endregion
    }
}
