using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed partial class ImageCatalog
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	internal static ResourceManager ResourceManager
	{
		get
		{
			if (resourceMan == null)
			{
				resourceMan = new ResourceManager("ImageCatalog", typeof(ImageCatalog).Assembly);
			}
			return resourceMan;
		}
	}

	internal static Bitmap GetImage7()
	{
		return (Bitmap)ResourceManager.GetObject("Image7", resourceCulture);
	}

	internal static string GetLogonFailedMessage()
	{
		return ResourceManager.GetString("LogonFailedMessage", resourceCulture);
	}

	internal static string GetNoAccountsText()
	{
		return ResourceManager.GetString("NoAccountsText", resourceCulture);
	}

	internal static string GetUnsavedChangesQuestion()
	{
		return ResourceManager.GetString("UnsavedChangesQuestion", resourceCulture);
	}
}
