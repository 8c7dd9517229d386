/*
 * A settings window for a mail-rules tool that reads and writes its options in the registry.
 * OnLoad logs on to a MAPI profile, fills the account list and both mailbox grids, and loads saved
 * values through Init. Each control is tied by GetSettingKeys to a registry key, and the control's
 * Name is used as the value name, so Init and SaveSettings round-trip the same values. The save
 * button doubles as the unsaved-changes flag: change handlers enable it, saving to the current
 * user clears it, and OnClosing asks before discarding. ElevateButton_Click closes the window and
 * restarts the program elevated with the same arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using ReliefJet.Common.Shared;
using ReliefJet.Component.Outlook.Native;
using ReliefJet.Controls.WinForms;
using ReliefJet.Engine.Component.Outlook;

internal sealed partial class MainForm : System.Windows.Forms.Form
{
    private IContainer components;
    private Button purchaseButton;
    private Button helpButton;
    private Button closeButton;
    private Button saveButton;
    private TabControl tabControl;
    private TabPage tabPage1;
    private TabPage tabPage2;
    private TabPage tabPage3;
    private TabPage tabPage4;
    private TableLayoutPanel tableLayoutPanel1;
    private PictureBox pictureBox1;
    private Panel panel1;
    private CheckBox checkBox1;
    private TextBox textBox1;
    private ReliefJet.Controls.WinForms.TabbableToolStrip toolStrip;
    private PictureBox pictureBox2;
    private DataGridView dataGridView1;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private CheckBox checkBox2;
    private TableLayoutPanel tableLayoutPanel2;
    private PictureBox pictureBox3;
    private Panel panel2;
    private CheckBox checkBox3;
    private PictureBox pictureBox4;
    private Panel panel3;
    private ComboBox comboBox1;
    private CheckBox checkBox4;
    private CheckBox checkBox5;
    private CheckBox checkBox6;
    private ToolTip toolTip;
    private FolderBrowserDialog folderBrowserDialog;
    private TableLayoutPanel tableLayoutPanel3;
    private PictureBox pictureBox5;
    private TableLayoutPanel tableLayoutPanel4;
    private PictureBox pictureBox6;
    private Panel panel4;
    private CheckBox checkBox7;
    private PictureBox pictureBox7;
    private DataGridView dataGridView2;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private Label label6;
    private Label label7;
    private PictureBox pictureBox8;
    private Button adminButton;
    private Label label8;
    private Button elevateButton;
    private DataGridViewImageColumn dataGridViewImageColumn1;
    private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
    private PictureBox pictureBox9;
    private Button accountsButton;
    private Label label9;
    private Label label10;
    private Label adminLabel;
    private ToolStripButton browseButton;
    private Label label11;
    private PictureBox pictureBox10;
    private Panel panel5;
    private CheckBox checkBox8;
    private Label label12;
    private CheckedListBox accountsListBox;
    /// <summary>
    /// The designer's caption, captured before anything else changes Text, and used as the caption
    /// of every message box.
    /// </summary>
    private string formTitle;
    
    public MainForm()
    {
        this.Font = SystemFonts.MessageBoxFont;
        Icon = ImageResources.GetAppIcon();
        InitializeComponent();
        formTitle = Text;
        // Brings checkBox1's enabled state and the tooltip in line with the designer's text. As a
        // side effect this enables the save button, which OnLoad turns off again at its end.
        TextBox1_TextChanged(null, null);
        closeButton.Image = ReliefJet.Controls.WinForms.Images.ImageExit16;
        saveButton.Image = ReliefJet.Controls.WinForms.Images.ImageSave16;
        // The help button is only kept when the help string from StringTable is non-empty;
        // HelpButton_Click opens that same string.
        if (!string.IsNullOrEmpty(StringTable.Get(1008046295)))
        {
            helpButton.Image = ReliefJet.Controls.WinForms.Images.ImageHelp16;
        }
        else
        {
            Controls.Remove(helpButton);
        }
        browseButton.Image = ReliefJet.Controls.WinForms.Images.ImageBrowse16;
        // Gives the tabs holding these three switch check boxes their starting captions, before
        // any saved value is loaded.
        Array.ForEach(new CheckBox[]
        {
            checkBox8,
            checkBox2,
            checkBox3
        }, delegate (CheckBox cbox)
        {
            UpdateTabPageText(cbox);
        });
        pictureBox7.Image = ImageCatalog.GetImage7();
        pictureBox5.Image = ImageResources.GetImage5();
        pictureBox10.Image = ImageResources.GetImage10();
        pictureBox8.Image = ImageResources.GetImage8();
        pictureBox9.Image = ImageResources.GetImage9();
        pictureBox6.Image = ImageResources.GetImage6();
        pictureBox1.Image = ImageResources.GetImage1();
        pictureBox2.Image = ImageResources.GetImage2();
        pictureBox3.Image = ImageResources.GetImage3();
        pictureBox4.Image = ImageResources.GetImage4();
        ReliefJet.Common.Shared.LicenseType license;
        // Once registered, the purchase button is removed; otherwise it is drawn bold with its
        // icon.
        if (ReliefJet.Controls.WinForms.NativeMethods.Register(null, out license) == ReliefJet.Controls.WinForms.RegisterResult.Registered)
        {
            Controls.Remove(purchaseButton);
        }
        else
        {
            purchaseButton.Font = new Font(purchaseButton.Font, FontStyle.Bold);
            purchaseButton.Image = ReliefJet.Controls.WinForms.Images.ImagePurchase16;
        }
    }
    
    /// <summary>
    /// Static initializers run in textual order, so outlookVersion must stay above the keys that
    /// format it as a number; moved below them, they would read its default value.
    /// </summary>
    private static OutlookVersion outlookVersion = OutlookLogon.GetOutlookVersion();
    private static string applicationKey = string.Format(StringTable.Get(1008047273), StringTable.Get(1008047173));
    private static string optionsKey = string.Format(StringTable.Get(1008047202), (int)outlookVersion);
    private static string preferencesKey = string.Format(StringTable.Get(1008047161), (int)outlookVersion);
    private static string securityKey = string.Format(StringTable.Get(1008047503), (int)outlookVersion);
    private static string commonKey = StringTable.Get(1008047431);
    
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        string[] arguments = Environment.GetCommandLineArgs();
        try
        {
            OutlookExecutor.Logon.InitializeMAPI();
            // Profile choice: exactly one command-line argument (the array also holds the program
            // path, so its length is 2) names the profile; otherwise a lone profile is used, and
            // with several profiles null is passed. Example: "app.exe Work" logs on to Work.
            if (!OutlookExecutor.Logon.Initialize(arguments.Length == 2 ? arguments[1] : OutlookExecutor.Logon.Profiles.Count == 1 ? OutlookExecutor.Logon.Profiles[0] : null))
            {
                // A failed Initialize is sent into the same catch as a thrown error, so both end
                // with the message and the disabled list.
                throw new Exception();
            }
            foreach (string account in OutlookExecutor.Logon.EmailAccounts)
            {
                accountsListBox.Items.Add(account);
            }
        }
        catch
        {
            MessageBox.Show(this, ImageCatalog.GetLogonFailedMessage(), formTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            accountsListBox.Items.Add(ImageCatalog.GetNoAccountsText());
            // With the list disabled, Init does not tick the placeholder item and SaveSettings
            // does not write the list, so the placeholder never reaches the registry.
            accountsButton.Enabled = (accountsListBox.Enabled = false);
        }
        WindowsPrincipal windowsPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
        // Without administrator rights the machine-wide save is disabled and the elevate button is
        // offered; with them, the elevate button and its label are detached from the form.
        if (!windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
        {
            ReliefJet.Controls.WinForms.NativeMethods.SendMessage(elevateButton.Handle, 5644u, 0, 1);
            adminButton.Enabled = false;
        }
        else
        {
            adminLabel.Parent = (elevateButton.Parent = null);
        }
        Font font = new Font(label5.Font, FontStyle.Bold);
        // One bold Font object is shared by all ten labels.
        label5.Font = (label11.Font = (label8.Font = (label9.Font = (label6.Font = (label7.Font = (label2.Font = (label1.Font = (label3.Font = (label4.Font = font)))))))));
        Init();
        // The tab page is taken out of the tab control after Init, so it is no longer shown.
        tabControl.TabPages.Remove(tabPage2);
        UpdateUserRulesAndMailboxes();
        ListSharedMailboxStores();
        // Clears the flag that the constructor's call of TextBox1_TextChanged, and any change
        // events raised while the controls were filled, left set, so a freshly loaded window
        // counts as unchanged.
        saveButton.Enabled = false;
    }
    
    protected override void OnClosing(CancelEventArgs e)
    {
        // An enabled save button means unsaved changes. Answering No cancels the close and keeps
        // the logon open; otherwise the logon is disposed. ElevateButton_Click relies on this
        // cancel to decide whether to restart.
        if (saveButton.Enabled && DialogResult.Yes != MessageBox.Show(this, ImageCatalog.GetUnsavedChangesQuestion(), formTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
        {
            e.Cancel = true;
        }
        else
        {
            ((IDisposable)OutlookExecutor.Logon).Dispose();
        }
        base.OnClosing(e);
    }
    
    protected override void OnHelpRequested(HelpEventArgs hevent)
    {
        // F1 is routed to the help button's click.
        helpButton.PerformClick();
    }

    /// <summary>
    /// Registry.GetValue and SetValue take full key names, so this root is prefixed to each
    /// relative key.
    /// </summary>
    private const string CurrentUser = @"HKEY_CURRENT_USER\";

    /// <summary>
    /// The settings controls, each with the registry key that holds its value under the control's
    /// name.
    /// </summary>
    private Dictionary<Control, string> GetSettingKeys()
    {
        // Example: checkBox4 is stored as the value "checkBox4" under the preferences key.
        // Renaming a control in the designer changes its value name and loses its saved setting.
        return new Dictionary<Control, string>
        {
            { textBox1, applicationKey },
            { checkBox1, applicationKey },
            { checkBox8, applicationKey },
            { checkBox2, optionsKey },
            { checkBox4, preferencesKey },
            { comboBox1, preferencesKey },
            { checkBox3, securityKey },
            { checkBox5, securityKey },
            { checkBox6, securityKey },
            { checkBox7, commonKey }
        };
    }

    /// <summary>
    /// Loads the settings of the current user into the controls; a setting never saved keeps the
    /// designer's value.
    /// </summary>
    private void Init()
    {
        foreach (KeyValuePair<Control, string> setting in GetSettingKeys())
        {
            // With a null default, a missing key and a missing value both come back as null, and
            // the control keeps its designer value.
            object value = Registry.GetValue(CurrentUser + setting.Value, setting.Key.Name, null);
            // A string value goes to Text whatever the control. A DWORD comes back as int: nonzero
            // ticks a check box, and for any other control it is taken as a combo box index.
            if (value is string)
            {
                setting.Key.Text = (string)value;
            }
            else if (setting.Key is CheckBox && value != null)
            {
                ((CheckBox)setting.Key).Checked = (int)value != 0;
            }
            else if (value != null)
            {
                ((ComboBox)setting.Key).SelectedIndex = (int)value;
            }
        }
        // The list is stored as a multi-string. Items found in it are ticked and all others are
        // cleared; if the list was never saved, the designer's state stays.
        string[] accounts = Registry.GetValue(CurrentUser + applicationKey, accountsListBox.Name, null) as string[];
        for (int i = 0; accounts != null && accountsListBox.Enabled && i < accountsListBox.Items.Count; i++)
        {
            accountsListBox.SetItemChecked(i, Array.IndexOf(accounts, accountsListBox.Items[i]) >= 0);
        }
    }

    /// <summary>The key, below the application's key, that holds what the user chose in the grid's rows.</summary>
    private static string GetGridKey(DataGridView grid)
    {
        // Example: the first grid's choices live under the application key plus "\dataGridView1",
        // one value per mailbox name.
        return applicationKey + "\\" + grid.Name;
    }

    /// <summary>Lists the profile's own mailboxes, ticked where their rules are to run.</summary>
    private void UpdateUserRulesAndMailboxes()
    {
        dataGridView1.Rows.Clear();
        foreach (MailStore mailbox in OutlookExecutor.Logon.Mailboxes)
        {
            // A missing value yields the default 0. Equals compares the boxed values, so a row is
            // ticked only when the stored DWORD is exactly 1. Rows are keyed by name, so two
            // mailboxes with the same name share one value.
            dataGridView1.Rows.Add(Equals(1, Registry.GetValue(CurrentUser + GetGridKey(dataGridView1), mailbox.Name, 0)), mailbox.Name, mailbox.Address);
        }
    }

    /// <summary>Lists the shared mailbox stores of the profile, each with the account chosen for it.</summary>
    private void ListSharedMailboxStores()
    {
        string[] accounts = OutlookExecutor.Logon.EmailAccounts;
        dataGridViewComboBoxColumn1.Items.Clear();
        // The combo column offers only the profile's current accounts.
        dataGridViewComboBoxColumn1.Items.AddRange(accounts);
        dataGridView2.Rows.Clear();
        foreach (MailStore store in OutlookExecutor.Logon.SharedStores)
        {
            string account = Registry.GetValue(CurrentUser + GetGridKey(dataGridView2), store.Name, null) as string;
            // A saved account that is no longer in the profile, or an empty string saved for a
            // blank cell, shows as an empty cell. A combo cell holding a value outside the
            // column's items would make the grid raise a data error.
            dataGridView2.Rows.Add(ImageCatalog.GetImage7(), Array.IndexOf(accounts, account) < 0 ? null : account, store.Name, store.Owner, store.Address, store.Kind);
        }
    }

    /// <summary>Writes every setting under the given registry root.</summary>
    private void SaveSettings(string root)
    {
        foreach (KeyValuePair<Control, string> setting in GetSettingKeys())
        {
            CheckBox checkBox = setting.Key as CheckBox;
            ComboBox comboBox = setting.Key as ComboBox;
            // Check boxes are written as DWORD 1 or 0, combo boxes as their SelectedIndex (-1 with
            // no selection), and other controls as a string from Text. These are the three shapes
            // Init reads back. SetValue creates any missing key.
            Registry.SetValue(root + setting.Value, setting.Key.Name, checkBox != null ? (checkBox.Checked ? 1 : 0) : comboBox != null ? comboBox.SelectedIndex : (object)setting.Key.Text);
        }
        if (accountsListBox.Enabled)
        {
            Registry.SetValue(root + applicationKey, accountsListBox.Name, accountsListBox.CheckedItems.Cast<string>().ToArray());
        }
        foreach (DataGridViewRow row in dataGridView1.Rows)
        {
            // Column 0 is the tick and column 1 the mailbox name, which serves as the value name
            // that UpdateUserRulesAndMailboxes reads.
            Registry.SetValue(root + GetGridKey(dataGridView1), (string)row.Cells[1].Value, (bool)row.Cells[0].Value ? 1 : 0);
        }
        foreach (DataGridViewRow row in dataGridView2.Rows)
        {
            // Column 1 is the chosen account and column 2 the store name. A blank choice is
            // written as an empty string, which ListSharedMailboxStores turns back into an empty
            // cell.
            Registry.SetValue(root + GetGridKey(dataGridView2), (string)row.Cells[2].Value, row.Cells[1].Value ?? string.Empty);
        }
    }

    /// <summary>The caption of the tab holding the check box is the check box's text, marked while it is off.</summary>
    private void UpdateTabPageText(CheckBox checkBox)
    {
        // Walks up the parent chain to the enclosing tab page; the check box must sit somewhere
        // inside a TabPage.
        Control page = checkBox.Parent;
        while (!(page is TabPage))
        {
            page = page.Parent;
        }
        page.Text = checkBox.Checked ? checkBox.Text : checkBox.Text + " (off)";
    }

    private void TextBox1_TextChanged(object sender, EventArgs e)
    {
        // Copies need a folder, so their check box is enabled only while one is given.
        checkBox1.Enabled = textBox1.Text.Length != 0;
        // The full path as a tooltip, for paths longer than the box.
        toolTip.SetToolTip(textBox1, textBox1.Text);
        saveButton.Enabled = true;
    }

    private void Setting_Changed(object sender, EventArgs e)
    {
        saveButton.Enabled = true;
    }

    private void TabCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        UpdateTabPageText((CheckBox)sender);
        saveButton.Enabled = true;
    }

    private void BrowseButton_Click(object sender, EventArgs e)
    {
        // The dialog opens at the current folder; Cancel leaves the text unchanged.
        folderBrowserDialog.SelectedPath = textBox1.Text;
        if (DialogResult.OK == folderBrowserDialog.ShowDialog(this))
        {
            textBox1.Text = folderBrowserDialog.SelectedPath;
        }
    }

    /// <summary>Ticks every account of the profile, or clears them all when all are ticked.</summary>
    private void AccountsButton_Click(object sender, EventArgs e)
    {
        // Example: with 2 of 3 accounts ticked, check is true and all become ticked; with 3 of 3,
        // all are cleared.
        bool check = accountsListBox.CheckedItems.Count < accountsListBox.Items.Count;
        for (int i = 0; i < accountsListBox.Items.Count; i++)
        {
            accountsListBox.SetItemChecked(i, check);
        }
    }

    /// <summary>Writes the settings for every user of this machine, which needs administrator rights.</summary>
    private void AdminButton_Click(object sender, EventArgs e)
    {
        // Init reads only the current user's hive, so values written here are not loaded back into
        // this window. The save button stays enabled, so closing still asks about unsaved changes.
        SaveSettings(@"HKEY_LOCAL_MACHINE\");
    }

    /// <summary>Closes this copy and, once it did close, starts the program again with administrator rights and its own arguments.</summary>
    private void ElevateButton_Click(object sender, EventArgs e)
    {
        // If the user keeps the window open at the unsaved-changes question, the form is not
        // disposed and no new copy starts.
        Close();
        if (IsDisposed)
        {
            // Each argument is wrapped in quotes so a profile name with spaces stays one argument.
            // Example: Work Mail becomes "Work Mail", which the new copy's OnLoad picks as the
            // profile.
            string arguments = string.Join(" ", Environment.GetCommandLineArgs().Skip(1).Select(argument => "\"" + argument + "\""));
            // The runas verb, which needs shell execution, asks Windows to start the program with
            // administrator rights.
            Process.Start(new ProcessStartInfo(Application.ExecutablePath, arguments) { Verb = "runas", UseShellExecute = true });
        }
    }

    private void PurchaseButton_Click(object sender, EventArgs e)
    {
        ReliefJet.Controls.WinForms.RegisterForm registerForm = new ReliefJet.Controls.WinForms.RegisterForm(ReliefJet.Controls.WinForms.WebSource.Register, null, null);
        registerForm.Font = Font;
        if (DialogResult.OK == registerForm.ShowDialog(this))
        {
            // After a successful registration the purchase button is removed, as the constructor
            // does for a registered copy.
            Controls.Remove(purchaseButton);
        }
    }

    private void HelpButton_Click(object sender, EventArgs e)
    {
        Help.ShowHelp(this, StringTable.Get(1008046295));
    }

    private void SaveButton_Click(object sender, EventArgs e)
    {
        // Saving to the current user clears the unsaved flag that OnClosing checks.
        SaveSettings(CurrentUser);
        saveButton.Enabled = false;
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    private sealed class ValueHolder
    {
        public string Text;
    }
}
