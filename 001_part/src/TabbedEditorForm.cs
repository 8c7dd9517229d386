/*
 * Shows a dialog with one tab per properties control, each control editing the DataCollection
 * paired with it, and enables OK only after some page raises PropertiesChanged. Call
 * AddPropertyPages before the form loads, since loading selects the first tab and disables OK.
 * Closing unhooks and detaches every page control.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ReliefJet.Common;
using ReliefJet.Common.UI;

internal sealed partial class TabbedEditorForm : Form
{
	private IContainer components = null;

	private Button okButton;

	private Button cancelButton;

	private TabControl tabControl;

	private DataCollection data;

	private bool changed;

	public TabbedEditorForm()
	{
		this.InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		// OK starts disabled whenever the dialog opens.
		this.SetChanged(false);
		this.SelectFirstPage();
	}

	protected override void OnClosed(EventArgs e)
	{
		// Walks the tabs backwards so that RemoveAt does not shift the tabs still to be visited.
		int index = this.tabControl.TabPages.Count - 1;
		while (index >= 0)
		{
			TabPage tabPage = this.tabControl.TabPages[index];
			if (tabPage.Controls.Count > 0)
			{
				IComponentPropertiesControl componentPropertiesControl = (IComponentPropertiesControl)tabPage.Controls[0];
				componentPropertiesControl.PropertiesChanged -= new EventHandler(this.Properties_Changed);
				// Clearing takes the control off this form, so it is not disposed along with the
				// form and no longer calls back into it.
				tabPage.Controls.Clear();
			}
			this.tabControl.TabPages.RemoveAt(index);
			index--;
		}
		base.OnClosed(e);
	}

	/// <summary>
	/// Shows one tab for each properties control of the dictionary, editing the collection paired
	/// with it.
	/// </summary>
	public void AddPropertyPages(OrderedDictionary properties)
	{
		foreach (DictionaryEntry entry in properties)
		{
			IComponentPropertiesControl componentPropertiesControl = (IComponentPropertiesControl)entry.Key;
			componentPropertiesControl.Properties = new DataCollection[] { (DataCollection)entry.Value };
			// The handler is attached only after Properties is assigned, so that assignment cannot
			// enable OK even if it raises the event.
			componentPropertiesControl.PropertiesChanged += new EventHandler(this.Properties_Changed);
			TabPage tabPage = new TabPage(((Control)componentPropertiesControl).Text);
			tabPage.Controls.Add((Control)componentPropertiesControl);
			this.tabControl.TabPages.Add(tabPage);
		}
	}

	/// <summary>
	/// Marks whether the properties were changed; OK is enabled only once they were.
	/// </summary>
	private void SetChanged(bool changed)
	{
		this.changed = changed;
		this.okButton.Enabled = changed;
	}

	private void Properties_Changed(object sender, EventArgs e)
	{
		this.SetChanged(true);
	}

	private void SelectFirstPage()
	{
		this.tabControl.SelectedIndex = 0;
	}

	private void InitializeComponent()
	{
		this.okButton = new Button();
		this.cancelButton = new Button();
		this.tabControl = new TabControl();
		this.SuspendLayout();
		this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.tabControl.Location = new Point(8, 8);
		this.tabControl.Size = new Size(424, 300);
		this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.okButton.DialogResult = DialogResult.OK;
		this.okButton.Location = new Point(264, 316);
		this.okButton.Size = new Size(80, 26);
		this.okButton.Text = "OK";
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.Location = new Point(352, 316);
		this.cancelButton.Size = new Size(80, 26);
		this.cancelButton.Text = "Cancel";
		this.AcceptButton = this.okButton;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new Size(440, 350);
		this.Controls.Add(this.tabControl);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cancelButton);
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Properties";
		this.ResumeLayout(false);
	}
}
