/*
 * Generic over class models, an element takes a model list, exposes the selected model, and
 * navigates left or right, with each move returning a bool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI {

	public interface IRadialMenuElement<TModel> where TModel : class, IRadialMenuModel {
        Transform transform { get; }
        TModel SelectedValue { get; }

        void Initialize(IList<TModel> data);

        void Enter();
        void Exit();

        bool NavigateLeft();
        bool NavigateRight();
    }

}
