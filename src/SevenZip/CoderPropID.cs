using SevenZip;

namespace SevenZip
{
	/// <summary>
	/// Provides the fields that represent coder properties
	/// </summary>
	public enum CoderPropID
	{
		/// <summary>
		/// Specifies size of dictionary
		/// </summary>
		DictionarySize = 0x400,

		/// <summary>
		/// Specifies size of memory for PPM*
		/// </summary>
		UsedMemorySize = 0x401,

		/// <summary>
		/// Specifies order for PPM methods
		/// </summary>
		Order = 0x402,

		/// <summary>
		/// Specifies Number of "position state" bits for LZMA (0 <= x <= 4)
		/// </summary>
		PosStateBits = 0x440,

		/// <summary>
		/// Specifies Number of "literal context" bits for LZMA (0 <= x <= 8)
		/// </summary>
		LitContextBits = 0x441,

		/// <summary>
		/// Specifies Number of "literal position" bits for LZMA (0 <= x <= 4)
		/// </summary>
		LitPosBits = 0x442,

		/// <summary>
		/// Specifies number of fast bytes for LZ*
		/// </summary>
		NumFastBytes = 0x450,

		/// <summary>
		/// Specifies match finder. LZMA: "BT2", "BT4" or "BT4B"
		/// </summary>
		MatchFinder = 0x451,

		/// <summary>
		/// Specifies the number of match finder cyckes
		/// </summary>
		NumPasses = 0x460,

		/// <summary>
		/// Specifies number of algorithm
		/// </summary>
		Algorithm = 0x470,
		
		/// <summary>
		/// Specifies multithread mode
		/// </summary>
		MultiThread = 0x480,

		/// <summary>
		/// Specifies write end mark
		/// </summary>
		EndMarker = 0x490
	}
}
