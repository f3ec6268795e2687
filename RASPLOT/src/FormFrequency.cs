/*
 * Fills the grid from Program.frequencyList when the form is built, and on OK rebuilds the list
 * from the grid. Every row must have all five cells non-empty after trimming and a whole-number
 * colour. The first bad row shows a message and stops, leaving the old list in place. Cancel
 * closes without touching the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// Utilities > Flood Frequency: edits Program.frequencyList, one row per frequency (key, text,
	/// layer, colour as an ACI number, line type). OK keeps the rows when none of their cells is
	/// empty; the profile grid's frequency choices, the DXF profiles and legend read the list, and
	/// FormMain saves it to the registry on close.
	/// </summary>
	public class FormFrequency : Form
	{
		private IContainer components;

		private DataGridView dataGridViewFrequency;

		private Button buttonOK;

		private Button buttonCancel;

		public FormFrequency()
		{
			InitializeComponent();
			foreach (frequencyClass fData in Program.frequencyList)
			{
				dataGridViewFrequency.Rows.Add(fData.Frequency, fData.FrequencyText, fData.Layer, fData.Color, fData.Linetype);
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Commits the cell being edited so its text is read below.
			dataGridViewFrequency.EndEdit();
			List<frequencyClass> list = new List<frequencyClass>();
			foreach (DataGridViewRow row in dataGridViewFrequency.Rows)
			{
				// Skips the blank entry row the grid shows at the bottom.
				if (row.IsNewRow)
				{
					continue;
				}
				string[] values = new string[5];
				for (int i = 0; i < 5; i++)
				{
					// Convert.ToString of a null cell gives "", so untouched cells count as empty.
					values[i] = Convert.ToString(row.Cells[i].Value).Trim();
					if (values[i] == "")
					{
						Program.ShowMessage("Row " + (row.Index + 1) + ": " + dataGridViewFrequency.Columns[i].HeaderText + " is empty.");
						return;
					}
				}
				int color;
				// For example, "7" passes while "red" or "7.5" fail. The colour is stored as the
				// trimmed text; the parsed number is not kept.
				if (!int.TryParse(values[3], out color))
				{
					Program.ShowMessage("Row " + (row.Index + 1) + ": Color must be an AutoCAD colour number.");
					return;
				}
				frequencyClass fData = new frequencyClass();
				fData.Frequency = values[0];
				fData.FrequencyText = values[1];
				fData.Layer = values[2];
				fData.Color = values[3];
				fData.Linetype = values[4];
				list.Add(fData);
			}
			// The list is replaced as a whole only after every row passes; an empty grid gives an
			// empty list.
			Program.frequencyList = list;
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
			this.dataGridViewFrequency = new System.Windows.Forms.DataGridView();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewFrequency)).BeginInit();
			this.SuspendLayout();
			this.dataGridViewFrequency.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dataGridViewFrequency.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewFrequency.Columns.Add("Frequency", "Frequency");
			this.dataGridViewFrequency.Columns.Add("Text", "Text");
			this.dataGridViewFrequency.Columns.Add("Layer", "Layer");
			this.dataGridViewFrequency.Columns.Add("Color", "Color");
			this.dataGridViewFrequency.Columns.Add("Linetype", "Line Type");
			this.dataGridViewFrequency.Columns[0].Width = 230;
			this.dataGridViewFrequency.Columns[1].Width = 250;
			this.dataGridViewFrequency.Columns[3].Width = 60;
			this.dataGridViewFrequency.Location = new System.Drawing.Point(12, 12);
			this.dataGridViewFrequency.Name = "dataGridViewFrequency";
			this.dataGridViewFrequency.Size = new System.Drawing.Size(820, 300);
			this.dataGridViewFrequency.TabIndex = 0;
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonOK.Location = new System.Drawing.Point(676, 324);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(buttonOK_Click);
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonCancel.Location = new System.Drawing.Point(757, 324);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			base.CancelButton = this.buttonCancel;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(844, 359);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.dataGridViewFrequency);
			base.MinimizeBox = false;
			base.Name = "FormFrequency";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Flood Frequency";
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewFrequency)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
