/*
 * UV index bands from Low to Extreme, numbered implicitly upward from 0.
 */
namespace Prinelix
{
	public enum UVIndex
	{
		Low,
		Moderate,
		High,
		VeryHigh,
		Extreme,
	}
}
