/*
 * Holds one process-wide AccountUser backed by the Steam manager instance.
 */
namespace Prinelix.Obfuscated.Users
{
	public static class AccountUsers
	{
		private static readonly AccountUser _user = new AccountUser(SteamManager.Instance);

		public static AccountUser Get()
		{
			return _user;
		}
	}
}
