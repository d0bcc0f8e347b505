using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// Base of the view adapters. Show and Hide only track Visible and raise ShowView and HideView;
	/// what appears on screen is up to the subclass. No GameObject is touched here, so a null adapter
	/// made with new works as well.
	/// </summary>
	public abstract class ViewAdapterBase : MonoBehaviour, IViewAdapter
	{
		public event EmptyEventHandler ShowView;
		public event EmptyEventHandler HideView;

		/// <summary>
		/// Set by Show and Hide; subclasses may start it from their scene state.
		/// </summary>
		public bool Visible { get; protected set; }

		/// <summary>
		/// The enabled flag of this component unless a subclass forwards it elsewhere.
		/// </summary>
		public virtual bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public virtual void Show()
		{
			Visible = true;

			if (ShowView == null) { return; }

			ShowView();
		}

		public virtual void Hide()
		{
			Visible = false;

			if (HideView == null) { return; }

			HideView();
		}
	}
}
