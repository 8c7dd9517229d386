// Stand-in for the maker's engine (the *.Engine and *.Executor.Generic namespaces), which no registry
// serves. Options, favourites, utilities and utility files are read and written for real; the host
// engine that runs a utility against a mail store is a plain stand-in that reports what it was given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ReliefJet.Common;
using ReliefJet.Common.SchemaExternals;
using ReliefJet.Common.Shared;
using ReliefJet.Common.UI;
using ReliefJet.Controls.WinForms;
using ReliefJet.Engine;
using ReliefJet.Engine.ErrorObject;

namespace ReliefJet.Engine
{
	public class Options
	{
		/// <summary>The utility folder shipped with the program is the default one.</summary>
		public string[] SchemaFolders = { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utilities") };

		public string[] LibraryFolders = new string[0];

		public string LogFolder = string.Empty;

		public LogMode LogMode;

		public int LogSize = 1024;
	}

	/// <summary>The saved data, one XML file per area in the product data folder.</summary>
	public static class Data
	{
		[Flags]
		public enum Area
		{
			None = 0,
			Settings = 1,
			SchemaFolders = 2,
			Libraries = 4,
			Favorites = 8
		}

		public static Options Options = new Options();

		public static List<Schema> Favorites = new List<Schema>();

		public static List<Utility> BasicUtilities = new List<Utility>();

		internal static void Load(Area area)
		{
			if ((area & Area.Settings) != 0)
			{
				XElement options = Read("Options");
				Options = options == null ? new Options() : new Options
				{
					SchemaFolders = Values(options, "schemaFolder"),
					LibraryFolders = Values(options, "libraryFolder"),
					LogFolder = (string)options.Attribute("logFolder"),
					LogMode = (LogMode)Enum.Parse(typeof(LogMode), (string)options.Attribute("logMode")),
					LogSize = (int)options.Attribute("logSize")
				};
			}
			if ((area & Area.Favorites) != 0)
			{
				Favorites = Values(Read("Favorites"), "file").Where(File.Exists).Select(file => new Schema(file)).ToList();
			}
			if ((area & Area.SchemaFolders) != 0)
			{
				XElement utilities = Read("Utilities");
				BasicUtilities = utilities == null ? new List<Utility>() : utilities.Elements("utility").Select(element => new Utility
				{
					Schema = (string)element.Attribute("schema"),
					Externals = Pairs(element, "external", new ExternalCollection(), (externals, name, value) => externals.Add(name, value)),
					Properties = Pairs(element, "property", new DataCollection(), (properties, name, value) => properties.Add(name, value))
				}).ToList();
			}
		}

		/// <summary>Writes each flagged area and clears its flag, so a failure leaves the rest flagged.</summary>
		public static void Save(ref Area areas)
		{
			Directory.CreateDirectory(Globals.ProductDataFolder);
			if ((areas & Area.Settings) != 0)
			{
				Write("Options", new XElement("options", new XAttribute("logFolder", Options.LogFolder ?? string.Empty), new XAttribute("logMode", Options.LogMode), new XAttribute("logSize", Options.LogSize), Options.SchemaFolders.Select(folder => new XElement("schemaFolder", folder)), Options.LibraryFolders.Select(folder => new XElement("libraryFolder", folder))));
				areas &= ~Area.Settings;
			}
			if ((areas & Area.Favorites) != 0)
			{
				Write("Favorites", new XElement("favorites", Favorites.Select(schema => new XElement("file", schema.File))));
				areas &= ~Area.Favorites;
			}
			if ((areas & Area.SchemaFolders) != 0)
			{
				Write("Utilities", new XElement("utilities", BasicUtilities.Select(utility => new XElement("utility", new XAttribute("schema", utility.Schema), utility.Externals.Select(external => Pair("external", external.Name, external.Value)), utility.Properties.Select(property => Pair("property", property.Key, property.Value))))));
				areas &= ~Area.SchemaFolders;
			}
		}

		private static XElement Read(string name)
		{
			string file = Path.Combine(Globals.ProductDataFolder, name + ".xml");
			return File.Exists(file) ? XElement.Load(file) : null;
		}

		private static void Write(string name, XElement element)
		{
			element.Save(Path.Combine(Globals.ProductDataFolder, name + ".xml"));
		}

		private static string[] Values(XElement element, string name)
		{
			return element == null ? new string[0] : element.Elements(name).Select(value => value.Value).ToArray();
		}

		private static XElement Pair(string element, string name, string value)
		{
			return new XElement(element, new XAttribute("name", name), value == null ? null : new XAttribute("value", value));
		}

