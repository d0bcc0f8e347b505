/*
 * Shows a localized term in a TextMeshPro label, optionally with controller glyphs for one action
 * substituted in. Refresh finds the label adapter and text component the first time it runs,
 * subscribes to the adapter's TextChanged event, and re-renders the text. Rendering first
 * localizes the term, then substitutes platform glyphs. Awake registers the component with
 * ScenePlatformLocalization, so that singleton must already exist, and the registry re-runs
 * Refresh when controllers change.
 */
using System;
using UnityEngine;
using TMPro;
using Sirenix.OdinInspector;
using Prinelix.UI;

namespace Prinelix.Language
{
	[RequireComponent(typeof(TMPLabelViewAdapter))]
	[RequireComponent(typeof(TextMeshProUGUI))]
	public class Localizer : MonoBehaviour
	{
		private TMPLabelViewAdapter _label;
		private TextMeshProUGUI _text;

		[Header("Localization Term")][SerializeField][LocalizationTermDropdown][LocalizationTermPreview] 
		private string _term = "NONE";

		[Header("{PLATFORM} Term")][SerializeField][RewiredActionDropdown]
		private int _rewiredAction = -1;

		private bool _dynamic = false;

		public string Term
		{
			get
			{
				return _term;
			}
		}

		public int RewiredAction
		{
			get
			{
				return _rewiredAction;
			}
		}

		private void Awake()
		{
			// A term of "DYNAMIC" takes the term from the label adapter's text, copied into _term
			// on each TextChanged.
			_dynamic = _term.Equals("DYNAMIC");

			ScenePlatformLocalization.Instance.AddLocalizer(this);
		}

		private void OnDestroy()
		{
			ScenePlatformLocalization spl = ScenePlatformLocalization.Instance;
			// The singleton may already be gone during scene or application teardown.
			if(spl == null) { return; }

			spl.RemoveLocalizer(this);
		}

		private void OnEnable()
		{
			Refresh();
		}

		[PropertySpace][Button()]
		public void Refresh()
		{
			if(_label == null)
			{
				_label = GetComponent<TMPLabelViewAdapter>();
				_label.TextChanged += Label_TextChanged;
			}

			if(_text == null)
			{
				_text = GetComponent<TextMeshProUGUI>();
			}

			// This is a direct call, so the text re-renders even when the label text has not
			// changed.
			Label_TextChanged(_label, EventArgs.Empty);
		}
		
		private void Label_TextChanged(ILabelViewAdapter sender, EventArgs args)
		{
			if(_dynamic)
			{
				_term = sender.Text;
			}

			// Load text and relocalize
			_text.text = Format(_term);
		}

		private string Format(string term)
		{
			// Localizing first lets glyph substitution act on the translated text.
			return LocalizePlatform(Localize(term));
		}
		
		private string Localize(string term)
		{
			if(string.IsNullOrWhiteSpace(term))
			{
				return string.Empty;
			}

			return Localization.GetLanguageHandler().LocalizeMany(term);
		}

		private string LocalizePlatform(string text)
		{
			if(string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}

			// A value of -1 means no action, so the text is returned without glyphs; otherwise the
			// player is looked up from this text's canvas.
			if(_rewiredAction != -1)
			{
				Rewired.Player player = RewiredUtilities.GetPlayerFromCanvas(_text.canvas);

				return PlatformLocalization.GetHandler().SubstituteControllerGlyphs(text, player.id, _rewiredAction);
			}

			return text;
		}
	}
}
