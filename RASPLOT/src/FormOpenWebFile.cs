/*
 * Shows the user guide's file address with an optional page anchor and, as soon as the form loads,
 * asks the system to open the guide, reporting the outcome in a status line.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// Help and the "?" buttons: shows the user guide's address (file:///...pdf#page=N; page "" is
	/// the start) and hands the guide to the machine's PDF viewer: on Windows Acrobat Reader at the
	/// page (Program.OpenDoc), elsewhere the desktop's PDF viewer (xdg-open), which opens it at its
	/// start, so the form names the page to turn to.
	/// </summary>
	public class FormOpenWebFile : Form
	{
		private IContainer components;

		private TextBox textBoxAddress;

		private Label labelStatus;

		private Button buttonClose;

		private string filePath;

		private string page;

		public FormOpenWebFile(string filePath, string page)
		{
			InitializeComponent();
			this.filePath = filePath.Replace('\\', Path.DirectorySeparatorChar);
			this.page = page;
			textBoxAddress.Text = new Uri(this.filePath).AbsoluteUri + (page != "" ? "#page=" + page : "");
		}

		private void FormOpenWebFile_Load(object sender, EventArgs e)
		{
			// A missing file is reported and no viewer is started.
			if (!File.Exists(filePath))
			{
				labelStatus.Text = "The user guide is missing: " + filePath;
				return;
			}
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					Program.OpenDoc(filePath, page);
				}
				else
				{
					// The quotes keep a path containing spaces together as a single argument.
					Process.Start("xdg-open", "\"" + filePath + "\"");
				}
				labelStatus.Text = "The user guide was handed to the PDF viewer" + (page != "" ? "; see page " + page + "." : ".");
			}
			catch (Exception ex)
			{
				// A start failure, such as having no viewer program, is shown in the status line
				// instead of an error box.
				labelStatus.Text = "No PDF viewer could be started (" + ex.Message + ")" + (page != "" ? "; the topic is on page " + page + "." : ".");
			}
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.Close();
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
		/// Close is both AcceptButton and CancelButton, so Enter and Esc close the form; the
		/// read-only address box can still be selected and copied.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxAddress = new System.Windows.Forms.TextBox();
			this.labelStatus = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.textBoxAddress.Location = new System.Drawing.Point(12, 12);
			this.textBoxAddress.Name = "textBoxAddress";
			this.textBoxAddress.ReadOnly = true;
			this.textBoxAddress.Size = new System.Drawing.Size(520, 20);
			this.textBoxAddress.TabIndex = 1;
			this.labelStatus.Location = new System.Drawing.Point(12, 42);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(520, 30);
			this.buttonClose.Location = new System.Drawing.Point(457, 78);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(buttonClose_Click);
			base.AcceptButton = this.buttonClose;
			base.CancelButton = this.buttonClose;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(544, 113);
			base.Controls.Add(this.buttonClose);
			base.Controls.Add(this.labelStatus);
			base.Controls.Add(this.textBoxAddress);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormOpenWebFile";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RASPLOT User Guide";
			base.Load += new System.EventHandler(FormOpenWebFile_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
