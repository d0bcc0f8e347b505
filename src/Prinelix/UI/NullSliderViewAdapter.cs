/*
 * Null slider adapter with stored text and value; it never raises ValueChanged.
 */
namespace Prinelix.UI
{
	public class NullSliderViewAdapter : NullViewAdapter<NullSliderViewAdapter>, ISliderViewAdapter
	{
		public string Text        { get; set; }
		public string ValueText   { get; set; }
		public float  Value       { get; set; }

		/// <summary>
		/// Subscriptions are dropped.
		/// </summary>
		event FloatEventHandler ISliderViewAdapter.ValueChanged { add { } remove { } }
	}
}