		private static T Pairs<T>(XElement element, string name, T target, Action<T, string, string> add)
		{
			foreach (XElement pair in element.Elements(name))
			{
				add(target, (string)pair.Attribute("name"), (string)pair.Attribute("value"));
			}
			return target;
		}
	}

	/// <summary>Loads the saved data on a background thread and reports each area on the caller's thread.</summary>
	public static class Loader
	{
		private static volatile bool stopped;

		public static event Action<Data.Area> Loaded;

		public static void Start(bool background, bool editView)
		{
			SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
			stopped = false;
			ThreadStart load = delegate
			{
				// Settings first, then favourites and utilities; None reports that the load is complete.
				foreach (Data.Area area in new[] { Data.Area.Settings, Data.Area.SchemaFolders | Data.Area.Favorites, Data.Area.None })
				{
					Data.Load(area);
					context.Post(delegate
					{
						if (!stopped && Loaded != null)
						{
							Loaded(area);
						}
					}, null);
				}
			};
			Run(load, background);
		}

		public static void Stop()
		{
			stopped = true;
		}

		/// <summary>Does the work on a background thread, or at once on this one.</summary>
		internal static void Run(ThreadStart work, bool background)
		{
			if (background)
			{
				new Thread(work) { IsBackground = true }.Start();
			}
			else
			{
				work();
			}
		}
	}

	/// <summary>A component of the stand-in engine; each names the properties that it needs.</summary>
	public class ComponentInfo
	{
		public static readonly ComponentInfo[] Loaded = { new ComponentInfo("Mailbox", "Profile"), new ComponentInfo("Report", "File") };

		private readonly string[] required;

		private ComponentInfo(string id, params string[] required)
		{
			Id = id;
			this.required = required;
		}

		public string Id { get; private set; }

		public static ComponentInfo Find(string id)
		{
			return Array.Find(Loaded, component => component.Id == id);
		}

		// The stand-in's components hold nothing to set up or to release.
		public void Initialize()
		{
		}

		public void Uninitialize()
		{
		}

		public IComponentPropertiesControl CreatePropertiesControl()
		{
			return new PropertiesControl(required) { Text = Id };
		}
	}

	public static class RootContext
	{
		public static readonly Libraries Libraries = new Libraries();
	}

	public class Libraries
	{
		/// <summary>The stand-in engine's components are built in (ComponentInfo.Loaded): there is nothing to load.</summary>
		public void Load()
		{
		}
	}

	/// <summary>A utility file: plain XML of this stand-in's own format (see the sample utility).</summary>
	public class Schema
	{
		public Schema(string file)
		{
			XElement root = XElement.Load(file);
			XElement input = root.Element("input");
			string version = (string)root.Attribute("version");
			File = file;
			Name = (string)root.Attribute("name");
			Version = version == null ? null : new Version(version);
			RegistrationRequired = (bool?)root.Attribute("registration") == true;
			Description = (string)root.Element("description");
			Input = (string)input;
			InputDescription = input == null ? null : (string)input.Attribute("description");
			Components = root.Elements("component").Select(component => component.Value).ToArray();
			Layout = root.Element("layout");
			LayoutLocalization = Layout == null ? null : Texts(Layout.Elements("field"));
			ExternalsLocalization = Texts(root.Elements("external"));
			if (root.Element("external") != null)
			{
				Externals = new ExternalCollection();
				foreach (XElement external in root.Elements("external"))
				{
					Externals.Add((string)external.Attribute("name"), (string)external.Attribute("value"));
				}
			}
		}

		public string File { get; private set; }

		public string Name { get; private set; }

		public Version Version { get; private set; }

		public bool RegistrationRequired { get; private set; }

		public string Description { get; private set; }

		public string Input { get; private set; }

		public string InputDescription { get; private set; }

		public string[] Components { get; private set; }

		public ExternalCollection Externals { get; private set; }

		public XElement Layout { get; private set; }

		public Dictionary<string, string> LayoutLocalization { get; private set; }

		public Dictionary<string, string> ExternalsLocalization { get; private set; }

		public override string ToString()
		{
			return Name;
		}

		private static Dictionary<string, string> Texts(IEnumerable<XElement> elements)
		{
			return elements.Where(element => element.Attribute("text") != null).ToDictionary(element => (string)element.Attribute("name"), element => (string)element.Attribute("text"));
		}
	}

	/// <summary>The saved parameters and properties of one utility file.</summary>
	public class Utility
	{
		public string Schema;

		public ExternalCollection Externals = new ExternalCollection();

