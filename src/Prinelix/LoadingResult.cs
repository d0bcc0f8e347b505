namespace Prinelix
{
	/// <summary>
	/// The outcome of a load or save step: whether it succeeded and, if not, a message (a
	/// localization term, possibly followed by details).
	/// </summary>
	public struct LoadingResult
	{
		public bool Succeeded;

		public string Message;
	}
}
