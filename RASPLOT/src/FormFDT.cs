/*
 * Loads one Jet database's header, note and floodway tables through ADODB into text boxes and
 * three grids, lets the user edit the header and note columns, then writes those edits back and
 * rebuilds the page and printtable rows that the report reads. The constructor stores the path,
 * Load fills the fixed choice lists and calls PopulateData, and that method sets dataLoaded only
 * when every table has been read. UpdateDatabase runs from the report button, the update button
 * and FormClosed, and it reopens the same path each time. Both PopulateData and UpdateDatabase
 * depend on the floodway grid's 19-column layout and on the same 1%-annual-chance backwater search
 * over Program.profileNameList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using ADODB;
using TheCodeKing.ActiveButtons.Controls;

namespace RASPLOT
{
	/// <summary>
	/// The grids are the working copy of the data. Only the header text boxes and the note cells
	/// flow back on save, while printtable's value columns are copied again from the floodway
	/// table.
	/// </summary>
	public class FormFDT : Form
	{
		/// <summary>
		/// A snapshot of one note-text grid row, kept in grid order for filling note1 to note4 on
		/// the page row.
		/// </summary>
		public struct noteTextClass
		{
			/// <summary>
			/// Holds the text of grid column 0, or null when that cell was empty.
			/// </summary>
			public string noteNumber;

			/// <summary>
			/// Holds the text of grid column 1, which may be a preset choice or free text the user
			/// typed.
			/// </summary>
			public string noteText;
		}

		/// <summary>
		/// A snapshot of one note-field grid row. Its position in the list decides which page
		/// column it fills.
		/// </summary>
		public struct noteFieldClass
		{
			/// <summary>
			/// Holds the key used in the noteField UPDATE, taken from grid column 0.
			/// </summary>
			public string fieldName;

			/// <summary>
			/// Holds the note number taken from grid column 1. On the page row it is written only
			/// when non-empty.
			/// </summary>
			public string noteNumber;
		}

		/// <summary>
		/// Set in Load from the note-text grid's column 1. Its Items list grows as stored texts and
		/// typed texts are added, and the two editing handlers compare the current column against
		/// its DisplayIndex.
		/// </summary>
		private DataGridViewComboBoxColumn mComboBoxColumn;

		/// <summary>
		/// Assigned once in the constructor. Every connection string is built by appending this
		/// value to the Jet 4.0 provider prefix.
		/// </summary>
		private string curDbPath;

		// Set when PopulateData has filled the form, so a close after a failed load saves nothing.
		private bool dataLoaded;

		private IContainer components;

		private GroupBox groupBoxNotes;

		private DataGridView dataGridViewNoteText;

		private TextBox textBoxTableName;

		private Label label5;

		private TextBox textBoxStreamName;

		private Label label4;

		private TextBox textBoxCommunity;

		private Label label3;

		private TextBox textBoxCounty;

		private Label label2;

		private TextBox textBoxState;

		private Label label1;

		private GroupBox groupBoxFloodway;

		private DataGridView dataGridViewFloodway;

		private Button buttonUpdate;

		private Button buttonReport;

		private DataGridView dataGridViewNoteField;

		/// <summary>
		/// Index 0 of the floodway grid holds RS. It is frozen, so it stays visible while scrolling
		/// sideways, and the designer tints it with its yellow default cell style.
		/// </summary>
		private DataGridViewTextBoxColumn Column5;

		private DataGridViewTextBoxColumn Column6;

		private DataGridViewTextBoxColumn Column1;

		private DataGridViewTextBoxColumn Column7;

		private DataGridViewTextBoxColumn Column2;

		private DataGridViewTextBoxColumn Column8;

		private DataGridViewTextBoxColumn Column15;

		private DataGridViewTextBoxColumn Column9;

		private DataGridViewTextBoxColumn Column18;

		private DataGridViewTextBoxColumn Column10;

		private DataGridViewTextBoxColumn Column19;

		private DataGridViewTextBoxColumn Column11;

		private DataGridViewTextBoxColumn Column20;

		private DataGridViewTextBoxColumn Column12;

		private DataGridViewTextBoxColumn Column21;

		private DataGridViewTextBoxColumn Column13;

		private DataGridViewTextBoxColumn Column22;

		private DataGridViewTextBoxColumn Column14;

		private DataGridViewTextBoxColumn Column23;

		private Label label7;

		private CheckBox checkBoxWithLevee;

		private ComboBox comboBoxVDatum;

		private ComboBox comboBoxDistanceUnit;

		private Label label9;

		private Cachedfdt_ngvd cachedfdt_ngvd1;

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

		private DataGridViewTextBoxColumn Column4;

		/// <summary>
		/// The note-text grid's second column, at index 1. Load casts it to
		/// DataGridViewComboBoxColumn, so it must stay a combo-box column at that index.
		/// </summary>
		private DataGridViewComboBoxColumn Column3;

		/// <summary>
		/// The path is stored before InitializeComponent. Load, save and the report all open this
		/// same database.
		/// </summary>
		public FormFDT(string dbPath)
		{
			curDbPath = dbPath;
			InitializeComponent();
		}

		/// <summary>
		/// The choice lists are filled before PopulateData, because setting Text on a DropDownList
		/// combo can only select an item that is already in Items.
		/// </summary>
		private void FormFDT_Load(object sender, EventArgs e)
		{
			// Puts a "?" button in the title bar through ActiveMenu. Clicking it opens the help
			// viewer.
			AddButton("?", ButtonClick);
			comboBoxDistanceUnit.Items.Clear();
			comboBoxDistanceUnit.Items.Add("Feet".ToUpper());
			comboBoxDistanceUnit.Items.Add("Meters".ToUpper());
			comboBoxVDatum.Items.Clear();
			// Only these six datums can be selected. A stored datum outside the list cannot be
			// selected when PopulateData assigns it.
			comboBoxVDatum.Items.Add("NAVD88");
			comboBoxVDatum.Items.Add("NGVD29");
			comboBoxVDatum.Items.Add("MSL");
			comboBoxVDatum.Items.Add("TIDAL");
			comboBoxVDatum.Items.Add("MLLW");
			comboBoxVDatum.Items.Add("MLW");
			// Column 1 of the note-text grid must be a combo-box column. The "as" cast yields null
			// otherwise, and the next line would throw.
			mComboBoxColumn = dataGridViewNoteText.Columns[1] as DataGridViewComboBoxColumn;
			// The empty entry lets a note be cleared from the drop-down.
			mComboBoxColumn.Items.Add("");
			// Entries in square brackets are placeholders. Because the editor uses DropDown style,
			// the user can type over them, and CellValidating then keeps the typed text as a new
			// item.
			mComboBoxColumn.Items.Add("Elevation computed without consideration of backwater effects from [Enter flooding source name]");
			mComboBoxColumn.Items.Add("Feet above mouth");
			mComboBoxColumn.Items.Add("Feet above confluence with [Enter flooding source name]");
			mComboBoxColumn.Items.Add("Feet above county boundary");
			mComboBoxColumn.Items.Add("Feet above Limit of Detailed Study (Limit of Detailed Study is approximately [Enter description])");
			mComboBoxColumn.Items.Add("Flooding controlled by [Enter flooding source name]");
			mComboBoxColumn.Items.Add("Total floodway width/width within jurisdiction");
			mComboBoxColumn.Items.Add("Width extends beyond county boundary");
			mComboBoxColumn.Items.Add("Elevation riverward of levees");
			mComboBoxColumn.Items.Add("Elevation landward of right bank levee");
			mComboBoxColumn.Items.Add("Elevation landward of left bank levee");
			mComboBoxColumn.Items.Add("Floodway not computed/shown for this cross section");
			mComboBoxColumn.Items.Add("Combined probability with coastal flooding from [Enter coastal flooding source name]");
			mComboBoxColumn.Items.Add("Combined coastal and riverine effects from [Enter riverine and coastal flooding source names]");
			mComboBoxColumn.Items.Add("*Controlled by coastal flooding -- see Flood Insurance Rate Map for regulatory base flood elevation");
			mComboBoxColumn.Items.Add("*Data not available");
			// Closing here still raises FormClosed, which saves nothing because the load did not
			// finish.
			if (!PopulateData(curDbPath))
			{
				Close();
			}
			// This still runs after Close was called above, because Close does not end this
			// method.
			Text = "FDT Creation Tool  - " + curDbPath;
		}

		/// <summary>
		/// Gets the form's ActiveMenu instance, then appends a transparent ActiveButton with the
		/// given caption and click handler.
		/// </summary>
		private void AddButton(string text, EventHandler handler)
		{
			IActiveMenu active = ActiveMenu.GetInstance(this);
			ActiveButton activeButton = new ActiveButton();
			activeButton.Text = text;
			activeButton.BackColor = System.Drawing.Color.Transparent;
			activeButton.Click += handler;
			active.Items.Add(activeButton);
		}

		private void ButtonClick(object sender, EventArgs e)
		{
			// Opens the help file at topic "62" as a non-modal window, so the form stays usable.
			FormOpenWebFile formOpenWebFile = new FormOpenWebFile(Program.sysHelpFile, "62");
			formOpenWebFile.Show();
		}

		/// <summary>
		/// Doubles single quotes for Jet string literals, so O'Brien becomes O''Brien. A null
		/// passes through as null, and concatenating null yields an empty string, so the SQL
		/// receives ''.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value?.Replace("'", "''");
		}

		/// <summary>
		/// Reads workheader, notetext, noteField and the floodway join in turn over one connection,
		/// reusing one Recordset that is closed before each new Open. It returns true only after
		/// the column locks are applied. Any exception is shown and returns false, and rows already
		/// added to the grids stay in them.
		/// </summary>
		private bool PopulateData(string dbPath)
		{
			try
			{
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
				string cmdText = "Select * From notes";
				Connection connection = new ConnectionClass();
				Recordset recordset = new RecordsetClass();
				// The connection opens with empty user and password arguments.
				connection.Open(connectionString, "", "", 0);
				cmdText = "Select * From workheader";
				string stateName = "";
				string countyName = "";
				string communityName = "";
				string streamName = "";
				// This default is kept when workheader has no rows or when its tableName is null.
				string tableName = "TABLE 24";
				string verticalDatum = "";
				string unit = "";
				// The cursor is dynamic with batch-optimistic locking. Changes made through it
				// reach the table only on UpdateBatch, which this method calls only in the
				// floodway loop.
				recordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				// BOF and EOF both false means at least one row exists. Only the first workheader
				// row is read.
				if (!recordset.BOF && !recordset.EOF)
				{
					recordset.MoveFirst();
					if (!Convert.IsDBNull(recordset.Fields["stateName"].Value))
					{
						// The (string) cast throws if the column holds a non-text value. The outer
						// catch then fails the whole load, and dataLoaded stays false.
						stateName = (string)recordset.Fields["statename"].Value;
					}
					if (!Convert.IsDBNull(recordset.Fields["countyName"].Value))
					{
						countyName = (string)recordset.Fields["countyname"].Value;
					}
					if (!Convert.IsDBNull(recordset.Fields["communityName"].Value))
					{
						communityName = (string)recordset.Fields["communityname"].Value;
					}
					if (!Convert.IsDBNull(recordset.Fields["streamName"].Value))
					{
						streamName = (string)recordset.Fields["streamname"].Value;
					}
					if (!Convert.IsDBNull(recordset.Fields["tableName"].Value))
					{
						tableName = (string)recordset.Fields["tableName"].Value;
					}
					if (!Convert.IsDBNull(recordset.Fields["tableTitle"].Value))
					{
						// tableTitle is read only to be discarded. The save path always writes it
						// as an empty string.
						_ = (string)recordset.Fields["tableTitle"].Value;
					}
					if (!Convert.IsDBNull(recordset.Fields["verticalDatum"].Value))
					{
						verticalDatum = (string)recordset.Fields["verticalDatum"].Value;
					}
					if (!Convert.IsDBNull(recordset.Fields["unit"].Value))
					{
						unit = (string)recordset.Fields["unit"].Value;
					}
				}
				// ADO refuses to Open a Recordset that is already open, so each query is followed
				// by Close before the next Open.
				recordset.Close();
				// An empty stored table name falls back to the same default as a missing one.
				if (tableName == "")
				{
					tableName = "TABLE 24";
				}
				textBoxState.Text = stateName;
				textBoxCounty.Text = countyName;
				textBoxCommunity.Text = communityName;
				textBoxStreamName.Text = streamName;
				textBoxTableName.Text = tableName;
				if (verticalDatum == "NAVD88" || verticalDatum == "NGVD29")
				{
					comboBoxVDatum.Text = verticalDatum;
				}
				else
				{
					comboBoxVDatum.Text = verticalDatum;
				}
				// The comparison is case-sensitive. Any other stored unit, including an empty one,
				// shows as Feet.
				if (unit == "Feet" || unit == "Meters")
				{
					comboBoxDistanceUnit.Text = unit;
				}
				else
				{
					comboBoxDistanceUnit.Text = "Feet";
				}
				// notetext is read without ORDER BY, so the grid takes rows in whatever order Jet
				// returns them.
				cmdText = "Select * From notetext";
				string noteText = "";
				string noteNumber = "";
				recordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordset.BOF && !recordset.EOF)
				{
					recordset.MoveFirst();
					while (!recordset.EOF)
					{
						// Both values are reset for each row, so a null column never carries over
						// the previous row's value.
						noteNumber = "";
						noteText = "";
						if (!Convert.IsDBNull(recordset.Fields["noteNumber"].Value))
						{
							noteNumber = (string)recordset.Fields["noteNumber"].Value;
						}
						if (!Convert.IsDBNull(recordset.Fields["noteText"].Value))
						{
							noteText = (string)recordset.Fields["noteText"].Value;
						}
						// Only notes numbered "1" to "4" reach the grid, in table order.
						// UpdateDatabase later reads the first four rows by position.
						if (noteNumber == "1" || noteNumber == "2" || noteNumber == "3" || noteNumber == "4")
						{
							// A combo-box cell whose value is not in the column's Items raises
							// DataError. Stored free text is added to Items before the row is
							// added.
							if (!mComboBoxColumn.Items.Contains(noteText))
							{
								mComboBoxColumn.Items.Add(noteText);
							}
							DataGridViewRowCollection noteTextRows = dataGridViewNoteText.Rows;
							// Column 0 of the note-text grid gets the number and column 1 gets the
							// text, which is the order UpdateDatabase reads back.
							object[] values = new object[2] { noteNumber, noteText };
							noteTextRows.Add(values);
						}
						recordset.MoveNext();
					}
				}
				recordset.Close();
				// Mono may begin editing a grid's first cell, with an empty editor, while the rows are
				// added; ending that edit would write "" over the cell, so each grid's edit is cancelled.
				dataGridViewNoteText.CancelEdit();
				// Unlike notetext, every noteField row is added whatever its number.
				cmdText = "Select * From noteField";
				string fieldName = "";
				recordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordset.BOF && !recordset.EOF)
				{
					recordset.MoveFirst();
					while (!recordset.EOF)
					{
						noteNumber = "";
						fieldName = "";
						if (!Convert.IsDBNull(recordset.Fields["noteNumber"].Value))
						{
							noteNumber = (string)recordset.Fields["noteNumber"].Value;
						}
						if (!Convert.IsDBNull(recordset.Fields["fieldName"].Value))
						{
							fieldName = (string)recordset.Fields["fieldName"].Value;
						}
						DataGridViewRowCollection noteFieldRows = dataGridViewNoteField.Rows;
						// The field name goes to column 0 and the note number to column 1,
						// matching the reads in UpdateDatabase.
						object[] values = new object[2] { fieldName, noteNumber };
						noteFieldRows.Add(values);
						recordset.MoveNext();
					}
				}
				recordset.Close();
				dataGridViewNoteField.CancelEdit();
				// -9999 marks "no backwater elevation". The first profile with a non-empty
				// backwaterElev and frequency exactly "1%-annual-chance" wins. UpdateDatabase
				// repeats this search, and both must pick the same profile or the grid and the
				// printed table disagree.
				float backwaterElev = -9999f;
				if (Program.profileNameList.Count > 0)
				{
					for (int i = 0; i < Program.profileNameList.Count; i++)
					{
						if (!Convert.IsDBNull(Program.profileNameList[i].backwaterElev) && Program.profileNameList[i].backwaterElev != "" && Program.profileNameList[i].frequency == "1%-annual-chance")
						{
							// Convert.ToSingle parses the string in the current culture. A
							// backwaterElev that is not numeric throws and fails the load.
							backwaterElev = Convert.ToSingle(Program.profileNameList[i].backwaterElev);
							break;
						}
					}
				}
				// The WHERE on working.labelletter drops rows with no matching working row, so the
				// left join keeps only labelled cross sections. rs is matched exactly. ORDER BY
				// working.ID fixes the grid row order. The same query is used when rebuilding
				// printtable.
				cmdText = "SELECT [working].[rs] as rs,[working].[labelletter] as Letter,[working].[cumdist] as Distance,width,area,velocity,regulatory,elev_without_fw as withoutfloodway,elev_with_fw as withfloodway,elev_diff as increase,letter_note,distance_note,width_note,area_note,velocity_note,regulatory_note,withoutfloodway_note,withfloodway_note,increase_note From floodway Left Join working On floodway.river = working.river And floodway.reach = working.reach And floodway.rs = working.rs Where [working].[labelletter] is not Null And [working].[labelletter] <> '' ORDER BY [working].[ID]";
				recordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordset.BOF && !recordset.EOF)
				{
					recordset.MoveFirst();
					while (!recordset.EOF)
					{
						// Every display value starts as an empty string, so a null column leaves
						// an empty grid cell.
						string rs = "";
						string letter = "";
						string distance = "";
						string width = "";
						string area = "";
						string velocity = "";
						string regulatory = "";
						string withoutFloodway = "";
						string withFloodway = "";
						string letterNote = "";
						string distanceNote = "";
						string widthNote = "";
						string areaNote = "";
						string increase = "";
						string velocityNote = "";
						string regulatoryNote = "";
						string withoutFloodwayNote = "";
						string withFloodwayNote = "";
						string increaseNote = "";
						if (!Convert.IsDBNull(recordset.Fields["rs"].Value))
						{
							// RS is turned into text in the current culture. UpdateDatabase parses
							// it back in that same culture.
							rs = Convert.ToString(recordset.Fields["rs"].Value);
						}
						if (!Convert.IsDBNull(recordset.Fields["letter"].Value))
						{
							// The letter is cast directly, so a non-text labelletter would throw
							// here.
							letter = (string)recordset.Fields["letter"].Value;
						}
						if (!Convert.IsDBNull(recordset.Fields["distance"].Value))
						{
							// Distance, width and area are rounded to whole numbers, for example
							// 1234.6 to "1235". Velocity and the three elevations are rounded to
							// one decimal.
							distance = Convert.ToString(Math.Round(Convert.ToSingle(recordset.Fields["distance"].Value), 0));
						}
						if (!Convert.IsDBNull(recordset.Fields["width"].Value))
						{
							width = Convert.ToString(Math.Round(Convert.ToSingle(recordset.Fields["width"].Value), 0));
						}
						if (!Convert.IsDBNull(recordset.Fields["area"].Value))
						{
							area = Convert.ToString(Math.Round(Convert.ToSingle(recordset.Fields["area"].Value), 0));
						}
						if (!Convert.IsDBNull(recordset.Fields["velocity"].Value))
						{
							// Rounding the float to one decimal gives, for example, 3.46 → "3.5".
							velocity = Convert.ToString(Math.Round(Convert.ToSingle(recordset.Fields["velocity"].Value), 1));
						}
						if (!Convert.IsDBNull(recordset.Fields["regulatory"].Value))
						{
							regulatory = Convert.ToString(Math.Round(Convert.ToSingle(recordset.Fields["regulatory"].Value), 1));
						}
						if (!Convert.IsDBNull(recordset.Fields["withoutfloodway"].Value))
						{
							withoutFloodway = Convert.ToString(Math.Round(Convert.ToSingle(recordset.Fields["withoutfloodway"].Value), 1));
						}
						if (!Convert.IsDBNull(recordset.Fields["withFloodway"].Value))
						{
							withFloodway = Convert.ToString(Math.Round(Convert.ToSingle(recordset.Fields["withFloodway"].Value), 1));
						}
						// When elev_diff is present, the increase is recomputed from the
						// already-rounded display strings, not taken from elev_diff. For example,
						// with-floodway 101.5 minus regulatory 100.9 gives 0.6. The rounded
						// regulatory and the new increase are written back through UpdateBatch, so
						// merely opening the form changes the floodway table. Without both
						// elevations the increase stays empty.
						if (!Convert.IsDBNull(recordset.Fields["increase"].Value) && withFloodway != "" && regulatory != "")
						{
							recordset.Fields["regulatory"].Value = regulatory;
							recordset.Fields["increase"].Value = Math.Round(Convert.ToSingle(withFloodway) - Convert.ToSingle(regulatory), 1);
							recordset.UpdateBatch(AffectEnum.adAffectAll);
							increase = Convert.ToString(Math.Round(Convert.ToSingle(withFloodway) - Convert.ToSingle(regulatory), 1));
						}
						if (!Convert.IsDBNull(recordset.Fields["letter_note"].Value))
						{
							letterNote = (string)recordset.Fields["letter_note"].Value;
						}
						if (!Convert.IsDBNull(recordset.Fields["distance_note"].Value))
						{
							// Note columns go through Convert.ToString, so numeric and text note
							// columns both load.
							distanceNote = Convert.ToString(recordset.Fields["distance_note"].Value);
						}
						if (!Convert.IsDBNull(recordset.Fields["width_note"].Value))
						{
							widthNote = Convert.ToString(recordset.Fields["width_note"].Value);
						}
						if (!Convert.IsDBNull(recordset.Fields["area_note"].Value))
						{
							areaNote = Convert.ToString(recordset.Fields["area_note"].Value);
						}
						if (!Convert.IsDBNull(recordset.Fields["velocity_note"].Value))
						{
							velocityNote = Convert.ToString(recordset.Fields["velocity_note"].Value);
						}
						if (!Convert.IsDBNull(recordset.Fields["regulatory_note"].Value))
						{
							regulatoryNote = Convert.ToString(recordset.Fields["regulatory_note"].Value);
						}
						if (!Convert.IsDBNull(recordset.Fields["withoutfloodway_note"].Value))
						{
							withoutFloodwayNote = Convert.ToString(recordset.Fields["withoutfloodway_note"].Value);
						}
						if (!Convert.IsDBNull(recordset.Fields["withFloodway_note"].Value))
						{
							withFloodwayNote = Convert.ToString(recordset.Fields["withFloodway_note"].Value);
						}
						if (!Convert.IsDBNull(recordset.Fields["increase_note"].Value))
						{
							increaseNote = Convert.ToString(recordset.Fields["increase_note"].Value);
						}
						// Clamps the displayed regulatory elevation up to the 1%-annual-chance
						// backwater elevation when it is at or below it. With backwater 12.5 and
						// regulatory 11.8, the grid shows 12.5. The -9999 sentinel skips the
						// clamp. The clamp happens after the increase was computed above, so the
						// increase still uses the unclamped regulatory value. An empty regulatory
						// stays empty.
						if (backwaterElev != -9999f && regulatory != "" && Convert.ToSingle(regulatory) <= backwaterElev)
						{
							regulatory = Convert.ToString(backwaterElev);
						}
						DataGridViewRowCollection floodwayRows = dataGridViewFloodway.Rows;
						// The order must match the 19 designer columns. Index 0 is RS, the values
						// sit at odd indexes 1 to 17, and each value's note follows it at the next
						// even index. The read-only settings below and the Cells[2..18] reads in
						// UpdateDatabase depend on this layout.
						object[] values = new object[19]
						{
							rs, letter, letterNote, distance, distanceNote, width, widthNote, area, areaNote, velocity,
							velocityNote, regulatory, regulatoryNote, withoutFloodway, withoutFloodwayNote, withFloodway, withFloodwayNote, increase, increaseNote
						};
						floodwayRows.Add(values);
						// MoveNext runs after any UpdateBatch on the current row, so each row is
						// rewritten at most once.
						recordset.MoveNext();
					}
				}
				recordset.Close();
				// The edit is cancelled here for the same reason as for the other two grids.
				dataGridViewFloodway.CancelEdit();
				// The connection is closed before the column settings, which need no database
				// access.
				connection.Close();
				// The key and computed value columns are locked and tinted. Only the note columns
				// at even indexes 2 to 18, and the note-text and note-number columns, stay
				// editable.
				dataGridViewNoteText.Columns[0].ReadOnly = true;
				dataGridViewNoteText.Columns[0].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewNoteField.Columns[0].ReadOnly = true;
				dataGridViewNoteField.Columns[0].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				// RS gets no tint here because the designer already gave column 0 its yellow
				// style.
				dataGridViewFloodway.Columns[0].ReadOnly = true;
				dataGridViewFloodway.Columns[1].ReadOnly = true;
				dataGridViewFloodway.Columns[1].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewFloodway.Columns[3].ReadOnly = true;
				dataGridViewFloodway.Columns[3].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewFloodway.Columns[5].ReadOnly = true;
				dataGridViewFloodway.Columns[5].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewFloodway.Columns[7].ReadOnly = true;
				dataGridViewFloodway.Columns[7].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewFloodway.Columns[9].ReadOnly = true;
				dataGridViewFloodway.Columns[9].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewFloodway.Columns[11].ReadOnly = true;
				dataGridViewFloodway.Columns[11].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewFloodway.Columns[13].ReadOnly = true;
				dataGridViewFloodway.Columns[13].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewFloodway.Columns[15].ReadOnly = true;
				dataGridViewFloodway.Columns[15].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				dataGridViewFloodway.Columns[17].ReadOnly = true;
				dataGridViewFloodway.Columns[17].DefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
				// Set only after every step above has succeeded, so FormClosed saves only a fully
				// loaded form.
				dataLoaded = true;
				return true;
			}
			catch (Exception ex)
			{
				// The string names the step for the error message.
				Program.ShowErrorMessage(ex, "populateData");
				return false;
			}
		}

		/// <summary>
		/// Lets the user pick an .mdb, checks its table list by name without regard to case, then
		/// checks for floodway rows and for lettered cross sections, and shows a message. It
		/// changes neither the form nor the database.
		/// </summary>
		private void buttonAdd_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "RASPLOT Database (*.mdb) | *.mdb";
			openFileDialog.ShowDialog();
			// Cancelling the dialog leaves FileName empty, so no connection is opened.
			if (openFileDialog.FileName != "")
			{
				string fileName = openFileDialog.FileName;
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName;
				ADODB.Connection connection = null;
				Recordset recordset = null;
				string[] tableNames = new string[3] { "floodway", "working", "workheader" };
				bool[] tablesFound = new bool[4];
				string cmdText = "";
				connection = new ConnectionClass();
				connection.Open(connectionString, "", "", 0);
				// OpenSchema with adSchemaTables returns one row per table, and each row's
				// TABLE_NAME is compared below.
				recordset = connection.OpenSchema(SchemaEnum.adSchemaTables);
				if (!recordset.EOF && !recordset.BOF)
				{
					recordset.MoveFirst();
					while (!recordset.EOF)
					{
						string tableName = (string)recordset.Fields["TABLE_NAME"].Value;
						if (tableName.ToUpper() == tableNames[0].ToUpper())
						{
							tablesFound[0] = true;
						}
						if (tableName.ToUpper() == tableNames[1].ToUpper())
						{
							tablesFound[1] = true;
						}
						if (tableName.ToUpper() == tableNames[2].ToUpper())
						{
							tablesFound[2] = true;
						}
						if (tableName.ToUpper() == tableNames[3].ToUpper())
						{
							tablesFound[3] = true;
						}
						recordset.MoveNext();
					}
				}
				recordset.Close();
				if (tablesFound[0] && tablesFound[1] && tablesFound[2] && tablesFound[3])
				{
					cmdText = "Select * From floodway";
					recordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
					// Both flags set means the recordset has no rows.
					if (recordset.EOF && recordset.BOF)
					{
						recordset.Close();
						Program.ShowMessage("No data found in the floodway table...");
					}
					else
					{
						recordset.Close();
						// This join matches rs within 0.0001 and also matches struc. The result is
						// used only to test whether any row exists.
						cmdText = "SELECT [floodway].[rs],[working].[labelletter] as [letter],[working].[cumdist] as [distance], [floodway].[width],[floodway].[area],[floodway].[velocity],[floodway].[regulatory],[floodway].[elev_without_fw],[floodway].[elev_with_fw],[floodway].[elev_diff],[leftStaEff],[rightStaEff] From [floodway] Left Join [working] ON ([floodway].[river] = [working].[river]) AND ([floodway].[reach] = [working].[reach]) AND (abs([floodway].[rs] - [working].[rs]) < 0.0001) AND ([floodway].[struc] = [working].[struc]) WHERE ([working].[labelletter]<>NULL and [working].[labelletter]<>'') ORDER BY [working].[cumdist],[working].[struc]";
						recordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
						if (recordset.EOF && recordset.BOF)
						{
							recordset.Close();
							Program.ShowMessage("Make sure you have assign Letter Cross section...");
						}
						else
						{
							recordset.Close();
						}
					}
				}
				else
				{
					Program.ShowMessage("Invalid RASPLOT database schema...");
				}
				// The connection is closed on every path that does not throw.
				connection.Close();
			}
		}

		private void buttonUpdate_Click(object sender, EventArgs e)
		{
			// "Done." appears only after a successful save. A failure has already shown its own
			// error inside UpdateDatabase.
			if (UpdateDatabase())
			{
				Program.ShowMessage("Done.");
			}
		}

		/// <summary>
		/// The report is opened only after a successful save, so it reads the freshly rebuilt page
		/// and printtable rows.
		/// </summary>
		private void buttonReport_Click(object sender, EventArgs e)
		{
			if (UpdateDatabase())
			{
				// The datum, unit and levee choice are read from the controls at click time and
				// passed straight to the report. They are not written to the database here.
				string vdatum = comboBoxVDatum.Text;
				string unit = comboBoxDistanceUnit.Text;
				bool withLevee = checkBoxWithLevee.Checked;
				FormCrystalReport formCrystalReport = new FormCrystalReport(curDbPath, vdatum, withLevee, unit);
				// ShowDialog blocks this form until the report window closes.
				formCrystalReport.ShowDialog();
			}
		}

		/// <summary>
		/// Writes the grid and header edits back, then rebuilds the page and printtable rows the
		/// report reads. It returns false after showing the error if any step throws. Steps that
		/// already executed stay written because no transaction is used.
		/// </summary>
		private bool UpdateDatabase()
		{
			try
			{
				// Refresh and Invalidate only repaint. EndEdit is the call that commits pending
				// values.
				dataGridViewNoteText.Refresh();
				// EndEdit commits the cell being edited. Without it, the last typed value is not
				// in Cells[].Value when the rows are read below.
				dataGridViewNoteText.EndEdit();
				dataGridViewNoteText.Invalidate();
				dataGridViewNoteField.Refresh();
				dataGridViewNoteField.EndEdit();
				dataGridViewNoteField.Invalidate();
				dataGridViewFloodway.Refresh();
				dataGridViewFloodway.EndEdit();
				dataGridViewFloodway.Invalidate();
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curDbPath;
				string cmdText = "Select * From notes";
				// recordset is the write target, first for page and then for printtable.
				// floodwayRecordset is the source for the printtable rows.
				ADODB.Recordset recordset = new RecordsetClass();
				ADODB.Recordset floodwayRecordset = new RecordsetClass();
				ADODB.Connection connection = new ConnectionClass();
				connection.Open(connectionString, "", "", 0);
				string noteText = "";
				string fieldName = "";
				string noteNumber = "";
				string rs = "";
				List<noteTextClass> noteTexts = new List<noteTextClass>();
				List<noteFieldClass> noteFields = new List<noteFieldClass>();
				// AllowUserToAddRows is false on this grid, so RowCount has no blank new-row
				// placeholder and every row read here is a loaded one.
				for (int i = 0; i < dataGridViewNoteText.RowCount; i++)
				{
					DataGridViewRow noteTextRow = dataGridViewNoteText.Rows[i];
					noteNumber = (string)noteTextRow.Cells[0].Value;
					noteText = (string)noteTextRow.Cells[1].Value;
					noteTextClass noteTextItem = default(noteTextClass);
					noteTextItem.noteText = noteText;
					noteTextItem.noteNumber = noteNumber;
					noteTexts.Add(noteTextItem);
					// Rows are keyed by noteNumber. If the grid repeats a number, the last such
					// row's text is what remains in the table.
					cmdText = "Update noteText Set noteText = '" + EscapeSql(noteText) + "' Where noteNumber = '" + EscapeSql(noteNumber) + "'";
					// The affected-row count is discarded. A noteNumber that matches no row
					// changes nothing and raises no error.
					connection.Execute(cmdText, out var _, 0);
				}
				for (int j = 0; j < dataGridViewNoteField.RowCount; j++)
				{
					DataGridViewRow noteFieldRow = dataGridViewNoteField.Rows[j];
					fieldName = (string)noteFieldRow.Cells[0].Value;
					noteNumber = (string)noteFieldRow.Cells[1].Value;
					noteFieldClass noteFieldItem = default(noteFieldClass);
					noteFieldItem.fieldName = fieldName;
					noteFieldItem.noteNumber = noteNumber;
					noteFields.Add(noteFieldItem);
					// Rows are keyed by fieldName. The note number is stored as text, so an empty
					// cell saves ''.
					cmdText = "Update noteField Set noteNumber = '" + EscapeSql(noteNumber) + "' Where fieldName = '" + EscapeSql(fieldName) + "'";
					connection.Execute(cmdText, out var _, 0);
				}
				for (int k = 0; k < dataGridViewFloodway.RowCount; k++)
				{
					DataGridViewRow floodwayRow = dataGridViewFloodway.Rows[k];
					// Only RS and the even-indexed note cells are read. The value cells are
					// derived and read-only, and they are not saved.
					rs = (string)floodwayRow.Cells[0].Value;
					string letterNote = (string)floodwayRow.Cells[2].Value;
					string distanceNote = (string)floodwayRow.Cells[4].Value;
					string widthNote = (string)floodwayRow.Cells[6].Value;
					string areaNote = (string)floodwayRow.Cells[8].Value;
					string velocityNote = (string)floodwayRow.Cells[10].Value;
					string regulatoryNote = (string)floodwayRow.Cells[12].Value;
					string withoutFloodwayNote = (string)floodwayRow.Cells[14].Value;
					string withFloodwayNote = (string)floodwayRow.Cells[16].Value;
					string increaseNote = (string)floodwayRow.Cells[18].Value;
					double rsValue;
					// Rows whose RS does not parse are skipped. The grid holds RS formatted in the
					// current culture, so it is parsed in that culture and written with the
					// invariant culture. For example, "1234,5" under a comma-decimal culture goes
					// into the SQL as 1234.5.
					if (!double.TryParse(rs, NumberStyles.Float, CultureInfo.CurrentCulture, out rsValue))
					{
						continue;
					}
					// The row is matched on rs alone, so every floodway row sharing that station
					// gets the same notes.
					cmdText = "Update floodway Set letter_note = '" + EscapeSql(letterNote) + "', distance_note = '" + EscapeSql(distanceNote) + "', width_note = '" + EscapeSql(widthNote) + "', area_note = '" + EscapeSql(areaNote) + "', velocity_note = '" + EscapeSql(velocityNote) + "', regulatory_note = '" + EscapeSql(regulatoryNote) + "', withoutfloodway_note = '" + EscapeSql(withoutFloodwayNote) + "', withfloodway_note = '" + EscapeSql(withFloodwayNote) + "', increase_note='" + EscapeSql(increaseNote) + "' Where rs = " + rsValue.ToString(CultureInfo.InvariantCulture);
					connection.Execute(cmdText, out var _, 0);
				}
				string stateName = textBoxState.Text;
				string countyName = textBoxCounty.Text;
				string communityName = textBoxCommunity.Text;
				string streamName = textBoxStreamName.Text;
				string tableName = textBoxTableName.Text;
				string tableTitle = "";
				// There is no WHERE clause, so every workheader row gets these values. tableTitle
				// is always saved blank.
				cmdText = "Update workheader Set stateName = '" + EscapeSql(stateName) + "', countyName = '" + EscapeSql(countyName) + "', communityName = '" + EscapeSql(communityName) + "', streamName = '" + EscapeSql(streamName) + "', tableName = '" + EscapeSql(tableName) + "', tableTitle = '" + EscapeSql(tableTitle) + "'";
				// All header values go through EscapeSql, so an apostrophe in a name such as a
				// county stays inside its string literal.
				connection.Execute(cmdText, out var _, 0);
				// A database with fewer notes or note fields than the page has places for leaves the
				// missing places empty.
				while (noteTexts.Count < 4)
				{
					noteTexts.Add(new noteTextClass { noteNumber = "", noteText = "" });
				}
				while (noteFields.Count < 9)
				{
					noteFields.Add(new noteFieldClass { fieldName = "", noteNumber = "" });
				}
				// page holds exactly one row, pageNum 1. It is deleted and re-added on every save.
				cmdText = "Delete * From page";
				// Jet accepts "Delete * From" as the delete syntax.
				connection.Execute(cmdText, out var _, 0);
				cmdText = "Select * From page";
				recordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				// AddNew starts the single page row. It is written only by the UpdateBatch after
				// all fields are set.
				recordset.AddNew();
				recordset.Fields["pageNum"].Value = 1;
				// noteTexts[0] to [3] map to note1 to note4 by grid position, not by their
				// noteNumber. Rows past the grid's were added empty above. A note is written only
				// when both its number and its text are non-empty.
				if (noteTexts[0].noteNumber != "" && noteTexts[0].noteText != "")
				{
					recordset.Fields["note1"].Value = noteTexts[0].noteNumber;
					recordset.Fields["note1_text"].Value = noteTexts[0].noteText;
				}
				if (noteTexts[1].noteNumber != "" && noteTexts[1].noteText != "")
				{
					recordset.Fields["note2"].Value = noteTexts[1].noteNumber;
					recordset.Fields["note2_text"].Value = noteTexts[1].noteText;
				}
				if (noteTexts[2].noteNumber != "" && noteTexts[2].noteText != "")
				{
					recordset.Fields["note3"].Value = noteTexts[2].noteNumber;
					recordset.Fields["note3_text"].Value = noteTexts[2].noteText;
				}
				if (noteTexts[3].noteNumber != "" && noteTexts[3].noteText != "")
				{
					recordset.Fields["note4"].Value = noteTexts[3].noteNumber;
					recordset.Fields["note4_text"].Value = noteTexts[3].noteText;
				}
				// noteFields is used by position: row 0 feeds letter_note, row 1 distance_note,
				// and so on to row 8 for increase_note, so the noteField grid's rows must come in
				// that order; missing rows were added empty above. Rows arrive in table order
				// because the load query has no ORDER BY.
				if (noteFields[0].noteNumber != "")
				{
					recordset.Fields["letter_note"].Value = noteFields[0].noteNumber;
				}
				if (noteFields[1].noteNumber != "")
				{
					recordset.Fields["distance_note"].Value = noteFields[1].noteNumber;
				}
				if (noteFields[2].noteNumber != "")
				{
					recordset.Fields["width_note"].Value = noteFields[2].noteNumber;
				}
				if (noteFields[3].noteNumber != "")
				{
					recordset.Fields["area_note"].Value = noteFields[3].noteNumber;
				}
				if (noteFields[4].noteNumber != "")
				{
					recordset.Fields["velocity_note"].Value = noteFields[4].noteNumber;
				}
				if (noteFields[5].noteNumber != "")
				{
					recordset.Fields["regulatory_note"].Value = noteFields[5].noteNumber;
				}
				if (noteFields[6].noteNumber != "")
				{
					// The page table's column names contain a space here ("without
					// floodway_note"), unlike the floodway column "withoutfloodway_note".
					recordset.Fields["without floodway_note"].Value = noteFields[6].noteNumber;
				}
				if (noteFields[7].noteNumber != "")
				{
					recordset.Fields["with floodway_note"].Value = noteFields[7].noteNumber;
				}
				if (noteFields[8].noteNumber != "")
				{
					recordset.Fields["increase_note"].Value = noteFields[8].noteNumber;
				}
				recordset.Fields["streamName"].Value = streamName;
				recordset.Fields["tbName"].Value = tableName;
				// commName receives "county, state", for example "Polk, Iowa". coName receives the
				// community name.
				recordset.Fields["commName"].Value = countyName + ", " + stateName;
				recordset.Fields["coName"].Value = communityName;
				// This commits the one page row. An exception before this point leaves page empty,
				// because it was already deleted.
				recordset.UpdateBatch();
				recordset.Close();
				// The backwater value is searched again from Program.profileNameList at save time,
				// not carried over from the load.
				float backwaterElev = -9999f;
				if (Program.profileNameList.Count > 0)
				{
					for (int l = 0; l < Program.profileNameList.Count; l++)
					{
						if (!Convert.IsDBNull(Program.profileNameList[l].backwaterElev) && Program.profileNameList[l].backwaterElev != "" && Program.profileNameList[l].frequency == "1%-annual-chance")
						{
							backwaterElev = Convert.ToSingle(Program.profileNameList[l].backwaterElev);
							break;
						}
					}
				}
				// printtable is rebuilt from the floodway table, not from the grid. It must run
				// after the floodway note updates above so the rebuilt rows carry the edited
				// notes.
				cmdText = "Delete * From printtable";
				connection.Execute(cmdText, out var _, 0);
				cmdText = "Select * From printtable";
				recordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				cmdText = "SELECT [working].[rs] as rs,[working].[labelletter] as Letter,[working].[cumdist] as Distance,width,area,velocity,regulatory,elev_without_fw as withoutfloodway,elev_with_fw as withfloodway,elev_diff as increase,letter_note,distance_note,width_note,area_note,velocity_note,regulatory_note,withoutfloodway_note,withfloodway_note,increase_note From floodway Left Join working On floodway.river = working.river And floodway.reach = working.reach And floodway.rs = working.rs Where [working].[labelletter] is not Null And [working].[labelletter] <> '' ORDER BY [working].[ID]";
				floodwayRecordset.Open(cmdText, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!floodwayRecordset.BOF && !floodwayRecordset.EOF)
				{
					floodwayRecordset.MoveFirst();
					while (!floodwayRecordset.EOF)
					{
						recordset.AddNew();
						// Names differ between the two tables: rs is stored in "cross section",
						// withoutfloodway in "without floodway" and withfloodway in "with
						// floodway".
						recordset.Fields["cross section"].Value = floodwayRecordset.Fields["rs"].Value;
						recordset.Fields["letter"].Value = floodwayRecordset.Fields["letter"].Value;
						recordset.Fields["distance"].Value = floodwayRecordset.Fields["distance"].Value;
						recordset.Fields["width"].Value = floodwayRecordset.Fields["width"].Value;
						recordset.Fields["area"].Value = floodwayRecordset.Fields["area"].Value;
						recordset.Fields["velocity"].Value = floodwayRecordset.Fields["velocity"].Value;
						// Same backwater clamp as the grid, applied to the stored regulatory
						// value. When no clamp applies, the raw unrounded value is copied.
						if (backwaterElev != -9999f)
						{
							// The comparison uses the stored unrounded value. With backwater 12.5,
							// a stored 12.54 is copied unchanged, while the grid compared its
							// rounded 12.5 and showed the clamped 12.5.
							if (!Convert.IsDBNull(floodwayRecordset.Fields["regulatory"].Value) && Convert.ToSingle(floodwayRecordset.Fields["regulatory"].Value) <= backwaterElev)
							{
								// The clamped elevation is stored as the float's string form, for
								// example "12.5".
								recordset.Fields["regulatory"].Value = Convert.ToString(backwaterElev);
							}
							else
							{
								recordset.Fields["regulatory"].Value = floodwayRecordset.Fields["regulatory"].Value;
							}
						}
						else
						{
							recordset.Fields["regulatory"].Value = floodwayRecordset.Fields["regulatory"].Value;
						}
						recordset.Fields["without floodway"].Value = floodwayRecordset.Fields["withoutfloodway"].Value;
						recordset.Fields["with floodway"].Value = floodwayRecordset.Fields["withfloodway"].Value;
						// The increase comes from the stored elev_diff, which PopulateData already
						// recomputed from the rounded elevations when the form opened.
						recordset.Fields["increase"].Value = floodwayRecordset.Fields["increase"].Value;
						// Each note is copied only when non-empty, leaving the printtable column
						// at its default otherwise.
						if (Convert.ToString(floodwayRecordset.Fields["letter_note"].Value) != "")
						{
							recordset.Fields["letter_note"].Value = floodwayRecordset.Fields["letter_note"].Value;
							Console.WriteLine(Convert.ToString(floodwayRecordset.Fields["letter_note"].Value));
						}
						if (Convert.ToString(floodwayRecordset.Fields["distance_note"].Value) != "")
						{
							recordset.Fields["distance_note"].Value = floodwayRecordset.Fields["distance_note"].Value;
						}
						if (Convert.ToString(floodwayRecordset.Fields["width_note"].Value) != "")
						{
							recordset.Fields["width_note"].Value = floodwayRecordset.Fields["width_note"].Value;
						}
						if (Convert.ToString(floodwayRecordset.Fields["area_note"].Value) != "")
						{
							recordset.Fields["area_note"].Value = floodwayRecordset.Fields["area_note"].Value;
						}
						if (Convert.ToString(floodwayRecordset.Fields["velocity_note"].Value) != "")
						{
							recordset.Fields["velocity_note"].Value = floodwayRecordset.Fields["velocity_note"].Value;
						}
						if (Convert.ToString(floodwayRecordset.Fields["regulatory_note"].Value) != "")
						{
							recordset.Fields["regulatory_note"].Value = floodwayRecordset.Fields["regulatory_note"].Value;
						}
						if (Convert.ToString(floodwayRecordset.Fields["withoutfloodway_note"].Value) != "")
						{
							recordset.Fields["without floodway_note"].Value = floodwayRecordset.Fields["withoutfloodway_note"].Value;
						}
						if (Convert.ToString(floodwayRecordset.Fields["withfloodway_note"].Value) != "")
						{
							recordset.Fields["with floodway_note"].Value = floodwayRecordset.Fields["withfloodway_note"].Value;
						}
						if (Convert.ToString(floodwayRecordset.Fields["increase_note"].Value) != "")
						{
							recordset.Fields["increase_note"].Value = floodwayRecordset.Fields["increase_note"].Value;
						}
						// Each printtable row is committed as soon as it is filled, so a failure
						// part-way leaves the earlier rows in place.
						recordset.UpdateBatch();
						floodwayRecordset.MoveNext();
					}
				}
				floodwayRecordset.Close();
				recordset.Close();
				connection.Close();
				return true;
			}
			catch (Exception ex)
			{
				// The string names the step for the error message.
				Program.ShowErrorMessage(ex, "updataDatabase");
				return false;
			}
		}

		/// <summary>
		/// Every close after a finished load saves. A failed save shows an error but cannot stop the
		/// form from closing.
		/// </summary>
		private void FormFDT_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (dataLoaded)
			{
				// The result is ignored. Any failure has already been shown, and the close goes
				// ahead.
				UpdateDatabase();
			}
		}

		/// <summary>
		/// The notes group keeps its height. The floodway group takes 48% of the form height, so a
		/// 730-pixel form gives (int)(730 × 0.48) = 350. The 37-pixel reduction leaves a margin on
		/// the right.
		/// </summary>
		private void FormFDT_Resize(object sender, EventArgs e)
		{
			// The notes group keeps its designer height of 259. Only its width follows the form.
			groupBoxNotes.Left = 10;
			groupBoxNotes.Top = 10;
			groupBoxNotes.Width = base.Width - 37;
			groupBoxFloodway.Left = 10;
			// The floodway group starts 10 pixels below the bottom of the notes group.
			groupBoxFloodway.Top = groupBoxNotes.Top + groupBoxNotes.Height + 10;
			groupBoxFloodway.Width = base.Width - 37;
			groupBoxFloodway.Height = (int)(base.Height * 0.48);
			dataGridViewFloodway.Left = 10;
			dataGridViewFloodway.Top = 20;
			dataGridViewFloodway.Width = groupBoxFloodway.Width - 20;
			// The grid sits 10 pixels in from the left and 20 down from the top, so it is 20
			// narrower and 30 shorter than its group.
			dataGridViewFloodway.Height = groupBoxFloodway.Height - 30;
			buttonReport.Top = groupBoxFloodway.Top + groupBoxFloodway.Height + 5;
			// The report button is centred on the form's outer width. For a 1200-pixel form and
			// the 106-pixel button, Left is (1200 − 106) / 2 = 547.
			buttonReport.Left = (base.Width - buttonReport.Width) / 2;
		}

		/// <summary>
		/// Adds typed text to the combo items so the cell accepts a value not in the list.
		/// CurrentCellAddress.X is a column index and matches DisplayIndex only while the columns
		/// keep their designer order.
		/// </summary>
		private void dataGridViewNoteText_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Adding e.FormattedValue before the value is committed keeps the combo cell from
			// raising DataError for text that is not in its list.
			if (dataGridViewNoteText.CurrentCellAddress.X == mComboBoxColumn.DisplayIndex && !mComboBoxColumn.Items.Contains(e.FormattedValue))
			{
				mComboBoxColumn.Items.Add(e.FormattedValue);
			}
		}

		/// <summary>
		/// DropDown style lets the user type free text into the note-text combo instead of only
		/// picking from the list.
		/// </summary>
		private void dataGridViewNoteText_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			if (dataGridViewNoteText.CurrentCellAddress.X == mComboBoxColumn.DisplayIndex)
			{
				(e.Control as ComboBox).DropDownStyle = ComboBoxStyle.DropDown;
			}
		}

		/// <summary>
		/// An empty handler suppresses the grid's default error dialog for values it cannot format.
		/// </summary>
		private void dataGridViewNoteText_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		/// <summary>
		/// components is disposed only when it was created, and then the base form disposes its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls. The floodway grid's AddRange order fixes the index layout that
		/// PopulateData and UpdateDatabase depend on. All three grids use EditOnEnter and disallow
		/// user-added or user-deleted rows, so their rows are exactly the rows loaded from the
		/// database.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.groupBoxNotes = new System.Windows.Forms.GroupBox();
			this.comboBoxDistanceUnit = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.comboBoxVDatum = new System.Windows.Forms.ComboBox();
			this.checkBoxWithLevee = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.dataGridViewNoteField = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.textBoxTableName = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxStreamName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxCommunity = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxCounty = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxState = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dataGridViewNoteText = new System.Windows.Forms.DataGridView();
			this.groupBoxFloodway = new System.Windows.Forms.GroupBox();
			this.dataGridViewFloodway = new System.Windows.Forms.DataGridView();
			this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column15 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column20 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column23 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.buttonReport = new System.Windows.Forms.Button();
			this.cachedfdt_ngvd1 = new RASPLOT.Cachedfdt_ngvd();
			this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.groupBoxNotes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewNoteField)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewNoteText)).BeginInit();
			this.groupBoxFloodway.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewFloodway)).BeginInit();
			this.SuspendLayout();
			this.groupBoxNotes.Controls.Add(this.comboBoxDistanceUnit);
			this.groupBoxNotes.Controls.Add(this.label9);
			this.groupBoxNotes.Controls.Add(this.comboBoxVDatum);
			this.groupBoxNotes.Controls.Add(this.checkBoxWithLevee);
			this.groupBoxNotes.Controls.Add(this.label7);
			this.groupBoxNotes.Controls.Add(this.dataGridViewNoteField);
			this.groupBoxNotes.Controls.Add(this.textBoxTableName);
			this.groupBoxNotes.Controls.Add(this.label5);
			this.groupBoxNotes.Controls.Add(this.textBoxStreamName);
			this.groupBoxNotes.Controls.Add(this.label4);
			this.groupBoxNotes.Controls.Add(this.textBoxCommunity);
			this.groupBoxNotes.Controls.Add(this.label3);
			this.groupBoxNotes.Controls.Add(this.textBoxCounty);
			this.groupBoxNotes.Controls.Add(this.label2);
			this.groupBoxNotes.Controls.Add(this.textBoxState);
			this.groupBoxNotes.Controls.Add(this.label1);
			this.groupBoxNotes.Controls.Add(this.dataGridViewNoteText);
			this.groupBoxNotes.Location = new System.Drawing.Point(12, 12);
			this.groupBoxNotes.Name = "groupBoxNotes";
			this.groupBoxNotes.Size = new System.Drawing.Size(1160, 259);
			this.groupBoxNotes.TabIndex = 20;
			this.groupBoxNotes.TabStop = false;
			this.groupBoxNotes.Text = "General Info And Notes";
			this.comboBoxDistanceUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDistanceUnit.FormattingEnabled = true;
			this.comboBoxDistanceUnit.Location = new System.Drawing.Point(101, 158);
			this.comboBoxDistanceUnit.Name = "comboBoxDistanceUnit";
			this.comboBoxDistanceUnit.Size = new System.Drawing.Size(147, 21);
			this.comboBoxDistanceUnit.TabIndex = 20;
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 161);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(74, 13);
			this.label9.TabIndex = 21;
			this.label9.Text = "Distance Unit:";
			this.comboBoxVDatum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVDatum.FormattingEnabled = true;
			this.comboBoxVDatum.Location = new System.Drawing.Point(101, 185);
			this.comboBoxVDatum.Name = "comboBoxVDatum";
			this.comboBoxVDatum.Size = new System.Drawing.Size(147, 21);
			this.comboBoxVDatum.TabIndex = 5;
			this.checkBoxWithLevee.AutoSize = true;
			this.checkBoxWithLevee.Location = new System.Drawing.Point(115, 224);
			this.checkBoxWithLevee.Name = "checkBoxWithLevee";
			this.checkBoxWithLevee.Size = new System.Drawing.Size(115, 17);
			this.checkBoxWithLevee.TabIndex = 19;
			this.checkBoxWithLevee.Text = "With Levee Option";
			this.checkBoxWithLevee.UseVisualStyleBackColor = true;
			this.checkBoxWithLevee.Visible = false;
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(16, 188);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(79, 13);
			this.label7.TabIndex = 17;
			this.label7.Text = "Vertical Datum:";
			this.dataGridViewNoteField.AllowUserToAddRows = false;
			this.dataGridViewNoteField.AllowUserToDeleteRows = false;
			this.dataGridViewNoteField.AllowUserToResizeColumns = false;
			this.dataGridViewNoteField.AllowUserToResizeRows = false;
			this.dataGridViewNoteField.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewNoteField.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[2] { this.dataGridViewTextBoxColumn1, this.dataGridViewTextBoxColumn2 });
			this.dataGridViewNoteField.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridViewNoteField.Location = new System.Drawing.Point(925, 19);
			this.dataGridViewNoteField.Name = "dataGridViewNoteField";
			this.dataGridViewNoteField.RowHeadersVisible = false;
			this.dataGridViewNoteField.Size = new System.Drawing.Size(225, 224);
			this.dataGridViewNoteField.TabIndex = 7;
			this.dataGridViewTextBoxColumn1.HeaderText = "Field Name";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 120;
			this.dataGridViewTextBoxColumn2.HeaderText = "Note Number";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.textBoxTableName.Location = new System.Drawing.Point(101, 132);
			this.textBoxTableName.MaxLength = 50;
			this.textBoxTableName.Name = "textBoxTableName";
			this.textBoxTableName.Size = new System.Drawing.Size(147, 20);
			this.textBoxTableName.TabIndex = 4;
			this.textBoxTableName.Text = "TABLE 24";
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 135);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(68, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "Table Name:";
			this.textBoxStreamName.Location = new System.Drawing.Point(101, 106);
			this.textBoxStreamName.MaxLength = 80;
			this.textBoxStreamName.Name = "textBoxStreamName";
			this.textBoxStreamName.Size = new System.Drawing.Size(147, 20);
			this.textBoxStreamName.TabIndex = 3;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(16, 109);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(43, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "Stream:";
			this.textBoxCommunity.Location = new System.Drawing.Point(101, 80);
			this.textBoxCommunity.MaxLength = 80;
			this.textBoxCommunity.Name = "textBoxCommunity";
			this.textBoxCommunity.Size = new System.Drawing.Size(147, 20);
			this.textBoxCommunity.TabIndex = 2;
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 83);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(61, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "Community:";
			this.textBoxCounty.Location = new System.Drawing.Point(101, 54);
			this.textBoxCounty.MaxLength = 80;
			this.textBoxCounty.Name = "textBoxCounty";
			this.textBoxCounty.Size = new System.Drawing.Size(147, 20);
			this.textBoxCounty.TabIndex = 1;
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "County:";
			this.textBoxState.Location = new System.Drawing.Point(101, 28);
			this.textBoxState.MaxLength = 50;
			this.textBoxState.Name = "textBoxState";
			this.textBoxState.Size = new System.Drawing.Size(147, 20);
			this.textBoxState.TabIndex = 0;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "State:";
			this.dataGridViewNoteText.AllowUserToAddRows = false;
			this.dataGridViewNoteText.AllowUserToDeleteRows = false;
			this.dataGridViewNoteText.AllowUserToResizeColumns = false;
			this.dataGridViewNoteText.AllowUserToResizeRows = false;
			this.dataGridViewNoteText.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewNoteText.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[2] { this.Column4, this.Column3 });
			this.dataGridViewNoteText.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridViewNoteText.Location = new System.Drawing.Point(257, 19);
			this.dataGridViewNoteText.Name = "dataGridViewNoteText";
			this.dataGridViewNoteText.RowHeadersVisible = false;
			this.dataGridViewNoteText.Size = new System.Drawing.Size(662, 224);
			this.dataGridViewNoteText.TabIndex = 6;
			this.dataGridViewNoteText.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(dataGridViewNoteText_CellValidating);
			this.dataGridViewNoteText.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(dataGridViewNoteText_DataError);
			this.dataGridViewNoteText.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(dataGridViewNoteText_EditingControlShowing);
			this.groupBoxFloodway.Controls.Add(this.dataGridViewFloodway);
			this.groupBoxFloodway.Location = new System.Drawing.Point(12, 277);
			this.groupBoxFloodway.Name = "groupBoxFloodway";
			this.groupBoxFloodway.Size = new System.Drawing.Size(1160, 373);
			this.groupBoxFloodway.TabIndex = 21;
			this.groupBoxFloodway.TabStop = false;
			this.groupBoxFloodway.Text = "Floodway";
			this.dataGridViewFloodway.AllowUserToAddRows = false;
			this.dataGridViewFloodway.AllowUserToDeleteRows = false;
			this.dataGridViewFloodway.AllowUserToResizeColumns = false;
			this.dataGridViewFloodway.AllowUserToResizeRows = false;
			this.dataGridViewFloodway.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewFloodway.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[19]
			{
				this.Column5, this.Column6, this.Column1, this.Column7, this.Column2, this.Column8, this.Column15, this.Column9, this.Column18, this.Column10,
				this.Column19, this.Column11, this.Column20, this.Column12, this.Column21, this.Column13, this.Column22, this.Column14, this.Column23
			});
			this.dataGridViewFloodway.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridViewFloodway.Location = new System.Drawing.Point(9, 25);
			this.dataGridViewFloodway.Name = "dataGridViewFloodway";
			this.dataGridViewFloodway.RowHeadersVisible = false;
			this.dataGridViewFloodway.Size = new System.Drawing.Size(1141, 334);
			this.dataGridViewFloodway.TabIndex = 8;
			defaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			this.Column5.DefaultCellStyle = defaultCellStyle;
			this.Column5.Frozen = true;
			this.Column5.HeaderText = "RS";
			this.Column5.Name = "Column5";
			this.Column6.HeaderText = "Letter";
			this.Column6.Name = "Column6";
			this.Column6.Width = 80;
			this.Column1.HeaderText = "Note";
			this.Column1.Name = "Column1";
			this.Column1.Width = 40;
			this.Column7.HeaderText = "Distance";
			this.Column7.Name = "Column7";
			this.Column7.Width = 80;
			this.Column2.HeaderText = "Note";
			this.Column2.Name = "Column2";
			this.Column2.Width = 40;
			this.Column8.HeaderText = "Width";
			this.Column8.Name = "Column8";
			this.Column8.Width = 80;
			this.Column15.HeaderText = "Note";
			this.Column15.Name = "Column15";
			this.Column15.Width = 40;
			this.Column9.HeaderText = "Area";
			this.Column9.Name = "Column9";
			this.Column9.Width = 80;
			this.Column18.HeaderText = "Note";
			this.Column18.Name = "Column18";
			this.Column18.Width = 40;
			this.Column10.HeaderText = "Velocity";
			this.Column10.Name = "Column10";
			this.Column10.Width = 80;
			this.Column19.HeaderText = "Note";
			this.Column19.Name = "Column19";
			this.Column19.Width = 40;
			this.Column11.HeaderText = "Regulator";
			this.Column11.Name = "Column11";
			this.Column11.Width = 80;
			this.Column20.HeaderText = "Note";
			this.Column20.Name = "Column20";
			this.Column20.Width = 40;
			this.Column12.HeaderText = "Without Floodway";
			this.Column12.Name = "Column12";
			this.Column21.HeaderText = "Note";
			this.Column21.Name = "Column21";
			this.Column21.Width = 40;
			this.Column13.HeaderText = "With Floodway";
			this.Column13.Name = "Column13";
			this.Column22.HeaderText = "Note";
			this.Column22.Name = "Column22";
			this.Column22.Width = 40;
			this.Column14.HeaderText = "Increase";
			this.Column14.Name = "Column14";
			this.Column23.HeaderText = "Note";
			this.Column23.Name = "Column23";
			this.Column23.Width = 40;
			this.buttonUpdate.Location = new System.Drawing.Point(1199, 135);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(74, 23);
			this.buttonUpdate.TabIndex = 22;
			this.buttonUpdate.Text = "Update Data";
			this.buttonUpdate.UseVisualStyleBackColor = true;
			this.buttonUpdate.Visible = false;
			this.buttonUpdate.Click += new System.EventHandler(buttonUpdate_Click);
			this.buttonReport.Location = new System.Drawing.Point(529, 656);
			this.buttonReport.Name = "buttonReport";
			this.buttonReport.Size = new System.Drawing.Size(106, 23);
			this.buttonReport.TabIndex = 9;
			this.buttonReport.Text = "Generate FDT";
			this.buttonReport.UseVisualStyleBackColor = true;
			this.buttonReport.Click += new System.EventHandler(buttonReport_Click);
			this.Column4.HeaderText = "Note Number";
			this.Column4.Name = "Column4";
			this.Column3.HeaderText = "Note Text";
			this.Column3.Name = "Column3";
			this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.Column3.Width = 550;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(1183, 691);
			base.Controls.Add(this.buttonReport);
			base.Controls.Add(this.buttonUpdate);
			base.Controls.Add(this.groupBoxFloodway);
			base.Controls.Add(this.groupBoxNotes);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			base.HelpButton = true;
			base.MaximizeBox = true;
			base.MinimizeBox = true;
			base.Name = "FormFDT";
			this.Text = "FDT Creation Tool ";
			base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(FormFDT_FormClosed);
			base.Load += new System.EventHandler(FormFDT_Load);
			base.Resize += new System.EventHandler(FormFDT_Resize);
			this.groupBoxNotes.ResumeLayout(false);
			this.groupBoxNotes.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewNoteField)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewNoteText)).EndInit();
			this.groupBoxFloodway.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewFloodway)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
