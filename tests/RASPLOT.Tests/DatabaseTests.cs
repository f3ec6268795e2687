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
	/// The database jobs: Create Blank Database, Convert Old RASPLOT Database, Open RASPLOT Database
	/// (the recent-file item), the Edit Profile button face, Close, and the profile, landmark and
	/// floodway table editors; then the rules they rest on.
	/// </summary>
	public class DatabaseTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own directory.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "rasplot-db-" + Guid.NewGuid().ToString("N"));

		public DatabaseTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Only IOException is swallowed during cleanup.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		// Old-layout database (names with spaces), two profiles, as the converter reads it.
		private const string OldSchema = @"
CREATE TABLE [working]([river] TEXT,[reach] TEXT,[river station] REAL,[structure] TEXT,[length chnl] REAL,[cum dist] REAL,
 [min ch el] REAL,[low chord] REAL,[high chord] REAL,[label letter] TEXT,[label text] TEXT,[prof 1] REAL,[prof 2] REAL);
CREATE TABLE [work header]([community name] TEXT,[county name] TEXT,[state name] TEXT,[stream name] TEXT,
 [stream distance label] TEXT,[starting] REAL,[ending] REAL,[Horizontal Scale] REAL,[Vertical Scale] REAL);
CREATE TABLE [panel]([panel] INTEGER,[Starting Station] REAL,[Ending Station] REAL,[Starting Elevation] REAL,
 [Ending Elevation] REAL,[Orgin X] REAL,[Orgin Y] REAL,[HScale] REAL,[VScale] REAL);
CREATE TABLE [landmark]([Cumulative Distance] REAL,[Elevation] REAL,[Text] TEXT,[Orientation] TEXT,[adjusted] TEXT,[underline] INTEGER);
CREATE TABLE [backwater]([prof] TEXT,[elev] REAL,[text] TEXT);
INSERT INTO [working] VALUES ('Creek','Upper',100,'',0,0,90,NULL,NULL,'A','',95.5,96.25),
 ('Creek','Upper',600,'',500,500,91,NULL,NULL,'B','',96,97),('Creek','Upper',1100,'',500,1000,92,NULL,NULL,'C','',97,98);
