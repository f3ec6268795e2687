/*
 * Reads a RASPLOT database through ADO and fills a read-only nine-column grid plus title, notes
 * and footer labels when the form loads. The first row of the page table supplies note numbers
 * that are appended to the headings, up to four note lines, and the names used in the title and
 * footer. Each printtable row becomes one grid row, with its values rounded and its own note
 * numbers appended. Headings show METERS when the unit passed in is meters in any letter case, and
 * FEET otherwise, together with the vertical datum. If reading fails, the error is shown and the
 * form is closed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ADODB;

namespace RASPLOT
{
	/// <summary>
	/// The floodway data table of a RASPLOT database, as FormFDT's Generate FDT leaves it in the
	/// page row (titles, note texts, column note numbers) and the printtable rows (in table order).
	/// Values are rounded as FormFDT's grid rounds them; the unit and the vertical datum go into the
	/// column headings.
	/// </summary>
	public class FormCrystalReport : Form
	{
		/// <summary>
		/// Jet database file that is read, also shown in the window title.
		/// </summary>
		private string curDbPath;

		/// <summary>
		/// Text appended to the unit in the elevation headings and in the title.
		/// </summary>
		private string verticalDatum;

		/// <summary>
		/// Compared with "METERS" in upper case; any other value, including an empty one, gives
		/// FEET.
		/// </summary>
		private string distanceUnit;

		private IContainer components;

		private Label labelTitle;

		private DataGridView dataGridViewTable;

		private Label labelNotes;

		private Label labelFooter;

		public FormCrystalReport(string dbPath, string vdatum, bool withLevee, string unit)
		{
			curDbPath = dbPath;
			verticalDatum = vdatum;
			distanceUnit = unit;
			InitializeComponent();
		}

		private void FormCrystalReport_Load(object sender, EventArgs e)
		{
			// PopulateData has already shown the error when it returns false.
			if (!PopulateData())
			{
				Close();
			}
			Text = "Floodway Data Table - " + curDbPath;
		}

		/// <summary>
		/// A note number is shown after its value or heading, for example "1250" with note 1 gives
		/// "1250 (1)". An empty note adds nothing.
		/// </summary>
		private static string WithNote(string text, object note)
		{
			if (Convert.IsDBNull(note) || Convert.ToString(note) == "")
			{
				return text;
			}
			return text + " (" + Convert.ToString(note) + ")";
		}

		/// <summary>
		/// Rounds as FormFDT's grid: Math.Round of the Single value to the given decimals. A null
		/// value shows empty.
		/// </summary>
		private static string Rounded(object value, int decimals)
		{
			if (Convert.IsDBNull(value))
			{
				return "";
			}
			// Math.Round rounds halves to even, so 2.5 with 0 decimals gives "2" and 1249.6 gives
			// "1250". Convert.ToString formats with the current culture.
			return Convert.ToString(Math.Round(Convert.ToSingle(value), decimals));
		}

		private bool PopulateData()
		{
			try
			{
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curDbPath;
				Connection connection = new ConnectionClass();
				Recordset recordset = new RecordsetClass();
				connection.Open(connectionString, "", "", 0);
				// For example, "meters" gives METERS, while "Feet" or "ft" gives FEET.
				string unitName = (distanceUnit.ToUpper() == "METERS") ? "METERS" : "FEET";
				string[] headings = new string[9]
				{
					"CROSS SECTION", "DISTANCE", "WIDTH\n(" + unitName + ")", "SECTION AREA\n(SQUARE " + unitName + ")", "MEAN VELOCITY\n(" + unitName + " PER SECOND)",
					"REGULATORY\n(" + unitName + " " + verticalDatum + ")", "WITHOUT FLOODWAY\n(" + unitName + " " + verticalDatum + ")", "WITH FLOODWAY\n(" + unitName + " " + verticalDatum + ")", "INCREASE\n(" + unitName + ")"
				};
				// The note columns are parallel to the headings: index i names the note column for
				// heading i and for value i of each printtable row.
				string[] noteColumns = new string[9] { "letter_note", "distance_note", "width_note", "area_note", "velocity_note", "regulatory_note", "without floodway_note", "with floodway_note", "increase_note" };
				string notes = "";
				string footer = "";
				string streamName = "";
				// Only the first page row is read. If the table is empty, the headings keep no
				// notes, the notes and footer stay empty, and the title is built with an empty
				// stream name.
				recordset.Open("Select * From page", connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordset.BOF && !recordset.EOF)
				{
					recordset.MoveFirst();
					for (int i = 0; i < 9; i++)
					{
						headings[i] = WithNote(headings[i], recordset.Fields[noteColumns[i]].Value);
					}
					for (int n = 1; n <= 4; n++)
					{
						if (!Convert.IsDBNull(recordset.Fields["note" + n].Value))
						{
							// Each note line is the note number, two spaces, then its text; a null
							// note text adds nothing after the spaces.
							notes = notes + Convert.ToString(recordset.Fields["note" + n].Value) + "  " + Convert.ToString(recordset.Fields["note" + n + "_text"].Value) + "\n";
						}
					}
					streamName = Convert.ToString(recordset.Fields["streamName"].Value);
					footer = Convert.ToString(recordset.Fields["tbName"].Value) + "    FEDERAL EMERGENCY MANAGEMENT AGENCY    " + Convert.ToString(recordset.Fields["commName"].Value) + "    " + Convert.ToString(recordset.Fields["coName"].Value) + "    FLOODWAY DATA: " + streamName.ToUpper();
				}
				// The same Recordset object is reused for printtable, so it is closed before being
				// opened again.
				recordset.Close();
				labelTitle.Text = "FLOODING SOURCE: " + streamName.ToUpper() + "        FLOODWAY        1% ANNUAL CHANCE FLOOD WATER SURFACE ELEVATION (" + unitName + " " + verticalDatum + ")";
				labelNotes.Text = notes;
				labelFooter.Text = footer;
				// Columns are cleared and rebuilt from the headings, so the grid has exactly nine
				// columns in this order.
				dataGridViewTable.Columns.Clear();
				for (int i = 0; i < 9; i++)
				{
					dataGridViewTable.Columns.Add("Column" + i, headings[i]);
					// Disabling sorting keeps the rows in the order the recordset returns them.
					dataGridViewTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
				}
				// The query has no Order By, so rows appear in whatever order the provider returns
				// printtable.
				recordset.Open("Select * From printtable", connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordset.BOF && !recordset.EOF)
				{
					recordset.MoveFirst();
					while (!recordset.EOF)
					{
						// Cross section letter, distance, width and area to whole numbers; velocity
						// and the four elevations to one decimal.
						object[] values = new object[9]
						{
							Convert.ToString(recordset.Fields["letter"].Value), Rounded(recordset.Fields["distance"].Value, 0), Rounded(recordset.Fields["width"].Value, 0), Rounded(recordset.Fields["area"].Value, 0), Rounded(recordset.Fields["velocity"].Value, 1),
							Rounded(recordset.Fields["regulatory"].Value, 1), Rounded(recordset.Fields["without floodway"].Value, 1), Rounded(recordset.Fields["with floodway"].Value, 1), Rounded(recordset.Fields["increase"].Value, 1)
						};
						for (int i = 0; i < 9; i++)
						{
							// Every entry in values is already a string, so the cast holds. An
							// example is distance 1250 with distance_note 2, which shows as "1250
							// (2)".
							values[i] = WithNote((string)values[i], recordset.Fields[noteColumns[i]].Value);
						}
						dataGridViewTable.Rows.Add(values);
						recordset.MoveNext();
					}
				}
				recordset.Close();
				connection.Close();
				return true;
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "crystalReport");
				return false;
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
			this.labelTitle = new System.Windows.Forms.Label();
			this.dataGridViewTable = new System.Windows.Forms.DataGridView();
			this.labelNotes = new System.Windows.Forms.Label();
			this.labelFooter = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTable)).BeginInit();
			this.SuspendLayout();
			this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(1000, 30);
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dataGridViewTable.AllowUserToAddRows = false;
			this.dataGridViewTable.AllowUserToDeleteRows = false;
			this.dataGridViewTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridViewTable.ColumnHeadersHeight = 50;
			this.dataGridViewTable.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewTable.Name = "dataGridViewTable";
			this.dataGridViewTable.ReadOnly = true;
			this.dataGridViewTable.RowHeadersVisible = false;
			this.labelNotes.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Size = new System.Drawing.Size(1000, 70);
			this.labelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelFooter.Name = "labelFooter";
			this.labelFooter.Size = new System.Drawing.Size(1000, 30);
			this.labelFooter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(1000, 600);
			base.Controls.Add(this.dataGridViewTable);
			base.Controls.Add(this.labelTitle);
			base.Controls.Add(this.labelNotes);
			base.Controls.Add(this.labelFooter);
			base.Name = "FormCrystalReport";
			this.Text = "Floodway Data Table";
			base.Load += new System.EventHandler(FormCrystalReport_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTable)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
