/*
 * Lets the user pick an Appendix-L FIRM .mdb, choose one of its streams, and write that stream's
 * data into a newly created RASPLOT .mdb. Picking the source file fills the stream list through
 * ListStreams. The Import button runs ImportDatabase only when the source path, the target path
 * and the stream are all set. ImportDatabase first reads the source tables into memory:
 * cross-section ids, elevations, backwater elevations and structures. Only then does it create the
 * target, because the number of profile columns it asks Program for is the count of distinct
 * events found. The static Get... mappers turn stored codes back into the words the target tables
 * keep.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ADODB;

namespace RASPLOT
{
	/// <summary>
	/// Builds a new RASPLOT database from one stream of a FIRM (Appendix-L) database: working,
	/// profiles, landmark, panel and workheader are filled from that stream's rows of the L_
	/// tables by the inverse of FormExportToFirm.ExportDatabase's column mapping.
	/// </summary>
	public class FormImportToRasplot : Form
	{
		/// <summary>
		/// One L_XS_Elev row: the water-surface elevation of one event at one cross section.
		/// </summary>
		private struct elevClass
		{
			/// <summary>
			/// Matched against xsList to keep only the chosen stream's rows, and against each L_XS
			/// row's id to place the value in that section's working row.
			/// </summary>
			public string xsLnId;

			/// <summary>
			/// The raw event code; its position in eventList picks the Prof column the elevation
			/// goes to.
			/// </summary>
			public string eventType;

			/// <summary>
			/// Kept as the raw field value, so a DBNull or a number is written into the target
			/// unchanged.
			/// </summary>
			public object wsel;
		}

		/// <summary>
		/// One L_XS_Struct row, keyed by its cross section.
		/// </summary>
		private struct structClass
		{
			/// <summary>
			/// The raw struct_typ code; it is turned into a name by GetStructureFromCode only when
			/// the working row is written.
			/// </summary>
			public string structType;

			/// <summary>
			/// An empty face leaves the structure name bare; otherwise the face is appended after a
			/// hyphen.
			/// </summary>
			public string face;

			/// <summary>
			/// Both chord elevations are raw field values, copied as they are into lowchord and
			/// highchord.
			/// </summary>
			public object loChord;

			public object hiChord;
		}

		private IContainer components;

		private Label label1;

		/// <summary>
		/// Disabled, so only buttonFirm_Click changes it; it stays empty unless the chosen file
		/// passed the schema check, and that empty text blocks the import.
		/// </summary>
		private TextBox textBoxFirm;

		private Button buttonFirm;

		private Label label2;

		/// <summary>
		/// Also disabled; it holds whatever the save dialog returned, which is empty after a
		/// cancel.
		/// </summary>
		private TextBox textBoxRasplot;

		private Button buttonRasplot;

		private Button buttonImport;

		private Label label3;

		/// <summary>
		/// Filled by ListStreams; with the drop-down-list style its Text stays empty until a stream
		/// is selected, and that empty text blocks the import.
		/// </summary>
		private ComboBox comboBoxStream;

		public FormImportToRasplot()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clears the path and the stream list before the dialog opens, so a cancelled or rejected
		/// pick leaves nothing the import check accepts, and streams of an earlier file never
		/// linger.
		/// </summary>
		private void buttonFirm_Click(object sender, EventArgs e)
		{
			textBoxFirm.Text = "";
			comboBoxStream.Items.Clear();
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.AutoUpgradeEnabled = false;
			dlg.Filter = "Appendix-L Database (*.mdb) | *.mdb";
			dlg.ShowDialog();
			// A cancelled dialog leaves FileName empty, so nothing more happens.
			if (dlg.FileName != "")
			{
				if (Program.CheckDatabase(dlg.FileName, "APPENDEXL"))
				{
					textBoxFirm.Text = dlg.FileName;
					ListStreams(dlg.FileName);
				}
				else
				{
					Program.ShowMessage("The database selected does not use the correct Appendix L FIRM database schema.\nPlease refer to the RASPLOT User Guide for more information.");
				}
			}
		}

		/// <summary>
		/// Lists the stream names (wtr_nm) of L_XS in the stream box; a single stream is chosen
		/// at once.
		/// </summary>
		private void ListStreams(string firmPath)
		{
			// Any failure is shown under the tag listStreams, and the items added before the
			// failure stay in the list.
			try
			{
				Connection connectionF = new ConnectionClass();
				Recordset recordsetF = new RecordsetClass();
				connectionF.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firmPath, "", "", 0);
				recordsetF.Open("Select Distinct wtr_nm From L_XS Order By wtr_nm", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				while (!recordsetF.EOF)
				{
					// Convert.ToString turns a null name into an empty string, so a row with no
					// stream name shows up as a blank item.
					comboBoxStream.Items.Add(Convert.ToString(recordsetF.Fields["wtr_nm"].Value));
					recordsetF.MoveNext();
				}
				recordsetF.Close();
				connectionF.Close();
				// Only a lone stream is preselected; when there are several, the user must choose
				// one.
				if (comboBoxStream.Items.Count == 1)
				{
					comboBoxStream.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "listStreams");
			}
		}

		/// <summary>
		/// OverwritePrompt asks for confirmation before an existing file is chosen; a cancel clears
		/// the box because FileName is then empty.
		/// </summary>
		private void buttonRasplot_Click(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.AutoUpgradeEnabled = false;
			dlg.OverwritePrompt = true;
			dlg.Filter = "RASPLOT Database (*.mdb) | *.mdb";
			dlg.ShowDialog();
			textBoxRasplot.Text = dlg.FileName;
		}

		/// <summary>
		/// Needs all three inputs; errors inside ImportDatabase have already been shown by the time
		/// the result message appears.
		/// </summary>
		private void buttonImport_Click(object sender, EventArgs e)
		{
			if (textBoxFirm.Text != "" && textBoxRasplot.Text != "" && comboBoxStream.Text != "")
			{
				if (ImportDatabase(textBoxFirm.Text, textBoxRasplot.Text, comboBoxStream.Text))
				{
					Program.ShowMessage("Finished.");
				}
				else
				{
					Program.ShowMessage("Unsuccessful.");
				}
			}
			else
			{
				Program.ShowMessage("Please fill required fields...");
			}
		}

		/// <summary>
		/// Event code back to the frequency key: 01pct gives "1%-annual-chance". Other codes stay as
		/// they are.
		/// </summary>
		private static string GetFrequencyFromEvent(string eventType)
		{
			// The match is exact and case-sensitive, so "01PCT" is not mapped and comes back
			// unchanged.
			switch (eventType)
			{
				case "100pct":
					return "100%-annual-chance";
				case "50pct":
					return "50%-annual-chance";
				case "20pct":
					return "20%-annual-chance";
				case "10pct":
					return "10%-annual-chance";
				case "04pct":
					return "4%-annual-chance";
				case "02pct":
					return "2%-annual-chance";
				case "01plus":
					return "1%+-annual-chance";
				case "01pct":
					return "1%-annual-chance";
				case "0_2pct":
					return "0.2%-annual-chance";
				case "01pctfut":
					return "1%-annual-chance-future-condition";
				default:
					return eventType;
			}
		}

		/// <summary>
		/// Unit code back to the unit name: FT gives FEET. Other codes stay as they are.
		/// </summary>
		private static string GetUnitFromCode(string unitCode)
		{
			// Upper-casing first means "ft" and "Ft" both give FEET; unitCode must not be null,
			// which holds for values read through Convert.ToString.
			switch (unitCode.ToUpper())
			{
				case "CM":
					return "CENTIMETERS";
				case "FT":
					return "FEET";
				case "IN":
					return "INCHES";
				case "KM":
					return "KILOMETERS";
				case "M":
					return "METERS";
				case "MI":
					return "MILES";
				case "MM":
					return "MILLIMETERS";
				case "USFT":
					return "U.S. SURVEY FEET";
				default:
					return unitCode;
			}
		}

		/// <summary>
		/// Structure code back to the name the extraction writes: 1001 gives "Bridge". Other codes
		/// stay as they are.
		/// </summary>
		private static string GetStructureFromCode(string structCode)
		{
			// Unknown codes, such as "9999", pass through and appear as they are in the struc
			// column.
			switch (structCode)
			{
				case "1001":
					return "Bridge";
				case "1007":
					return "Culvert";
				case "1010":
					return "Dam";
				case "1021":
					return "Levee";
				case "1030":
					return "InlineWeir";
				default:
					return structCode;
			}
		}

		/// <summary>
		/// Landmark adjustment word back to its letter: LEFT gives L. Anything else gives C.
		/// </summary>
		private static string GetAdjustedFromWord(string adjusted)
		{
			// The match ignores case; an empty value, which is what a null field becomes, falls to
			// C.
			switch (adjusted.ToUpper())
			{
				case "LEFT":
					return "L";
				case "RIGHT":
					return "R";
				case "TOP":
					return "T";
				case "MEDIUM":
					return "M";
				case "BOTTOM":
					return "B";
				default:
					return "C";
			}
		}

		/// <summary>
		/// Whether the current row of an L_ table that has a wtr_nm column is of streamName.
		/// </summary>
		private static bool IsOfStream(Recordset recordsetF, string streamName)
		{
			// The comparison is exact and case-sensitive; a null wtr_nm reads as an empty string,
			// so it never matches a named stream.
			return Convert.ToString(recordsetF.Fields["wtr_nm"].Value) == streamName;
		}

		/// <summary>
		/// Creates dbPath as a blank RASPLOT database with one Prof column per event type of the
		/// stream's L_XS_Elev rows (in order of first appearance), then fills profiles, working,
		/// landmark, panel and workheader from the rows of streamName in the FIRM database at
		/// firmPath. Rows are read in objectid order. Returns false after showing the error if any
		/// step fails.
		/// </summary>
		private bool ImportDatabase(string firmPath, string dbPath, string streamName)
		{
			// On any exception the error is shown under importDatabase and false is returned; by
			// then the target file may already exist with some tables filled.
			try
			{
				Connection connectionF = new ConnectionClass();
				Recordset recordsetF = new RecordsetClass();
				connectionF.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firmPath, "", "", 0);
				// The stream's cross sections: L_XS_Elev and L_Stn_Start rows are theirs through
				// xs_ln_id and start_id.
				List<string> xsList = new List<string>();
				// Each of the stream's rows overwrites these three, so the last row in objectid
				// order supplies them; they stay empty when the stream has no L_XS rows.
				string startId = "";
				string unit = "";
				string verticalDatum = "";
				recordsetF.Open("Select * From L_XS Order By objectid", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				while (!recordsetF.EOF)
				{
					if (IsOfStream(recordsetF, streamName))
					{
						xsList.Add(Convert.ToString(recordsetF.Fields["xs_ln_id"].Value));
						startId = Convert.ToString(recordsetF.Fields["start_id"].Value);
						unit = GetUnitFromCode(Convert.ToString(recordsetF.Fields["len_unit"].Value));
						verticalDatum = Convert.ToString(recordsetF.Fields["v_datum"].Value);
					}
					recordsetF.MoveNext();
				}
				recordsetF.Close();
				// elevList keeps every matching elevation row, while eventList keeps each event
				// code once, in first-seen order, which fixes the Prof numbering. For example,
				// rows bringing 01pct, 0_2pct, 01pct give eventList [01pct, 0_2pct], and those
				// events become Prof1 and Prof2.
				List<elevClass> elevList = new List<elevClass>();
				List<string> eventList = new List<string>();
				recordsetF.Open("Select * From L_XS_Elev Order By objectid", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				// The BOF/EOF test skips MoveFirst on an empty table.
				if (!recordsetF.BOF && !recordsetF.EOF)
				{
					recordsetF.MoveFirst();
					while (!recordsetF.EOF)
					{
						elevClass elev = default(elevClass);
						elev.xsLnId = Convert.ToString(recordsetF.Fields["xs_ln_id"].Value);
						elev.eventType = Convert.ToString(recordsetF.Fields["event_typ"].Value);
						elev.wsel = recordsetF.Fields["wsel"].Value;
						// Elevation rows are kept by cross-section id rather than by wtr_nm, since
						// stream membership was settled in the L_XS pass.
						if (xsList.Contains(elev.xsLnId))
						{
							elevList.Add(elev);
							if (!eventList.Contains(elev.eventType))
							{
								eventList.Add(elev.eventType);
							}
						}
						recordsetF.MoveNext();
					}
				}
				recordsetF.Close();
				// Keyed by event code, so a later row for the same event replaces an earlier one.
				Dictionary<string, string> backwaterList = new Dictionary<string, string>();
				recordsetF.Open("Select * From L_Profil_Bkwtr_El Order By objectid", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordsetF.BOF && !recordsetF.EOF)
				{
					recordsetF.MoveFirst();
					while (!recordsetF.EOF)
					{
						if (IsOfStream(recordsetF, streamName))
						{
							backwaterList[Convert.ToString(recordsetF.Fields["event_typ"].Value)] = Convert.ToString(recordsetF.Fields["bkwtr_wsel"].Value);
						}
						recordsetF.MoveNext();
					}
				}
				recordsetF.Close();
				// Holds one structure per cross-section id; a later row for the same id replaces
				// the earlier one, so a section with rows for two faces keeps only the last.
				Dictionary<string, structClass> structList = new Dictionary<string, structClass>();
				recordsetF.Open("Select * From L_XS_Struct Order By objectid", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordsetF.BOF && !recordsetF.EOF)
				{
					recordsetF.MoveFirst();
					while (!recordsetF.EOF)
					{
						structClass structure = default(structClass);
						structure.structType = Convert.ToString(recordsetF.Fields["struct_typ"].Value);
						structure.face = Convert.ToString(recordsetF.Fields["struc_face"].Value);
						structure.loChord = recordsetF.Fields["lo_chrd_el"].Value;
						structure.hiChord = recordsetF.Fields["hi_chrd_el"].Value;
						if (IsOfStream(recordsetF, streamName))
						{
							structList[Convert.ToString(recordsetF.Fields["xs_ln_id"].Value)] = structure;
						}
						recordsetF.MoveNext();
					}
				}
				recordsetF.Close();
				// Both calls must succeed before any target table is opened; on this early return
				// only the source connection needs closing, because the target is not open yet.
				if (!Program.CreateBlankRasplotDatabase(dbPath) || !Program.AddProfilesToRasplotDatabase(dbPath, eventList.Count))
				{
					connectionF.Close();
					return false;
				}
				Connection connection = new ConnectionClass();
				Recordset recordset = new RecordsetClass();
				connection.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath, "", "", 0);
				// One profile per event type, in Prof column order, named by its event code.
				recordset.Open("Select * From [profiles]", connection, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
				for (int i = 0; i < eventList.Count; i++)
				{
					// Rows are added in eventList order, so the n-th profile row describes column
					// Prof n.
					recordset.AddNew(Type.Missing, Type.Missing);
					recordset.Fields["profileName"].Value = eventList[i];
					recordset.Fields["frequency"].Value = GetFrequencyFromEvent(eventList[i]);
					// An event with no backwater row gets an empty string.
					recordset.Fields["backwaterElev"].Value = backwaterList.ContainsKey(eventList[i]) ? backwaterList[eventList[i]] : "";
					recordset.Fields["backwaterText"].Value = "";
					recordset.UpdateBatch();
				}
				recordset.Close();
				// One working row per L_XS row. The station goes to both rs and cumdist; the
				// structure of the same cross section gives struc ("Bridge-UP") and the chords.
				recordset.Open("Select * From [working]", connection, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
				// L_XS is read a second time so that working rows follow the same objectid order;
				// membership is tested by id against xsList.
				recordsetF.Open("Select * From L_XS Order By objectid", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordsetF.BOF && !recordsetF.EOF)
				{
					recordsetF.MoveFirst();
					while (!recordsetF.EOF)
					{
						string xsLnId = Convert.ToString(recordsetF.Fields["xs_ln_id"].Value);
						if (!xsList.Contains(xsLnId))
						{
							recordsetF.MoveNext();
							continue;
						}
						recordset.AddNew(Type.Missing, Type.Missing);
						// These are raw field values, so null source fields stay null in the
						// target.
						recordset.Fields["river"].Value = recordsetF.Fields["wtr_nm"].Value;
						recordset.Fields["rs"].Value = recordsetF.Fields["stream_stn"].Value;
						recordset.Fields["cumdist"].Value = recordsetF.Fields["stream_stn"].Value;
						recordset.Fields["minchel"].Value = recordsetF.Fields["strmbed_el"].Value;
						recordset.Fields["labelletter"].Value = recordsetF.Fields["xs_ltr"].Value;
						recordset.Fields["labeltext"].Value = recordsetF.Fields["profxs_txt"].Value;
						if (structList.ContainsKey(xsLnId))
						{
							// A cross section without a structure leaves struc and both chord
							// fields unset.
							structClass structure = structList[xsLnId];
							string struc = GetStructureFromCode(structure.structType);
							// A null face reads as an empty string, so only a non-empty face adds
							// the hyphen and suffix.
							if (structure.face != "")
							{
								struc = struc + "-" + structure.face;
							}
							recordset.Fields["struc"].Value = struc;
							recordset.Fields["lowchord"].Value = structure.loChord;
							recordset.Fields["highchord"].Value = structure.hiChord;
						}
						// Scans every kept elevation for each cross section; when two rows share a
						// section and an event, the later one is written last and wins.
						foreach (elevClass elev in elevList)
						{
							if (elev.xsLnId == xsLnId)
							{
								// IndexOf is zero-based while Prof columns start at 1, so the
								// second event found goes to Prof2.
								recordset.Fields["Prof" + (eventList.IndexOf(elev.eventType) + 1)].Value = elev.wsel;
							}
						}
						recordset.UpdateBatch();
						recordsetF.MoveNext();
					}
				}
				recordsetF.Close();
				recordset.Close();
				// Landmarks and panels are filtered by wtr_nm directly, not through xsList.
				recordset.Open("Select * From [landmark]", connection, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
				recordsetF.Open("Select * From L_Profil_Label Order By objectid", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordsetF.BOF && !recordsetF.EOF)
				{
					recordsetF.MoveFirst();
					while (!recordsetF.EOF)
					{
						if (!IsOfStream(recordsetF, streamName))
						{
							recordsetF.MoveNext();
							continue;
						}
						recordset.AddNew(Type.Missing, Type.Missing);
						recordset.Fields["CumulativeDistance"].Value = recordsetF.Fields["stream_stn"].Value;
						recordset.Fields["Elevation"].Value = recordsetF.Fields["elev"].Value;
						recordset.Fields["Text"].Value = recordsetF.Fields["descr"].Value;
						recordset.Fields["Orientation"].Value = recordsetF.Fields["orient"].Value;
						recordset.Fields["adjusted"].Value = GetAdjustedFromWord(Convert.ToString(recordsetF.Fields["adjusted"].Value));
						// Only a T, in either case, gives T; any other value, null included, gives
						// F.
						recordset.Fields["underline"].Value = (Convert.ToString(recordsetF.Fields["underline"].Value).ToUpper() == "T") ? "T" : "F";
						recordset.UpdateBatch();
						recordsetF.MoveNext();
					}
				}
				recordsetF.Close();
				recordset.Close();
				// Panel rows are copied field for field with no conversion, in objectid order.
				recordset.Open("Select * From [panel]", connection, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
				recordsetF.Open("Select * From L_Profil_Panel Order By objectid", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!recordsetF.BOF && !recordsetF.EOF)
				{
					recordsetF.MoveFirst();
					while (!recordsetF.EOF)
					{
						if (!IsOfStream(recordsetF, streamName))
						{
							recordsetF.MoveNext();
							continue;
						}
						recordset.AddNew(Type.Missing, Type.Missing);
						recordset.Fields["panel"].Value = recordsetF.Fields["panel_no"].Value;
						recordset.Fields["StartingStation"].Value = recordsetF.Fields["start_stn"].Value;
						recordset.Fields["EndingStation"].Value = recordsetF.Fields["end_stn"].Value;
						recordset.Fields["StartingElevation"].Value = recordsetF.Fields["start_elev"].Value;
						recordset.Fields["EndingElevation"].Value = recordsetF.Fields["end_elev"].Value;
						recordset.Fields["OrginX"].Value = recordsetF.Fields["origin_x"].Value;
						recordset.Fields["OrginY"].Value = recordsetF.Fields["origin_y"].Value;
						recordset.Fields["HScale"].Value = recordsetF.Fields["h_scale"].Value;
						recordset.Fields["VScale"].Value = recordsetF.Fields["v_scale"].Value;
						recordset.UpdateBatch();
						recordsetF.MoveNext();
					}
				}
				recordsetF.Close();
				recordset.Close();
				// The stream distance label is the description of the stream's L_Stn_Start row.
				string streamLabel = "";
				// Without a startId the test never matches and the label stays empty; if several
				// rows share the id, the last one wins.
				recordsetF.Open("Select * From L_Stn_Start Order By objectid", connectionF, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				while (!recordsetF.EOF)
				{
					if (startId != "" && Convert.ToString(recordsetF.Fields["start_id"].Value) == startId)
					{
						streamLabel = Convert.ToString(recordsetF.Fields["start_desc"].Value);
					}
					recordsetF.MoveNext();
				}
				recordsetF.Close();
				recordset.Open("Select * From [workheader]", connection, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
				// Each import adds exactly one workheader row, carrying the values gathered in the
				// first L_XS pass.
				recordset.AddNew(Type.Missing, Type.Missing);
				recordset.Fields["StreamName"].Value = streamName;
				recordset.Fields["StreamDistanceLabel"].Value = streamLabel;
				recordset.Fields["Unit"].Value = unit;
				recordset.Fields["VerticalDatum"].Value = verticalDatum;
				recordset.UpdateBatch();
				recordset.Close();
				connection.Close();
				connectionF.Close();
				return true;
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "importDatabase");
				return false;
			}
		}

		/// <summary>
		/// InitializeComponent never assigns components, so it stays null here and the base call
		/// does all the disposing.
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
		/// The path text boxes are disabled, so paths come only from the dialogs; the
		/// drop-down-list style limits the stream to one of the listed names.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxFirm = new System.Windows.Forms.TextBox();
			this.buttonFirm = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxRasplot = new System.Windows.Forms.TextBox();
			this.buttonRasplot = new System.Windows.Forms.Button();
			this.buttonImport = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxStream = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 13);
			this.label1.Text = "FIRM Database:";
			this.textBoxFirm.Enabled = false;
			this.textBoxFirm.Location = new System.Drawing.Point(140, 11);
			this.textBoxFirm.Name = "textBoxFirm";
			this.textBoxFirm.Size = new System.Drawing.Size(420, 20);
			this.textBoxFirm.TabIndex = 0;
			this.buttonFirm.Location = new System.Drawing.Point(571, 9);
			this.buttonFirm.Name = "buttonFirm";
			this.buttonFirm.Size = new System.Drawing.Size(51, 23);
			this.buttonFirm.TabIndex = 1;
			this.buttonFirm.Text = "Browse";
			this.buttonFirm.UseVisualStyleBackColor = true;
			this.buttonFirm.Click += new System.EventHandler(buttonFirm_Click);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(125, 13);
			this.label2.Text = "New RASPLOT Database:";
			this.textBoxRasplot.Enabled = false;
			this.textBoxRasplot.Location = new System.Drawing.Point(140, 41);
			this.textBoxRasplot.Name = "textBoxRasplot";
			this.textBoxRasplot.Size = new System.Drawing.Size(420, 20);
			this.textBoxRasplot.TabIndex = 2;
			this.buttonRasplot.Location = new System.Drawing.Point(571, 39);
			this.buttonRasplot.Name = "buttonRasplot";
			this.buttonRasplot.Size = new System.Drawing.Size(51, 23);
			this.buttonRasplot.TabIndex = 3;
			this.buttonRasplot.Text = "Browse";
			this.buttonRasplot.UseVisualStyleBackColor = true;
			this.buttonRasplot.Click += new System.EventHandler(buttonRasplot_Click);
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 74);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(43, 13);
			this.label3.Text = "Stream:";
			this.comboBoxStream.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStream.Location = new System.Drawing.Point(140, 71);
			this.comboBoxStream.Name = "comboBoxStream";
			this.comboBoxStream.Size = new System.Drawing.Size(420, 21);
			this.comboBoxStream.TabIndex = 4;
			this.buttonImport.Location = new System.Drawing.Point(275, 105);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(80, 23);
			this.buttonImport.TabIndex = 5;
			this.buttonImport.Text = "Import";
			this.buttonImport.UseVisualStyleBackColor = true;
			this.buttonImport.Click += new System.EventHandler(buttonImport_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(634, 140);
			base.Controls.Add(this.buttonImport);
			base.Controls.Add(this.comboBoxStream);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.buttonRasplot);
			base.Controls.Add(this.textBoxRasplot);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.buttonFirm);
			base.Controls.Add(this.textBoxFirm);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormImportToRasplot";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import from FIRM Database";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
