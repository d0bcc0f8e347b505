// Stand-in for Steamworks.DllCheck (Steamworks.NET): the native binary version check.
namespace Steamworks
{
    /// <summary>
    /// Checks the native Steam binaries. The stand-in loads none, so there is nothing of a wrong version.
    /// </summary>
    public static class DllCheck
    {
        /// <summary>True: no native binary is loaded.</summary>
        public static bool Test()
        {
            return true;
        }
    }
}
