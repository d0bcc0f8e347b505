/*
 * Two element kinds, Base or Repeat; Base is the zero default.
 */
namespace Prinelix.UI {

	public enum QuickCrafterRadialElementType { Base, Repeat }

}
