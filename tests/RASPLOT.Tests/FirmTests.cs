/*
 * Drives the program's export, import, FDT and table-view forms end to end against throwaway
 * databases, then checks the rows they leave with plain SQL. Each test builds a small source
 * database with MakeRasplotDatabase, which relies on the program's own blank-database and profile
 * creators. It then either runs Export, which copies the schema database and calls the form's
 * private ExportDatabase, or opens a form and reaches its private controls and methods through Get
 * and Call. Results come back through Rows as name-to-value maps. The static
 * Program.profileNameList is shared state: UseProfiles fills it for the FDT tests and Dispose
 * resets it, so a later test does not inherit it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace RASPLOT.Tests
{
	/// <summary>
	/// FDT report, Export to FIRM Database (with its table view) and Import from FIRM Database, run
	/// through the program's forms on a small RASPLOT database made by the program's own
	/// CreateBlankRasplotDatabase and AddProfilesToRasplotDatabase.
	/// </summary>
	public class FirmTests : IDisposable
	{
		/// <summary>
		/// Per-instance temporary folder. xUnit makes a new class instance for each test, so every
		/// test writes its databases and its firm.mdb copy into a folder of its own.
		/// </summary>
		private readonly string dir;

		public FirmTests()
		{
			// The GUID in N format (32 hex digits, no hyphens) keeps folders apart between tests
			// and runs. The file names inside, such as a.mdb and firm.mdb, repeat across tests and
			// depend on this.
			dir = Path.Combine(Path.GetTempPath(), "rasplot-firm-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Reset first because UseProfiles replaces this static list. Without the reset, a test
			// that never calls UseProfiles could see the two profiles left by an earlier one.
			Program.profileNameList = new List<ProfileNameClass>();
			// Failures are swallowed so that a locked file cannot turn a passing test into a
			// failing one. In that case the folder simply stays in the temp path.
			try { Directory.Delete(dir, true); } catch { }
		}

		// ---- helpers: SQL on the test's own side, values as parameters ----

		private static void Exec(string db, string sql, params object[] args)
		{
			// A new connection per statement means each call commits on its own, and no connection
			// stays open while the form under test uses the same file.
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + db))
			{
				cn.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, cn))
				{
					// Arguments bind by position to @p0, @p1 and so on. A null argument becomes
					// DBNull.Value because a parameter needs a database null rather than a CLR
					// null. The same @p0 may appear twice in sql, as the profile insert in the
					// codes test does, and both uses take args[0].
					for (int i = 0; i < args.Length; i++)
						cmd.Parameters.Add(new SqliteParameter("@p" + i, args[i] ?? DBNull.Value));
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Reads every row of sql into a list of maps. SQL NULL comes back as C# null, which the
		/// Assert.Null checks rely on.
		/// </summary>
		private static List<Dictionary<string, object>> Rows(string db, string sql)
		{
			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + db))
			{
				cn.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, cn))
				using (SqliteDataReader r = cmd.ExecuteReader())
				{
					while (r.Read())
					{
						// Case-insensitive keys let the asserts write Prof2 or xs_ln_id whatever
						// case the schema stores. If two columns share a name, the later one
						// overwrites the earlier one.
						Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
						for (int i = 0; i < r.FieldCount; i++)
							row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
						rows.Add(row);
					}
				}
			}
			return rows;
		}

		/// <summary>
		/// Converts whatever numeric or text value the provider returns to double, so asserts can
		/// compare with a precision of 3 decimals. A null becomes 0, so checks for missing values
		/// use Assert.Null on the raw value instead.
		/// </summary>
		private static double D(object v) { return Convert.ToDouble(v); }

		/// <summary>
		/// Reads a private instance field, such as a designer control, by name. A wrong name makes
		/// GetField return null, and the test then fails with a NullReferenceException.
		/// </summary>
		private static object Get(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		/// <summary>
		/// Invokes a private instance method, and args must match its parameters. An exception
		/// thrown inside the method arrives wrapped in a TargetInvocationException, and an
		/// overloaded name makes GetMethod throw an AmbiguousMatchException.
		/// </summary>
		private static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}

		/// <summary>
		/// Three cross sections (A at 100, a bridge face at 200, B at 300), two profiles (10% and
		/// 1% with backwater 101), floodway rows for A and B, one landmark, one panel.
		/// </summary>
		private string MakeRasplotDatabase(string name, string stream)
		{
			// The file goes into the test folder under name, so two calls in one test need
			// different names, such as a.mdb and b.mdb.
			string db = Path.Combine(dir, name);
			// Both program calls must return true before any insert. The inserts below rely on the
			// resulting tables, including the Prof1 and Prof2 columns of working.
			Assert.True(Program.CreateBlankRasplotDatabase(db));
			Assert.True(Program.AddProfilesToRasplotDatabase(db, 2));
			// The export condenses these paths into L_XS.model_id. The test expects "river.prj,
			// p01, f02, 100": the project file name, the plan and flow extensions, then the cross
			// section's rs.
			Exec(db, "INSERT INTO hecrasInfo (project, planFile, flowFile, unit) VALUES (@p0, @p1, @p2, 'US')", "C:\\m\\river.prj", "C:\\m\\river.p01", "C:\\m\\river.f02");
			// stream is also the river value of every working and floodway row below, so one FIRM
			// database can hold several streams that the import tells apart. Unit FEET is expected
			// back as len_unit FT.
			Exec(db, "INSERT INTO workheader (CommunityName, CountyName, StateName, StreamName, StreamDistanceLabel, Unit, VerticalDatum, tableName) VALUES ('Town', 'Polk', 'Iowa', @p0, 'Feet above mouth', 'FEET', 'NAVD88', 'TABLE 24')", stream);
			// Profile order gives column order. PF 1 fills Prof1 with the 10% event, and PF 2
			// fills Prof2 with the 1% event, whose backwater 101 the replacement rule compares
			// against.
			Exec(db, "INSERT INTO profiles (profileName, frequency, backwaterElev, backwaterText) VALUES ('PF 1', '10%-annual-chance', '', ''), ('PF 2', '1%-annual-chance', '101', 'BW')");
			// Cross section A has a letter and text and no structure. Its 1% value of 100.5 lies
			// below the backwater of 101.
			Exec(db, "INSERT INTO working (river, reach, rs, struc, cumdist, minchel, lowchord, highchord, labelletter, labeltext, Prof1, Prof2) VALUES (@p0, 'Main', 100, NULL, 100, 90, NULL, NULL, 'A', 'XS A', 99.0, 100.5)", stream);
			// The bridge face has no letter. Its struc "Bridge-UP" is expected to export as
			// struc_face UP, and its 1% value of 102.0, being above the backwater, is kept.
			Exec(db, "INSERT INTO working (river, reach, rs, struc, cumdist, minchel, lowchord, highchord, labelletter, labeltext, Prof1, Prof2) VALUES (@p0, 'Main', 200, 'Bridge-UP', 200, 91, 104, 106, '', '', 100.0, 102.0)", stream);
			// Cross section B's 1% value of 101.0 equals the backwater, which exercises the
			// at-or-below case.
			Exec(db, "INSERT INTO working (river, reach, rs, struc, cumdist, minchel, lowchord, highchord, labelletter, labeltext, Prof1, Prof2) VALUES (@p0, 'Main', 300, NULL, 300, 92, NULL, NULL, 'B', '', 100.2, 101.0)", stream);
			// Floodway data exists only for A and B, and only at PF 2, so the bridge and every 10%
			// elevation row get null floodway fields. For A, elev_diff 0.3 is 100.84 minus 100.54.
			Exec(db, "INSERT INTO floodway (River, Reach, RS, Struc, Profile, wsElev, leftStaEff, rightStaEff, Regulatory, width, area, velocity, elev_diff, elev_with_fw, elev_without_fw) VALUES (@p0, 'Main', 100, '', 'PF 2', 100.5, 10, 250, 100.54, 240.4, 1234.6, 2.34, 0.3, 100.84, 100.54)", stream);
			// B's stored increase is 0.5, although 102.47 minus 101.93 gives 0.54. The report test
			// still expects 0.6 for B.
			Exec(db, "INSERT INTO floodway (River, Reach, RS, Struc, Profile, wsElev, leftStaEff, rightStaEff, Regulatory, width, area, velocity, elev_diff, elev_with_fw, elev_without_fw) VALUES (@p0, 'Main', 300, '', 'PF 2', 101.0, 20, 260, 101.93, 180.0, 900.2, 3.16, 0.5, 102.47, 101.93)", stream);
			// adjusted "L" is expected as "LEFT" in L_Profil_Label and comes back as "L" on
			// import.
			Exec(db, "INSERT INTO landmark (CumulativeDistance, Elevation, Text, Orientation, adjusted, underline) VALUES (150, 105, 'Main St', 'H', 'L', 'T')");
			// One panel spans stations 0 to 400 and elevations 80 to 120. Its panel number 1 is
			// expected as fis_pan_no.
			Exec(db, "INSERT INTO panel (panel, StartingStation, EndingStation, StartingElevation, EndingElevation, OrginX, OrginY, HScale, VScale) VALUES (1, 0, 400, 80, 120, 0, 0, 1000, 10)");
			return db;
		}

		/// <summary>
		/// The export as the form runs it: the target is a copy of FIRM_DB_SCHEMA.mdb (as its Browse
		/// makes it), the sources are the list box items in order.
		/// </summary>
		private string Export(params string[] sources)
		{
			// A fixed name means one export per test is assumed. The copy overwrites any earlier
			// file with that name.
			string firm = Path.Combine(dir, "firm.mdb");
			// A fresh copy of the program's schema database each time keeps rows from an earlier
			// export out of the results.
			File.Copy(Program.sysDbPathAppendixL, firm, true);
			using (FormExportToFirm form = new FormExportToFirm())
			{
				((TextBox)Get(form, "textBoxInFile")).Text = firm;
				// Sources are added in the order given. The drag test shows that this list order
				// decides which stream's rows get the lower ids.
				foreach (string s in sources)
					((ListBox)Get(form, "listBoxRasplot")).Items.Add(s);
				// Calls the private export directly, without showing the form or using its
				// dialogs.
				Assert.True((bool)Call(form, "ExportDatabase"));
			}
			return firm;
		}

		// ---- one test per job ----

		[Fact]
		public void ExportWritesTheSevenAppendixLTables()
		{
			// One stream exported, then each of the seven tables checked in turn.
			string firm = Export(MakeRasplotDatabase("a.mdb", "Test Creek"));

			List<Dictionary<string, object>> xs = Rows(firm, "SELECT * FROM L_XS ORDER BY objectid");
			// One L_XS row per working row, the bridge face included, with ids 1 to 3 in row
			// order.
			Assert.Equal(3, xs.Count);
			Assert.Equal(new[] { "1", "2", "3" }, xs.ConvertAll(r => Convert.ToString(r["xs_ln_id"])).ToArray());
			Assert.Equal("A", xs[0]["xs_ltr"]);
			// The lettered section and the bridge face receive different xs_ln_typ codes.
			Assert.Equal("1010", xs[0]["xs_ln_typ"]);
			Assert.Equal("1020", xs[1]["xs_ln_typ"]);
			Assert.Equal("Test Creek", xs[0]["wtr_nm"]);
			Assert.Equal(90, D(xs[0]["strmbed_el"]), 3);
			Assert.Equal("river.prj, p01, f02, 100", xs[0]["model_id"]);
			Assert.Equal("FT", xs[0]["len_unit"]);
			Assert.Equal("NAVD88", xs[0]["v_datum"]);
			Assert.Equal("XS A", xs[0]["profxs_txt"]);
			// start_id 1 refers to the single L_Stn_Start row written for this stream.
			Assert.Equal("1", Convert.ToString(xs[0]["start_id"]));

			List<Dictionary<string, object>> elev = Rows(firm, "SELECT * FROM L_XS_Elev ORDER BY objectid");
			// Six rows, one per cross section per profile, with 10% and 1% alternating within each
			// section.
			Assert.Equal(6, elev.Count);
			Assert.Equal(new[] { "10pct", "01pct", "10pct", "01pct", "10pct", "01pct" }, elev.ConvertAll(r => (string)r["event_typ"]).ToArray());
			// elev[1] is A at 1%, which has a floodway row, so its values are copied from that
			// row. elev[0], A at 10%, has none.
			Assert.Equal(240.4, D(elev[1]["fw_width"]), 3);
			Assert.Equal(1234.6, D(elev[1]["xs_area"]), 3);
			Assert.Equal(2.34, D(elev[1]["velocity"]), 3);
			Assert.Equal(100.84, D(elev[1]["wsel_fldwy"]), 3);
			Assert.Equal(100.54, D(elev[1]["wsel_wofwy"]), 3);
			Assert.Equal(0.3, D(elev[1]["wsel_incrs"]), 3);
			Assert.Equal("1020", elev[1]["area_unit"]);
			Assert.Null(elev[0]["fw_width"]);
			Assert.Equal(Convert.ToString(elev[0]["objectid"]), Convert.ToString(elev[0]["xs_elev_id"]));

			List<Dictionary<string, object>> st = Rows(firm, "SELECT * FROM L_XS_Struct");
			// Only the working row with a struc value becomes a structure, linked by its xs_ln_id
			// of 2.
			Assert.Single(st);
			Assert.Equal("2", Convert.ToString(st[0]["xs_ln_id"]));
			Assert.Equal("1001", st[0]["struct_typ"]);
			Assert.Equal("UP", st[0]["struc_face"]);
			Assert.Equal(104, D(st[0]["lo_chrd_el"]), 3);
			Assert.Equal(106, D(st[0]["hi_chrd_el"]), 3);

			List<Dictionary<string, object>> label = Rows(firm, "SELECT * FROM L_Profil_Label");
			Assert.Single(label);
			Assert.Equal("Main St", label[0]["descr"]);
			Assert.Equal("LEFT", label[0]["adjusted"]);
			Assert.Equal("T", label[0]["underline"]);

			List<Dictionary<string, object>> bw = Rows(firm, "SELECT * FROM L_Profil_Bkwtr_El");
			// Only PF 2 has a backwater, so exactly one row is written, with the 01pct code.
			Assert.Single(bw);
			Assert.Equal("01pct", bw[0]["event_typ"]);
			Assert.Equal(101, D(bw[0]["bkwtr_wsel"]), 3);

			List<Dictionary<string, object>> start = Rows(firm, "SELECT * FROM L_Stn_Start");
			Assert.Single(start);
			Assert.Equal("Feet above mouth", start[0]["start_desc"]);

			List<Dictionary<string, object>> panel = Rows(firm, "SELECT * FROM L_Profil_Panel");
			Assert.Single(panel);
			Assert.Equal(400, D(panel[0]["end_stn"]), 3);
			Assert.Equal(120, D(panel[0]["end_elev"]), 3);
			Assert.Equal("1", Convert.ToString(panel[0]["fis_pan_no"]));
		}

		[Fact]
		public void ImportBuildsARasplotDatabaseFromTheFirmDatabase()
		{
			// Two streams in one FIRM database: Mill Brook first, with a third profile, its own
			// backwater and its own distance label, then Test Creek.
			string mill = MakeRasplotDatabase("b.mdb", "Mill Brook");
			// Mill Brook gets a third profile column holding the 1% values plus 1. Import can then
			// be checked to bring back only Test Creek's two profiles.
			Exec(mill, "ALTER TABLE working ADD Prof3 REAL");
			Exec(mill, "UPDATE working SET Prof3 = Prof2 + 1");
			Exec(mill, "INSERT INTO profiles (profileName, frequency, backwaterElev, backwaterText) VALUES ('PF 3', '0.2%-annual-chance', '', '')");
			// Mill Brook's backwater 105 and its distance label differ from Test Creek's, so any
			// leak would show in the imported profiles or header.
			Exec(mill, "UPDATE profiles SET backwaterElev = '105' WHERE profileName = 'PF 2'");
			Exec(mill, "UPDATE workheader SET StreamDistanceLabel = 'Miles above dam'");
			// Mill Brook is exported first, so its rows lead the FIRM tables and Test Creek's
			// follow with higher ids.
			string firm = Export(mill, MakeRasplotDatabase("a.mdb", "Test Creek"));
			string db = Path.Combine(dir, "imported.mdb");
			using (FormImportToRasplot form = new FormImportToRasplot())
			{
				// The stream list is filled from the FIRM database with nothing selected, which is
				// why Text is still empty.
				Call(form, "ListStreams", firm);
				ComboBox streams = (ComboBox)Get(form, "comboBoxStream");
				string[] names = new string[streams.Items.Count];
				streams.Items.CopyTo(names, 0);
				Assert.Equal(new[] { "Mill Brook", "Test Creek" }, names);
				Assert.Equal("", streams.Text);
				// Selecting the item sets the combo box's Text, which is then passed as the stream
				// to import.
				streams.SelectedItem = "Test Creek";
				// The import writes to a new file, and CheckDatabase then requires it to pass as a
				// RASPLOT database.
				Assert.True((bool)Call(form, "ImportDatabase", firm, db, streams.Text));
			}
			Assert.True(Program.CheckDatabase(db, "RASPLOT"));

			List<Dictionary<string, object>> profiles = Rows(db, "SELECT * FROM profiles ORDER BY ID");
			Assert.Equal(2, profiles.Count);
			Assert.Equal("10%-annual-chance", profiles[0]["frequency"]);
			Assert.Equal("1%-annual-chance", profiles[1]["frequency"]);
			Assert.Equal("", profiles[0]["backwaterElev"]);
			// The cast to string shows that backwaterElev comes back as text. Test Creek's 101
			// arrives, not Mill Brook's 105.
			Assert.Equal(101, double.Parse((string)profiles[1]["backwaterElev"]), 3);

			List<Dictionary<string, object>> working = Rows(db, "SELECT * FROM working ORDER BY ID");
			Assert.Equal(3, working.Count);
			Assert.Equal(new double[] { 100, 200, 300 }, working.ConvertAll(r => D(r["cumdist"])).ToArray());
			Assert.Equal(100, D(working[0]["rs"]), 3);
			Assert.Equal("A", working[0]["labelletter"]);
			Assert.Equal("XS A", working[0]["labeltext"]);
			Assert.Equal(90, D(working[0]["minchel"]), 3);
			Assert.Equal("Bridge-UP", working[1]["struc"]);
			Assert.Equal(104, D(working[1]["lowchord"]), 3);
			Assert.Equal(106, D(working[1]["highchord"]), 3);
			// A cross section without a structure gets a null struc, not an empty string.
			Assert.Null(working[0]["struc"]);
			Assert.Equal(99.0, D(working[0]["Prof1"]), 3);
			// No Prof3 column exists, so Mill Brook's third profile did not leak into the imported
			// working table.
			Assert.False(working[0].ContainsKey("Prof3"));
			// The export wrote the backwater elevation over the computed 100.5.
			Assert.Equal(101.0, D(working[0]["Prof2"]), 3);
			// The bridge's 102.0 was above the backwater and is imported unchanged.
			Assert.Equal(102.0, D(working[1]["Prof2"]), 3);

			List<Dictionary<string, object>> header = Rows(db, "SELECT * FROM workheader");
			Assert.Single(header);
			Assert.Equal("Test Creek", header[0]["StreamName"]);
			Assert.Equal("FEET", header[0]["Unit"]);
			Assert.Equal("NAVD88", header[0]["VerticalDatum"]);
			// This is Test Creek's own label, not Mill Brook's "Miles above dam".
			Assert.Equal("Feet above mouth", header[0]["StreamDistanceLabel"]);

			List<Dictionary<string, object>> landmark = Rows(db, "SELECT * FROM landmark");
			Assert.Single(landmark);
			Assert.Equal("Main St", landmark[0]["Text"]);
			// The export's "LEFT" maps back to "L".
			Assert.Equal("L", landmark[0]["adjusted"]);
			Assert.Equal("T", landmark[0]["underline"]);

			List<Dictionary<string, object>> panel = Rows(db, "SELECT * FROM panel");
			Assert.Single(panel);
			Assert.Equal(400, D(panel[0]["EndingStation"]), 3);
			Assert.Equal(120, D(panel[0]["EndingElevation"]), 3);
			Assert.Equal(1000, D(panel[0]["HScale"]), 3);
		}

		/// <summary>The program's profile list as the open database gives it: 1% with backwater 101.</summary>
		private static void UseProfiles()
		{
			// Replaces the shared static list that the FDT form reads, and Dispose clears it after
			// the test.
			Program.profileNameList = new List<ProfileNameClass>();
			Program.profileNameList.Add(new ProfileNameClass { profileName = "PF 1", profileNo = 0, frequency = "10%-annual-chance", backwaterElev = "" });
			Program.profileNameList.Add(new ProfileNameClass { profileName = "PF 2", profileNo = 1, frequency = "1%-annual-chance", backwaterElev = "101" });
		}

		[Fact]
		public void FdtSavesNotesAndRebuildsPageAndPrinttableThatTheReportShows()
		{
			string db = MakeRasplotDatabase("a.mdb", "Test Creek");
			UseProfiles();
			// Showing the form and pumping messages lets its load fill the grids before the test
			// reads them.
			using (FormFDT form = new FormFDT(db))
			{
				form.Show();
				Application.DoEvents();
				DataGridView noteText = (DataGridView)Get(form, "dataGridViewNoteText");
				DataGridView noteField = (DataGridView)Get(form, "dataGridViewNoteField");
				DataGridView floodway = (DataGridView)Get(form, "dataGridViewFloodway");
				// No note rows are inserted here, so these counts come from the created database.
				// The two floodway rows are those of A and B; the bridge has none.
				Assert.Equal(4, noteText.RowCount);
				Assert.Equal(9, noteField.RowCount);
				Assert.Equal(2, floodway.RowCount);
				// The grid rounds: distance 100, width 240, area 1235, velocity 2.3; regulatory
				// 100.5 is raised to the 1% backwater 101.
				Assert.Equal("A", floodway.Rows[0].Cells[1].Value);
				// Column 7 holds area, 9 velocity and 11 regulatory.
				Assert.Equal("1235", floodway.Rows[0].Cells[7].Value);
				Assert.Equal("2.3", floodway.Rows[0].Cells[9].Value);
				Assert.Equal("101", floodway.Rows[0].Cells[11].Value);

				// Edits go straight into the cells: note 1's text, the note number of the Distance
				// field, and a width note of 2 for B in column 6.
				noteText.Rows[0].Cells[1].Value = "Feet above mouth";
				noteField.Rows[1].Cells[1].Value = "1";
				floodway.Rows[1].Cells[6].Value = "2";
				((TextBox)Get(form, "textBoxTableName")).Text = "TABLE 5";
				// The save must return true. The asserts below then check notes, table name, page
				// and printtable in the file itself.
				Assert.True((bool)Call(form, "UpdateDatabase"));
				form.Close();
			}

			Assert.Equal("Feet above mouth", Rows(db, "SELECT noteText FROM noteText WHERE noteNumber = '1'")[0]["noteText"]);
			Assert.Equal("1", Rows(db, "SELECT noteNumber FROM noteField WHERE fieldName = 'Distance'")[0]["noteNumber"]);
			Assert.Equal("TABLE 5", Rows(db, "SELECT tableName FROM workheader")[0]["tableName"]);
			List<Dictionary<string, object>> page = Rows(db, "SELECT * FROM page");
			Assert.Single(page);
			Assert.Equal("1", page[0]["note1"]);
			Assert.Equal("Feet above mouth", page[0]["note1_text"]);
			Assert.Equal("1", page[0]["distance_note"]);
			Assert.Equal("TABLE 5", page[0]["tbName"]);
			// commName joins the header's county and state, so "Polk" and "Iowa" give "Polk,
			// Iowa".
			Assert.Equal("Polk, Iowa", page[0]["commName"]);
			List<Dictionary<string, object>> print = Rows(db, "SELECT * FROM printtable");
			Assert.Equal(2, print.Count);
			Assert.Equal("A", print[0]["letter"]);
			Assert.Equal(101, D(print[0]["regulatory"]), 3);
			Assert.Equal("B", print[1]["letter"]);
			// B's width note comes from the edited grid cell.
			Assert.Equal("2", print[1]["width_note"]);

			// The report reads the rebuilt tables. The datum and unit arguments appear in the
			// column headers, as the "(FEET NAVD88)" check shows.
			using (FormCrystalReport report = new FormCrystalReport(db, "NAVD88", false, "FEET"))
			{
				report.Show();
				Application.DoEvents();
				DataGridView table = (DataGridView)Get(report, "dataGridViewTable");
				Assert.Equal(2, table.RowCount);
				// For A, regulatory is the backwater 101. Without-floodway 100.54 shows as 100.5,
				// with-floodway 100.84 as 100.8, and the increase as 0.3.
				Assert.Equal(new object[] { "A", "100", "240", "1235", "2.3", "101", "100.5", "100.8", "0.3" }, RowValues(table, 0));
				// For B, width 180 carries its note as "180 (2)". Area 900.2 shows as 900 and
				// velocity 3.16 as 3.2. The increase 0.6 matches 102.5 minus 101.9, the rounded
				// with and without values, rather than the stored 0.5.
				Assert.Equal(new object[] { "B", "300", "180 (2)", "900", "3.2", "101.9", "101.9", "102.5", "0.6" }, RowValues(table, 1));
				// The Distance field's note number 1 appears in its header.
				Assert.Equal("DISTANCE (1)", table.Columns[1].HeaderText);
				Assert.Contains("(FEET NAVD88)", table.Columns[5].HeaderText);
				Assert.Contains("Feet above mouth", ((Label)Get(report, "labelNotes")).Text);
				Assert.Contains("TABLE 5", ((Label)Get(report, "labelFooter")).Text);
				report.Close();
			}
		}

		/// <summary>
		/// Values the database may lack: A has no regulatory elevation (the 1% backwater is set), B an
		/// increase but no with-floodway elevation, C a station longer than the grid shows, so its
		/// null notes are not written from the grid; and fewer notes and note fields than the page has.
		/// </summary>
		[Fact]
		public void FdtLoadsAndSavesRowsWithMissingValues()
		{
			string db = MakeRasplotDatabase("a.mdb", "Test Creek");
			Exec(db, "UPDATE floodway SET Regulatory = NULL, elev_diff = NULL WHERE RS = 100");
			Exec(db, "UPDATE floodway SET elev_with_fw = NULL WHERE RS = 300");
			// C has only a distance and a letter. Its floodway row stores regulatory 99, below the
			// 1% backwater of 101, and null in every note column.
			Exec(db, "INSERT INTO working (river, reach, rs, cumdist, labelletter) VALUES ('Test Creek', 'Main', 123456.78, 400, 'C')");
			Exec(db, "INSERT INTO floodway (River, Reach, RS, Regulatory, letter_note, distance_note, width_note, area_note, velocity_note, regulatory_note, withoutfloodway_note, withfloodway_note, increase_note) VALUES ('Test Creek', 'Main', 123456.78, 99, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL)");
			// Removing note 4 and the Increase field leaves fewer notes and fields than the page
			// holds. The save must still write exactly one page row.
			Exec(db, "DELETE FROM noteText WHERE noteNumber = '4'");
			Exec(db, "DELETE FROM noteField WHERE fieldName = 'Increase'");
			UseProfiles();
			// The assert on messages.Text below requires it to be empty after load, save and
			// close.
			using (HecRasTests.MessageBoxCatcher messages = new HecRasTests.MessageBoxCatcher())
			using (FormFDT form = new FormFDT(db))
			{
				form.Show();
				Application.DoEvents();
				DataGridView floodway = (DataGridView)Get(form, "dataGridViewFloodway");
				Assert.Equal(3, floodway.RowCount);
				// A's missing regulatory shows as an empty cell, not 0 and not the backwater.
				Assert.Equal("", floodway.Rows[0].Cells[11].Value);
				// B's cell in column 17 is empty where its stored value is null.
				Assert.Equal("", floodway.Rows[1].Cells[17].Value);
				Assert.True((bool)Call(form, "UpdateDatabase"));
				form.Close();
				Assert.Equal("", messages.Text);
			}
			Assert.Single(Rows(db, "SELECT * FROM page"));
			List<Dictionary<string, object>> print = Rows(db, "SELECT * FROM printtable");
			Assert.Equal(3, print.Count);
			Assert.Null(print[0]["regulatory"]);
			// The third row, stored at 99, comes back as the backwater 101. A's null regulatory
			// stays null and is not raised.
			Assert.Equal(101, D(print[2]["regulatory"]), 3);
		}

		/// <summary>A load that fails (here the floodway query) leaves the database as it was on close.</summary>
		[Fact]
		public void FdtThatFailsToLoadSavesNothingOnClose()
		{
			string db = MakeRasplotDatabase("a.mdb", "Test Creek");
			// The existing page and printtable rows act as markers: if closing rebuilt either
			// table, these rows would change.
			Exec(db, "ALTER TABLE floodway DROP COLUMN increase_note");
			Exec(db, "INSERT INTO page (pageNum, note1) VALUES (1, '1')");
			Exec(db, "INSERT INTO printtable (letter) VALUES ('A')");
			using (HecRasTests.MessageBoxCatcher messages = new HecRasTests.MessageBoxCatcher())
			using (FormFDT form = new FormFDT(db))
			{
				form.Show();
				Application.DoEvents();
			}
			Assert.Equal("1", Rows(db, "SELECT note1 FROM page")[0]["note1"]);
			Assert.Single(Rows(db, "SELECT * FROM printtable"));
		}

		/// <summary>
		/// Copies one grid row's cell values in column order, so a whole row can be compared with a
		/// single array assert.
		/// </summary>
		private static object[] RowValues(DataGridView grid, int row)
		{
			object[] values = new object[grid.ColumnCount];
			for (int i = 0; i < values.Length; i++)
				values[i] = grid.Rows[row].Cells[i].Value;
			return values;
		}

		[Fact]
		public void TableViewListsTheFirmTablesAndShowsTheRowsOfTheChosenOne()
		{
			string firm = Export(MakeRasplotDatabase("a.mdb", "Test Creek"));
			using (FormRasplotTable view = new FormRasplotTable(firm, "APPENDEX-L Database", true))
			{
				view.Show();
				Application.DoEvents();
				ComboBox tables = (ComboBox)Get(view, "comboBoxTable");
				// Seven tables are listed, the same seven that the export test reads.
				Assert.Equal(7, tables.Items.Count);
				// Choosing a table fills the rows grid, which shows the three exported cross
				// sections for L_XS.
				tables.SelectedItem = "L_XS";
				DataGridView rows = (DataGridView)Get(view, "dataGridViewRows");
				Assert.Equal(3, rows.RowCount);
				// The third argument true makes the header comparison ignore case.
				Assert.Equal("xs_ln_id", rows.Columns[1].HeaderText, true);
				view.Close();
			}
		}

		[Fact]
		public void DraggingASourceDatabaseChangesTheExportNumbering()
		{
			string first = MakeRasplotDatabase("a.mdb", "First Creek");
			string second = MakeRasplotDatabase("b.mdb", "Second Creek");
			string firm = Path.Combine(dir, "firm.mdb");
			File.Copy(Program.sysDbPathAppendixL, firm, true);
			using (FormExportToFirm form = new FormExportToFirm())
			{
				// The form is shown so that the list box has real item rectangles to aim the mouse
				// coordinates at.
				form.Show();
				Application.DoEvents();
				ListBox list = (ListBox)Get(form, "listBoxRasplot");
				list.Items.Add(first);
				list.Items.Add(second);
				Application.DoEvents();
				// Press on the second item, release over the first.
				System.Drawing.Rectangle from = list.GetItemRectangle(1);
				System.Drawing.Rectangle to = list.GetItemRectangle(0);
				// OnMouseDown and OnMouseUp are protected on Control, so reflection calls them to
				// press on item 1 and release over item 0. The assert then expects the pressed
				// item to have moved to the drop position.
				MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
				MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
				// The offset of 2 pixels puts each point inside its item's rectangle, away from
				// the border.
				down.Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, from.X + 2, from.Y + 2, 0) });
				up.Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, to.X + 2, to.Y + 2, 0) });
				Assert.Equal(new object[] { second, first }, new object[] { list.Items[0], list.Items[1] });

				((TextBox)Get(form, "textBoxInFile")).Text = firm;
				Assert.True((bool)Call(form, "ExportDatabase"));
				form.Close();
			}
			List<Dictionary<string, object>> xs = Rows(firm, "SELECT * FROM L_XS ORDER BY objectid");
			// Second Creek now comes first and takes ids 1 to 3. First Creek's sections take 4 to
			// 6, and its start row gets id 2.
			Assert.Equal(6, xs.Count);
			Assert.Equal("Second Creek", xs[0]["wtr_nm"]);
			Assert.Equal("First Creek", xs[3]["wtr_nm"]);
			Assert.Equal("4", Convert.ToString(xs[3]["xs_ln_id"]));
			Assert.Equal("2", Convert.ToString(xs[3]["start_id"]));
		}

		// ---- the rules the jobs rest on ----

		/// <summary>
		/// Every frequency key of the program's list maps to its event code on export and back to
		/// the same key on import; units and datum the same way.
		/// </summary>
		[Fact]
		public void EventUnitAndDatumCodesMapBothWays()
		{
			// These frequencies pair by index with the event codes on the next line.
			string[] frequencies = { "100%-annual-chance", "50%-annual-chance", "20%-annual-chance", "10%-annual-chance", "4%-annual-chance", "2%-annual-chance", "1%+-annual-chance", "1%-annual-chance", "0.2%-annual-chance", "1%-annual-chance-future-condition" };
			string[] codes = { "100pct", "50pct", "20pct", "10pct", "04pct", "02pct", "01plus", "01pct", "0_2pct", "01pctfut" };
			string db = Path.Combine(dir, "codes.mdb");
			Assert.True(Program.CreateBlankRasplotDatabase(db));
			// One profile column per frequency, ten in all.
			Assert.True(Program.AddProfilesToRasplotDatabase(db, frequencies.Length));
			// METERS and NGVD29 exercise a unit and datum other than those of MakeRasplotDatabase.
			Exec(db, "INSERT INTO workheader (StreamName, Unit, VerticalDatum) VALUES ('Creek', 'METERS', 'NGVD29')");
			// Each ProfN holds N, so after the round trip each value can be checked to have kept
			// its column.
			Exec(db, "INSERT INTO working (river, reach, rs, cumdist, minchel, Prof1, Prof2, Prof3, Prof4, Prof5, Prof6, Prof7, Prof8, Prof9, Prof10) VALUES ('Creek', 'Main', 10, 10, 1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10)");
			foreach (string f in frequencies)
				Exec(db, "INSERT INTO profiles (profileName, frequency, backwaterElev) VALUES (@p0, @p0, '')", f);

			string firm = Export(db);
			List<Dictionary<string, object>> elev = Rows(firm, "SELECT * FROM L_XS_Elev ORDER BY objectid");
			// With a single cross section, the ten rows come in profile order and must equal the
			// codes array exactly.
			Assert.Equal(codes, elev.ConvertAll(r => (string)r["event_typ"]).ToArray());
			Assert.Equal("M", elev[0]["len_unit"]);
			Assert.Equal("NGVD29", elev[0]["v_datum"]);
			// elev[7] is the 1% row. In meters its area_unit is 1030, where the feet database gave
			// 1020.
			Assert.Equal("1030", elev[7]["area_unit"]);

			string back = Path.Combine(dir, "back.mdb");
			using (FormImportToRasplot form = new FormImportToRasplot())
			{
				// Imports by naming the stream directly, without listing streams first.
				Assert.True((bool)Call(form, "ImportDatabase", firm, back, "Creek"));
			}
			Assert.Equal(frequencies, Rows(back, "SELECT frequency FROM profiles ORDER BY ID").ConvertAll(r => (string)r["frequency"]).ToArray());
			Assert.Equal("METERS", Rows(back, "SELECT Unit FROM workheader")[0]["Unit"]);
			Dictionary<string, object> row = Rows(back, "SELECT * FROM working")[0];
			// ProfN must come back as N for every column from 1 to 10.
			for (int i = 1; i <= 10; i++)
				Assert.Equal(i, D(row["Prof" + i]), 3);
		}

		/// <summary>
		/// A computed elevation at or below the profile's backwater elevation is replaced by it
		/// (calc_wo_bw "F"); above it, the computed one stays ("T"). wsel_reg follows the 1% row.
		/// </summary>
		[Fact]
		public void BackwaterElevationReplacesComputedElevationsAtOrBelowIt()
		{
			string firm = Export(MakeRasplotDatabase("a.mdb", "Test Creek"));
			List<Dictionary<string, object>> elev = Rows(firm, "SELECT * FROM L_XS_Elev WHERE event_typ = '01pct' ORDER BY objectid");
			// computed 100.5 < 101, 102.0 > 101, 101.0 = 101
			Assert.Equal(new[] { 101.0, 102.0, 101.0 }, elev.ConvertAll(r => Math.Round(D(r["wsel"]), 3)).ToArray());
			Assert.Equal(new[] { "F", "T", "F" }, elev.ConvertAll(r => (string)r["calc_wo_bw"]).ToArray());
			List<Dictionary<string, object>> other = Rows(firm, "SELECT * FROM L_XS_Elev WHERE event_typ = '10pct' ORDER BY objectid");
			// The 10% profile has no backwater, so every one of its rows keeps "T".
			Assert.All(other, r => Assert.Equal("T", r["calc_wo_bw"]));
			List<Dictionary<string, object>> xs = Rows(firm, "SELECT * FROM L_XS ORDER BY objectid");
			// The expected wsel_reg values are the replaced 1% values: 101, 102 and 101.
			Assert.Equal(new[] { 101.0, 102.0, 101.0 }, xs.ConvertAll(r => Math.Round(D(r["wsel_reg"]), 3)).ToArray());
		}
	}
}
