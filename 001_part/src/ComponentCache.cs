using System.Collections.Generic;
using System.IO;
using ReliefJet.Common;
using ReliefJet.Common.UI;
using ReliefJet.Engine;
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

	/// <summary>
	/// The icon of a utility file: the PNG file of the same name beside it, or null when there is
	/// none.
	/// </summary>
	public static Image GetIcon(string file)
	{
		Image image;
		if (!ComponentCache.imageCache.TryGetValue(file, out image))
		{
			string path = Path.ChangeExtension(file, ".png");
			image = File.Exists(path) ? Image.FromFile(path) : null;
			ComponentCache.imageCache.Add(file, image);
		}
		return image;
	}

	/// <summary>
	/// The properties control of a loaded component, made once for its use as input and once for its
	/// use as a component; null for a component that is not loaded.
	/// </summary>
	public static IComponentPropertiesControl GetPropertiesControl(string component, bool input = false)
	{
		Dictionary<string, IComponentPropertiesControl> cache = input ? ComponentCache.editorControlCache : ComponentCache.propertiesControlCache;
		IComponentPropertiesControl control;
		if (!cache.TryGetValue(component, out control))
		{
			ComponentInfo info = ComponentInfo.Find(component);
			control = info == null ? null : info.CreatePropertiesControl();
			cache.Add(component, control);
		}
		return control;
	}
}
