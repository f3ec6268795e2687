/*
 * Loads the floodway table into a DataTable through an OleDbDataAdapter, binds it to the grid and
 * writes changes back when the form closes. The command builder derives the update command from
 * the select, so only edits to existing rows are saved; the grid allows no added or deleted rows.
 * The started flag records whether loading succeeded, and the save on close is attempted only in
 * that case.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// Edit Floodway Table: the [floodway] table of a RASPLOT database in a grid, in the manner of
	/// FormProfileTable's grid. Edits are written back when the form closes.
	/// </summary>
	public class FormEditFloodway : Form
	{
		private IContainer components;

		private DataGridView dataGridView1;

		private BindingSource bindingSource1;

		private Button buttonClose;

		private System.Data.OleDb.OleDbDataAdapter da;

		private DataTable dTable;

		/// <summary>
		/// Set true only when openDatabase succeeds; the FormClosed save is skipped otherwise,
		/// since da and dTable would not be ready.
		/// </summary>
		private bool started = false;

		private string dbPath;

		public FormEditFloodway(string dbPath)
		{
			InitializeComponent();
			this.dbPath = dbPath;
		}

		private void FormEditFloodway_Load(object sender, EventArgs e)
		{
			started = openDatabase(dbPath);
		}

		private bool openDatabase(string dbPath)
		{
			string conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
			string selectStatement = "Select * From [floodway] Order By ID";
			try
			{
				da = new System.Data.OleDb.OleDbDataAdapter(selectStatement, conStr);
				var cb = new System.Data.OleDb.OleDbCommandBuilder(da);
				dTable = new DataTable();
				// Fill opens and closes the connection itself, so no connection stays open while
				// the grid is being edited.
				da.Fill(dTable);
				da.UpdateCommand = cb.GetUpdateCommand();

				bindingSource1.DataSource = dTable;
				dataGridView1.DataSource = bindingSource1;
				for (int j = 0; j < dataGridView1.Columns.Count; j++)
				{
					dataGridView1.Columns[j].HeaderText = dataGridView1.Columns[j].HeaderText.ToUpper();
					if (dTable.Columns[j].DataType == typeof(float) || dTable.Columns[j].DataType == typeof(double))
					{
						if (dataGridView1.Columns[j].HeaderText != "RS")
						{
							dataGridView1.Columns[j].DefaultCellStyle.Format = "0.00";
						}
					}
					dataGridView1.Columns[j].SortMode = DataGridViewColumnSortMode.NotSortable;
					if (dataGridView1.Columns[j].HeaderText == "ID")
					{
						dataGridView1.Columns[j].Visible = false;
					}
					if (dataGridView1.Columns[j].HeaderText == "RS")
					{
						dataGridView1.Columns[j].Frozen = true;
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "editFloodway");
				return false;
			}
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void FormEditFloodway_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Edits are written back to [floodway] on every close, as in the profile table.
			if (started)
			{
				try
				{
					// Ending the edits first commits the cell still being typed into the
					// DataTable; without this, the last change would not reach Update.
					this.dataGridView1.EndEdit();
					this.bindingSource1.EndEdit();
					// Update sends only the rows whose state has changed since Fill.
					this.da.Update(this.dTable);
					this.da.Dispose();
					this.dTable.Dispose();
				}
				catch (Exception ex)
				{
					Program.ShowErrorMessage(ex, "");
				}
			}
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
			this.components = new System.ComponentModel.Container();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.buttonClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)this.dataGridView1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.bindingSource1).BeginInit();
			this.SuspendLayout();
			this.dataGridView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.Location = new System.Drawing.Point(12, 12);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.Size = new System.Drawing.Size(860, 480);
			this.dataGridView1.TabIndex = 0;
			this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonClose.Location = new System.Drawing.Point(797, 502);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(buttonClose_Click);
			base.CancelButton = this.buttonClose;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(884, 537);
			base.Controls.Add(this.buttonClose);
			base.Controls.Add(this.dataGridView1);
			base.Name = "FormEditFloodway";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Floodway Table";
			base.Load += new System.EventHandler(FormEditFloodway_Load);
			base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(FormEditFloodway_FormClosed);
			((System.ComponentModel.ISupportInitialize)this.dataGridView1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.bindingSource1).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
