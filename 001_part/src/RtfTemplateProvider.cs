using System.Resources;

/// <summary>The about page's RTF template, from RtfTemplateProvider.resx; it holds the description's placeholder.</summary>
internal static class RtfTemplateProvider
{
	public static string GetAboutTemplate()
	{
		return new ResourceManager(typeof(RtfTemplateProvider)).GetString("AboutTemplate");
	}
}
