/*
 * Input options panel whose rows are created on demand. Each Create method adds a button, slider,
 * subheader, input field or controller layout image under a given category header. The Destroy
 * methods cover buttons, sliders and input fields. SetNavigation takes the list of headers, and
 * DefaultButton sits beside the scroll view.
 */
using System.Collections.Generic;

namespace Prinelix.UI
{
	public interface IInputMenuViewAdapter : IOptionsPanelView
	{
		// NAVIGATION
		IScrollviewViewAdapter Scrollview { get; }
		ILabelButtonViewAdapter DefaultButton { get; }

		IOptionButtonViewAdapter CreateInputOptionButton( IOptionCategoryHeader header );

		IOptionSliderViewAdapter CreateInputOptionSlider( IOptionCategoryHeader header );

		IInputMapCategoryHeader CreateInputCategorySubheader( IOptionCategoryHeader header );

		IOptionInputFieldButtonViewAdapter CreateInputField( IOptionCategoryHeader header );

		ISelectableViewAdapter CreateControllerLayoutImage( IOptionCategoryHeader header );

		void DestroyInputOptionButtons();

		void DestroyInputOptionSliders();

		void DestroyInputFields();

		void SetNavigation( IList< IOptionCategoryHeader > categories );
	}
}
