using System.Collections.Generic;
using System.IO;

internal static partial class StringTable
{
	private static BinaryReader reader;

	private static byte[] data;

	private static short keyShort;

	private static int offset;

	private static byte[] keyBytes;

	private static int position;

	/// <summary>
	/// Cache of entries already read, keyed by the same integer ids passed to Get.
	/// </summary>
	private static readonly Dictionary<int, string> cache = new Dictionary<int, string>(172);
}
