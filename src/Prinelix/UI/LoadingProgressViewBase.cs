namespace Prinelix.UI
{
    /// <summary>
    /// An abstract class for representing a loading progress UI.
    /// </summary>
    public abstract class LoadingProgressViewBase : ViewAdapterBase, ILoadingProgressView
    {
        #region Methods

        /// <inheritdoc cref="ILoadingProgressView.UpdateProgress"/>
        public abstract void UpdateProgress(float progress);

        #endregion Methods
    }
}
