using System;
using System.ComponentModel;
using System.Windows.Forms;
using TordeLor.Common;
using TordeLor.Common.UI;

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
		this.bx();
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
		this.bx(false);
		this.bz();
	}

	protected override void OnClosed(EventArgs e)
	{
		int num = this.tabControl.TabPages.Count - 1;
		// Counts down because RemoveAt shifts later pages left, so counting up would skip pages.
		while (num >= 0)
		{
			TabPage tabPage = this.tabControl.TabPages[num];
			bool flag = tabPage.Controls.Count > 0;
			if (flag)
			{
				// The first control must implement IComponentPropertiesControl; any other control
				// throws InvalidCastException.
				IComponentPropertiesControl componentPropertiesControl = (IComponentPropertiesControl)tabPage.Controls[0];
				// Unsubscribing before detaching stops a reused panel from calling back into this
				// closed form.
				componentPropertiesControl.PropertiesChanged -= new EventHandler(this.bx);
				tabPage.Controls.Clear();
			}
			this.tabControl.TabPages.RemoveAt(num);
			num--;
		}
		base.OnClosed(e);
	}
}
