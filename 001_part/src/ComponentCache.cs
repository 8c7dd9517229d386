using System.Collections.Generic;
using System.IO;
using TordeLor.Common;
using TordeLor.Common.UI;
using Image = System.Drawing.Image;

/// <summary>
/// Shared state for the process. The folder paths are fixed once in the static constructor, and the
/// panels and images are cached under string keys. Dictionary is not synchronised.
/// </summary>
internal static class ComponentCache
{
	public static readonly string DataFolder;

	public static readonly string LayoutFolder;

	public static readonly string ThemeFolder;

	private static readonly Dictionary<string, IComponentPropertiesControl> propertiesControlCache;

	private static readonly Dictionary<string, IComponentPropertiesControl> editorControlCache;

	private static readonly Dictionary<string, Image> imageCache;

	static ComponentCache()
	{
		ComponentCache.DataFolder = Globals.ProductDataFolder + Path.DirectorySeparatorChar.ToString() + EncodedStringLookup.gz(1894382834);
		// This path is built on DataFolder, so DataFolder must be assigned first.
		ComponentCache.LayoutFolder = ComponentCache.DataFolder + Path.DirectorySeparatorChar.ToString() + EncodedStringLookup.gz(1894382723);
		ComponentCache.ThemeFolder = ComponentCache.DataFolder + Path.DirectorySeparatorChar.ToString() + EncodedStringLookup.gz(1894382740);
		ComponentCache.propertiesControlCache = new Dictionary<string, IComponentPropertiesControl>();
		ComponentCache.editorControlCache = new Dictionary<string, IComponentPropertiesControl>();
		ComponentCache.imageCache = new Dictionary<string, Image>();
	}
}
