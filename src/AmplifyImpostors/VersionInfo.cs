using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

using System;

namespace AmplifyImpostors
{
	[Serializable] public class VersionInfo
	{
		public const byte Major = 0;
		public const byte Minor = 8;
		public const byte Release = 4;
		public static byte Revision = 0; //Non zero for fixes

		public static string StaticToString()
		{
			return Major.ToString() + "." + Minor.ToString() + "." + Release.ToString() + ( Revision>0?"r" + Revision.ToString():string.Empty );
		}

		public static int FullNumber { get { return ( ( ( ( Major * 10 ) + Minor ) * 10 + Release ) * 100 ) + Revision; } }

		public static string FullLabel { get { return "Version=" + FullNumber; } }
	}
}
