/*
 * Delegate type for callbacks that receive a WeatherEvent.
 */
namespace Prinelix
{
	public delegate void WeatherEventHandler( WeatherEvent weather );
}
