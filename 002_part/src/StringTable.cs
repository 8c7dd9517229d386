using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Stand-in for the program's hidden string table: it decodes nothing and gives each id back as
/// decimal text.
/// </summary>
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

	public static string Get(int id)
	{
		string text;
		if (!cache.TryGetValue(id, out text))
		{
			text = id.ToString(CultureInfo.InvariantCulture);
			cache.Add(id, text);
		}
		return text;
	}
}
