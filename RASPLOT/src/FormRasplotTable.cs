/*
 * Lists the tables of a database file in a drop-down and shows the chosen table's rows in a
 * read-only grid. Loading the form reads the table names and selects the first one. That selection
 * raises the selection-change handler, which fills the grid. Each handler opens its own connection
 * from the stored path and closes it when done.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using ADODB;

namespace RASPLOT
{
	/// <summary>
	/// Shows the tables of a database: pick a table, see its rows. label names the kind of
	/// database in the caption; with firmTables only the Appendix-L tables (names starting "L_")
	/// are listed.
	/// </summary>
	public class FormRasplotTable : Form
	{
		private string curDbPath;

		private string dbLabel;

		/// <summary>
		/// When true, only tables whose upper-cased name begins with "L_" are listed, so "l_Points"
		/// is kept and "Lines" is dropped.
		/// </summary>
		private bool firmTables;

		private IContainer components;

		private Label label1;

		private ComboBox comboBoxTable;

		private DataGridView dataGridViewRows;

		public FormRasplotTable(string dbPath, string label, bool onlyFirmTables)
		{
			curDbPath = dbPath;
			dbLabel = label;
			firmTables = onlyFirmTables;
			InitializeComponent();
		}

		/// <summary>
		/// Runs once, when the form is first shown; the caption is set before the database is
		/// touched, so it appears even if reading fails.
		/// </summary>
		private void FormRasplotTable_Load(object sender, EventArgs e)
		{
			Text = dbLabel + " - " + curDbPath;
			try
			{
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curDbPath;
				Connection connection = new ConnectionClass();
				connection.Open(connectionString, "", "", 0);
				// The restriction arguments are passed as Missing.Value; the schema rows come back
				// one per user table, in name order.
				Recordset recordset = connection.OpenSchema(SchemaEnum.adSchemaTables, Missing.Value, Missing.Value);
				comboBoxTable.Items.Clear();
				// An empty result leaves the combo box empty, so nothing is selected and the grid
				// stays blank.
				if (!recordset.BOF && !recordset.EOF)
				{
					recordset.MoveFirst();
					while (!recordset.EOF)
					{
						string tableName = (string)recordset.Fields["TABLE_NAME"].Value;
						if (!firmTables || tableName.ToUpper().StartsWith("L_"))
						{
							comboBoxTable.Items.Add(tableName);
						}
						recordset.MoveNext();
					}
				}
				recordset.Close();
				connection.Close();
				if (comboBoxTable.Items.Count > 0)
				{
					// Setting the index raises SelectedIndexChanged, which loads the first table's
					// rows into the grid.
					comboBoxTable.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "rasplotTable");
			}
		}

		/// <summary>
		/// Fills the grid with every column and row of the chosen table, in table order.
		/// </summary>
		private void comboBoxTable_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				dataGridViewRows.Rows.Clear();
				dataGridViewRows.Columns.Clear();
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curDbPath;
				Connection connection = new ConnectionClass();
				Recordset recordset = new RecordsetClass();
				connection.Open(connectionString, "", "", 0);
				// The name is wrapped in brackets so table names with spaces still parse; the
				// combo box is a drop-down list, so Text is always one of the listed names.
				recordset.Open("Select * From [" + comboBoxTable.Text + "]", connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				for (int i = 0; i < recordset.Fields.Count; i++)
				{
					// Keys such as "Column0" and "Column1" stay unique even when two fields share
					// a header name.
					dataGridViewRows.Columns.Add("Column" + i, recordset.Fields[i].Name);
				}
				if (!recordset.BOF && !recordset.EOF)
				{
					recordset.MoveFirst();
					while (!recordset.EOF)
					{
						object[] values = new object[recordset.Fields.Count];
						for (int i = 0; i < recordset.Fields.Count; i++)
						{
							values[i] = recordset.Fields[i].Value;
						}
						dataGridViewRows.Rows.Add(values);
						recordset.MoveNext();
					}
				}
				recordset.Close();
				connection.Close();
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "rasplotTable");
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
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxTable = new System.Windows.Forms.ComboBox();
			this.dataGridViewRows = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewRows)).BeginInit();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 13);
			this.label1.Text = "Table:";
			this.comboBoxTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTable.Location = new System.Drawing.Point(60, 12);
			this.comboBoxTable.Name = "comboBoxTable";
			this.comboBoxTable.Size = new System.Drawing.Size(300, 21);
			this.comboBoxTable.TabIndex = 0;
			this.comboBoxTable.SelectedIndexChanged += new System.EventHandler(comboBoxTable_SelectedIndexChanged);
			this.dataGridViewRows.AllowUserToAddRows = false;
			this.dataGridViewRows.AllowUserToDeleteRows = false;
			this.dataGridViewRows.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dataGridViewRows.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewRows.Location = new System.Drawing.Point(12, 42);
			this.dataGridViewRows.Name = "dataGridViewRows";
			this.dataGridViewRows.ReadOnly = true;
			this.dataGridViewRows.Size = new System.Drawing.Size(776, 396);
			this.dataGridViewRows.TabIndex = 1;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(800, 450);
			base.Controls.Add(this.dataGridViewRows);
			base.Controls.Add(this.comboBoxTable);
			base.Controls.Add(this.label1);
			base.Name = "FormRasplotTable";
			this.Text = "Tables";
			base.Load += new System.EventHandler(FormRasplotTable_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewRows)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
