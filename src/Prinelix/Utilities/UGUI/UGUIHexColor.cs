namespace Prinelix.Utilities.UGUI {

	/// <summary>
	/// Six-digit RRGGBB hex strings without a leading '#'; several constants share one value.
	/// </summary>
	public static class UGUIHexColor {
		/// <summary>
		/// Color 'Maximum Red Pepper'.
		/// </summary>
		public const string RED = "C40000";

		/// <summary>
		/// Color 'Blue Ribbon'.
		/// </summary>
		public const string BLUE = "003CFF";

		/// <summary>
		/// Color 'Corn'.
		/// </summary>
		public const string YELLOW = "FFE400";

		/// <summary>
		/// Color 'Green Ivy'.
		/// </summary>
		public const string GREEN = "00B600";

		/// <summary>
		/// Same value as TEXT_ORANGE; they are separate constants, so changing one leaves the
		/// other.
		/// </summary>
		public const string ORANGE = "FF9C00";

		/// <summary>
		/// Color duplicate of "YELLOW".
		/// </summary>
		public const string INSTRUCTION = "FFE400";

		/// <summary>
		/// Color of a console parameter.
		/// </summary>
		public const string CONSOLE_PARAMETER = "33EE33";

		/// <summary>
		/// Color of a console command.
		/// </summary>
		public const string CONSOLE_COMMAND = "2B99E7";

		/// <summary>
		/// Color of console auto-complete.
		/// </summary>
		public const string CONSOLE_AUTOCOMPLETE = "660090";

		/// <summary>
		/// Color of console secondary text.
		/// </summary>
		public const string CONSOLE_SECONDARY_TEXT = "606060";

		/// <summary>
		/// Color of a console log.
		/// </summary>
		public const string CONSOLE_LOG = "DCDCDC";

		/// <summary>
		/// Color of a console warning.
		/// </summary>
		public const string CONSOLE_WARNING = "CCAA00";

		/// <summary>
		/// Color of a console error.
		/// </summary>
		public const string CONSOLE_ERROR = "FF6000";

		/// <summary>
		/// Color of a console exception.
		/// </summary>
		public const string CONSOLE_EXCEPTION = "FF0000";

		/// <summary>
		/// Color of a console assert.
		/// </summary>
		public const string CONSOLE_ASSERT = "0000FF";

		/// <summary>
		/// Offered as a color option for dark text on light backgrounds.
		/// </summary>
		public const string TEXT_RED = "953019";

		/// <summary>
		/// Offered as a color option for dark text on light backgrounds.
		/// </summary>
		public const string TEXT_GREEN = "2f6400";

		/// <summary>
		/// Same value as YELLOW and INSTRUCTION; const values are inlined, so dependent assemblies
		/// need rebuilding after edits.
		/// </summary>
		public const string TEXT_ITEM = "FFE400";

		/// <summary>
		/// Also FFE400, but separate from TEXT_ITEM, so either can be changed alone.
		/// </summary>
		public const string TEXT_CONTROL = "FFE400";

		public const string TEXT_ORANGE = "FF9C00";
	}

}
