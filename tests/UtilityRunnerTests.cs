/*
 * Drives the utility runner's main window through its named controls. Each test starts from an
 * emptied product data folder and a window opened the way a fresh program start would. Favor and
 * Write prepare utility files and favourites on disk before Open, so the window's loader picks
 * them up; reopening after Save or Close then shows what persisted. The tests cover placement,
 * options, favourites, the choice offered at start, editing, running, stopping, purchase and help.
 */
extern alias runner;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ReliefJet.Common;
using ReliefJet.Common.SchemaExternals;
using ReliefJet.Controls.WinForms;
using ReliefJet.Engine;
using ReliefJet.Executor.Generic;
using Xunit;
using AppSettings = runner::AppSettings;
using MainForm = runner::MainForm;

public class UtilityRunnerTests : IDisposable
{
	/// <summary>
	/// Sample sits in a Utilities folder under the test's base directory; a remembered file there
	/// is offered at start, while one written to the product data folder is not.
	/// </summary>
	private static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utilities", "Sample.xml");

	/// <summary>
	/// Must match the text the start combo box shows when no utility can be offered.
	/// </summary>
	private const string Placeholder = "(no utilities: click Browse to choose one)";

	private MainForm form;

	public UtilityRunnerTests()
	{
		// Deleting the whole folder tree and creating it again leaves no favourites or settings
		// saved by an earlier test.
		if (Directory.Exists(Globals.ProductDataFolder))
		{
			Directory.Delete(Globals.ProductDataFolder, true);
		}
		Directory.CreateDirectory(Globals.ProductDataFolder);
		UI.Set(typeof(AppSettings), "instance", null);
	}

	public void Dispose()
	{
		form?.Dispose();
	}

	/// <summary>Opens the window as a new start of the program would, and waits for the loader.</summary>
	private MainForm Open()
	{
		form?.Dispose();
		UI.Set(typeof(Loader), "Loaded", null);
		UI.Set(typeof(AppSettings), "instance", null);
		UI.Set(typeof(MainForm), "modified", Data.Area.None);
		UI.Set(typeof(MainForm), "schemaManagerForm", null);
		form = new MainForm();
		form.Show();
		UI.Pump(() => Get<Button>("btnSave").Visible);
		return form;
	}

	private T Get<T>(string name)
	{
		return UI.Get<T>(form, name);
	}

	/// <summary>Saves the utility files as the favourites, with the profile as their property.</summary>
	private static void Favor(string profile, params string[] files)
	{
		Data.Favorites = files.Select(file => new Schema(file)).ToList();
		// Each utility's externals start as a copy of its schema's externals, or as an empty
		// collection when the schema declares none; its Profile property is the given value, which
		// may be null.
		Data.BasicUtilities = Data.Favorites.Select(schema => new Utility { Schema = schema.File, Externals = schema.Externals?.Clone() ?? new ExternalCollection(), Properties = { { "Profile", profile } } }).ToList();
		Save(Data.Area.Favorites | Data.Area.SchemaFolders);
	}

	private static void Save(Data.Area areas)
	{
		// Data.Save takes the areas by reference; the wrapper hands it its own parameter, so any
		// change made to the flags stays inside this method.
		Data.Save(ref areas);
	}

	private static string Write(string name, string xml)
	{
		// Files written here lie outside the utility folders.
		string file = Path.Combine(Globals.ProductDataFolder, name + ".xml");
		File.WriteAllText(file, xml);
		return file;
	}

	private List<string> Lines()
	{
		return UI.Find<TextBox>(Get<ProgressControl>("pcMain")).Lines.Where(line => line.Length > 0).ToList();
	}

