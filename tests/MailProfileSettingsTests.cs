/*
 * Exercises the settings window end to end through its named controls. Each test opens a new
 * window, edits controls, clicks buttons and checks what the window shows, what it stores in the
 * registry or what it keeps after a reopen. The constructor removes stored registry settings
 * first, so every test starts from defaults. Open disposes any earlier window, so a second Open
 * shows only what was saved.
 */
extern alias settings;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using ReliefJet.Engine.Component.Outlook;
using Xunit;
using MainForm = settings::MainForm;

public class MailProfileSettingsTests : IDisposable
{
	private MainForm form;

	public MailProfileSettingsTests()
	{
		// Passing false lets DeleteSubKeyTree skip a key that does not exist, so a clean machine
		// does not fail the setup.
		foreach (string key in new[] { "1008047273", "1008047202", "1008047161", "1008047503", "1008047431" })
		{
			Registry.CurrentUser.DeleteSubKeyTree(key, false);
			Registry.LocalMachine.DeleteSubKeyTree(key, false);
		}
	}

	public void Dispose()
	{
		form?.Dispose();
	}

	private MainForm Open()
	{
		form?.Dispose();
		form = new MainForm();
		// The window is shown, not just created, so its Load handlers run before the test reads
		// any control.
		form.Show();
		return form;
	}

	private T Get<T>(string name)
	{
		return UI.Get<T>(form, name);
	}

	[Fact]
	public void StartShowsTheTabsWithTheirStateAndPurchaseInBold()
	{
		Open();
		// With nothing saved, the rules and security tabs carry an (off) suffix, and Save starts
		// disabled because no setting has changed yet.
		Assert.Equal(new[] { "General", "Rules (off)", "Security (off)" }, Get<TabControl>("tabControl").TabPages.Cast<TabPage>().Select(page => page.Text));
		Assert.True(Get<Button>("purchaseButton").Font.Bold);
		Assert.False(Get<Button>("saveButton").Enabled);
	}

