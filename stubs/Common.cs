// Stand-in for the maker's shared library (the *.Common namespaces), which no registry serves:
// only the members that the two programs call, written from their callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using ReliefJet.Common.Shared;

namespace ReliefJet.Common
{
	public static class Globals
	{
		/// <summary>The product name of the running program, as its assembly states it.</summary>
		public static readonly string ProductName = Application.ProductName;

		public static readonly string ProductDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductName);
	}

	public static class Utilities
	{
		public static string GetLicenseName(LicenseType license)
		{
			return license == LicenseType.None ? null : license.ToString();
		}

		/// <summary>A utility file is compatible when it is not newer than this engine.</summary>
		public static bool IsCompatible(Version version)
		{
			return version != null && version <= typeof(Utilities).Assembly.GetName().Version;
		}
	}

	/// <summary>Named property values of a component.</summary>
	public class DataCollection : Dictionary<string, string>
	{
		public DataCollection Clone()
		{
			DataCollection copy = new DataCollection();
			foreach (KeyValuePair<string, string> pair in this)
			{
				copy.Add(pair.Key, pair.Value);
			}
			return copy;
		}
	}

	public enum LogMode
	{
		None,
		Overwrite,
		Append
	}
}

namespace ReliefJet.Common.Shared
{
	public enum LicenseType
	{
		None
	}
}

namespace ReliefJet.Common.UI
{
	public interface IComponentPropertiesControl
	{
		DataCollection[] Properties { get; set; }

		bool Invalid { get; }

		string InputDescription { get; set; }

		event EventHandler PropertiesChanged;

		string GetPropertiesDescription(DataCollection properties);

		void UpdateLayoutProperties(DataCollection properties);
	}
}

namespace ReliefJet.Common.SchemaExternals
{
	/// <summary>A named parameter of a utility.</summary>
	public class External
	{
		public string Name { get; set; }

		public string Value { get; set; }
	}

	public class ExternalCollection : Collection<External>
	{
		public External Find(string name)
		{
			foreach (External external in this)
			{
				if (external.Name == name)
				{
					return external;
				}
			}
			return null;
		}

		public bool Contains(string name)
		{
			return Find(name) != null;
		}

		public void Add(string name, string value)
		{
			Add(new External { Name = name, Value = value });
		}

		public ExternalCollection Clone()
		{
			ExternalCollection copy = new ExternalCollection();
			foreach (External external in this)
			{
				copy.Add(external.Name, external.Value);
			}
			return copy;
		}
	}
}