	[Fact]
	public void StartLoadsThenShowsStartOptionsAndAbout()
	{
		// Created but not yet shown, the window does not list the options tab; after Open it lists
		// Start, Options and About.
		form = new MainForm();
		Assert.DoesNotContain(Get<TabPage>("tpOptions"), Get<VsTabControl>("vtcMain").TabPages.Cast<TabPage>());
		Open();
		Assert.Equal(new[] { "Start", "Options", "About" }, Get<VsTabControl>("vtcMain").TabPages.Cast<TabPage>().Select(page => page.Text));
		Assert.Equal(Globals.ProductName + "1894381421Start", form.Text);
		Assert.True(Get<Button>("btnPurchase").Font.Bold);
		Assert.Contains(Get<Button>("btnHelp"), Get<FlowLayoutPanel>("flowLayoutPanel1").Controls.Cast<Control>());
	}

	[Fact]
	public void PlacementAndStartPageComeBackOnTheNextStart()
	{
		Open();
		form.Size = new Size(700, 560);
		form.Location = new Point(30, 40);
		VsTabControl tabs = Get<VsTabControl>("vtcMain");
		tabs.SelectedIndex = 1;
		tabs.SelectedIndex = 0;
		form.Close();
		Open();
		// Rectangle takes x, y, width and height, so both the location and the size set above must
		// survive the restart.
		Assert.Equal(new Rectangle(30, 40, 700, 560), form.Bounds);
		Assert.Equal("1894382447", AppSettings.GetInstance().GetStartTab());
	}

	[Fact]
	public void AboutShowsTheDescriptionWithoutALicenceName()
	{
		Open();
		Assert.Equal("1894381438", Get<RichTextBox>("txtAbout").Text.Trim());
	}

	[Fact]
	public void ChangedOptionsEnableSaveAndComeBackAfterIt()
	{
		Open();
		LogScheduleControl log = Get<LogScheduleControl>("lscMain");
		Assert.Equal(LogMode.None, log.LogMode);
		log.LogFolder = "/tmp/logs";
		log.LogMode = LogMode.Append;
		log.LogSize = 64;
		// Any change to the log settings enables Save; saving disables it again, and the next
		// start shows the saved folder, mode and size.
		Assert.True(Get<Button>("btnSave").Enabled);
		Get<Button>("btnSave").PerformClick();
		Assert.False(Get<Button>("btnSave").Enabled);
		Open();
		log = Get<LogScheduleControl>("lscMain");
		Assert.Equal(new object[] { "/tmp/logs", LogMode.Append, 64 }, new object[] { log.LogFolder, log.LogMode, log.LogSize });
		// A reload of the settings shows the values read, and is not counted as an edit.
		Data.Options.LogFolder = "/tmp/other";
		UI.Call(form, "Loader_Loaded", Data.Area.Settings);
		Assert.Equal("/tmp/other", log.LogFolder);
		Assert.False(Get<Button>("btnSave").Enabled);
	}

	[Fact]
	public void CloseWithChangesAsksWhetherToSaveThem()
	{
		Open();
		Get<LogScheduleControl>("lscMain").LogSize = 8;
		// Cancel keeps the window. No closes it without saving, so the next start shows the
		// default size of 1024. Yes saves, so 8 comes back.
		Assert.Equal("Save the changes to settings?", UI.Answer(form.Close, DialogResult.Cancel));
		Assert.False(form.IsDisposed);
		UI.Answer(form.Close, DialogResult.No);
		Assert.True(form.IsDisposed);
		Open();
		Assert.Equal(1024, Get<LogScheduleControl>("lscMain").LogSize);
		Get<LogScheduleControl>("lscMain").LogSize = 8;
		UI.Answer(form.Close, DialogResult.Yes);
		Open();
		Assert.Equal(8, Get<LogScheduleControl>("lscMain").LogSize);
	}

	[Fact]
	public void CloseWhileAUtilityRunsStopsItFirst()
	{
		Favor("Outlook", Sample);
		Open();
		Get<Button>("btnStart").PerformClick();
		Assert.Equal("A utility is running. Stop it and close?", UI.Answer(form.Close, DialogResult.OK));
		Assert.True(form.IsDisposed);
		// The run must have ended before the test returns, so no run carries over into the next
		// test.
		UI.Pump(() => !Executor.IsRunning);
	}

