namespace Prinelix
{
	/// <summary>
	/// Selects whether timings follow Time.timeScale. Scaled timings stop while the time scale is
	/// zero.
	/// </summary>
	public enum TimingUpdateMode
	{
		/// <summary>
		/// Timings are scaled. (real delta time * Time.timeScale)
		/// </summary>
		Scaled,
		/// <summary>
		/// Timings are not scaled. (real delta time)
		/// </summary>
		Unscaled,
	}
}
