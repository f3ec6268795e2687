/*
 * Shows a fixed-size About dialog. The version line is filled in at construction, and the OK
 * button is both the Accept and the Cancel button, so Enter and Escape close the dialog the same
 * way a click does.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// Help > About: the program's name ("RASPLOT v3 - 2024", as in the main window's caption) and
	/// the version of the program file.
	/// </summary>
	public class FormAboutBox : Form
	{
		private IContainer components;

		private Label labelProductName;

		private Label labelVersion;

		private Button buttonOK;

		public FormAboutBox()
		{
			InitializeComponent();
			// The version is read from the running assembly at run time, so the label follows the
			// built file and shows all four version fields.
			labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private void buttonOK_Click(object sender, EventArgs e)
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

		private void InitializeComponent()
		{
			this.labelProductName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelProductName.AutoSize = true;
			this.labelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold);
			this.labelProductName.Location = new System.Drawing.Point(12, 15);
			this.labelProductName.Name = "labelProductName";
			this.labelProductName.Text = "RASPLOT v3 - 2024";
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new System.Drawing.Point(14, 45);
			this.labelVersion.Name = "labelVersion";
			this.buttonOK.Location = new System.Drawing.Point(197, 75);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(buttonOK_Click);
			base.AcceptButton = this.buttonOK;
			base.CancelButton = this.buttonOK;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(284, 110);
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.labelVersion);
			base.Controls.Add(this.labelProductName);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormAboutBox";
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About RASPLOT";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
