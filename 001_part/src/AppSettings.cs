/*
 * Keeps one shared set of window placement and start values. The first GetInstance call loads them
 * from Settings.xml in the layout folder, or keeps the defaults when that file is absent, and
 * later calls return the same object. Callers change values through the setters and persist them
 * with Save.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

/// <summary>
/// The window's size, location and state, the start page and the last utility file, read once
/// from the layout folder and saved there.
/// </summary>
internal sealed class AppSettings
{
	private const string FileName = "Settings.xml";

	/// <summary>
	/// Non-null once loaded; while it is set, GetInstance never reads the file again.
	/// </summary>
	private static AppSettings instance;

	private int width = 640;

	private int height = 520;

	private bool hasLocation;

	private int x;

	private int y;

	private FormWindowState state;

	private string startTab;

	private string file;

	public static AppSettings GetInstance()
	{
		if (instance == null)
		{
			instance = new AppSettings();
			string path = Path.Combine(ComponentCache.LayoutFolder, FileName);
			if (File.Exists(path))
			{
				XElement settings = XElement.Load(path);
				// The int and bool casts and Enum.Parse throw when their attribute is missing,
				// while the string casts below give null.
				instance.width = (int)settings.Attribute("width");
				instance.height = (int)settings.Attribute("height");
				instance.hasLocation = (bool)settings.Attribute("hasLocation");
				instance.x = (int)settings.Attribute("x");
				instance.y = (int)settings.Attribute("y");
				instance.state = (FormWindowState)Enum.Parse(typeof(FormWindowState), (string)settings.Attribute("state"));
				instance.startTab = (string)settings.Attribute("startTab");
				instance.file = (string)settings.Attribute("file");
			}
		}
		return instance;
	}

	public int GetWidth()
	{
		return width;
	}

	public int GetHeight()
	{
		return height;
	}

	public bool HasLocation()
	{
		return hasLocation;
	}

	public int GetX()
	{
		return x;
	}

	public int GetY()
	{
		return y;
	}

	public FormWindowState GetWindowState()
	{
		return state;
	}

	public string GetStartTab()
	{
		return startTab;
	}

	public string GetFile()
	{
		return file;
	}

	public void SetWidth(int value)
	{
		width = value;
	}

	public void SetHeight(int value)
	{
		height = value;
	}

	/// <summary>
	/// Either coordinate marks the location as set, so a later Save writes hasLocation as true.
	/// </summary>
	public void SetX(int value)
	{
		x = value;
		hasLocation = true;
	}

	public void SetY(int value)
	{
		y = value;
		hasLocation = true;
	}

	public void SetWindowState(FormWindowState value)
	{
		state = value;
	}

	public void SetFile(string value)
	{
		file = value;
	}

	public void SetStartTab(string value)
	{
		startTab = value;
	}

	public void Save(string folder)
	{
		Directory.CreateDirectory(folder);
		// A null start tab or file adds null content, which XElement skips, so the attribute is
		// left out and loads back as null.
		new XElement("settings", new XAttribute("width", width), new XAttribute("height", height), new XAttribute("hasLocation", hasLocation), new XAttribute("x", x), new XAttribute("y", y), new XAttribute("state", state), startTab == null ? null : new XAttribute("startTab", startTab), file == null ? null : new XAttribute("file", file)).Save(Path.Combine(folder, FileName));
	}
}
