using System;

namespace Prinelix
{
    /// <summary>
    /// Requests user content and reports when it has loaded.
    /// </summary>
    public interface IUserContentProvider
    {
        /// <summary>
        /// Results arrive through LoadedUserContent.
        /// </summary>
        void RequestUserContent();

        event Action<LoadedContentArgs> LoadedUserContent;
    }
}
