/*
 * Shows the current HEC-RAS path, lets the user browse for it, and on OK requires that the file
 * exists. The path is written under the current user's registry key built from FormMain.regName
 * and regSectName1. The registry is written before the in-memory setting, so an exception leaves
 * the setting unchanged and the dialog open after the error is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RASPLOT
{
	/// <summary>
	/// Setup HEC-RAS: the user picks the HEC-RAS 4.1 program file (ras.exe). OK keeps it in
	/// Program.programSettingsData.hecrasPath, which Extract Data checks, and in the HECRAS value
	/// of the settings key FormMain.GetRegistry creates.
	/// </summary>
	public class FormHecRasSetup : Form
	{
		private IContainer components;

		private Label label1;

		private TextBox textBoxHecRasPath;

		private Button buttonBrowse;

		private Button buttonOK;

		private Button buttonCancel;

		public FormHecRasSetup()
		{
			InitializeComponent();
			textBoxHecRasPath.Text = Program.programSettingsData.hecrasPath;
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			// The filter lists only files named ras.exe.
			ofd.Filter = "HEC-RAS Program (ras.exe) | ras.exe";
			ofd.AutoUpgradeEnabled = false;
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				textBoxHecRasPath.Text = ofd.FileName;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			string path = textBoxHecRasPath.Text.Trim();
			// Only existence is checked, so any existing file typed into the box is accepted.
			if (!System.IO.File.Exists(path))
			{
				Program.ShowMessage("Please select the HEC-RAS program file (ras.exe).");
				return;
			}
			try
			{
				// CreateSubKey opens the key if it exists and creates it otherwise.
				RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\VB and VBA Program Settings\\" + FormMain.regName + "\\" + FormMain.regSectName1);
				key.SetValue("HECRAS", path);
				key.Close();
				Program.programSettingsData.hecrasPath = path;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "hecRasSetup");
			}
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
			this.textBoxHecRasPath = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(180, 13);
			this.label1.Text = "HEC-RAS 4.1 program file (ras.exe):";
			this.textBoxHecRasPath.Location = new System.Drawing.Point(12, 34);
			this.textBoxHecRasPath.Name = "textBoxHecRasPath";
			this.textBoxHecRasPath.Size = new System.Drawing.Size(370, 20);
			this.textBoxHecRasPath.TabIndex = 0;
			this.buttonBrowse.Location = new System.Drawing.Point(388, 32);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowse.TabIndex = 1;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(buttonBrowse_Click);
			this.buttonOK.Location = new System.Drawing.Point(307, 70);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(buttonOK_Click);
			this.buttonCancel.Location = new System.Drawing.Point(388, 70);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			base.AcceptButton = this.buttonOK;
			base.CancelButton = this.buttonCancel;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(475, 105);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.buttonBrowse);
			base.Controls.Add(this.textBoxHecRasPath);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormHecRasSetup";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Setup HEC-RAS";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
