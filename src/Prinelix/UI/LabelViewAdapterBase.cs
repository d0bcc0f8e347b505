/*
 * Base for label adapters that caches a TLabel from the same object, re-fetching it when it is
 * missing or destroyed, and leaves text and colour to subclasses.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class LabelViewAdapterBase<TLabel> : ViewAdapterBase, ILabelViewAdapter
		where TLabel : MonoBehaviour
	{
		private TLabel _textField;
		
		protected TLabel TextField
		{
			get
			{
				if (_textField == false)
				{
					_textField = GetComponent<TLabel>();
				}
				
				return _textField;
			}
		}

		public abstract string Text { get; set; }
		public abstract Color Color { get; set; }
	}
}
