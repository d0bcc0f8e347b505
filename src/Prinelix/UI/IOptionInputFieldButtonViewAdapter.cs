/*
 * An option widget that holds a list of input-field buttons, can create another one and can set
 * navigation.
 */
using System.Collections.Generic;

namespace Prinelix.UI {

	public interface IOptionInputFieldButtonViewAdapter : IOptionWidgetViewAdapter {
        IList<IInputFieldButtonViewAdapter> Buttons { get; }

        IInputFieldButtonViewAdapter CreateButton();
        void SetNavigation();
    }

}
