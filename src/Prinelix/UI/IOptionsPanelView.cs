/*
 * A view that exposes the Transform holding its categories.
 */
using UnityEngine;

namespace Prinelix.UI {

    public interface IOptionsPanelView : IViewAdapter {
        Transform CategoriesContainer { get; }

    }

}