	[Fact]
	public void PurchaseIsRefusedAndHelpOpensTheHelpFile()
	{
		Open();
		string status = null;
		UI.Answer(Get<Button>("btnPurchase").PerformClick, DialogResult.Cancel, dialog =>
		{
			dialog.AcceptButton.PerformClick();
			status = UI.Find<Label>(dialog).Text;
		});
		Assert.Equal("The licence server refused the key.", status);
		Assert.Contains(Get<Button>("btnPurchase"), Get<FlowLayoutPanel>("flowLayoutPanel1").Controls.Cast<Control>());
		// The Help button's text must carry both the help file and a topic after ::/, while F1's
		// needs only the file.
		Assert.Contains("1894380720::/1894381359", UI.Answer(Get<Button>("btnHelp").PerformClick, DialogResult.OK));
		Assert.Contains("1894380720", UI.Answer(() => UI.Call(form, "OnHelpRequested", new HelpEventArgs(Point.Empty)), DialogResult.OK));
	}

	[Fact]
	public void WithNothingToOfferThePlaceholderDisablesStart()
	{
		Open();
		ComboBox recent = Get<ComboBox>("cbRecent");
		Assert.Equal(new object[] { Placeholder }, recent.Items.Cast<object>());
		// With no favourites the combo holds only the placeholder, and both it and Start are
		// disabled.
		Assert.False(recent.Enabled || Get<Button>("btnStart").Enabled);
	}

	[Fact]
	public void AChosenFavouriteShowsItsDescriptionAndStateAndIsRemembered()
	{
		// Sample gets a null Profile, so its properties are invalid and Start is disabled; Other's
		// description comes from its description element.
		Favor(null, Sample, Write("Other", "<utility name='Other' version='1.0'><description>Second</description><component>Report</component></utility>"));
		Open();
		Assert.Equal("Reports the items of a mailbox folder.", Get<Label>("lblDescription").Text);
		Assert.NotNull(Get<PictureBox>("pbArgSchemaIcon").Image);
		Assert.Equal("The properties are invalid. Click Edit to complete them.", Get<Label>("lblErrors").Text);
		Assert.Equal(Color.Red, Get<Label>("lblErrors").ForeColor);
		Assert.False(Get<Button>("btnStart").Enabled);
		Get<ComboBox>("cbRecent").SelectedIndex = 1;
		Assert.Equal("Second", Get<Label>("lblDescription").Text);
		Assert.Null(Get<PictureBox>("pbArgSchemaIcon").Image);
		// The chosen utility is the one selected again after closing and reopening.
		form.Close();
		Open();
		Assert.Equal("Other", Get<ComboBox>("cbRecent").Text);
	}

	[Fact]
	public void ARememberedFileIsOfferedOnlyFromAUtilityFolderAndWhenCompatible()
	{
		string newer = Path.Combine(Path.GetDirectoryName(Sample), "Newer.xml");
		File.WriteAllText(newer, "<utility name='Newer' version='9.0' />");
		List<string> offered = new List<string>();
		try
		{
			// Sample, in the utility folder, is offered. A file outside any utility folder is not,
			// and neither is a version 9.0 file in the utility folder.
			foreach (string file in new[] { Sample, Write("Outside", "<utility name='Outside' version='1.0' />"), newer })
			{
				UI.Set(typeof(AppSettings), "instance", null);
				AppSettings.GetInstance().SetFile(file);
				// The remembered file is saved to the layout folder, which is where GetInstance
				// reads from.
				AppSettings.GetInstance().Save(runner::ComponentCache.LayoutFolder);
				Open();
				offered.Add(Get<ComboBox>("cbRecent").Text);
			}
		}
		finally
		{
			// Deleting the extra file leaves the utility folder as the other tests expect it.
			File.Delete(newer);
		}
		Assert.Equal(new[] { "Folder report", Placeholder, Placeholder }, offered);
	}

