/*
 * Keeps the selectable object under the raycaster selected. Entering a new object deselects the
 * old one and selects the new one when it is an ISelectable; leaving deselects it. CheckInput
 * re-selects it every frame. Awake sets the global rim highlight shader values.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Selecter : MonoBehaviour, IGameInputHandler
	{
		[SerializeField]
		private Color						_selectedColor;
		private IGameInputController		_controller;
		private ISelectable					_selectable;

		#region MonoBehaviour Members
		void Awake()
		{
			// Global shader values, shared by every material that reads these property names.
			Shader.SetGlobalColor("_HighlightRimColor",_selectedColor);
			Shader.SetGlobalFloat("_HighlightRimPower", 1.0f);
		}
		#endregion

        #region IGameInputHandler Members

        public void Initialize(IGameInputController controller)
		{
			_controller					=	controller;
			_controller.Raycaster.EnterObject	+=  Raycaster_EnterObject;
			_controller.Raycaster.LeaveObject	+=  Raycaster_LeaveObject;
		}
		public void CheckInput()
		{
			// Calls Select again on every frame while the aim stays on the object.
			if (!_selectable.IsNullOrDestroyed())
			{
                _selectable.Select();
			}
		}

		#endregion

		#region MonoBehaviour Members
		private void OnDestroy()
		{
			_controller.Raycaster.EnterObject	-=  Raycaster_EnterObject;
			_controller.Raycaster.LeaveObject   -=  Raycaster_LeaveObject;
        }
		#endregion

		#region Signal Handling
		private void Raycaster_EnterObject(IBase obj)
		{
			if (!_selectable.IsNullOrDestroyed())
				_selectable.Deselect();

			// Objects that are not selectable leave this null, so nothing stays selected.
			_selectable                     =	obj as ISelectable;
			if (!_selectable.IsNullOrDestroyed())
			{
				_selectable.Select();
			}
		}

		private void Raycaster_LeaveObject(IBase obj)
		{
			if (!_selectable.IsNullOrDestroyed())
				_selectable.Deselect();
			_selectable			            =	null;
		}
		#endregion
	}


}
