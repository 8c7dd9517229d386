// Stand-in for the maker's Windows Forms library (the *.Controls.WinForms namespaces), which no
// registry serves: plain controls with the members that the programs call. The images are blank
// placeholders, and the licence check never registers: NativeMethods.Register always answers
// unregistered and RegisterForm's licence server always refuses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ReliefJet.Common;
using ReliefJet.Common.SchemaExternals;
using ReliefJet.Common.Shared;
using ReliefJet.Common.UI;
using ReliefJet.Engine;

namespace ReliefJet.Controls.WinForms
{
	public class TabbableToolStrip : ToolStrip
	{
		public TabbableToolStrip()
		{
			TabStop = true;
		}
	}

	public class VsTabControl : TabControl
	{
		public bool UsePictureBackground { get; set; }

		private bool reselecting;

		/// <summary>
		/// Mono shows a page only when the selection moves to it, not when it comes to stand at the
		/// selected index because pages were inserted or removed: the selection is moved there again.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int index = SelectedIndex;
			if (!reselecting && index >= 0 && index < TabCount && TabCount > 1 && !TabPages[index].Visible)
			{
				reselecting = true;
				SelectedIndex = index == 0 ? 1 : 0;
				SelectedIndex = index;
				reselecting = false;
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (!reselecting)
			{
				base.OnSelectedIndexChanged(e);
			}
		}
	}

	public class EditValueForm : Form
	{
	}

	public static class Images
	{
		public static Icon IconMain => Icon.FromHandle(new Bitmap(32, 32).GetHicon());

		public static Bitmap ImageAbort16 => new Bitmap(16, 16);

		public static Bitmap ImageBack16 => new Bitmap(16, 16);

		public static Bitmap ImageBrowse16 => new Bitmap(16, 16);

		public static Bitmap ImageBrowse24 => new Bitmap(24, 24);

		public static Bitmap ImageCopy16 => new Bitmap(16, 16);

		public static Bitmap ImageDelete16 => new Bitmap(16, 16);

		public static Bitmap ImageDown16 => new Bitmap(16, 16);

		public static Bitmap ImageEdit16 => new Bitmap(16, 16);

		public static Bitmap ImageExit16 => new Bitmap(16, 16);

		public static Bitmap ImageHelp16 => new Bitmap(16, 16);

		public static Bitmap ImageNew16 => new Bitmap(16, 16);

		public static Bitmap ImagePurchase16 => new Bitmap(16, 16);

		public static Bitmap ImageSave16 => new Bitmap(16, 16);

		public static Bitmap ImageStart16 => new Bitmap(16, 16);

		public static Bitmap ImageStop16 => new Bitmap(16, 16);

		public static Bitmap ImageUp16 => new Bitmap(16, 16);

		public static Bitmap ImageAbout32 => new Bitmap(32, 32);

		public static Bitmap ImageHome32 => new Bitmap(32, 32);

		public static Bitmap ImageOptions32 => new Bitmap(32, 32);

		public static Bitmap ImageRule32 => new Bitmap(32, 32);

		public static Bitmap ImageStart32 => new Bitmap(32, 32);
	}

	public enum RegisterResult
	{
		Success,
		Registered,
		NotRegistered
	}

	public enum WebSource
	{
		Register,
		RegisterExecutorForSchema
	}

	public enum SchemaManagerMode
	{
		RecentArgumentList
	}

	public static class NativeMethods
	{
		/// <summary>Licence check stand-in: no key is ever accepted, so the copy is never registered.</summary>
		public static RegisterResult Register(string key, out LicenseType license)
		{
			license = LicenseType.None;
			return RegisterResult.NotRegistered;
		}

		/// <summary>A negative value while the key is held, for the modifier keys.</summary>
		public static short GetAsyncKeyState(Keys key)
		{
			Keys modifier = key == Keys.ControlKey ? Keys.Control : key == Keys.ShiftKey ? Keys.Shift : key == Keys.Menu ? Keys.Alt : Keys.None;
			return modifier != Keys.None && (Control.ModifierKeys & modifier) == modifier ? short.MinValue : (short)0;
		}

		// There is no taskbar, caret or window-message API to call here: these do nothing.
		public static void SetTaskbarProgress(IWin32Window window, bool visible)
		{
		}

		public static bool HideCaret(IntPtr handle)
		{
			return false;
		}

		public static IntPtr SendMessage(IntPtr handle, uint message, int wParam, int lParam)
		{
			return IntPtr.Zero;
		}
	}

	internal static class Dialogs
	{
		/// <summary>Puts the buttons in a row at the bottom of the dialog; the first is its accept button.</summary>
		internal static void AddButtons(Form form, params Button[] buttons)
		{
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			panel.Controls.AddRange(buttons);
			form.Controls.Add(panel);
			form.AcceptButton = buttons[0];
		}
	}

	public class RegisterForm : Form
	{
		private readonly Label status = new Label { Dock = DockStyle.Fill };

