/*
 * Three blur direction choices: Diagonal, Straight or All; Diagonal is zero.
 */
namespace HighlightingSystem {

	public enum BlurDirections { Diagonal, Straight, All }

}
