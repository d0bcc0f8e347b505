/*
 * Three edit modes; NONE is declared last, so the zero default is TERRAIN.
 */
namespace LE_LevelEditor.UI {

	public enum LE_EEditMode { TERRAIN, OBJECT, NONE }

}
