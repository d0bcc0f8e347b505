/*
 * Generic null view adapter base that keeps one shared instance per TViewAdapter and makes every
 * view member inert.
 */
namespace Prinelix.UI
{
	using System;
	using UnityEngine;

	public class NullViewAdapter<TViewAdapter> : IViewAdapter where TViewAdapter :  IViewAdapter
	{
		/// <summary>
		/// Built once per closed generic type through Activator, so TViewAdapter needs a public
		/// parameterless constructor.
		/// </summary>
		private static readonly TViewAdapter _Instance = Activator.CreateInstance<TViewAdapter>();
		public static TViewAdapter Instance { get { return _Instance; } }

		event EmptyEventHandler IViewAdapter.ShowView { add { } remove { } }
		event EmptyEventHandler IViewAdapter.HideView { add { } remove { } }

		public UnityEngine.Transform transform { get { return NullTransform.Instance; } }
		public bool Visible { get; }
		public bool Enabled { get; set; }

		public void Show()  { }
		public void Hide()  { }
	}
}