	[Fact]
	public void ExternalsThatTheFileNoLongerDeclaresAreDroppedAndNewOnesAdded()
	{
		Favor("Outlook", Sample);
		// The stored externals hold Old, which the file does not declare, and Folder with a saved
		// value.
		Data.BasicUtilities[0].Externals = new ExternalCollection { { "Old", "x" }, { "Folder", "Sent" } };
		Save(Data.Area.SchemaFolders);
		Open();
		// Old is dropped, Folder keeps Sent, and Days is added empty; because loading changed the
		// data, Save is enabled.
		Assert.Equal(new[] { "Folder=Sent", "Days=" }, Data.BasicUtilities[0].Externals.Select(external => external.Name + "=" + external.Value));
		Assert.True(Get<Button>("btnSave").Enabled);
	}

	[Fact]
	public void EditedParametersAreValidatedAndSaved()
	{
		Favor("Outlook", Sample);
		Open();
		TextBox folder = UI.Find<TextBox>(Get<Panel>("pnlArgumentSchemaView"));
		Assert.True(Get<Button>("btnStart").Enabled);
		// Clearing the folder parameter makes the parameters invalid and disables Start; entering
		// a value enables Start and Save again.
		folder.Text = string.Empty;
		Assert.False(Get<Button>("btnStart").Enabled);
		folder.Text = "Sent";
		Assert.True(Get<Button>("btnStart").Enabled && Get<Button>("btnSave").Enabled);
		Get<Button>("btnSave").PerformClick();
		Open();
		Assert.Equal("Sent", UI.Find<TextBox>(Get<Panel>("pnlArgumentSchemaView")).Text);
	}

