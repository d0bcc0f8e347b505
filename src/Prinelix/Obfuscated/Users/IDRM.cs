/*
 * Extends IUserDataProvider with a Name, an Initialized flag and an Authenticate call that returns
 * a Boolean result.
 */
using System;

namespace Prinelix.Obfuscated.Users
{
	public interface IDRM : IUserDataProvider
	{
		String Name { get; }
		Boolean Initialized { get; }

		Boolean Authenticate();
	}
}
