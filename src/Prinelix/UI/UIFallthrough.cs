using Prinelix.Developer;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI
{
    /// <summary>
    /// Attached to objects that listen for standard Unity pointer events that need to know if the object was clicked on, or the event fell through the uGUI tree.
    /// </summary>
    public class UIFallthrough : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Occurs when <see cref="UIFallthrough"/> fell through .
        /// </summary>
        public event Action FellThrough;
        
        /// <summary>
        /// Fires when the object fell through the uGUI tree.
        /// </summary>
        protected virtual void OnFellThrough()
        {
            FellThrough?.Invoke();
        }
        /// <summary>
        /// Fires only for clicks that reach this object, i.e. ones no uGUI element above it
        /// consumed.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // The console close runs before FellThrough listeners are invoked.
            TestingConsole.Close();
            OnFellThrough();
        }
    }
}