	[Fact]
	public void BrowseMakesTheTickedFilesTheFavouritesSortedByName()
	{
		string folder = Path.Combine(Globals.ProductDataFolder, "More");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "a.xml"), "<utility name='alpha' version='1.0'><component>Report</component></utility>");
		File.WriteAllText(Path.Combine(folder, "b.xml"), "<utility name='beta' version='1.0'><component>Missing</component></utility>");
		// Two utility folders: the test's Utilities folder and a new one holding alpha, whose
		// component is Report, and beta, whose component is Missing.
		Data.Options = new Options { SchemaFolders = new[] { Path.GetDirectoryName(Sample), folder } };
		Save(Data.Area.Settings);
		Open();
		List<string> listed = null;
		UI.Answer(() => UI.Call(form, "OnKeyUp", new KeyEventArgs(Keys.Insert)), DialogResult.OK, dialog =>
		{
			CheckedListBox list = UI.Find<CheckedListBox>(dialog);
			listed = list.Items.Cast<object>().Select(item => item.ToString()).ToList();
			list.SetItemChecked(0, true);
			list.SetItemChecked(1, true);
			list.SelectedIndex = 1;
		});
		// beta is not listed. The favourites come out as alpha before Folder report, which ordinal
		// order would reverse because capital F sorts before lower-case a.
		Assert.Equal(new[] { "Folder report", "alpha" }, listed);
		Assert.Equal(new[] { "alpha", "Folder report" }, Data.Favorites.Select(schema => schema.Name));
		Assert.Equal("alpha", Get<ComboBox>("cbRecent").Text);
		Assert.True(Get<Button>("btnSave").Enabled);
	}

	[Fact]
	public void EditedPropertiesAreWrittenBackOnOkOnly()
	{
		Favor(null, Sample);
		Open();
		ToolStripButton edit = Get<ToolStripButton>("tbEditArgSchema");
		// Text typed into a cancelled dialog is discarded, so the errors label stays red; after OK
		// the property is written back and shows in the label.
		UI.Answer(edit.PerformClick, DialogResult.Cancel, dialog => UI.Find<TextBox>(dialog).Text = "Outlook");
		Assert.Equal(Color.Red, Get<Label>("lblErrors").ForeColor);
		UI.Answer(edit.PerformClick, DialogResult.OK, dialog => UI.Find<TextBox>(dialog).Text = "Outlook");
		Assert.Equal("Profile = Outlook", Get<Label>("lblErrors").Text);
		Assert.True(Get<Button>("btnStart").Enabled && Get<Button>("btnSave").Enabled);
	}

	[Fact]
	public void EditingAUtilityWithoutALoadedComponentShowsTheError()
	{
		// Archive names a component that is not loaded and Bare names none; editing either one
		// gives the same error message.
		Favor(null, Write("Archive", "<utility name='Archive' version='1.0'><description>Old</description><component>Archive</component></utility>"), Write("Bare", "<utility name='Bare' version='1.0'><description>Bare</description></utility>"));
		Open();
		Assert.Equal("Old", Get<Label>("lblDescription").Text);
		Assert.Equal("1894381507", UI.Answer(Get<ToolStripButton>("tbEditArgSchema").PerformClick, DialogResult.OK));
		Get<ComboBox>("cbRecent").SelectedIndex = 1;
		Assert.Equal("Bare", Get<Label>("lblDescription").Text);
		Assert.Equal("1894381507", UI.Answer(Get<ToolStripButton>("tbEditArgSchema").PerformClick, DialogResult.OK));
	}

	[Fact]
	public void RunShowsTheEnginesLinesAndBackReturnsToStart()
	{
		Favor("Outlook", Sample);
		Open();
		UI.Call(form, "OnKeyUp", new KeyEventArgs(Keys.F5));
		Assert.Same(Get<TabPage>("tpProgress"), Get<VsTabControl>("vtcMain").SelectedTab);
		Assert.Equal("Folder report", Get<Label>("lblProgressTitle").Text);
		UI.Pump(() => Get<Button>("btnBack").Visible);
		// The run's output lists each external with its value, then the Profile property.
		Assert.Equal(new[] { "Folder = Inbox", "Days = 30", "Profile = Outlook" }, Lines());
		UI.Call(form, "OnKeyUp", new KeyEventArgs(Keys.Back));
		Assert.Same(Get<TabPage>("tpStart"), Get<VsTabControl>("vtcMain").SelectedTab);
	}

	[Fact]
	public void StopEndsTheRunBeforeItsLines()
	{
		Favor("Outlook", Sample);
		Open();
		Get<Button>("btnStart").PerformClick();
		Get<Button>("btnStop").PerformClick();
		Label status = UI.Find<Label>(Get<ProgressControl>("pcMain"));
		Assert.Equal("Stopping...", status.Text);
		UI.Pump(() => Get<Button>("btnBack").Visible);
		// Stopping shows a stopping status, then the cancellation message, and no output lines are
		// written.
		Assert.Equal(new OperationCanceledException().Message, status.Text);
		Assert.Empty(Lines());
	}

	[Fact]
	public void AUtilityThatNeedsARegisteredCopyEndsInTheRefusedRegistration()
	{
		// A utility marked with registration='true' makes the run end in a registration prompt for
		// Paid, which is cancelled here; the purchase button stays in place.
		Favor("Outlook", Write("Paid", "<utility name='Paid' version='1.0' registration='true'><input>Mailbox</input></utility>"));
		Open();
		Assert.Equal("Register Paid", UI.Answer(delegate
		{
			Get<Button>("btnStart").PerformClick();
			UI.Pump(() => Get<Button>("btnBack").Visible);
		}, DialogResult.Cancel));
		Assert.Contains(Get<Button>("btnPurchase"), Get<FlowLayoutPanel>("flowLayoutPanel1").Controls.Cast<Control>());
	}
}