		public RegisterForm(WebSource source, string schema, string message)
		{
			Button register = new Button { Text = "Register" };
			register.Click += Register_Click;
			Text = schema == null ? "Register" : "Register " + schema;
			status.Text = message;
			Controls.Add(status);
			Controls.Add(new TextBox { Dock = DockStyle.Top });
			Dialogs.AddButtons(this, register, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
		}

		public LicenseType License { get; private set; }

		/// <summary>Licence-server stand-in: it refuses every key, so the dialog never ends in OK.</summary>
		private void Register_Click(object sender, EventArgs e)
		{
			status.Text = "The licence server refused the key.";
		}
	}

	/// <summary>Lists the utility files of the given folders whose components are loaded; the ticked ones are the favourites.</summary>
	public class SelectSchemaForm : Form
	{
		private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

		public SelectSchemaForm(SchemaManagerMode mode)
		{
			Text = "Utilities";
			Controls.Add(list);
			Dialogs.AddButtons(this, new Button { Text = "OK", DialogResult = DialogResult.OK }, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
		}

		public string[] FavoriteFiles
		{
			get { return list.CheckedItems.Cast<Schema>().Select(schema => schema.File).ToArray(); }
			set
			{
				for (int i = 0; i < list.Items.Count; i++)
				{
					list.SetItemChecked(i, value.Contains(((Schema)list.Items[i]).File, StringComparer.OrdinalIgnoreCase));
				}
			}
		}

		public string SelectedFile
		{
			get { return list.SelectedItem == null ? null : ((Schema)list.SelectedItem).File; }
			set { list.SelectedItem = list.Items.Cast<Schema>().FirstOrDefault(schema => string.Equals(schema.File, value, StringComparison.OrdinalIgnoreCase)); }
		}

		public void Initialize(string[] folders, string[] componentIds)
		{
			list.Items.Clear();
			foreach (string file in folders.Where(Directory.Exists).SelectMany(folder => Directory.GetFiles(folder, "*.xml")))
			{
				Schema schema = new Schema(file);
				if ((schema.Input == null || componentIds.Contains(schema.Input)) && schema.Components.All(componentIds.Contains))
				{
					list.Items.Add(schema);
				}
			}
		}
	}

	public class ItemsChangedEventArgs : EventArgs
	{
	}

	/// <summary>Shows a list of folders; nothing edits it in this stand-in.</summary>
	public class FolderListControl : UserControl
	{
		private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

		public FolderListControl()
		{
			Controls.Add(list);
		}

		public event EventHandler<ItemsChangedEventArgs> ItemsChanged;

		public bool AllowRename { get; set; }

		public bool AllowReorder { get; set; }

		public string[] Items { get; private set; }

		public void Initialize(string[] items)
		{
			Items = items;
			list.Items.Clear();
			list.Items.AddRange(items);
		}
	}

	/// <summary>Edits the log folder, the log mode and the log size in KB.</summary>
	public class LogScheduleControl : UserControl
	{
		private readonly TextBox folder = new TextBox { Dock = DockStyle.Top };

		private readonly ComboBox mode = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

		private readonly NumericUpDown size = new NumericUpDown { Dock = DockStyle.Top, Maximum = int.MaxValue };

		public LogScheduleControl()
		{
			mode.Items.AddRange(Enum.GetValues(typeof(LogMode)).Cast<object>().ToArray());
			mode.SelectedIndex = 0;
			Controls.AddRange(new Control[] { size, new Label { Text = "Log size, KB:", Dock = DockStyle.Top }, mode, new Label { Text = "Log mode:", Dock = DockStyle.Top }, folder, new Label { Text = "Log folder:", Dock = DockStyle.Top } });
			folder.TextChanged += Settings_Changed;
			mode.SelectedIndexChanged += Settings_Changed;
			size.ValueChanged += Settings_Changed;
		}

		public event EventHandler SettingsChanged;

		public string LogFolder
		{
			get { return folder.Text; }
			set { folder.Text = value; }
		}

		public LogMode LogMode
		{
			get { return (LogMode)mode.SelectedItem; }
			set { mode.SelectedItem = value; }
		}

		public int LogSize
		{
			get { return (int)size.Value; }
			set { size.Value = value; }
		}

		private void Settings_Changed(object sender, EventArgs e)
		{
			SettingsChanged?.Invoke(this, e);
		}
	}

	public interface IProgressControl
	{
		void Set(string text);
	}

	public class ProgressControlInfo
	{
		public ProgressControlInfo(string title)
		{
			Title = title;
		}

		public string Title { get; private set; }
	}

	/// <summary>A status line, one line per progress, and the lines that a run writes.</summary>
	public class ProgressControl : UserControl
	{
		private readonly TextBox lines = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

		private readonly FlowLayoutPanel progresses = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, FlowDirection = FlowDirection.TopDown };

		public ProgressControl()
		{
			Label status = new Label { Dock = DockStyle.Top };
			Status = new LabelProgress(status, null);
			Controls.AddRange(new Control[] { lines, progresses, status });
		}