INSERT INTO [work header] VALUES ('Town','County','ST','Creek','Distance above mouth',0,1100,100,10);
INSERT INTO [panel] VALUES (1,0,1100,85,105,0,0,100,10);
INSERT INTO [landmark] VALUES (500,100,'ROAD','H','L',1);
INSERT INTO [backwater] VALUES ('1',99.5,'BACKWATER'),('2',100.5,'');
";

		private static void Run(string path, string sql)
		{
			using (SqliteConnection db = new SqliteConnection("Data Source=" + path))
			{
				db.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, db))
					cmd.ExecuteNonQuery();
			}
		}

		private static List<object[]> Rows(string path, string sql)
		{
			List<object[]> rows = new List<object[]>();
			// FailIfMissing stops a read at a wrong path from creating an empty file.
			using (SqliteConnection db = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True"))
			{
				db.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, db))
				using (SqliteDataReader r = cmd.ExecuteReader())
					while (r.Read())
					{
						object[] row = new object[r.FieldCount];
						r.GetValues(row);
						rows.Add(row);
					}
			}
			return rows;
		}

		private static List<string> Columns(string path, string table)
		{
			List<string> names = new List<string>();
			// In table_info, column 1 is the name and column 2 the declared type, giving entries
			// such as "Prof1 REAL".
			foreach (object[] row in Rows(path, "PRAGMA table_info([" + table + "])"))
				names.Add((string)row[1] + " " + (string)row[2]);
			return names;
		}

		private static T Field<T>(object owner, string name)
		{
			// This reads a private instance field. A wrong name makes GetField return null, and
			// the call then throws.
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		// A RASPLOT database the program made: a blank one, filled from the old-layout file.
		private string ConvertedDatabase()
		{
			string oldPath = Path.Combine(dir, "old.mdb");
			string newPath = Path.Combine(dir, "creek.mdb");
			// The old file must pass the old-layout check before the blank target is made and
			// filled.
			Run(oldPath, OldSchema);
			Assert.True(Program.CheckDatabaseForOldRasplot(oldPath));
			Assert.True(Program.CreateBlankRasplotDatabase(newPath));
			Assert.True(Program.ConvertOldRasplotDatabase(oldPath, newPath));
			return newPath;
		}

		private static void Pump()
		{
			// Several passes, so messages posted while handling earlier ones also run.
			for (int i = 0; i < 5; i++)
				Application.DoEvents();
		}

		// ---- the jobs ----

		[Fact]
		public void CreateBlankDatabaseMakesARasplotFileWithProfileColumns()
		{
			string path = Path.Combine(dir, "blank.mdb");
			Assert.True(Program.CreateBlankRasplotDatabase(path));
			// Three profiles give Prof1 to Prof3.
			Assert.True(Program.AddProfilesToRasplotDatabase(path, 3));

			Assert.True(Program.CheckDatabase(path, "RASPLOT"));
			List<string> cols = Columns(path, "working");
			Assert.Contains("Prof1 REAL", cols);
			Assert.Contains("Prof3 REAL", cols);
			// A blank RASPLOT database carries none of these tables.
			Assert.Empty(Rows(path, "SELECT name FROM sqlite_master WHERE name IN ('GR','HecrasOutput','waterelevation')"));
			Assert.Equal(4, Rows(path, "SELECT * FROM noteText").Count);
		}

		[Fact]
		public void ConvertOldDatabaseCopiesEveryTable()
		{
			string path = ConvertedDatabase();

			Assert.True(Program.CheckDatabase(path, "RASPLOT"));
			List<object[]> working = Rows(path, "SELECT rs, labelletter, Prof1, Prof2, ID FROM working ORDER BY ID");
			Assert.Equal(3, working.Count);
			Assert.Equal(100f, working[0][0]);
			Assert.Equal(96.25f, working[0][3]);
			Assert.Equal("C", working[2][1]);
			Assert.Equal("Town", Rows(path, "SELECT CommunityName FROM workheader")[0][0]);
			Assert.Equal(1100f, Rows(path, "SELECT EndingStation FROM panel")[0][0]);
			// The old integer underline becomes the text "T".
			Assert.Equal("T", Rows(path, "SELECT underline FROM landmark")[0][0]);
			List<object[]> profiles = Rows(path, "SELECT profileName, backwaterElev, backwaterText FROM profiles ORDER BY ID");
			Assert.Equal(2, profiles.Count);
			Assert.Equal("Profile 1", profiles[0][0]);
			// The backwater elevation is kept as text.
			Assert.Equal("99.5", profiles[0][1]);
			Assert.Equal("BACKWATER", profiles[0][2]);
		}

		[Fact]
		public void RecentFileItemOpensTheDatabaseAndEditProfileSavesIt()
		{
			string path = ConvertedDatabase();
			// The floodway plan and profile as Extract Data leaves them.
			Run(path, "INSERT INTO hecrasInfo (project, planFile, floodwayPlanFile, floodwayProfile) VALUES ('creek.prj', 'creek.P02', 'creek.P02', 'FW')");
			// This clears the recent-file section so the test starts from no stored list. The
			// false argument means a missing key does not throw.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\VB and VBA Program Settings\\" + FormMain.regName + "\\" + FormMain.regSectName1, false);
			using (FormMain form = new FormMain())
			{
				form.Show();
				Pump();
				Program.SaveRegistryValue("Software\\VB and VBA Program Settings\\" + FormMain.regName + "\\" + FormMain.regSectName1, "File1", path);
				ToolStripMenuItem item = Field<ToolStripMenuItem>(form, "toolStripMenuItemFile1");
				// The menu item opens the path it shows as its text.
				item.Text = path;
				item.PerformClick();

				DataGridView grid = Field<DataGridView>(form, "dataGridViewProfile");
				Assert.Equal(2, grid.RowCount);
				Assert.Equal("Profile 1", grid[0, 0].Value);
				Assert.Equal("99.5", grid[2, 0].Value);
				Assert.True(Field<ToolStripSplitButton>(form, "toolStripSplitButtonEditProfile").Enabled);
				Assert.True(Field<ToolStripButton>(form, "toolStripButtonCreateDXF").Enabled);
				Assert.Equal("creek.P02", Field<ComboBox>(form, "comboBoxFloodwayPlanFile").Text);
				Assert.Equal("FW", Field<ComboBox>(form, "comboBoxFloodwayProfiles").Text);

				// The Edit Profile button face writes hecrasInfo and profiles into <project>.mdb,
				// here the open database itself.
				grid[1, 1].Value = grid[1, 0].Value;
				Field<ToolStripSplitButton>(form, "toolStripSplitButtonEditProfile").PerformButtonClick();
				// The project column holds the open database's path.
				Assert.Equal(path, Rows(path, "SELECT project FROM hecrasInfo")[0][0]);
				List<object[]> profiles = Rows(path, "SELECT profileName, frequency FROM profiles ORDER BY ID");
				Assert.Equal(2, profiles.Count);
				Assert.Equal(grid[1, 0].Value, profiles[1][1]);

				// Close saves the profile grid, backwater elevations included,
				grid[2, 1].Value = "101.25";
				form.Close();
			}
			Assert.Equal("101.25", Rows(path, "SELECT backwaterElev FROM profiles ORDER BY ID")[1][0]);
			// The floodway plan and profile survive the save.
			Assert.Equal(new object[] { "creek.P02", "FW" }, Rows(path, "SELECT floodwayPlanFile, floodwayProfile FROM hecrasInfo")[0]);
			// and the frequency list goes to the registry.
			Assert.Contains("|WS100|", Program.getRegistryValue("Software\\VB and VBA Program Settings\\" + FormMain.regName + "\\" + FormMain.regSectName1, "FREQUENCY"));
		}

		[Fact]
		public void ProfileTableEditsAreSavedOnClose()
		{
			string path = ConvertedDatabase();
			using (FormProfileTable form = new FormProfileTable(path))
			{
				form.Show();
				Pump();
				DataGridView grid = Field<DataGridView>(form, "dataGridView1");
				Assert.Equal(3, grid.RowCount);
				Assert.Equal(500f, (float)grid.Rows[1].Cells[5].Value);
				grid.Rows[1].Cells[5].Value = 550f;
				grid.Rows[2].Cells["Prof1"].Value = 97.5f;
				form.Close();
			}
			List<object[]> rows = Rows(path, "SELECT cumdist, Prof1 FROM working ORDER BY ID");
			Assert.Equal(550f, rows[1][0]);
			Assert.Equal(97.5f, rows[2][1]);
		}

		[Fact]
		public void ProfileTableReloadDrawsThePlotAnew()
		{
			using (FormProfileTable form = new FormProfileTable(ConvertedDatabase()))
			{
				form.Show();
				Pump();
				var entities = Field<vdScrollableControl.vdScrollableControl>(form, "vdScrollableControl1").BaseControl.ActiveDocument.ActionLayout.Entities;
				int count = entities.Count;
				// The reload that Fix Drawdowns and Recalculate Cumulative Distance run after saving.
				Assert.True((bool)typeof(FormProfileTable).GetMethod("openDatabase", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { Field<string>(form, "curDbPath") }));
				Assert.Equal(count, entities.Count);
				form.Close();
			}
		}

		[Fact]
		public void ReletteringGoesOnFromZToAA()
		{
			// getletter needs no database, so an empty path will do.
			using (FormProfileTable form = new FormProfileTable(""))
			{
				Assert.Equal("D", form.getletter("C"));
				Assert.Equal("AA", form.getletter("Z"));
				// Letters carry like a counter: Z rolls over to AA, and AZ to BA.
				Assert.Equal("BA", form.getletter("AZ"));
			}
		}

		[Fact]
		public void LandmarkTableRowsLoadAndAreSavedOnClose()
		{
			string path = ConvertedDatabase();
			using (FormLandmarkTable form = new FormLandmarkTable(path, "landmark"))
			{
				form.Show();
				Pump();
				DataGridView grid = Field<DataGridView>(form, "dataGridView1");
				Assert.Equal("ROAD", grid.Rows[0].Cells[2].Value);
				grid.Rows[0].Cells[2].Value = "BRIDGE";
				form.Close();
			}
			List<object[]> rows = Rows(path, "SELECT CumulativeDistance, Text FROM landmark");
			Assert.Single(rows);
			Assert.Equal(500f, rows[0][0]);
			Assert.Equal("BRIDGE", rows[0][1]);
		}

		[Fact]
		public void FloodwayTableEditsAreSavedOnClose()
		{
			string path = ConvertedDatabase();
			Run(path, "INSERT INTO floodway (River, Reach, RS, Profile, width, area) VALUES ('Creek','Upper',600,'Profile 1',120,800)");
			using (FormEditFloodway form = new FormEditFloodway(path))
			{
				form.Show();
				Pump();
				DataGridView grid = Field<DataGridView>(form, "dataGridView1");
				Assert.Equal(1, grid.RowCount);
				grid.Rows[0].Cells["width"].Value = 125.5f;
				form.Close();
			}
			Assert.Equal(125.5f, Rows(path, "SELECT width FROM floodway")[0][0]);
		}

		// ---- the rules they rest on ----

		[Fact]
		public void FileWithoutTheTablesIsRefused()
		{
			string empty = Path.Combine(dir, "other.mdb");
			Run(empty, "CREATE TABLE [something]([a] TEXT)");
			Assert.False(Program.CheckDatabase(empty, "RASPLOT"));
			Assert.False(Program.CheckDatabaseForOldRasplot(empty));
			// Backslashes become '/' so the path opens where '/' is the separator.
			Assert.False(Program.CheckDatabase(Program.sysDbPathAppendixL.Replace('\\', '/'), "RASPLOT"));
			Assert.True(Program.CheckDatabase(Program.sysDbPathAppendixL.Replace('\\', '/'), "APPENDEXL"));

			// A new-layout database is not an old one.
			string path = Path.Combine(dir, "new.mdb");
			Assert.True(Program.CreateBlankRasplotDatabase(path));
			Assert.False(Program.CheckDatabaseForOldRasplot(path));
		}

		[Fact]
		public void LockedTargetIsSeenAsLocked()
		{
			string path = Path.Combine(dir, "locked.mdb");
			Assert.True(Program.CreateBlankRasplotDatabase(path));
			// While this stream holds the file with FileShare.None, the file must be seen as
			// locked.
			using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				Assert.True(ExtractHecRasProgram.IsFileLocked(new FileInfo(path)));
			Assert.False(ExtractHecRasProgram.IsFileLocked(new FileInfo(path)));
			// An unlocked target is replaced by a fresh blank database.
			Run(path, "INSERT INTO landmark (Text) VALUES ('OLD')");
			// Creating over an existing, unlocked file gives an empty database.
			Assert.True(Program.CreateBlankRasplotDatabase(path));
			Assert.Empty(Rows(path, "SELECT * FROM landmark"));
		}

		[Fact]
		public void WorkingTableIsBuiltWithJetSelectIntoAndAutoNumber()
		{
			// PostDataProcess_CreateWorkingTable sends SELECT ... INTO, Delete with UCASE, and
			// ALTER TABLE ... ADD [ID] AUTOINCREMENT / ADD PRIMARY KEY.
			string path = Path.Combine(dir, "working.mdb");
			// The working table is built from a copy of the system database.
			File.Copy(Program.sysDbPath.Replace('\\', '/'), path);
			// Four rows are inserted out of station order, one of them an LS-UP structure.
			Run(path, "ALTER TABLE waterelevation ADD [Prof1] REAL; ALTER TABLE waterelevation ADD [Prof2] REAL;"
				+ "INSERT INTO waterelevation (river, reach, rs, struc, lengthchnl, cumdist, minchel, Prof1, Prof2) VALUES "
				+ "('Creek','Upper',600,'',500,500,91,96,97),('Creek','Upper',100,'',0,0,90,95.5,96.25),"
				+ "('Creek','Upper',350,'LS-UP',0,0,90,95,96),('Creek','Upper',1100,'',500,1000,92,97,98)");
			// nProfiles is static and must match the two Prof columns added above.
			ExtractHecRasProgram.nProfiles = 2;
			Assert.True(ExtractHecRasProgram.PostDataProcess_CreateWorkingTable(path));

			List<object[]> rows = Rows(path, "SELECT rs, ID, Prof2 FROM working ORDER BY ID");
			Assert.Equal(3, rows.Count);
			// The LS-UP row is gone, and IDs follow station order rather than insert order. SQLite
			// returns the integer ID as a long.
			Assert.Equal(new object[] { 100f, 1L, 96.25f }, rows[0]);
			Assert.Equal(new object[] { 1100f, 3L, 98f }, rows[2]);
			Assert.Contains("ID INTEGER", Columns(path, "working"));
			Assert.Contains("Prof1 REAL", Columns(path, "working"));
		}

		[Fact]
		public void TextComparesWithoutCase()
		{
			// Jet compares text without regard to case: the floodway table's river matches the
			// working table's whatever the case it was written in.
			string path = ConvertedDatabase();
			// River and reach are inserted in a case different from the working table's.
			Run(path, "INSERT INTO floodway (River, Reach, RS) VALUES ('CREEK','upper',600)");
			Assert.Single(Rows(path, "SELECT * FROM floodway f JOIN working w ON f.River = w.river AND f.Reach = w.reach AND f.RS = w.rs"));
		}
	}
}
