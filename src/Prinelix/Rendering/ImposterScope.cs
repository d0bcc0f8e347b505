using System;

namespace Prinelix.Rendering
{
	/// <summary>
	/// Multiple scope options for <see cref="ImpostorBase"/>s. They can be set as will, specifically or in combonation, using bit masks. Allowing combonations has the benefit of incuring some nested result improvements.
	/// </summary>
	[Flags]
	public enum ImposterScope
	{
		/// <summary>
		/// Flags combine with a bitwise OR. None is zero and matches no scope.
		/// </summary>
		None	= 0,
		/// <summary>
		/// All is Local plus Terrain, which is 2 | 4 = 6. It excludes Manual (1), so a test against
		/// All is false for Manual alone.
		/// </summary>
		All		= Local | Terrain,
		Manual	= 1 << 0,
		Local	= 1 << 1,
		Terrain	= 1 << 2,
	}
}