		public DataCollection Properties = new DataCollection();
	}
}

namespace ReliefJet.Engine.ErrorObject
{
	public enum ErrorType
	{
		RegistrationRequired
	}

	public class Exception : System.Exception
	{
		public Exception(ErrorType type, string message) : base(message)
		{
			Type = type;
		}

		public ErrorType Type { get; private set; }
	}
}

namespace ReliefJet.Executor.Generic
{
	public enum LoggingLevel
	{
		Max
	}

	public class ExecutorRule
	{
		/// <summary>Takes a copy of the parameters, so a later run that reuses this rule gets them as they were.</summary>
		public ExecutorRule(Guid id, string schema, ExternalCollection externals, LoggingLevel level, DataCollection properties)
		{
			Schema = schema;
			Externals = externals.Clone();
			Properties = properties;
		}

		public string Schema { get; private set; }

		public ExternalCollection Externals { get; private set; }

		public DataCollection Properties { get; private set; }
	}

	/// <summary>
	/// Stand-in for the host engine: for each rule it writes one line for each parameter and property
	/// it was given, to the progress page and to the log that the options ask for.
	/// </summary>
	public static class Executor
	{
		private static Action<System.Exception> completed;

		private static Func<bool> stopping;

		private static Func<ProgressControlInfo, IProgressControl> createProgress;

		private static Action<string, string> writeInfo;

		private static bool background;

		private static SynchronizationContext context;

		private static volatile bool stopRequested;

		private static ExecutorRule[] lastRules;

		private static DataCollection lastProperties;

		public static bool IsRunning { get; private set; }

		public static void Initialize(Action<System.Exception> completed, Func<bool> stopping, Func<ProgressControlInfo, IProgressControl> createProgress, Action<string, string> writeInfo, bool background)
		{
			Executor.completed = completed;
			Executor.stopping = stopping;
			Executor.createProgress = createProgress;
			Executor.writeInfo = writeInfo;
			Executor.background = background;
			context = SynchronizationContext.Current ?? new SynchronizationContext();
		}

		/// <summary>With reuseLast, the rules and properties of the previous run are run again.</summary>
		public static void Run(ExecutorRule[] rules, DataCollection properties, bool reuseLast)
		{
			if (!reuseLast || lastRules == null)
			{
				lastRules = rules;
				lastProperties = properties.Clone();
			}
			stopRequested = false;
			IsRunning = true;
			ThreadStart run = delegate
			{
				System.Exception error = null;
				try
				{
					foreach (ExecutorRule rule in lastRules)
					{
						Execute(rule, rule.Properties ?? lastProperties);
					}
				}
				catch (System.Exception ex)
				{
					error = ex;
				}
				IsRunning = false;
				context.Post(delegate { completed(error); }, null);
			};
			Loader.Run(run, background);
		}

		public static void Stop()
		{
			stopRequested = true;
		}

		private static void Execute(ExecutorRule rule, DataCollection properties)
		{
			Schema schema = new Schema(rule.Schema);
			LicenseType license;
			if (schema.RegistrationRequired && NativeMethods.Register(null, out license) != RegisterResult.Success)
			{
				throw new ReliefJet.Engine.ErrorObject.Exception(ErrorType.RegistrationRequired, schema.Name + " needs a registered copy.");
			}
			IProgressControl progress = null;
			context.Send(delegate { progress = createProgress(new ProgressControlInfo(schema.Name)); }, null);
			List<string> lines = rule.Externals.Select(external => external.Name + " = " + external.Value).Concat(properties.Select(property => property.Key + " = " + property.Value)).ToList();
			Options options = Data.Options;
			string log = options.LogMode == LogMode.None || string.IsNullOrEmpty(options.LogFolder) ? null : Path.Combine(options.LogFolder, Path.GetFileNameWithoutExtension(rule.Schema) + ".log");
			if (log != null)
			{
				Directory.CreateDirectory(options.LogFolder);
				if (File.Exists(log) && (options.LogMode == LogMode.Overwrite || new FileInfo(log).Length > options.LogSize * 1024L))
				{
					File.Delete(log);
				}
			}
			for (int i = 0; i < lines.Count; i++)
			{
				// One unit of the host's work per line, so that a stop request can arrive between lines.
				Thread.Sleep(100);
				if (stopRequested || stopping())
				{
					throw new OperationCanceledException();
				}
				context.Send(delegate
				{
					writeInfo(lines[i], null);
					progress.Set((i + 1) + " / " + lines.Count);
				}, null);
				if (log != null)
				{
					File.AppendAllText(log, lines[i] + Environment.NewLine);
				}
			}
		}
	}
}
