/*
 * Four terrain edit modes; CHANGE_HEIGHT is zero and the default value.
 */
namespace LE_LevelEditor.UI {

	public enum LE_ETerrainEditMode { CHANGE_HEIGHT, CHANGE_HEIGHT_TO_TARGET_VALUE, SMOOTH_HEIGHT, PROCEDURAL }

}
