using System.Globalization;

/// <summary>
/// Stand-in for the program's hidden string lookup: it decodes nothing and gives each id back as
/// decimal text.
/// </summary>
internal static class EncodedStringLookup
{
	public static string gz(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}
