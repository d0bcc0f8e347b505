/*
 * Supplies a user name and a user id, both as strings.
 */
using System;

namespace Prinelix.Obfuscated.Users
{
	public interface IUserDataProvider
	{
		String GetUserName();
		String GetUserId();
	}
}
