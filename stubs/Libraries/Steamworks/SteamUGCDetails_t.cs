// Stand-in for Steamworks.SteamUGCDetails_t (Steamworks.NET): the details of one workshop item.
namespace Steamworks
{
    /// <summary>The details of a workshop item; tags are comma separated.</summary>
    public struct SteamUGCDetails_t
    {
        public PublishedFileId_t m_nPublishedFileId;
        public string m_rgchTitle;
        public string m_rgchTags;
    }
}
