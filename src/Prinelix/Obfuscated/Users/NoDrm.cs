/*
 * DRM with no checks: always initialized and authenticated, named by the operating system
 * description, with the local login name as both user name and id.
 */
using System;

namespace Prinelix.Obfuscated.Users
{
	public class NoDrm : NullObject<NoDrm>, IDRM, IUserDataProvider
	{
		public string Name
		{
            get { return UnityEngine.SystemInfo.operatingSystem; }
		}

		public bool Initialized
		{
			get { return true; }
		}

		public bool Authenticate()
		{
			return true;
		}

		public string GetUserName()
		{
			return Environment.UserName;
		}

		public string GetUserId()
		{
			return Environment.UserName;
		}
	}
}
