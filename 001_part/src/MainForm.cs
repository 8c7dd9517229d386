/*
 * Main window of a desktop tool where the user picks a schema-based utility, edits its properties
 * and externals, runs it through Executor and watches its progress. The constructor prepares
 * images, license state and the starting tab and enters the Loading view. OnLoad restores the
 * window placement and starts Loader, whose Loaded notifications refresh the options, refill the
 * argument list and finally switch to the Normal view. On the start tab, RefreshArguments fills
 * cbRecent, RefreshSchema builds the per-schema Utility record and layout form, and
 * RefreshValidation decides whether Start is enabled. Unsaved areas accumulate in the static
 * modified flags through SetModified and are offered for saving when the window closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ReliefJet.Common;
using ReliefJet.Common.SchemaExternals;
using ReliefJet.Common.Shared;
using ReliefJet.Common.UI;
using ReliefJet.Controls.WinForms;
using ReliefJet.Controls.WinForms.Layout;
using ReliefJet.Engine;
using ReliefJet.Engine.ErrorObject;
using ReliefJet.Executor.Generic;

internal sealed class MainForm : Form
{
	/// <summary>
	/// Chooses which tabs and command buttons SwitchToView shows: Loading hides every action
	/// button, Progress and Stopped keep only the progress tab, and Normal restores the start and
	/// options tabs.
	/// </summary>
	private enum ViewMode
	{
		Loading,
		Normal,
		Progress,
		Stopped
	}

	private PictureBox pbMain;

	private PictureBox pbMain2;

	private Button btnClose;

	private Button btnSave;

	private Button btnStart;

	private VsTabControl vtcMain;

	private TabPage tpStart;

	private TabPage tpEdit;

	private TabPage tpOptions;

	private TabPage tpAbout;

	private TabPage tpProgress;

	private ProgressControl pcMain;

	private Button btnStop;

	private TableLayoutPanel tlpMain;

	private Label lblDescription;

	private LogScheduleControl lscMain;

	private TableLayoutPanel tlpOptions;

	private FolderListControl flcSchema;

	private FolderListControl flcLibrary;

	private ToolTip ttMain;

	private SplitContainer scMain;

	private TextBox tbDescription;

	private TabbableToolStrip tsMain;

	private ToolStripButton tbNew;

	private ToolStripButton tbEdit;

	private ToolStripButton tbCopy;

	private ToolStripButton tbDelete;

	private ToolStripSeparator tbRenDescription;

	private ToolStripButton tbUp;

	private ToolStripButton tbDown;

	private ToolStripButton tbRecent;

	private DataGridView dgvUtilities;

	private Panel pnlLayout;

	private TabbableToolStrip tsRecent;

	private ToolStripButton tbClear;

	private ComboBox cbFavorites;

	private FlowLayoutPanel flpMain2;

	private Button btnBack;

	private Panel pnlArgumentSchema;

	private ComboBox cbRecent;

	private TabbableToolStrip tsBrowse;

	private ToolStripButton tbBrowse;

	private TableLayoutPanel tlpArgumentSchemaView;

	private Label lblErrors;

	private TabbableToolStrip tsArgumentSchemaView;

	private ToolStripButton tbEditArgSchema;

	private Label lblSeparator;

	private Panel pnlArgumentSchemaView;

	private Label lblProgressTitle;

	private RichTextBox txtAbout;

	private ImageList imgMain;

	private DataGridViewCheckBoxColumn Column1;

	private DataGridViewImageColumn Column5;

	private DataGridViewTextBoxColumn Column4;

	private DataGridViewTextBoxColumn Column3;

	private DataGridViewTextBoxColumn Column2;

	private DataGridViewTextBoxColumn colMain5;

	private Button btnPurchase;

	private TableLayoutPanel tableLayoutPanel1;

	private PictureBox pbArgSchemaIcon;

	private FlowLayoutPanel flowLayoutPanel1;

	private Button btnHelp;

	/// <summary>
	/// Blank 16×16 image returned by dgvUtilities_CellFormatting for Column5 cells whose value is
	/// not true, so those cells still get an image.
	/// </summary>
	private static readonly Bitmap imgEmpty = new Bitmap(16, 16);

	private IContainer components = null;

	/// <summary>
	/// Editor, list and schema-manager forms are created on first use and then reused by later
	/// clicks.
	/// </summary>
	private static TabbedEditorForm propertiesForm;

	/// <summary>
	/// Tab that was selected when Start was clicked; btnBack_Click reselects it after a run.
	/// </summary>
	private static TabPage tabBeforeRun;

	private static ItemListForm itemListForm;

	private static SelectSchemaForm schemaManagerForm;

	/// <summary>
	/// Bit flags of the Data.Area parts with unsaved changes. SetModified ORs new areas in, and a
	/// successful save clears them. The flags drive the Save button and the prompt in OnClosing.
	/// </summary>
	private static Data.Area modified = Data.Area.None;

	/// <summary>
	/// Set by the Stop button and cleared in Executor_Completed; the executor reads it through the
	/// GetStopping delegate.
	/// </summary>
	private static bool stopping;

	/// <summary>
	/// Filled by NativeMethods.Register in the constructor and replaced after a purchase;
	/// SetDescription shows its license name on the About tab.
	/// </summary>
	private static LicenseType licenseType;

	public MainForm()
	{
		Font = SystemFonts.MessageBoxFont;
		base.Cursor = Cursors.AppStarting;
		base.Icon = Images.IconMain;
		InitializeComponent();
		btnBack.Image = Images.ImageBack16;
		btnClose.Image = Images.ImageExit16;
		btnSave.Image = Images.ImageSave16;
		btnStart.Image = Images.ImageStart16;
		btnStop.Image = Images.ImageStop16;
		tbBrowse.Image = Images.ImageBrowse24;
		tbEditArgSchema.Image = Images.ImageEdit16;
		// Tab i gets image i, in the designer order of the tab pages; this matches the five images
		// added below (home, rule, options, about, start). It runs before any tab is removed.
		for (int i = 0; i < vtcMain.TabCount; i++)
		{
			vtcMain.TabPages[i].ImageIndex = i;
		}
		// The help button is kept only when this lookup gives a non-empty string; btnHelp_Click
		// passes the same value to Help.ShowHelp.
		if (string.IsNullOrEmpty(EncodedStringLookup.gz(1894380720)))
		{
			flowLayoutPanel1.Controls.Remove(btnHelp);
		}
		else
		{
			btnHelp.Image = Images.ImageHelp16;
		}
		base.Controls.Remove(pbMain);
		base.Controls.Remove(pbMain2);
		tbEdit.Image = Images.ImageEdit16;
		tbNew.Image = Images.ImageNew16;
		tbCopy.Image = Images.ImageCopy16;
		tbDelete.Image = (tbRecent.Image = Images.ImageDelete16);
		tbUp.Image = Images.ImageUp16;
		tbDown.Image = Images.ImageDown16;
		tbClear.Image = Images.ImageBrowse24;
		vtcMain.Alignment = TabAlignment.Top;
		// Swaps the item's width and height and adds 12 to the new width, so a 30 × 100 item
		// becomes 112 × 30 for tabs laid out along the top.
		Size itemSize = vtcMain.ItemSize;
		vtcMain.ItemSize = new Size(itemSize.Height + 12, itemSize.Width);
		// The edit tab leaves the strip here; later view switches insert only tpStart, tpOptions
		// and tpProgress.
		vtcMain.TabPages.Remove(tpEdit);
		vtcMain.ImageList.ImageSize = new Size(32, 32);
		vtcMain.ImageList.Images.AddRange(new Image[5]
		{
			Images.ImageHome32,
			Images.ImageRule32,
			Images.ImageOptions32,
			Images.ImageAbout32,
			Images.ImageStart32
		});
		// If registration succeeds, the purchase button is removed; otherwise it is made bold and
		// given an icon.
		RegisterResult registerResult = NativeMethods.Register(null, out licenseType);
		if (registerResult == RegisterResult.Success)
		{
			flowLayoutPanel1.Controls.Remove(btnPurchase);
		}
		else
		{
			btnPurchase.Font = new Font(btnPurchase.Font, FontStyle.Bold);
			btnPurchase.Image = Images.ImagePurchase16;
		}
		// Only the log schedule control stays visible on the options tab, although RefreshOptions
		// still initializes both folder lists.
		tlpOptions.Controls.Remove(flcSchema);
		tlpOptions.Controls.Remove(flcLibrary);
		dgvUtilities.AutoGenerateColumns = false;
		// Both combos select their single designer placeholder until RefreshArguments refills
		// them.
		cbRecent.SelectedIndex = (cbFavorites.SelectedIndex = 0);
		lblDescription.Font = new Font(lblDescription.Font, FontStyle.Bold);
		// The saved start tab is matched by Name against the pages still present. Because tpEdit
		// is already removed, its name can no longer match.
		string text = AppSettings.GetInstance().GetStartTab();
		if (!string.IsNullOrEmpty(text))
		{
			foreach (TabPage tabPage in vtcMain.TabPages)
			{
				if (tabPage.Name == text)
				{
					vtcMain.SelectedTab = tabPage;
					break;
				}
			}
		}
		// Same title format that vtcMain_SelectedIndexChanged uses: product name, a separator,
		// then the tab caption.
		Text = Globals.ProductName + EncodedStringLookup.gz(1894381421) + vtcMain.SelectedTab.Text;
		SwitchToView(ViewMode.Loading);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the control tree, binds the grid columns through DataPropertyName and wires every
	/// event handler. Layout is suspended while the controls are built and resumed at the end. The
	/// constructor calls it once, before it adjusts images and tabs.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		Label lblTitle;
		ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
		DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
		scMain = new SplitContainer();
		dgvUtilities = new DataGridView();
		Column1 = new DataGridViewCheckBoxColumn();
		Column5 = new DataGridViewImageColumn();
		Column4 = new DataGridViewTextBoxColumn();
		Column3 = new DataGridViewTextBoxColumn();
		Column2 = new DataGridViewTextBoxColumn();
		colMain5 = new DataGridViewTextBoxColumn();
		tbDescription = new TextBox();
		pbMain = new PictureBox();
		pbMain2 = new PictureBox();
		btnClose = new Button();
		btnSave = new Button();
		btnStart = new Button();
		btnStop = new Button();
		ttMain = new ToolTip(components);
		cbRecent = new ComboBox();
		cbFavorites = new ComboBox();
		flpMain2 = new FlowLayoutPanel();
		btnBack = new Button();
		vtcMain = new VsTabControl();
		tpStart = new TabPage();
		tlpMain = new TableLayoutPanel();
		pnlArgumentSchema = new Panel();
		tsBrowse = new TabbableToolStrip();
		tbBrowse = new ToolStripButton();
		tableLayoutPanel1 = new TableLayoutPanel();
		pbArgSchemaIcon = new PictureBox();
		lblDescription = new Label();
		lblSeparator = new Label();
		tlpArgumentSchemaView = new TableLayoutPanel();
		lblErrors = new Label();
		tsArgumentSchemaView = new TabbableToolStrip();
		tbEditArgSchema = new ToolStripButton();
		pnlArgumentSchemaView = new Panel();
		tpEdit = new TabPage();
		tsMain = new TabbableToolStrip();
		pnlLayout = new Panel();
		tsRecent = new TabbableToolStrip();
		tpOptions = new TabPage();
		tlpOptions = new TableLayoutPanel();
		flcSchema = new FolderListControl();
		flcLibrary = new FolderListControl();
		lscMain = new LogScheduleControl();
		tpAbout = new TabPage();
		txtAbout = new RichTextBox();
		tpProgress = new TabPage();
		pcMain = new ProgressControl();
		lblProgressTitle = new Label();
		imgMain = new ImageList(components);
		btnPurchase = new Button();
		tbNew = new ToolStripButton();
		tbEdit = new ToolStripButton();
		tbCopy = new ToolStripButton();
		tbRecent = new ToolStripButton();
		tbDelete = new ToolStripButton();
		tbRenDescription = new ToolStripSeparator();
		tbUp = new ToolStripButton();
		tbDown = new ToolStripButton();
		tbClear = new ToolStripButton();
		flowLayoutPanel1 = new FlowLayoutPanel();
		btnHelp = new Button();
		lblTitle = new Label();
		scMain.Panel1.SuspendLayout();
		scMain.Panel2.SuspendLayout();
		scMain.SuspendLayout();
		((ISupportInitialize)dgvUtilities).BeginInit();
		((ISupportInitialize)pbMain).BeginInit();
		((ISupportInitialize)pbMain2).BeginInit();
		flpMain2.SuspendLayout();
		vtcMain.SuspendLayout();
		tpStart.SuspendLayout();
		tlpMain.SuspendLayout();
		pnlArgumentSchema.SuspendLayout();
		tsBrowse.SuspendLayout();
		tableLayoutPanel1.SuspendLayout();
		((ISupportInitialize)pbArgSchemaIcon).BeginInit();
		tlpArgumentSchemaView.SuspendLayout();
		tsArgumentSchemaView.SuspendLayout();
		tpEdit.SuspendLayout();
		pnlLayout.SuspendLayout();
		tpOptions.SuspendLayout();
		tlpOptions.SuspendLayout();
		tpAbout.SuspendLayout();
		tpProgress.SuspendLayout();
		flowLayoutPanel1.SuspendLayout();
		SuspendLayout();
		resources.ApplyResources(lblTitle, EncodedStringLookup.gz(1894383341));
		lblTitle.Name = EncodedStringLookup.gz(1894383341);
		resources.ApplyResources(scMain, EncodedStringLookup.gz(1894383350));
		scMain.FixedPanel = FixedPanel.Panel2;
		scMain.Name = EncodedStringLookup.gz(1894383350);
		scMain.Panel1.Controls.Add(dgvUtilities);
		scMain.Panel2.Controls.Add(tbDescription);
		scMain.Panel2.Controls.Add(lblTitle);
		scMain.Panel2Collapsed = true;
		dgvUtilities.AllowUserToAddRows = false;
		dgvUtilities.AllowUserToDeleteRows = false;
		dgvUtilities.AllowUserToResizeRows = false;
		dgvUtilities.BackgroundColor = SystemColors.Window;
		dgvUtilities.BorderStyle = BorderStyle.Fixed3D;
		dgvUtilities.CellBorderStyle = DataGridViewCellBorderStyle.None;
		dgvUtilities.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
		dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle.BackColor = SystemColors.Control;
		dataGridViewCellStyle.Font = new Font(EncodedStringLookup.gz(1894383248), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
		dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
		dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
		dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
		dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
		dgvUtilities.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
		resources.ApplyResources(dgvUtilities, EncodedStringLookup.gz(1894383293));
		dgvUtilities.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		dgvUtilities.Columns.AddRange(new DataGridViewColumn[6] { Column1, Column5, Column4, Column3, Column2, colMain5 });
		dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle2.BackColor = SystemColors.Window;
		dataGridViewCellStyle2.Font = new Font(EncodedStringLookup.gz(1894383248), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
		dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
		dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
		dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
		dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
		dgvUtilities.DefaultCellStyle = dataGridViewCellStyle2;
		dgvUtilities.Name = EncodedStringLookup.gz(1894383293);
		dgvUtilities.ReadOnly = true;
		dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle3.BackColor = SystemColors.Control;
		dataGridViewCellStyle3.Font = new Font(EncodedStringLookup.gz(1894383248), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
		dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
		dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
		dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
		dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
		dgvUtilities.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
		dgvUtilities.RowHeadersVisible = false;
		dgvUtilities.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		dgvUtilities.StandardTab = true;
		dgvUtilities.CellContentClick += dgvUtilities_CellContentClick;
		dgvUtilities.CellDoubleClick += dgvUtilities_CellDoubleClick;
		dgvUtilities.CellFormatting += dgvUtilities_CellFormatting;
		dgvUtilities.SelectionChanged += dgvUtilities_SelectionChanged;
		dgvUtilities.Enter += dgvUtilities_Enter;
		dgvUtilities.KeyDown += dgvUtilities_KeyDown;
		dgvUtilities.Leave += dgvUtilities_Leave;
		dgvUtilities.MouseClick += dgvUtilities_MouseClick;
		Column1.DataPropertyName = EncodedStringLookup.gz(1894381889);
		resources.ApplyResources(Column1, EncodedStringLookup.gz(1894381919));
		Column1.Name = EncodedStringLookup.gz(1894381919);
		Column1.ReadOnly = true;
		Column1.Resizable = DataGridViewTriState.False;
		Column5.DataPropertyName = EncodedStringLookup.gz(1894381927);
		resources.ApplyResources(Column5, EncodedStringLookup.gz(1894381936));
		Column5.Name = EncodedStringLookup.gz(1894381936);
		Column5.ReadOnly = true;
		Column5.Resizable = DataGridViewTriState.False;
		Column4.DataPropertyName = EncodedStringLookup.gz(1894382928);
		resources.ApplyResources(Column4, EncodedStringLookup.gz(1894381831));
		Column4.Name = EncodedStringLookup.gz(1894381831);
		Column4.ReadOnly = true;
		Column3.DataPropertyName = EncodedStringLookup.gz(1894381866);
		resources.ApplyResources(Column3, EncodedStringLookup.gz(1894381885));
		Column3.Name = EncodedStringLookup.gz(1894381885);
		Column3.ReadOnly = true;
		Column2.DataPropertyName = EncodedStringLookup.gz(1894382018);
		resources.ApplyResources(Column2, EncodedStringLookup.gz(1894382037));
		Column2.Name = EncodedStringLookup.gz(1894382037);
		Column2.ReadOnly = true;
		Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
		colMain5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		resources.ApplyResources(colMain5, EncodedStringLookup.gz(1894382074));
		colMain5.Name = EncodedStringLookup.gz(1894382074);
		colMain5.ReadOnly = true;
		colMain5.Resizable = DataGridViewTriState.False;
		colMain5.SortMode = DataGridViewColumnSortMode.NotSortable;
		tbDescription.BackColor = SystemColors.Window;
		tbDescription.BorderStyle = BorderStyle.FixedSingle;
		resources.ApplyResources(tbDescription, EncodedStringLookup.gz(1894381967));
		tbDescription.Name = EncodedStringLookup.gz(1894381967);
		tbDescription.ReadOnly = true;
		resources.ApplyResources(pbMain, EncodedStringLookup.gz(1894381993));
		pbMain.Name = EncodedStringLookup.gz(1894381993);
		pbMain.TabStop = false;
		resources.ApplyResources(pbMain2, EncodedStringLookup.gz(1894382014));
		pbMain2.Name = EncodedStringLookup.gz(1894382014);
		pbMain2.TabStop = false;
		btnClose.DialogResult = DialogResult.Cancel;
		resources.ApplyResources(btnClose, EncodedStringLookup.gz(1894381656));
		btnClose.Name = EncodedStringLookup.gz(1894381656);
		btnClose.UseVisualStyleBackColor = true;
		btnClose.Click += btnClose_Click;
		resources.ApplyResources(btnSave, EncodedStringLookup.gz(1894381675));
		btnSave.Name = EncodedStringLookup.gz(1894381675);
		btnSave.UseVisualStyleBackColor = true;
		btnSave.Click += btnSave_Click;
		resources.ApplyResources(btnStart, EncodedStringLookup.gz(1894381690));
		btnStart.Name = EncodedStringLookup.gz(1894381690);
		btnStart.UseVisualStyleBackColor = true;
		btnStart.Click += btnStart_Click;
		resources.ApplyResources(btnStop, EncodedStringLookup.gz(1894381578));
		btnStop.Name = EncodedStringLookup.gz(1894381578);
		btnStop.UseVisualStyleBackColor = true;
		btnStop.Click += btnStop_Click;
		resources.ApplyResources(cbRecent, EncodedStringLookup.gz(1894381597));
		cbRecent.DisplayMember = EncodedStringLookup.gz(1894382928);
		cbRecent.DropDownStyle = ComboBoxStyle.DropDownList;
		cbRecent.Items.AddRange(new object[1] { resources.GetString(EncodedStringLookup.gz(1894381602)) });
		cbRecent.Name = EncodedStringLookup.gz(1894381597);
		ttMain.SetToolTip(cbRecent, resources.GetString(EncodedStringLookup.gz(1894381761)));
		resources.ApplyResources(cbFavorites, EncodedStringLookup.gz(1894381806));
		cbFavorites.DisplayMember = EncodedStringLookup.gz(1894382928);
		cbFavorites.DropDownStyle = ComboBoxStyle.DropDownList;
		cbFavorites.Items.AddRange(new object[1] { resources.GetString(EncodedStringLookup.gz(1894381813)) });
		cbFavorites.Name = EncodedStringLookup.gz(1894381806);
		ttMain.SetToolTip(cbFavorites, resources.GetString(EncodedStringLookup.gz(1894381726)));
		cbFavorites.ValueMember = EncodedStringLookup.gz(1894381757);
		resources.ApplyResources(flpMain2, EncodedStringLookup.gz(1894381748));
		flpMain2.Controls.Add(btnClose);
		flpMain2.Controls.Add(btnStop);
		flpMain2.Controls.Add(btnStart);
		flpMain2.Controls.Add(btnBack);
		flpMain2.Controls.Add(btnSave);
		flpMain2.Name = EncodedStringLookup.gz(1894381748);
		resources.ApplyResources(btnBack, EncodedStringLookup.gz(1894382428));
		btnBack.Name = EncodedStringLookup.gz(1894382428);
		btnBack.UseVisualStyleBackColor = true;
		btnBack.Click += btnBack_Click;
		resources.ApplyResources(vtcMain, EncodedStringLookup.gz(1894382790));
		vtcMain.Controls.Add(tpStart);
		vtcMain.Controls.Add(tpEdit);
		vtcMain.Controls.Add(tpOptions);
		vtcMain.Controls.Add(tpAbout);
		vtcMain.Controls.Add(tpProgress);
		vtcMain.HotTrack = true;
		vtcMain.ImageList = imgMain;
		vtcMain.Name = EncodedStringLookup.gz(1894382790);
		vtcMain.SelectedIndex = 0;
		vtcMain.UsePictureBackground = true;
		vtcMain.SelectedIndexChanged += vtcMain_SelectedIndexChanged;
		tpStart.Controls.Add(tlpMain);
		resources.ApplyResources(tpStart, EncodedStringLookup.gz(1894382447));
		tpStart.Name = EncodedStringLookup.gz(1894382447);
		tpStart.UseVisualStyleBackColor = true;
		resources.ApplyResources(tlpMain, EncodedStringLookup.gz(1894382463));
		tlpMain.Controls.Add(pnlArgumentSchema, 0, 0);
		tlpMain.Controls.Add(tableLayoutPanel1, 0, 1);
		tlpMain.Controls.Add(lblSeparator, 0, 2);
		tlpMain.Controls.Add(tlpArgumentSchemaView, 0, 3);
		tlpMain.Controls.Add(pnlArgumentSchemaView, 0, 4);
		tlpMain.Name = EncodedStringLookup.gz(1894382463);
		resources.ApplyResources(pnlArgumentSchema, EncodedStringLookup.gz(1894382350));
		pnlArgumentSchema.Controls.Add(tsBrowse);
		pnlArgumentSchema.Controls.Add(cbRecent);
		pnlArgumentSchema.Name = EncodedStringLookup.gz(1894382350);
		resources.ApplyResources(tsBrowse, EncodedStringLookup.gz(1894382359));
		tsBrowse.CanOverflow = false;
		tsBrowse.GripStyle = ToolStripGripStyle.Hidden;
		tsBrowse.ImageScalingSize = new Size(24, 24);
		tsBrowse.Items.AddRange(new ToolStripItem[1] { tbBrowse });
		tsBrowse.LayoutStyle = ToolStripLayoutStyle.Flow;
		tsBrowse.Name = EncodedStringLookup.gz(1894382359);
		tbBrowse.Alignment = ToolStripItemAlignment.Right;
		tbBrowse.DisplayStyle = ToolStripItemDisplayStyle.Image;
		resources.ApplyResources(tbBrowse, EncodedStringLookup.gz(1894382384));
		tbBrowse.Margin = new Padding(0);
		tbBrowse.Name = EncodedStringLookup.gz(1894382384);
		tbBrowse.Click += tbBrowse_Click;
		resources.ApplyResources(tableLayoutPanel1, EncodedStringLookup.gz(1894382545));
		tableLayoutPanel1.Controls.Add(pbArgSchemaIcon, 0, 0);
		tableLayoutPanel1.Controls.Add(lblDescription, 1, 0);
		tableLayoutPanel1.Name = EncodedStringLookup.gz(1894382545);
		resources.ApplyResources(pbArgSchemaIcon, EncodedStringLookup.gz(1894382589));
		pbArgSchemaIcon.Name = EncodedStringLookup.gz(1894382589);
		pbArgSchemaIcon.TabStop = false;
		resources.ApplyResources(lblDescription, EncodedStringLookup.gz(1894382491));
		lblDescription.Name = EncodedStringLookup.gz(1894382491);
		lblSeparator.BorderStyle = BorderStyle.Fixed3D;
		resources.ApplyResources(lblSeparator, EncodedStringLookup.gz(1894382503));
		lblSeparator.Name = EncodedStringLookup.gz(1894382503);
		resources.ApplyResources(tlpArgumentSchemaView, EncodedStringLookup.gz(1894382145));
		tlpArgumentSchemaView.Controls.Add(lblErrors, 0, 0);
		tlpArgumentSchemaView.Controls.Add(tsArgumentSchemaView, 1, 0);
		tlpArgumentSchemaView.Name = EncodedStringLookup.gz(1894382145);
		resources.ApplyResources(lblErrors, EncodedStringLookup.gz(1894382186));
		lblErrors.Name = EncodedStringLookup.gz(1894382186);
		tsArgumentSchemaView.CanOverflow = false;
		tsArgumentSchemaView.GripStyle = ToolStripGripStyle.Hidden;
		tsArgumentSchemaView.Items.AddRange(new ToolStripItem[1] { tbEditArgSchema });
		tsArgumentSchemaView.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
		resources.ApplyResources(tsArgumentSchemaView, EncodedStringLookup.gz(1894382199));
		tsArgumentSchemaView.Name = EncodedStringLookup.gz(1894382199);
		tbEditArgSchema.Alignment = ToolStripItemAlignment.Right;
		tbEditArgSchema.AutoToolTip = false;
		resources.ApplyResources(tbEditArgSchema, EncodedStringLookup.gz(1894382100));
		tbEditArgSchema.Name = EncodedStringLookup.gz(1894382100);
		tbEditArgSchema.Padding = new Padding(0, 4, 0, 0);
		tbEditArgSchema.Click += tbEditProperties_Click;
		resources.ApplyResources(pnlArgumentSchemaView, EncodedStringLookup.gz(1894382132));
		pnlArgumentSchemaView.Name = EncodedStringLookup.gz(1894382132);
		tpEdit.Controls.Add(scMain);
		tpEdit.Controls.Add(tsMain);
		tpEdit.Controls.Add(pnlLayout);
		resources.ApplyResources(tpEdit, EncodedStringLookup.gz(1894382301));
		tpEdit.Name = EncodedStringLookup.gz(1894382301);
		tpEdit.UseVisualStyleBackColor = true;
		resources.ApplyResources(tsMain, EncodedStringLookup.gz(1894382318));
		tsMain.GripStyle = ToolStripGripStyle.Hidden;
		tsMain.Name = EncodedStringLookup.gz(1894382318);
		resources.ApplyResources(pnlLayout, EncodedStringLookup.gz(1894382325));
		pnlLayout.Controls.Add(cbFavorites);
		pnlLayout.Controls.Add(tsRecent);
		pnlLayout.Name = EncodedStringLookup.gz(1894382325);
		resources.ApplyResources(tsRecent, EncodedStringLookup.gz(1894382235));
		tsRecent.CanOverflow = false;
		tsRecent.GripStyle = ToolStripGripStyle.Hidden;
		tsRecent.ImageScalingSize = new Size(24, 24);
		tsRecent.LayoutStyle = ToolStripLayoutStyle.Flow;
		tsRecent.Name = EncodedStringLookup.gz(1894382235);
		tpOptions.Controls.Add(tlpOptions);
		resources.ApplyResources(tpOptions, EncodedStringLookup.gz(1894382245));
		tpOptions.Name = EncodedStringLookup.gz(1894382245);
		tpOptions.UseVisualStyleBackColor = true;
		resources.ApplyResources(tlpOptions, EncodedStringLookup.gz(1894382263));
		tlpOptions.Controls.Add(flcSchema, 0, 1);
		tlpOptions.Controls.Add(flcLibrary, 0, 2);
		tlpOptions.Controls.Add(lscMain, 0, 0);
		tlpOptions.Name = EncodedStringLookup.gz(1894382263);
		flcSchema.AllowRename = false;
		flcSchema.AllowReorder = false;
		resources.ApplyResources(flcSchema, EncodedStringLookup.gz(1894380894));
		flcSchema.Name = EncodedStringLookup.gz(1894380894);
		flcLibrary.AllowRename = false;
		flcLibrary.AllowReorder = false;
		resources.ApplyResources(flcLibrary, EncodedStringLookup.gz(1894380920));
		flcLibrary.Name = EncodedStringLookup.gz(1894380920);
		resources.ApplyResources(lscMain, EncodedStringLookup.gz(1894380805));
		lscMain.LogFolder = string.Empty;
		lscMain.MinimumSize = new Size(300, 160);
		lscMain.Name = EncodedStringLookup.gz(1894380805);
		tpAbout.Controls.Add(txtAbout);
		resources.ApplyResources(tpAbout, EncodedStringLookup.gz(1894380845));
		tpAbout.Name = EncodedStringLookup.gz(1894380845);
		tpAbout.UseVisualStyleBackColor = true;
		txtAbout.BackColor = SystemColors.Window;
		txtAbout.BorderStyle = BorderStyle.None;
		txtAbout.Cursor = Cursors.Arrow;
		resources.ApplyResources(txtAbout, EncodedStringLookup.gz(1894380861));
		txtAbout.Name = EncodedStringLookup.gz(1894380861);
		txtAbout.ReadOnly = true;
		txtAbout.TabStop = false;
		txtAbout.LinkClicked += txtAbout_LinkClicked;
		txtAbout.MouseDown += txtAbout_MouseDown;
		tpProgress.Controls.Add(pcMain);
		tpProgress.Controls.Add(lblProgressTitle);
		resources.ApplyResources(tpProgress, EncodedStringLookup.gz(1894380993));
		tpProgress.Name = EncodedStringLookup.gz(1894380993);
		tpProgress.UseVisualStyleBackColor = true;
		resources.ApplyResources(pcMain, EncodedStringLookup.gz(1894381010));
		pcMain.Name = EncodedStringLookup.gz(1894381010);
		lblProgressTitle.AutoEllipsis = true;
		resources.ApplyResources(lblProgressTitle, EncodedStringLookup.gz(1894381048));
		lblProgressTitle.Name = EncodedStringLookup.gz(1894381048);
		lblProgressTitle.UseMnemonic = false;
		imgMain.ColorDepth = ColorDepth.Depth32Bit;
		resources.ApplyResources(imgMain, EncodedStringLookup.gz(1894380931));
		imgMain.TransparentColor = Color.Transparent;
		resources.ApplyResources(btnPurchase, EncodedStringLookup.gz(1894380951));
		btnPurchase.Name = EncodedStringLookup.gz(1894380951);
		btnPurchase.UseVisualStyleBackColor = true;
		btnPurchase.Click += btnPurchase_Click;
		resources.ApplyResources(tbNew, EncodedStringLookup.gz(1894380986));
		tbNew.Name = EncodedStringLookup.gz(1894380986);
		tbNew.Overflow = ToolStripItemOverflow.Never;
		tbNew.Padding = new Padding(0, 4, 0, 0);
		tbNew.Click += tbNew_Click;
		resources.ApplyResources(tbEdit, EncodedStringLookup.gz(1894380622));
		tbEdit.Name = EncodedStringLookup.gz(1894380622);
		tbEdit.Padding = new Padding(0, 4, 0, 0);
		tbEdit.Click += tbEdit_Click;
		resources.ApplyResources(tbCopy, EncodedStringLookup.gz(1894380628));
		tbCopy.Name = EncodedStringLookup.gz(1894380628);
		tbCopy.Padding = new Padding(0, 4, 0, 0);
		tbCopy.Click += tbCopy_Click;
		resources.ApplyResources(tbRecent, EncodedStringLookup.gz(1894380667));
		tbRecent.Name = EncodedStringLookup.gz(1894380667);
		tbRecent.Padding = new Padding(0, 4, 0, 0);
		tbRecent.Click += tbRecent_Click;
		resources.ApplyResources(tbDelete, EncodedStringLookup.gz(1894380547));
		tbDelete.Name = EncodedStringLookup.gz(1894380547);
		tbDelete.Padding = new Padding(0, 4, 0, 0);
		tbDelete.Click += tbDelete_Click;
		tbRenDescription.Name = EncodedStringLookup.gz(1894380587);
		tbRenDescription.Padding = new Padding(0, 4, 0, 0);
		resources.ApplyResources(tbRenDescription, EncodedStringLookup.gz(1894380587));
		tbUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
		resources.ApplyResources(tbUp, EncodedStringLookup.gz(1894380596));
		tbUp.Name = EncodedStringLookup.gz(1894380596);
		tbUp.Padding = new Padding(0, 4, 0, 0);
		tbUp.Click += tbUp_Click;
		tbDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
		resources.ApplyResources(tbDown, EncodedStringLookup.gz(1894380760));
		tbDown.Name = EncodedStringLookup.gz(1894380760);
		tbDown.Padding = new Padding(0, 4, 0, 0);
		tbDown.Click += tbDown_Click;
		tbClear.Alignment = ToolStripItemAlignment.Right;
		tbClear.DisplayStyle = ToolStripItemDisplayStyle.Image;
		resources.ApplyResources(tbClear, EncodedStringLookup.gz(1894380782));
		tbClear.Margin = new Padding(0);
		tbClear.Name = EncodedStringLookup.gz(1894380782);
		tbClear.Click += tbClear_Click;
		resources.ApplyResources(flowLayoutPanel1, EncodedStringLookup.gz(1894380683));
		flowLayoutPanel1.Controls.Add(btnPurchase);
		flowLayoutPanel1.Controls.Add(btnHelp);
		flowLayoutPanel1.Name = EncodedStringLookup.gz(1894380683);
		resources.ApplyResources(btnHelp, EncodedStringLookup.gz(1894380688));
		btnHelp.Name = EncodedStringLookup.gz(1894380688);
		btnHelp.UseVisualStyleBackColor = true;
		btnHelp.Click += btnHelp_Click;
		resources.ApplyResources(this, EncodedStringLookup.gz(1894382985));
		AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = btnClose;
		base.Controls.Add(flowLayoutPanel1);
		base.Controls.Add(flpMain2);
		base.Controls.Add(vtcMain);
		base.Controls.Add(pbMain2);
		base.Controls.Add(pbMain);
		base.KeyPreview = true;
		base.Name = EncodedStringLookup.gz(1894380707);
		base.SizeGripStyle = SizeGripStyle.Show;
		scMain.Panel1.ResumeLayout(false);
		scMain.Panel2.ResumeLayout(false);
		scMain.Panel2.PerformLayout();
		scMain.ResumeLayout(false);
		((ISupportInitialize)dgvUtilities).EndInit();
		((ISupportInitialize)pbMain).EndInit();
		((ISupportInitialize)pbMain2).EndInit();
		flpMain2.ResumeLayout(false);
		vtcMain.ResumeLayout(false);
		tpStart.ResumeLayout(false);
		tlpMain.ResumeLayout(false);
		tlpMain.PerformLayout();
		pnlArgumentSchema.ResumeLayout(false);
		tsBrowse.ResumeLayout(false);
		tsBrowse.PerformLayout();
		tableLayoutPanel1.ResumeLayout(false);
		tableLayoutPanel1.PerformLayout();
		((ISupportInitialize)pbArgSchemaIcon).EndInit();
		tlpArgumentSchemaView.ResumeLayout(false);
		tlpArgumentSchemaView.PerformLayout();
		tsArgumentSchemaView.ResumeLayout(false);
		tsArgumentSchemaView.PerformLayout();
		tpEdit.ResumeLayout(false);
		tpEdit.PerformLayout();
		pnlLayout.ResumeLayout(false);
		tpOptions.ResumeLayout(false);
		tlpOptions.ResumeLayout(false);
		tpAbout.ResumeLayout(false);
		tpProgress.ResumeLayout(false);
		flowLayoutPanel1.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		AppSettings settings = AppSettings.GetInstance();
		Size = new Size(settings.GetWidth(), settings.GetHeight());
		// A location is applied only when one was stored; otherwise Windows places the window.
		if (settings.HasLocation())
		{
			Location = new Point(settings.GetX(), settings.GetY());
		}
		WindowState = settings.GetWindowState();
		// The handler is attached before Loader.Start so no Loaded notification is missed. Start's
		// second argument tells whether the edit tab is selected.
		Loader.Loaded += Loader_Loaded;
		Loader.Start(true, vtcMain.SelectedTab == tpEdit);
		SetDescription();
	}

	/// <summary>
	/// F1 acts like clicking the help button; the base handler is not called.
	/// </summary>
	protected override void OnHelpRequested(HelpEventArgs e)
	{
		btnHelp.PerformClick();
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		// Builds one lower-case name per modified area. For example, Settings|Favorites yields the
		// settings and favorites names, joined into the question.
		if (modified != Data.Area.None)
		{
			List<string> list = new List<string>();
			if ((modified & Data.Area.Settings) != 0)
			{
				list.Add(UiMessages.GetSettingsName().ToLower());
			}
			// The SchemaFolders flag is reported under the utilities name.
			if ((modified & Data.Area.SchemaFolders) != 0)
			{
				list.Add(UiMessages.GetUtilitiesName().ToLower());
			}
			if ((modified & Data.Area.Libraries) != 0)
			{
				list.Add(UiMessages.GetLibrariesName().ToLower());
			}
			if ((modified & Data.Area.Favorites) != 0)
			{
				list.Add(UiMessages.GetFavoritesName().ToLower());
			}
			DialogResult dialogResult = MessageBox.Show(string.Format(UiMessages.GetSaveChangesQuestion(), string.Join(EncodedStringLookup.gz(1894381415), list.ToArray())), Globals.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			// Cancel keeps the window open, and so does Yes when saving fails; No closes without
			// saving.
			if (dialogResult == DialogResult.Cancel || (dialogResult == DialogResult.Yes && !SaveChanges()))
			{
				e.Cancel = true;
			}
		}
		// Asked only if closing was not already cancelled. OK stops both Executor and Loader.
		if (!e.Cancel && Executor.IsRunning)
		{
			if (DialogResult.OK == MessageBox.Show(UiMessages.GetStopRunningQuestion(), Globals.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation))
			{
				Executor.Stop();
				Loader.Stop();
			}
			else
			{
				e.Cancel = true;
			}
		}
		if (!e.Cancel)
		{
			// The placement is stored only when the window will really close.
			SaveWindowPlacement();
		}
		base.OnClosing(e);
	}

	protected override void OnClosed(EventArgs e)
	{
		// Mirrors the Initialize calls in Loader_Loaded for each loaded component.
		foreach (ComponentInfo componentInfo in ComponentInfo.Loaded)
		{
			componentInfo.Uninitialize();
		}
		base.OnClosed(e);
	}

	/// <summary>
	/// KeyPreview is set, so these keys reach the form before the focused control. F5 and Insert
	/// return early and skip the base handler; Back falls through to it.
	/// </summary>
	protected override void OnKeyUp(KeyEventArgs e)
	{
		switch (e.KeyCode)
		{
		case Keys.Back:
		case Keys.BrowserBack:
			// btnBack is visible only in the Stopped view, so Back works only after a run has
			// ended.
			if (e.Modifiers == Keys.None && vtcMain.SelectedTab == tpProgress && btnBack.Visible)
			{
				btnBack.PerformClick();
			}
			break;
		case Keys.F5:
			if (e.Modifiers == Keys.None && vtcMain.SelectedTab == tpStart)
			{
				btnStart.PerformClick();
				return;
			}
			break;
		case Keys.Insert:
			if (e.Modifiers == Keys.None && vtcMain.SelectedTab == tpStart)
			{
				tbBrowse.PerformClick();
				return;
			}
			break;
		}
		base.OnKeyUp(e);
	}

	/// <summary>
	/// Passed to Executor.Initialize as the delegate the executor calls to read the stop flag.
	/// </summary>
	private static bool GetStopping()
	{
		return stopping;
	}

	private void SetDescription()
	{
		// Builds the text that replaces a placeholder in the About RTF template.
		string text = EncodedStringLookup.gz(1894381438);
		string licenseName = Utilities.GetLicenseName(licenseType);
		if (!string.IsNullOrEmpty(licenseName))
		{
			text += EncodedStringLookup.gz(1894381322);
			foreach (char c in licenseName)
			{
				// Each license-name character is appended as its 16-bit code after a fixed prefix;
				// for example 'P' adds 80, and characters above 32767 come out negative because of
				// the short cast.
				text = text + EncodedStringLookup.gz(1894381318) + (short)c;
			}
		}
		txtAbout.Rtf = RtfTemplateProvider.GetAboutTemplate().Replace(EncodedStringLookup.gz(1894381329), text);
	}

	/// <summary>
	/// Called by Executor when a run ends. It hands the exception to the progress control, resets
	/// the stop flag and shows the Stopped view with its Back button.
	/// </summary>
	private void Executor_Completed(System.Exception ex)
	{
		pcMain.Stop(ex);
		stopping = false;
		SwitchToView(ViewMode.Stopped);
		ReliefJet.Engine.ErrorObject.Exception error = ex as ReliefJet.Engine.ErrorObject.Exception;
		// For a registration-required error, RegisterForm is opened with the selected schema's
		// file name without its extension (for example "Report" for "C:\x\Report.xml"); OK hides
		// the purchase button.
		if (error != null && error.Type == ErrorType.RegistrationRequired)
		{
			Schema schema = cbRecent.SelectedItem as Schema;
			string text = ((schema != null) ? Path.GetFileNameWithoutExtension(schema.File) : null);
			RegisterForm registerForm = new RegisterForm(WebSource.RegisterExecutorForSchema, text, error.Message);
			registerForm.Font = Font;
			if (DialogResult.OK == registerForm.ShowDialog())
			{
				flowLayoutPanel1.Controls.Remove(btnPurchase);
			}
		}
	}

	/// <summary>
	/// Adapter passed to Executor.Initialize; it creates progress entries on the progress tab.
	/// </summary>
	private IProgressControl pcMain_CreateProgress(ProgressControlInfo info)
	{
		return pcMain.CreateProgress(info);
	}

	/// <summary>
	/// Adapter passed to Executor.Initialize that forwards text and format to the progress control.
	/// </summary>
	private void pcMain_WriteInfo(string text, string format)
	{
		pcMain.WriteInfo(text, format);
	}

	private void Loader_Loaded(Data.Area components)
	{
		// A non-empty area set is an intermediate notification. For example,
		// Settings|SchemaFolders refreshes the options first and then the argument list. Area.None
		// marks the end of loading.
		if (components != Data.Area.None)
		{
			if ((components & Data.Area.Settings) != 0)
			{
				RefreshOptions();
			}
			if ((components & Data.Area.SchemaFolders) != 0)
			{
				RefreshArguments();
			}
			return;
		}
		foreach (ComponentInfo componentInfo in ComponentInfo.Loaded)
		{
			componentInfo.Initialize();
		}
		// Libraries are loaded only after every loaded component has been initialized. The cursor
		// then returns to normal and the Normal view appears.
		RootContext.Libraries.Load();
		base.Cursor = Cursors.Default;
		SwitchToView(ViewMode.Normal);
	}

	private bool SaveChanges()
	{
		bool result = true;
		try
		{
			// Data.Save receives the flags by ref. After it returns, all flags are cleared and
			// Save is disabled.
			Data.Save(ref modified);
			SetModified(Data.Area.None);
		}
		catch (System.Exception ex)
		{
			// On failure the error is shown and false is returned, which makes OnClosing cancel
			// the close and btnSave_Click skip saving the placement.
			MessageBox.Show(ex.Message, ex.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			result = false;
		}
		return result;
	}

	private void SaveWindowPlacement()
	{
		if (WindowState == FormWindowState.Normal)
		{
			AppSettings.GetInstance().SetWidth(Width);
			AppSettings.GetInstance().SetHeight(Height);
			AppSettings.GetInstance().SetX(Location.X);
			AppSettings.GetInstance().SetY(Location.Y);
		}
		else
		{
			AppSettings.GetInstance().SetWidth(RestoreBounds.Width);
			AppSettings.GetInstance().SetHeight(RestoreBounds.Height);
			AppSettings.GetInstance().SetX(RestoreBounds.Location.X);
			AppSettings.GetInstance().SetY(RestoreBounds.Location.Y);
		}
		AppSettings.GetInstance().SetWindowState(WindowState);
		AppSettings.GetInstance().Save(ComponentCache.LayoutFolder);
	}

	private void SetModified(Data.Area component)
	{
		// Area.None resets everything and disables Save; any other value is ORed in. For example,
		// Settings followed by Favorites leaves Settings|Favorites.
		if (component != Data.Area.None)
		{
			btnSave.Enabled = true;
			modified |= component;
		}
		else
		{
			btnSave.Enabled = false;
			modified = Data.Area.None;
		}
	}

	private void SwitchToView(ViewMode view)
	{
		// The selected tab is remembered so it can be reselected after the pages change.
		TabPage selectedTab = vtcMain.SelectedTab;
		vtcMain.SuspendLayout();
		if (view == ViewMode.Loading)
		{
			// btnClose is the only command button left visible while loading.
			btnBack.Visible = (btnStop.Visible = (btnStart.Visible = (btnSave.Visible = false)));
			vtcMain.TabPages.Remove(tpOptions);
			vtcMain.TabPages.Remove(tpProgress);
		}
		else if (view == ViewMode.Progress || view == ViewMode.Stopped)
		{
			btnStart.Visible = (btnSave.Visible = false);
			// Stopped shows Back in place of Stop. Stop is re-enabled because btnStop_Click
			// disabled it.
			btnBack.Visible = view == ViewMode.Stopped;
			btnStop.Visible = !btnBack.Visible;
			if (btnStop.Visible)
			{
				btnStop.Enabled = true;
			}
			// Pages are inserted only when absent, so repeated switches never add duplicates.
			if (!vtcMain.TabPages.Contains(tpProgress))
			{
				vtcMain.TabPages.Insert(0, tpProgress);
			}
			vtcMain.TabPages.Remove(tpStart);
			vtcMain.TabPages.Remove(tpEdit);
			vtcMain.TabPages.Remove(tpOptions);
		}
		else
		{
			btnStart.Visible = (btnSave.Visible = true);
			btnBack.Visible = (btnStop.Visible = false);
			if (!vtcMain.TabPages.Contains(tpStart))
			{
				vtcMain.TabPages.Insert(0, tpStart);
			}
			if (!vtcMain.TabPages.Contains(tpOptions))
			{
				// Normal order is start at index 0 and options at index 1, with the remaining
				// pages after them.
				vtcMain.TabPages.Insert(1, tpOptions);
			}
			vtcMain.TabPages.Remove(tpProgress);
		}
		vtcMain.ResumeLayout();
		// If the remembered tab was removed, IndexOf returns -1 and the first page is selected.
		// For example, starting a run from tpStart lands on tpProgress, which now sits at index 0.
		int index = vtcMain.TabPages.IndexOf(selectedTab);
		vtcMain.SelectedIndex = ((index > 0) ? index : 0);
	}

	private void btnBack_Click(object sender, EventArgs e)
	{
		// Clears the taskbar progress indicator before leaving the progress view.
		NativeMethods.SetTaskbarProgress(this, false);
		SwitchToView(ViewMode.Normal);
		vtcMain.SelectedTab = tabBeforeRun;
	}

	private void btnStart_Click(object sender, EventArgs e)
	{
		// Recorded before the tab check, so it is set even when no run starts.
		tabBeforeRun = vtcMain.SelectedTab;
		bool reuseLast = false;
		if (vtcMain.SelectedTab == tpStart)
		{
			Schema schema = (Schema)cbRecent.SelectedItem;
			// A negative GetAsyncKeyState result means Ctrl is held at click time; the executor
			// then receives reuseLast = true.
			if (NativeMethods.GetAsyncKeyState(Keys.ControlKey) < 0)
			{
				reuseLast = true;
			}
			lblProgressTitle.Text = cbRecent.Text;
			pcMain.Initialize(false);
			// The progress view is shown and initialized before the run starts, so the executor's
			// callbacks have a place to write.
			SwitchToView(ViewMode.Progress);
			// The record is found by an exact, case-sensitive file match; RefreshSchema creates
			// one for the selected schema.
			Utility utility = Data.BasicUtilities.Find((Utility u) => string.Equals(u.Schema, schema.File, StringComparison.Ordinal));
			Executor.Initialize(Executor_Completed, GetStopping, pcMain_CreateProgress, pcMain_WriteInfo, true);
			// One rule with an empty Guid and the maximum logging level, built from the utility's
			// schema and externals.
			ExecutorRule[] rules = new ExecutorRule[1]
			{
				new ExecutorRule(Guid.Empty, utility.Schema, utility.Externals, LoggingLevel.Max, null)
			};
			Executor.Run(rules, utility.Properties, reuseLast);
		}
	}

	private void btnStop_Click(object sender, EventArgs e)
	{
		// Disabled until SwitchToView re-enables it for the next run. Completion arrives later
		// through Executor_Completed.
		btnStop.Enabled = false;
		pcMain.Status.Set(UiMessages.GetStoppingText());
		stopping = true;
		Executor.Stop();
	}

	private void btnSave_Click(object sender, EventArgs e)
	{
		if (SaveChanges())
		{
			// The window placement is saved only when SaveChanges succeeds.
			SaveWindowPlacement();
		}
	}

	private void btnClose_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void btnPurchase_Click(object sender, EventArgs e)
	{
		RegisterForm registerForm = new RegisterForm(WebSource.Register, null, null);
		registerForm.Font = Font;
		if (DialogResult.OK == registerForm.ShowDialog(this))
		{
			flowLayoutPanel1.Controls.Remove(btnPurchase);
			// The license from the dialog replaces the stored one, and the About text is rebuilt
			// to show it.
			licenseType = registerForm.License;
			SetDescription();
		}
	}

	private void btnHelp_Click(object sender, EventArgs e)
	{
		Help.ShowHelp(this, EncodedStringLookup.gz(1894380720), EncodedStringLookup.gz(1894381359));
	}

	private void RefreshArguments()
	{
		// The handler is detached so that filling and selecting items does not call SetFile or
		// RefreshSchema for each change. RefreshSchema runs once at the end before the handler is
		// attached again.
		cbRecent.SelectedIndexChanged -= cbRecent_SelectedIndexChanged;
		string text = AppSettings.GetInstance().GetFile();
		cbRecent.Items.Clear();
		foreach (Schema favorite in Data.Favorites)
		{
			int index = cbRecent.Items.Add(favorite);
			// After Items.Clear nothing is selected, so the first favorite whose file matches the
			// last used file, ignoring case, is selected.
			if (cbRecent.SelectedIndex < 0 && !string.IsNullOrEmpty(text) && string.Compare(favorite.File, text, true) == 0)
			{
				cbRecent.SelectedIndex = index;
			}
		}
		if (cbRecent.SelectedIndex < 0)
		{
			// Without a matching favorite, the last file is still offered when it starts with a
			// configured schema folder, ignoring case (for example "c:\schemas\a.xml" under
			// "C:\Schemas"), exists on disk and has a compatible version.
			if (!string.IsNullOrEmpty(text) && Array.Exists(Data.Options.SchemaFolders, (string dir) => string.Compare(dir, 0, text, 0, dir.Length, StringComparison.OrdinalIgnoreCase) == 0) && File.Exists(text))
			{
				Schema schema = new Schema(text);
				if (Utilities.IsCompatible(schema.Version))
				{
					cbRecent.Items.Insert(0, schema);
				}
			}
			// With nothing to offer, a disabled placeholder text is shown. It is not a Schema, so
			// RefreshSchema takes its empty branch.
			if (cbRecent.Items.Count == 0)
			{
				cbRecent.Enabled = false;
				cbRecent.Items.Add(UiMessages.GetNoUtilitiesText());
			}
			// Index 0 holds the inserted last file, else the first favorite, else the placeholder.
			cbRecent.SelectedIndex = 0;
		}
		pnlArgumentSchema.Enabled = true;
		RefreshSchema();
		cbRecent.SelectedIndexChanged += cbRecent_SelectedIndexChanged;
	}

	private void RefreshSchema()
	{
		// Any previous layout form is removed before the new selection builds another.
		ClearLayout();
		Schema schema = cbRecent.SelectedItem as Schema;
		if (schema != null)
		{
			pbArgSchemaIcon.Image = ComponentCache.GetIcon(schema.File);
			pbArgSchemaIcon.Visible = pbArgSchemaIcon.Image != null;
			lblDescription.Text = schema.Description;
			Utility utility = Data.BasicUtilities.Find((Utility u) => string.Equals(u.Schema, schema.File, StringComparison.Ordinal));
			// First use of a schema creates its Utility record with externals from
			// schema.Externals.Clone(). Creating the record alone does not mark anything modified.
			if (utility == null)
			{
				utility = new Utility();
				utility.Schema = schema.File;
				if (schema.Externals != null)
				{
					utility.Externals = schema.Externals.Clone();
				}
				Data.BasicUtilities.Add(utility);
			}
			if (schema.Externals != null)
			{
				// Runs backwards so RemoveAt does not shift entries that have not been visited
				// yet. It drops externals the schema no longer declares.
				for (int i = utility.Externals.Count - 1; i >= 0; i--)
				{
					if (!schema.Externals.Contains(utility.Externals[i].Name))
					{
						utility.Externals.RemoveAt(i);
					}
				}
				foreach (External external in schema.Externals)
				{
					if (!utility.Externals.Contains(external.Name))
					{
						// Externals the schema newly declares are added with a null value and mark
						// the SchemaFolders area modified.
						utility.Externals.Add(external.Name, null);
						SetModified(Data.Area.SchemaFolders);
					}
				}
			}
			else
			{
				utility.Externals.Clear();
			}
			IComponentPropertiesControl control = null;
			// GetProperties returns at most one entry. The control receives that entry's property
			// set as a one-element array.
			foreach (DictionaryEntry entry in GetProperties())
			{
				control = (IComponentPropertiesControl)entry.Key;
				control.Properties = new DataCollection[1] { (DataCollection)entry.Value };
				break;
			}
			tlpArgumentSchemaView.Visible = control != null;
			bool valid = true;
			if (control != null)
			{
				if (control.Invalid)
				{
					valid = false;
					lblErrors.Text = UiMessages.GetInvalidPropertiesText();
					// Red text is the marker RefreshValidation reads to keep Start disabled.
					lblErrors.ForeColor = Color.Red;
				}
				else
				{
					lblErrors.Text = control.GetPropertiesDescription(utility.Properties);
					lblErrors.ForeColor = SystemColors.ControlText;
				}
			}
			// The layout form is built only when the properties are valid and the schema defines a
			// layout. The properties control fills the form's internal properties before
			// UpdateControls.
			if (valid && schema.Layout != null)
			{
				LayoutForm layoutForm = LayoutForm.Create(schema.Layout, schema.LayoutLocalization, schema.ExternalsLocalization);
				layoutForm.Externals = utility.Externals;
				layoutForm.ValueChanged += LayoutForm_ValueChanged;
				if (control != null)
				{
					control.UpdateLayoutProperties(layoutForm.InternalProperties);
				}
				layoutForm.UpdateControls();
				layoutForm.Dock = DockStyle.Top;
				layoutForm.Parent = pnlArgumentSchemaView;
				pnlArgumentSchemaView.Visible = true;
			}
			else
			{
				pnlArgumentSchemaView.Visible = false;
			}
			lblSeparator.Visible = tlpArgumentSchemaView.Visible || pnlArgumentSchemaView.Visible;
			cbRecent.Enabled = true;
		}
		else
		{
			// The placeholder is selected, so the stored last file is cleared and every schema
			// section is hidden.
			AppSettings.GetInstance().SetFile(null);
			lblErrors.Text = (lblDescription.Text = null);
			tlpArgumentSchemaView.Visible = (lblSeparator.Visible = (pnlArgumentSchemaView.Visible = false));
			cbRecent.Enabled = false;
		}
		// Start is re-validated only while the start tab is shown; other tabs set its state in
		// vtcMain_SelectedIndexChanged.
		if (vtcMain.SelectedTab == tpStart)
		{
			RefreshValidation();
		}
	}

	private void ClearLayout()
	{
		// RefreshSchema parents at most one layout form here, always at index 0. The form is
		// unhooked and its properties cleared before it is disposed and detached.
		if (pnlArgumentSchemaView.Controls.Count > 0)
		{
			Control control = pnlArgumentSchemaView.Controls[0];
			ILayoutForm layoutForm = (ILayoutForm)control;
			layoutForm.ValueChanged -= LayoutForm_ValueChanged;
			layoutForm.InternalProperties.Clear();
			control.Visible = false;
			control.Dispose();
			control.Parent = null;
		}
	}

	private void cbRecent_SelectedIndexChanged(object sender, EventArgs e)
	{
		Schema schema = cbRecent.SelectedItem as Schema;
		if (schema != null)
		{
			// The chosen file is remembered so RefreshArguments can select it again next time.
			AppSettings.GetInstance().SetFile(schema.File);
		}
		RefreshSchema();
	}

	private void LayoutForm_ValueChanged(object sender, FormValueChangedEventArgs e)
	{
		// Layout edits are counted under the same SchemaFolders flag as property and external
		// changes.
		SetModified(Data.Area.SchemaFolders);
		RefreshValidation();
	}

	private void RefreshValidation()
	{
		// Red error text disables Start. Otherwise a selected Schema enables it unless the layout
		// form reports errors; the placeholder always disables it.
		if (tlpArgumentSchemaView.Visible && lblErrors.ForeColor == Color.Red)
		{
			btnStart.Enabled = false;
		}
		else if (cbRecent.SelectedItem is Schema)
		{
			btnStart.Enabled = true;
			if (pnlArgumentSchemaView.Controls.Count > 0)
			{
				ILayoutForm layoutForm = (ILayoutForm)pnlArgumentSchemaView.Controls[0];
				if (layoutForm.HasErrors)
				{
					btnStart.Enabled = false;
				}
			}
		}
		else
		{
			btnStart.Enabled = false;
		}
	}

	private void tbBrowse_Click(object sender, EventArgs e)
	{
		if (schemaManagerForm == null)
		{
			// The dialog is created once, with the schema folders and loaded component ids as they
			// are at that moment.
			schemaManagerForm = new SelectSchemaForm(SchemaManagerMode.RecentArgumentList);
			schemaManagerForm.Font = Font;
			schemaManagerForm.Initialize(Data.Options.SchemaFolders, Array.ConvertAll(ComponentInfo.Loaded, GetComponentId));
		}
		Schema schema = cbRecent.SelectedItem as Schema;
		// The dialog receives the current favorite files and selection; only OK applies its
		// result.
		schemaManagerForm.FavoriteFiles = Data.Favorites.ConvertAll(GetSchemaFile).ToArray();
		schemaManagerForm.SelectedFile = ((schema != null) ? schema.File : null);
		if (DialogResult.OK == schemaManagerForm.ShowDialog(this))
		{
			bool changed = false;
			// Runs backwards so RemoveAt keeps unvisited positions valid. It removes favorites the
			// dialog no longer lists, ignoring case.
			for (int position = Data.Favorites.Count - 1; position >= 0; position--)
			{
				if (!Array.Exists(schemaManagerForm.FavoriteFiles, (string file) => string.Equals(file, Data.Favorites[position].File, StringComparison.OrdinalIgnoreCase)))
				{
					Data.Favorites.RemoveAt(position);
					changed = true;
				}
			}
			foreach (string schemaFile in schemaManagerForm.FavoriteFiles)
			{
				if (!Data.Favorites.Exists((Schema recentFile) => string.Equals(schemaFile, recentFile.File, StringComparison.OrdinalIgnoreCase)))
				{
					Data.Favorites.Add(new Schema(schemaFile));
					changed = true;
				}
			}
			// The list is sorted on every OK, but only real additions or removals mark Favorites
			// modified.
			Data.Favorites.Sort(CompareSchemaNames);
			if (changed)
			{
				SetModified(Data.Area.Favorites);
			}
			if (schemaManagerForm.SelectedFile != null)
			{
				AppSettings.GetInstance().SetFile(schemaManagerForm.SelectedFile);
			}
			// Rebuilds the combo, so the selected file stored above is chosen if it is a favorite
			// or lies under a schema folder.
			RefreshArguments();
		}
	}

	/// <summary>
	/// Precondition: the selected item is a Schema with a Utility record. The input component is
	/// preferred, otherwise the first component. The result is empty when neither gives a
	/// properties control; otherwise it holds one entry mapping the control to a Clone() of the
	/// stored properties.
	/// </summary>
	private OrderedDictionary GetProperties()
	{
		Schema schema = (Schema)cbRecent.SelectedItem;
		IComponentPropertiesControl control = null;
		if (schema.Input != null)
		{
			control = ComponentCache.GetPropertiesControl(schema.Input, true);
		}
		else if (schema.Components.Length > 0)
		{
			control = ComponentCache.GetPropertiesControl(schema.Components[0]);
		}
		OrderedDictionary dictionary = new OrderedDictionary();
		if (control != null)
		{
			Utility utility = Data.BasicUtilities.Find((Utility u) => string.Equals(u.Schema, schema.File, StringComparison.Ordinal));
			dictionary.Add(control, utility.Properties.Clone());
		}
		return dictionary;
	}

	private void tbEditProperties_Click(object sender, EventArgs e)
	{
		OrderedDictionary properties = GetProperties();
		if (properties.Count <= 0)
		{
			// Shown when the schema has no properties control to edit.
			MessageBox.Show(EncodedStringLookup.gz(1894381507), Globals.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		Schema arguments = (Schema)cbRecent.SelectedItem;
		if (propertiesForm == null)
		{
			propertiesForm = new TabbedEditorForm();
			propertiesForm.Font = Font;
		}
		IComponentPropertiesControl control = null;
		foreach (DictionaryEntry item in properties)
		{
			control = (IComponentPropertiesControl)item.Key;
			// A non-empty input description gets a colon appended, so "Source" becomes "Source:".
			control.InputDescription = ((!string.IsNullOrEmpty(arguments.InputDescription)) ? (arguments.InputDescription + ':') : null);
			break;
		}
		propertiesForm.AddPropertyPages(properties);
		if (DialogResult.OK == propertiesForm.ShowDialog(this))
		{
			// Only after OK is the edited first property set stored in the record. RefreshSchema
			// then rebuilds the errors and layout from it.
			Utility utility = Data.BasicUtilities.Find((Utility basicUtility) => string.Equals(basicUtility.Schema, arguments.File, StringComparison.Ordinal));
			utility.Properties = control.Properties[0];
			RefreshSchema();
			SetModified(Data.Area.SchemaFolders);
		}
	}

	private void Options_Changed(bool onlyLayout)
	{
		// Every change here, whatever onlyLayout is, marks only the Libraries area.
		SetModified(Data.Area.Libraries);
	}

	private void tbNew_Click(object sender, EventArgs e)
	{
	}

	private void tbEdit_Click(object sender, EventArgs e)
	{
	}

	private void tbCopy_Click(object sender, EventArgs e)
	{
	}

	private void tbRecent_Click(object sender, EventArgs e)
	{
		SetModified(Data.Area.Libraries);
	}

	private void tbUp_Click(object sender, EventArgs e)
	{
		Options_Changed(true);
	}

	private void tbDown_Click(object sender, EventArgs e)
	{
		Options_Changed(false);
	}

	private void tbDelete_Click(object sender, EventArgs e)
	{
		if (DialogResult.OK == MessageBox.Show(UiMessages.GetDeleteQuestion(), Globals.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation))
		{
			SetModified(Data.Area.Libraries);
		}
	}

	private void DisableStart()
	{
		// Called when the edit tab is selected, where Start does not apply.
		btnStart.Enabled = false;
	}

	private void tbClear_Click(object sender, EventArgs e)
	{
		if (itemListForm == null)
		{
			itemListForm = new ItemListForm();
			itemListForm.Font = Font;
		}
	}

	private void dgvUtilities_KeyDown(object sender, KeyEventArgs e)
	{
		// Handled is set first and reset in the default case, so unmapped keys still reach the
		// grid. KeyData includes modifiers, so plain Up and Down keep their normal navigation.
		e.Handled = true;
		switch (e.KeyData)
		{
		case Keys.Insert:
			tbNew.PerformClick();
			break;
		case Keys.Delete:
			tbDelete.PerformClick();
			break;
		case Keys.Control | Keys.Up:
			tbUp.PerformClick();
			break;
		case Keys.Control | Keys.Down:
			tbDown.PerformClick();
			break;
		default:
			e.Handled = false;
			break;
		}
	}

	private void dgvUtilities_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		// Header clicks (row -1) and the checkbox and image columns do not open the editor.
		if (e.RowIndex >= 0 && e.ColumnIndex != Column1.Index && e.ColumnIndex != Column5.Index)
		{
			tbEdit.PerformClick();
		}
	}

	private void dgvUtilities_CellContentClick(object sender, DataGridViewCellEventArgs e)
	{
	}

	private void dgvUtilities_MouseClick(object sender, MouseEventArgs e)
	{
		// Clicking empty grid space clears the selection.
		DataGridView.HitTestInfo hitTestInfo = dgvUtilities.HitTest(e.X, e.Y);
		if (hitTestInfo.Type == DataGridViewHitTestType.None)
		{
			dgvUtilities.ClearSelection();
		}
	}

	private void dgvUtilities_Leave(object sender, EventArgs e)
	{
		// While the grid lacks focus, selected rows use the inactive caption color; Enter restores
		// the highlight color.
		dgvUtilities.DefaultCellStyle.SelectionBackColor = SystemColors.InactiveCaption;
	}

	private void dgvUtilities_Enter(object sender, EventArgs e)
	{
		dgvUtilities.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
	}

	private void dgvUtilities_SelectionChanged(object sender, EventArgs e)
	{
		if (dgvUtilities.SelectedRows.Count > 0)
		{
			tbEdit.Enabled = true;
			tbDelete.Enabled = (tbRecent.Enabled = true);
			// Copy needs exactly one selected row; the other row buttons accept any selection.
			tbCopy.Enabled = dgvUtilities.SelectedRows.Count == 1;
			tbUp.Enabled = true;
			tbDown.Enabled = true;
		}
		else
		{
			tbDescription.Text = null;
			tbEdit.Enabled = (tbCopy.Enabled = (tbDelete.Enabled = (tbRecent.Enabled = (tbUp.Enabled = (tbDown.Enabled = false)))));
		}
		// The description pane collapses whenever its text is empty.
		scMain.Panel2Collapsed = string.IsNullOrEmpty(tbDescription.Text);
	}

	private void dgvUtilities_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
	{
		if (e.RowIndex >= 0 && e.ColumnIndex == Column5.Index)
		{
			// A true value shows the abort icon and anything else shows the blank image;
			// FormattingApplied stops further conversion of the value.
			e.Value = ((e.Value is bool && (bool)e.Value) ? Images.ImageAbort16 : imgEmpty);
			e.FormattingApplied = true;
		}
	}

	/// <summary>
	/// Called by Loader_Loaded when the Settings area is reported; it copies Data.Options into the
	/// options controls.
	/// </summary>
	private void RefreshOptions()
	{
		// Values are assigned while the handlers are detached, so change events raised while
		// populating are not counted as user edits, and a reload attaches each handler only once.
		lscMain.SettingsChanged -= lscMain_SettingsChanged;
		flcSchema.ItemsChanged -= flcSchema_ItemsChanged;
		flcLibrary.ItemsChanged -= flcLibrary_ItemsChanged;
		lscMain.LogFolder = Data.Options.LogFolder;
		lscMain.LogMode = Data.Options.LogMode;
		lscMain.LogSize = Data.Options.LogSize;
		lscMain.SettingsChanged += lscMain_SettingsChanged;
		flcSchema.Initialize(Data.Options.SchemaFolders);
		flcSchema.ItemsChanged += flcSchema_ItemsChanged;
		flcLibrary.Initialize(Data.Options.LibraryFolders);
		flcLibrary.ItemsChanged += flcLibrary_ItemsChanged;
	}

	private void lscMain_SettingsChanged(object sender, EventArgs e)
	{
		// All three log values are copied back together, whichever one changed.
		Data.Options.LogFolder = lscMain.LogFolder;
		Data.Options.LogMode = lscMain.LogMode;
		Data.Options.LogSize = lscMain.LogSize;
		SetModified(Data.Area.Settings);
	}

	private void flcSchema_ItemsChanged(object sender, ItemsChangedEventArgs e)
	{
		// Both folder lists mark the Settings area, not SchemaFolders or Libraries.
		Data.Options.SchemaFolders = flcSchema.Items;
		SetModified(Data.Area.Settings);
	}

	private void flcLibrary_ItemsChanged(object sender, ItemsChangedEventArgs e)
	{
		Data.Options.LibraryFolders = flcLibrary.Items;
		SetModified(Data.Area.Settings);
	}

	private void txtAbout_MouseDown(object sender, MouseEventArgs e)
	{
		// Hides the caret that a click would otherwise show in the read-only About text.
		NativeMethods.HideCaret(txtAbout.Handle);
	}

	private void txtAbout_LinkClicked(object sender, LinkClickedEventArgs e)
	{
		// The link text goes straight to Process.Start.
		Process.Start(e.LinkText);
	}

	private void vtcMain_SelectedIndexChanged(object sender, EventArgs e)
	{
		// SwitchToView's SelectedIndex assignment raises this handler too, so the title follows
		// view switches.
		Text = Globals.ProductName + EncodedStringLookup.gz(1894381421) + vtcMain.SelectedTab.Text;
		if (vtcMain.SelectedTab == tpStart || vtcMain.SelectedTab == tpEdit)
		{
			// Only the start and edit tabs are saved as the start tab restored by the constructor.
			AppSettings.GetInstance().SetStartTab(vtcMain.SelectedTab.Name);
			if (vtcMain.SelectedTab == tpStart)
			{
				RefreshValidation();
			}
			else
			{
				DisableStart();
			}
		}
		else
		{
			btnStart.Enabled = false;
		}
	}

	private static string GetComponentId(ComponentInfo info)
	{
		// Converter for Array.ConvertAll when tbBrowse_Click passes component ids to the schema
		// manager.
		return info.Id;
	}

	private static string GetSchemaFile(Schema schema)
	{
		// Converter that turns favorites into the file list the schema manager receives.
		return schema.File;
	}

	/// <summary>
	/// Orders favorites by Name, ignoring case.
	/// </summary>
	private static int CompareSchemaNames(Schema first, Schema second)
	{
		return string.Compare(first.Name, second.Name, true);
	}
}
