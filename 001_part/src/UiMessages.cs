using System.Resources;

/// <summary>The program's messages, from UiMessages.resx.</summary>
internal static class UiMessages
{
	private static ResourceManager resourceMan;

	private static ResourceManager ResourceManager
	{
		get
		{
			if (resourceMan == null)
			{
				resourceMan = new ResourceManager(typeof(UiMessages));
			}
			return resourceMan;
		}
	}

	internal static string cp()
	{
		return ResourceManager.GetString("cp");
	}

	internal static string cu()
	{
		return ResourceManager.GetString("cu");
	}

	internal static string cm()
	{
		return ResourceManager.GetString("cm");
	}

	internal static string cl()
	{
		return ResourceManager.GetString("cl");
	}

	internal static string ce()
	{
		return ResourceManager.GetString("ce");
	}

	internal static string cr()
	{
		return ResourceManager.GetString("cr");
	}

	internal static string cs()
	{
		return ResourceManager.GetString("cs");
	}

	internal static string cn()
	{
		return ResourceManager.GetString("cn");
	}

	internal static string ct()
	{
		return ResourceManager.GetString("ct");
	}

	internal static string ch()
	{
		return ResourceManager.GetString("ch");
	}
}
