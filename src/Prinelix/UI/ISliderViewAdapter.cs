/*
 * A slider view with label text, value text, a float Value and a ValueChanged event.
 */
namespace Prinelix.UI {

	public interface ISliderViewAdapter : IViewAdapter {
        string Text { get; set; }
        string ValueText { get; set; }
        float Value { get; set; }

        event FloatEventHandler ValueChanged;
    }

}
