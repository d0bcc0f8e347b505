/*
 * Four object edit modes; NO_EDIT is zero, so a default value yields NO_EDIT.
 */
namespace LE_LevelEditor.Core {

	public enum LE_EObjectEditMode { NO_EDIT, MOVE, ROTATE, SCALE }

}
