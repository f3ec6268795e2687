/*
 * Collects an old and a new database path, then on Convert runs a chain of checks and Program
 * calls that stops at the first failure. The old file must exist, and the new path must be
 * non-empty and resolve to a different full path. The old file must also pass the old-layout check
 * before anything is created. The dialog closes with OK only after the blank database is created
 * and the copy succeeds; any failure returns and leaves the dialog open for the user to correct
 * the paths.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// Convert Old RASPLOT Database: the user picks a database of the older layout (tables
	/// [work header], [backwater], columns such as [river station] and [prof 1]) and names the new
	/// database. Convert checks the old file with Program.CheckDatabaseForOldRasplot, makes a blank
	/// new database with Program.CreateBlankRasplotDatabase and copies the data across with
	/// Program.ConvertOldRasplotDatabase.
	/// </summary>
	public class FormConvertOldRasplotDatabase : Form
	{
		private IContainer components;

		private Label label1;

		private TextBox textBoxOldDatabase;

		private Button buttonBrowseOld;

		private Label label2;

		private TextBox textBoxNewDatabase;

		private Button buttonBrowseNew;

		private Button buttonConvert;

		private Button buttonCancel;

		public FormConvertOldRasplotDatabase()
		{
			InitializeComponent();
		}

		private void buttonBrowseOld_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "RASPLOT Database (*.mdb) | *.mdb";
			ofd.AutoUpgradeEnabled = false;
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				textBoxOldDatabase.Text = ofd.FileName;
			}
		}

		private void buttonBrowseNew_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "RASPLOT Database (*.mdb) | *.mdb";
			sfd.AutoUpgradeEnabled = false;
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				textBoxNewDatabase.Text = sfd.FileName;
			}
		}

		private void buttonConvert_Click(object sender, EventArgs e)
		{
			string oldPath = textBoxOldDatabase.Text.Trim();
			string newPath = textBoxNewDatabase.Text.Trim();
			if (!System.IO.File.Exists(oldPath))
			{
				Program.ShowMessage("Please select the old RASPLOT database.");
				return;
			}
			// Comparing full paths also catches different spellings of the same file, for example
			// "a.mdb" and ".\a.mdb" from the same folder, so the new database can never be created
			// over the source.
			if (newPath == "" || System.IO.Path.GetFullPath(newPath) == System.IO.Path.GetFullPath(oldPath))
			{
				Program.ShowMessage("Please enter the name of the new database file.");
				return;
			}
			// The check comes before creation so that a file in the wrong layout never leaves a
			// new blank database behind.
			if (!Program.CheckDatabaseForOldRasplot(oldPath))
			{
				Program.ShowMessage("The file is not an old RASPLOT database:\n" + oldPath);
				return;
			}
			// A false result ends the handler without a message of its own here, and the dialog
			// stays open.
			if (!Program.CreateBlankRasplotDatabase(newPath))
			{
				return;
			}
			if (!Program.ConvertOldRasplotDatabase(oldPath, newPath))
			{
				return;
			}
			// Setting DialogResult lets the caller of ShowDialog see that the conversion finished.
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
			this.textBoxOldDatabase = new System.Windows.Forms.TextBox();
			this.buttonBrowseOld = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxNewDatabase = new System.Windows.Forms.TextBox();
			this.buttonBrowseNew = new System.Windows.Forms.Button();
			this.buttonConvert = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(140, 13);
			this.label1.Text = "Old RASPLOT database:";
			this.textBoxOldDatabase.Location = new System.Drawing.Point(12, 34);
			this.textBoxOldDatabase.Name = "textBoxOldDatabase";
			this.textBoxOldDatabase.Size = new System.Drawing.Size(370, 20);
			this.textBoxOldDatabase.TabIndex = 0;
			this.buttonBrowseOld.Location = new System.Drawing.Point(388, 32);
			this.buttonBrowseOld.Name = "buttonBrowseOld";
			this.buttonBrowseOld.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowseOld.TabIndex = 1;
			this.buttonBrowseOld.Text = "Browse...";
			this.buttonBrowseOld.Click += new System.EventHandler(buttonBrowseOld_Click);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(140, 13);
			this.label2.Text = "New RASPLOT database:";
			this.textBoxNewDatabase.Location = new System.Drawing.Point(12, 85);
			this.textBoxNewDatabase.Name = "textBoxNewDatabase";
			this.textBoxNewDatabase.Size = new System.Drawing.Size(370, 20);
			this.textBoxNewDatabase.TabIndex = 2;
			this.buttonBrowseNew.Location = new System.Drawing.Point(388, 83);
			this.buttonBrowseNew.Name = "buttonBrowseNew";
			this.buttonBrowseNew.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowseNew.TabIndex = 3;
			this.buttonBrowseNew.Text = "Browse...";
			this.buttonBrowseNew.Click += new System.EventHandler(buttonBrowseNew_Click);
			this.buttonConvert.Location = new System.Drawing.Point(307, 120);
			this.buttonConvert.Name = "buttonConvert";
			this.buttonConvert.Size = new System.Drawing.Size(75, 23);
			this.buttonConvert.TabIndex = 4;
			this.buttonConvert.Text = "Convert";
			this.buttonConvert.Click += new System.EventHandler(buttonConvert_Click);
			this.buttonCancel.Location = new System.Drawing.Point(388, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			base.AcceptButton = this.buttonConvert;
			base.CancelButton = this.buttonCancel;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(475, 155);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonConvert);
			base.Controls.Add(this.buttonBrowseNew);
			base.Controls.Add(this.textBoxNewDatabase);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.buttonBrowseOld);
			base.Controls.Add(this.textBoxOldDatabase);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormConvertOldRasplotDatabase";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Convert Old RASPLOT Database";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