	[Fact]
	public void LogonListsTheAccountsMailboxesAndStoresOfTheOnlyProfile()
	{
		Open();
		Assert.Equal(new[] { "anna.berg@example.com", "team@example.com" }, Get<CheckedListBox>("accountsListBox").Items.Cast<string>());
		Assert.Equal(new object[] { false, "Anna Berg", "anna.berg@example.com" }, Get<DataGridView>("dataGridView1").Rows[0].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value));
		Assert.Equal(new object[] { null, "Team", "Team", "team@example.com", "Shared mailbox" }, Get<DataGridView>("dataGridView2").Rows[0].Cells.Cast<DataGridViewCell>().Skip(1).Select(cell => cell.Value));
	}

	[Fact]
	public void FailedLogonShowsTheMessageAndDisablesTheAccounts()
	{
		// The form's keys hold the mail client's version, read from the same file before any form exists.
		RuntimeHelpers.RunClassConstructor(typeof(MainForm).TypeHandle);
		string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailProfiles.xml");
		// Moving the profile file away makes the logon fail; the finally block moves it back so
		// later tests can log on again.
		File.Move(file, file + ".off");
		string message;
		try
		{
			message = UI.Answer(() => Open(), DialogResult.OK);
		}
		finally
		{
			File.Move(file + ".off", file);
		}
		Assert.StartsWith("Could not log on", message);
		Assert.Equal("(no accounts)", Get<CheckedListBox>("accountsListBox").Items[0]);
		Assert.False(Get<CheckedListBox>("accountsListBox").Enabled || Get<Button>("accountsButton").Enabled);
	}

	[Fact]
	public void SaveWritesTheSettingsThatTheNextStartLoads()
	{
		Open();
		// checkBox1 is usable only once textBox1 holds a path.
		Assert.False(Get<CheckBox>("checkBox1").Enabled);
		Get<TextBox>("textBox1").Text = "/tmp/copies";
		Assert.True(Get<CheckBox>("checkBox1").Enabled);
		Get<CheckBox>("checkBox2").Checked = true;
		Get<ComboBox>("comboBox1").SelectedIndex = 2;
		Get<CheckedListBox>("accountsListBox").SetItemChecked(1, true);
		Get<DataGridView>("dataGridView1").Rows[1].Cells[0].Value = true;
		Get<DataGridView>("dataGridView2").Rows[0].Cells[1].Value = "team@example.com";
		// After these edits the Rules tab no longer shows its (off) suffix.
		Assert.Equal("Rules", Get<TabPage>("tabPage3").Text);
		Get<Button>("saveButton").PerformClick();
		Assert.False(Get<Button>("saveButton").Enabled);
		// The second window reads back every edited value, and its Save stays disabled because
		// loading is not counted as a change.
		Open();
		Assert.Equal("/tmp/copies", Get<TextBox>("textBox1").Text);
		Assert.True(Get<CheckBox>("checkBox2").Checked);
		Assert.Equal("Rules", Get<TabPage>("tabPage3").Text);
		Assert.Equal(2, Get<ComboBox>("comboBox1").SelectedIndex);
		Assert.Equal(new[] { "team@example.com" }, Get<CheckedListBox>("accountsListBox").CheckedItems.Cast<string>());
		Assert.Equal(new object[] { false, true }, Get<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value));
		Assert.Equal("team@example.com", Get<DataGridView>("dataGridView2").Rows[0].Cells[1].Value);
		Assert.False(Get<Button>("saveButton").Enabled);
	}

	[Fact]
	public void AccountsButtonTicksEveryAccountThenClearsThem()
	{
		Open();
		CheckedListBox accounts = Get<CheckedListBox>("accountsListBox");
		accounts.SetItemChecked(0, true);
		// With one of two accounts ticked, the first click ticks both; the second click, with all
		// ticked, clears them.
		Get<Button>("accountsButton").PerformClick();
		Assert.Equal(2, accounts.CheckedItems.Count);
		Get<Button>("accountsButton").PerformClick();
		Assert.Empty(accounts.CheckedItems);
		Assert.True(Get<Button>("saveButton").Enabled);
	}

	[Fact]
	public void OnlyAnAdministratorWritesTheSettingsForAllUsers()
	{
		Open();
		// Which branch runs depends on whether the test process is in the Administrators role.
		if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
		{
			Assert.False(Get<Button>("adminButton").Enabled);
			Assert.NotNull(Get<Button>("elevateButton").Parent);
			return;
		}
		// The ?? expression is null only when both the elevate button and the admin label have no
		// parent, that is, when both were removed.
		Assert.Null(Get<Button>("elevateButton").Parent ?? Get<Label>("adminLabel").Parent);
		Get<CheckBox>("checkBox5").Checked = true;
		Get<Button>("adminButton").PerformClick();
		// The value must land in the local machine hive only; Registry.GetValue returns null when
		// the current user hive holds no such value.
		Assert.Equal(1, Registry.GetValue(@"HKEY_LOCAL_MACHINE\1008047503", "checkBox5", null));
		Assert.Null(Registry.GetValue(@"HKEY_CURRENT_USER\1008047503", "checkBox5", null));
	}

	[Fact]
	public void PurchaseOpensTheRegistrationThatTheLicenceServerRefuses()
	{
		Open();
		string status = null;
		UI.Answer(Get<Button>("purchaseButton").PerformClick, DialogResult.Cancel, dialog =>
		{
			dialog.AcceptButton.PerformClick();
			status = UI.Find<Label>(dialog).Text;
		});
		Assert.Equal("The licence server refused the key.", status);
		// After the refused key the purchase button is still on the form.
		Assert.Contains(Get<Button>("purchaseButton"), form.Controls.Cast<Control>());
	}

	[Fact]
	public void HelpAndF1OpenTheHelpFile()
	{
		Open();
		Assert.Contains("1008046295", UI.Answer(Get<Button>("helpButton").PerformClick, DialogResult.OK));
		Assert.Contains("1008046295", UI.Answer(() => UI.Call(form, "OnHelpRequested", new HelpEventArgs(Point.Empty)), DialogResult.OK));
	}

	[Fact]
	public void CloseWithUnsavedChangesClosesOnlyOnYes()
	{
		Open();
		Get<CheckBox>("checkBox4").Checked = true;
		// Answering No keeps the window open; only Yes closes and disposes it.
		Assert.Equal("The settings have changed. Close without saving them?", UI.Answer(form.Close, DialogResult.No));
		Assert.True(form.Visible);
		UI.Answer(form.Close, DialogResult.Yes);
		Assert.True(form.IsDisposed);
		Assert.Empty(OutlookExecutor.Logon.EmailAccounts);
	}
}
