/*
 * Defines a provider of user-made content whose LoadedUserContent event reports each item's tags
 * and path. NoUserContentProvider ignores subscriptions and requests. GUserContentProvider
 * captures the SteamWorkshop singleton during static initialization, and Get returns that same
 * instance from then on.
 */
using System;
using System.Collections.Generic;

namespace Prinelix
{
	public class LoadedContent
	{
		public string[] Tags;
		public string Path;
	}

	public class LoadedContentArgs
	{
		public IEnumerable<LoadedContent> LoadedContent;
	}

	public interface IUserContentProvider
	{
		event Action<LoadedContentArgs> LoadedUserContent;

		void RequestUserContent();
	}

	public class NoUserContentProvider : NullObject<NoUserContentProvider>, IUserContentProvider
	{
		event System.Action<LoadedContentArgs> IUserContentProvider.LoadedUserContent
		{
			add { }
			remove { }
		}

		public void RequestUserContent()
		{
		}
	}

	public static class GUserContentProvider
	{
		private static IUserContentProvider m_provider = Singleton<SteamWorkshop>.Instance;

		public static IUserContentProvider Get()
		{
			return m_provider;
		}
	}
}
