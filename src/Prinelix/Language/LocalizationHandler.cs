using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prinelix.Language
{
	/// <summary>
	/// Holds the table of one language, read from a Resources text asset with one "TERM,Text" per
	/// line (the text is everything after the first comma). A term with no text comes back as the
	/// term itself.
	/// </summary>
	public class LocalizationHandler : ILocalizationHandler, IDisposable
	{
		private const string LANGUAGES_FOLDER = "Localization";
		private const string DEFAULT_LANGUAGE = "English";
		private const char TERM_SEPARATOR = ',';

		private TextAsset _table;
		private Dictionary<string, string> _texts = new Dictionary<string, string>();

		public LocalizationHandler(string languagePath)
		{
			// No language chosen yet (empty LangPath) reads the default language.
			string path = string.IsNullOrEmpty(languagePath) ? LANGUAGES_FOLDER + "/" + DEFAULT_LANGUAGE : languagePath;

			_table = Resources.Load<TextAsset>(path);
			if(_table == null)
			{
				Debug.LogError(string.Format("LocalizationHandler:: Failed to load language [{0}].", path));
				return;
			}

			string[] lines = _table.text.Split('\n');
			for(int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].TrimEnd('\r');
				int separator = line.IndexOf(TERM_SEPARATOR);
				if(separator <= 0)
				{
					continue;
				}

				_texts[line.Substring(0, separator)] = line.Substring(separator + 1);
			}
		}

		/// <summary>
		/// Every table in the Resources localization folder, named after its file.
		/// </summary>
		public IEnumerable<Language> GetLanguages()
		{
			return Resources.LoadAll<TextAsset>(LANGUAGES_FOLDER)
				.Select(table => new Language(table.name, LANGUAGES_FOLDER + "/" + table.name))
				.ToList();
		}

		public IEnumerable<string> GetTerms()
		{
			return _texts.Keys;
		}

		/// <summary>
		/// The arguments are terms too: each is localized before it fills its {n} slot.
		/// </summary>
		public string Localize(string term, params string[] args)
		{
			string text = GetText(term);
			if(args == null || args.Length == 0)
			{
				return text;
			}

			return string.Format(text, args.Select(GetText).ToArray());
		}

		/// <summary>
		/// Localizes each separated part of the text on its own, e.g. "COOKED CRAB".
		/// </summary>
		public string LocalizeMany(string text, char separator = ' ')
		{
			return string.Join(separator.ToString(), text.Split(separator).Select(GetText));
		}

		public string LocalizeMany(IEnumerable<string> terms, string separator)
		{
			return string.Join(separator, terms.Select(GetText));
		}

		public void Dispose()
		{
			_texts.Clear();

			if(_table != null)
			{
				Resources.UnloadAsset(_table);
				_table = null;
			}
		}

		private string GetText(string term)
		{
			string text;
			return _texts.TryGetValue(term, out text) ? text : term;
		}
	}
}
