/*
 * Collects a file path and a profile count, then runs two Program calls in order. It stops at the
 * first call that returns false and leaves the dialog open so the user can try again. The dialog
 * result is OK only when both calls succeed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// Create Blank Database: the user names a new database file and a number of profiles. Create
	/// makes the file with Program.CreateBlankRasplotDatabase (a copy of the template without the
	/// scratch tables) and adds the columns Prof1..ProfN to [working] with
	/// Program.AddProfilesToRasplotDatabase.
	/// </summary>
	public class FormBlankDatabase : Form
	{
		private IContainer components;

		private Label label1;

		private TextBox textBoxDatabase;

		private Button buttonBrowse;

		private Label label2;

		private NumericUpDown numericUpDownProfiles;

		private Button buttonCreate;

		private Button buttonCancel;

		public FormBlankDatabase()
		{
			InitializeComponent();
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			// The old-style dialog is used (AutoUpgradeEnabled false), and the filter offers only
			// .mdb files.
			sfd.Filter = "RASPLOT Database (*.mdb) | *.mdb";
			sfd.AutoUpgradeEnabled = false;
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				textBoxDatabase.Text = sfd.FileName;
			}
		}

		private void buttonCreate_Click(object sender, EventArgs e)
		{
			string path = textBoxDatabase.Text.Trim();
			// A path of blanks is trimmed to "" and rejected here, before any file is touched.
			if (path == "")
			{
				Program.ShowMessage("Please enter the name of the new database file.");
				return;
			}
			if (!Program.CreateBlankRasplotDatabase(path))
			{
				return;
			}
			// This call runs second because it adds columns to the file made by the call above.
			// The spinner's minimum of 1 means at least one profile column is asked for.
			if (!Program.AddProfilesToRasplotDatabase(path, (int)numericUpDownProfiles.Value))
			{
				return;
			}
			// Because OK is set only here, a caller that sees OK knows both steps returned true.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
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
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxDatabase = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownProfiles = new System.Windows.Forms.NumericUpDown();
			this.buttonCreate = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownProfiles).BeginInit();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(140, 13);
			this.label1.Text = "New RASPLOT database file:";
			this.textBoxDatabase.Location = new System.Drawing.Point(12, 34);
			this.textBoxDatabase.Name = "textBoxDatabase";
			this.textBoxDatabase.Size = new System.Drawing.Size(370, 20);
			this.textBoxDatabase.TabIndex = 0;
			this.buttonBrowse.Location = new System.Drawing.Point(388, 32);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowse.TabIndex = 1;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(buttonBrowse_Click);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 13);
			this.label2.Text = "Number of profiles:";
			this.numericUpDownProfiles.Location = new System.Drawing.Point(130, 66);
			this.numericUpDownProfiles.Minimum = new decimal(1);
			this.numericUpDownProfiles.Value = new decimal(1);
			this.numericUpDownProfiles.Name = "numericUpDownProfiles";
			this.numericUpDownProfiles.Size = new System.Drawing.Size(60, 20);
			this.numericUpDownProfiles.TabIndex = 2;
			this.buttonCreate.Location = new System.Drawing.Point(307, 100);
			this.buttonCreate.Name = "buttonCreate";
			this.buttonCreate.Size = new System.Drawing.Size(75, 23);
			this.buttonCreate.TabIndex = 3;
			this.buttonCreate.Text = "Create";
			this.buttonCreate.Click += new System.EventHandler(buttonCreate_Click);
			this.buttonCancel.Location = new System.Drawing.Point(388, 100);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			base.AcceptButton = this.buttonCreate;
			base.CancelButton = this.buttonCancel;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(475, 135);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonCreate);
			base.Controls.Add(this.numericUpDownProfiles);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.buttonBrowse);
			base.Controls.Add(this.textBoxDatabase);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormBlankDatabase";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create Blank Database";
			((System.ComponentModel.ISupportInitialize)this.numericUpDownProfiles).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
