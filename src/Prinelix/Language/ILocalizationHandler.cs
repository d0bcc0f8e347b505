/*
 * Lists the available languages and terms, and turns a term into localized text using optional
 * params string arguments.
 */
using System;
using System.Collections.Generic;

namespace Prinelix.Language
{
	public interface ILocalizationHandler
	{
		IEnumerable< Language > GetLanguages();

		IEnumerable< String > GetTerms();

		String Localize( String term, params String[] args );
	}
}
