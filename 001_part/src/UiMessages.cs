/*
 * Looks up the program's texts by fixed resource keys through a single ResourceManager bound to
 * this type, with one getter per message.
 */
using System.Resources;

/// <summary>The program's messages, from UiMessages.resx.</summary>
internal static class UiMessages
{
	private static ResourceManager resourceMan;

	private static ResourceManager ResourceManager
	{
		get
		{
			// Built on the first lookup and reused by every getter after it.
			if (resourceMan == null)
			{
				resourceMan = new ResourceManager(typeof(UiMessages));
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Each getter reads the text for the current UI culture and falls back to the neutral
	/// resources; a key missing from them yields null.
	/// </summary>
	internal static string GetSettingsName()
	{
		return ResourceManager.GetString("SettingsName");
	}

	internal static string GetUtilitiesName()
	{
		return ResourceManager.GetString("UtilitiesName");
	}

	internal static string GetLibrariesName()
	{
		return ResourceManager.GetString("LibrariesName");
	}

	internal static string GetFavoritesName()
	{
		return ResourceManager.GetString("FavoritesName");
	}

	internal static string GetSaveChangesQuestion()
	{
		return ResourceManager.GetString("SaveChangesQuestion");
	}

	internal static string GetStopRunningQuestion()
	{
		return ResourceManager.GetString("StopRunningQuestion");
	}

	internal static string GetNoUtilitiesText()
	{
		return ResourceManager.GetString("NoUtilitiesText");
	}

	internal static string GetInvalidPropertiesText()
	{
		return ResourceManager.GetString("InvalidPropertiesText");
	}

	internal static string GetStoppingText()
	{
		return ResourceManager.GetString("StoppingText");
	}

	internal static string GetDeleteQuestion()
	{
		return ResourceManager.GetString("DeleteQuestion");
	}
}
