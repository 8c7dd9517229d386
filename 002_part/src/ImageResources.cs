using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed partial class ImageResources
{
	private static ResourceManager resourceMan;
	private static CultureInfo resourceCulture;

	internal static ResourceManager ResourceManager
	{
		get
		{
			if (resourceMan == null)
			{
				resourceMan = new ResourceManager("ImageResources", typeof(ImageResources).Assembly);
			}
			return resourceMan;
		}
	}

	internal static Icon GetAppIcon()
	{
		return (Icon)ResourceManager.GetObject("AppIcon", resourceCulture);
	}

	internal static Bitmap GetImage1()
	{
		return (Bitmap)ResourceManager.GetObject("Image1", resourceCulture);
	}

	internal static Bitmap GetImage2()
	{
		return (Bitmap)ResourceManager.GetObject("Image2", resourceCulture);
	}

	internal static Bitmap GetImage3()
	{
		return (Bitmap)ResourceManager.GetObject("Image3", resourceCulture);
	}

	internal static Bitmap GetImage4()
	{
		return (Bitmap)ResourceManager.GetObject("Image4", resourceCulture);
	}

	internal static Bitmap GetImage5()
	{
		return (Bitmap)ResourceManager.GetObject("Image5", resourceCulture);
	}

	internal static Bitmap GetImage6()
	{
		return (Bitmap)ResourceManager.GetObject("Image6", resourceCulture);
	}

	internal static Bitmap GetImage8()
	{
		return (Bitmap)ResourceManager.GetObject("Image8", resourceCulture);
	}

	internal static Bitmap GetImage9()
	{
		return (Bitmap)ResourceManager.GetObject("Image9", resourceCulture);
	}

	internal static Bitmap GetImage10()
	{
		return (Bitmap)ResourceManager.GetObject("Image10", resourceCulture);
	}
}
