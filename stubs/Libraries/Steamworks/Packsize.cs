// Stand-in for Steamworks.Packsize (Steamworks.NET): the struct packing check.
namespace Steamworks
{
    /// <summary>
    /// Checks struct packing against native Steam. The stand-in has no native side, so nothing can mismatch.
    /// </summary>
    public static class Packsize
    {
        /// <summary>True: there is no native layout to disagree with.</summary>
        public static bool Test()
        {
            return true;
        }
    }
}