		public IProgressControl Status { get; private set; }

		public void Initialize(bool keepLines)
		{
			if (!keepLines)
			{
				lines.Clear();
				progresses.Controls.Clear();
			}
			Status.Set(null);
		}

		public IProgressControl CreateProgress(ProgressControlInfo info)
		{
			Label label = new Label { AutoSize = true, Text = info.Title };
			progresses.Controls.Add(label);
			return new LabelProgress(label, info.Title + ": ");
		}

		public void WriteInfo(string text, string format)
		{
			lines.AppendText(text + Environment.NewLine);
		}

		public void Stop(Exception error)
		{
			Status.Set(error == null ? "Completed" : error.Message);
		}

		private sealed class LabelProgress : IProgressControl
		{
			private readonly Label label;

			private readonly string prefix;

			public LabelProgress(Label label, string prefix)
			{
				this.label = label;
				this.prefix = prefix;
			}

			public void Set(string text)
			{
				label.Text = prefix + text;
			}
		}
	}

	/// <summary>The properties editor that the stand-in engine's components hand out: one box per property.</summary>
	internal sealed class PropertiesControl : FlowLayoutPanel, IComponentPropertiesControl
	{
		private readonly string[] required;

		private readonly Label inputLabel = new Label { AutoSize = true };

		private DataCollection[] properties;

		public PropertiesControl(string[] required)
		{
			this.required = required;
			FlowDirection = FlowDirection.TopDown;
			Dock = DockStyle.Fill;
		}

		public event EventHandler PropertiesChanged;

		public string InputDescription
		{
			get { return inputLabel.Text; }
			set { inputLabel.Text = value; }
		}

		/// <summary>Invalid while a property that the component needs is missing or empty.</summary>
		public bool Invalid
		{
			get { return Array.Exists(required, name => !properties[0].ContainsKey(name) || string.IsNullOrEmpty(properties[0][name])); }
		}

		public DataCollection[] Properties
		{
			get { return properties; }
			set
			{
				DataCollection data = value[0];
				properties = value;
				Controls.Clear();
				Controls.Add(inputLabel);
				foreach (string name in required.Union(data.Keys).ToArray())
				{
					string text;
					TextBox box = new TextBox { Name = name, Width = 300, Text = data.TryGetValue(name, out text) ? text : null };
					box.TextChanged += delegate
					{
						data[box.Name] = box.Text;
						PropertiesChanged?.Invoke(this, EventArgs.Empty);
					};
					Controls.Add(new Label { Text = name + ":", AutoSize = true });
					Controls.Add(box);
				}
			}
		}

		public string GetPropertiesDescription(DataCollection data)
		{
			return string.Join(", ", data.Select(property => property.Key + " = " + property.Value));
		}

		public void UpdateLayoutProperties(DataCollection target)
		{
			foreach (KeyValuePair<string, string> property in properties[0])
			{
				target[property.Key] = property.Value;
			}
		}
	}
}

namespace ReliefJet.Controls.WinForms.Layout
{
	public class FormValueChangedEventArgs : EventArgs
	{
	}

	public interface ILayoutForm
	{
		event EventHandler<FormValueChangedEventArgs> ValueChanged;

		DataCollection InternalProperties { get; }

		bool HasErrors { get; }
	}

	/// <summary>One labelled box per field of a utility's layout, editing the utility's parameters.</summary>
	public class LayoutForm : UserControl, ILayoutForm
	{
		private XElement layout;

		private Dictionary<string, string>[] localizations;

		public event EventHandler<FormValueChangedEventArgs> ValueChanged;

		public ExternalCollection Externals { get; set; }

		public DataCollection InternalProperties { get; } = new DataCollection();

		/// <summary>True while a required field is empty.</summary>
		public bool HasErrors
		{
			get { return layout.Elements("field").Any(field => (bool?)field.Attribute("required") == true && string.IsNullOrEmpty(Externals.Find((string)field.Attribute("name"))?.Value)); }
		}

		public static LayoutForm Create(XElement layout, Dictionary<string, string> layoutLocalization, Dictionary<string, string> externalsLocalization)
		{
			return new LayoutForm { layout = layout, localizations = new[] { layoutLocalization, externalsLocalization }, AutoSize = true };
		}

		public void UpdateControls()
		{
			TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };
			foreach (XElement field in layout.Elements("field"))
			{
				string name = (string)field.Attribute("name");
				string text = null;
				External external = Externals.Find(name);
				if (external != null)
				{
					TextBox box = new TextBox { Text = external.Value, Width = 300 };
					box.TextChanged += delegate
					{
						external.Value = box.Text;
						ValueChanged?.Invoke(this, new FormValueChangedEventArgs());
					};
					Array.Find(localizations, texts => texts != null && texts.TryGetValue(name, out text));
					table.Controls.Add(new Label { Text = text ?? name, AutoSize = true, Anchor = AnchorStyles.Left });
					table.Controls.Add(box);
				}
			}
			Controls.Clear();
			Controls.Add(table);
		}
	}
}
