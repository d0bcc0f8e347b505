namespace Prinelix.UI
{
	/// <summary>
	/// Positions are stored and read back; Content is the null transform adapter.
	/// </summary>
	public class NullScrollviewViewAdapter : NullViewAdapter<NullScrollviewViewAdapter>, IScrollviewViewAdapter
	{
		public ITransformViewAdapter Content { get { return NullTransformViewAdapter.Instance; } }

		public float NormalizedHorizontalPosition { get; set; }
		public float NormalizedVerticalPosition { get; set; }
	}
}
