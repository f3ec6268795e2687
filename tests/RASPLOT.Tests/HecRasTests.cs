using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Xunit;

namespace RASPLOT.Tests
{
	/// <summary>
	/// HEC-RAS jobs on the hand-made projects in data/hecras: creek (one reach, four cross
	/// sections, a culvert, profiles 10YR and 100YR, floodway plan P02 with profile FW) and fork
	/// (two reaches joined at J1). The HEC-RAS results come from the .O## tables read by the
	/// stubs/RAS41 stand-in. Each test works on a copy of the project in a temporary folder.
	/// </summary>
	public class HecRasTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "hecras-" + Guid.NewGuid().ToString("N"));

		private FormMain form;

		public void Dispose()
		{
			if (form != null)
			{
				form.Close();
				form.Dispose();
			}
			Directory.Delete(folder, true);
		}

		// ---- Open > HEC-RAS Project ------------------------------------------------------

		[Fact]
		public void OpenHecRasProject_FillsProjectBoxesProfilesAndFloodwayCombos()
		{
			string prj = CopyProject("creek");
			using (MessageBoxCatcher messages = new MessageBoxCatcher())
			{
				OpenProject(prj);
				Assert.Equal("", messages.Text);
			}

			Assert.Equal("Sample Creek", Get<TextBox>("textBoxProjectTitle").Text);
			Assert.Equal(prj.Substring(0, prj.Length - 3) + "P01", Get<TextBox>("textBoxPlanPath").Text);
			Assert.Equal(prj.Substring(0, prj.Length - 3) + "G01", Get<TextBox>("textBoxGeometryPath").Text);
			DataGridView grid = Get<DataGridView>("dataGridViewProfile");
			Assert.Equal(2, grid.RowCount);
			Assert.Equal("10YR", grid[0, 0].Value);
			Assert.Equal("100YR", grid[0, 1].Value);
			Assert.NotEqual("", grid[1, 1].Value.ToString());
			Assert.Equal(prj.Substring(0, prj.Length - 3) + "P02", Get<ComboBox>("comboBoxFloodwayPlanFile").Text);
			Assert.Equal("FW", Get<ComboBox>("comboBoxFloodwayProfiles").Text);
			Assert.True(Get<ToolStripButton>("toolStripButtonExtractData").Enabled);
		}

		[Fact]
		public void OpenHecRasProject_RefusesUnsteadyProject()
		{
			string prj = CopyProject("creek");
			File.AppendAllText(prj, "Unsteady File=U01\r\n");
			using (MessageBoxCatcher messages = new MessageBoxCatcher())
			{
				OpenProject(prj);
				Assert.Contains("UNSTEADY FLOW", messages.Text);
			}
			Assert.Equal("", Get<TextBox>("textBoxInputFile").Text);
			Assert.False(Get<ToolStripButton>("toolStripButtonExtractData").Enabled);
		}

		[Fact]
		public void OpenHecRasProject_RefusesPlanWithoutOutput()
		{
			string prj = CopyProject("creek");
			File.Delete(Path.ChangeExtension(prj, "O01"));
			using (MessageBoxCatcher messages = new MessageBoxCatcher())
			{
				OpenProject(prj);
				Assert.Contains("Missing the output file", messages.Text);
			}
			Assert.False(Get<ToolStripButton>("toolStripButtonExtractData").Enabled);
		}

		// ---- Utilities > Setup HEC-RAS ---------------------------------------------------

		[Fact]
		public void SetupHecRas_KeepsProgramPathForExtractData()
		{
			string ras = Path.Combine(Directory.CreateDirectory(folder).FullName, "ras.exe");
			File.WriteAllText(ras, "");
			Program.programSettingsData = new programSettingsClass();
			Program.programSettingsData.hecrasPath = "";
			using (FormHecRasSetup setup = new FormHecRasSetup())
			{
				setup.Show();
				((TextBox)setup.Controls["textBoxHecRasPath"]).Text = ras;
				((Button)setup.Controls["buttonOK"]).PerformClick();
			}
			Assert.Equal(ras, Program.programSettingsData.hecrasPath);
			RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\VB and VBA Program Settings\\" + FormMain.regName + "\\" + FormMain.regSectName1);
			Assert.Equal(ras, key.GetValue("HECRAS"));
		}

		[Fact]
		public void SetupHecRas_PathIsReadBackAtStart()
		{
			string ras = Path.Combine(Directory.CreateDirectory(folder).FullName, "ras.exe");
			File.WriteAllText(ras, "");
			using (FormMain first = new FormMain())
				first.Show(); // the first start makes the program's registry key
			Program.SaveRegistryValue("Software\\VB and VBA Program Settings\\" + FormMain.regName + "\\" + FormMain.regSectName1, "HECRAS", ras);
			using (FormMain main = new FormMain())
			{
				main.Show();
				Assert.Equal(ras, Program.programSettingsData.hecrasPath);
			}
		}

		// ---- Extract Data ----------------------------------------------------------------

		[Fact]
		public void ExtractData_WritesRasplotDatabaseWithProfilesAndFloodway()
		{
			string prj = CopyProject("creek");
			OpenProject(prj);
			string working = ExtractData(Path.Combine(folder, "creek.mdb"), null);

			string saved = Path.Combine(folder, "creek.mdb");
			// Working rows from downstream (700) up, with both profiles' water levels.
			List<object[]> rows = Query(saved, "Select rs, struc, prof1, prof2 From working Order By ID");
			Assert.Equal(new[] { 700f, 800f, 850f, 850f, 900f, 1000f }, rows.ConvertAll(r => Convert.ToSingle(r[0])).ToArray());
			object[] xs900 = rows.Find(r => Convert.ToSingle(r[0]) == 900f);
			Assert.Equal(101.2f, Convert.ToSingle(xs900[2]), 3);
			Assert.Equal(103.4f, Convert.ToSingle(xs900[3]), 3);
			Assert.Single(Query(saved, "Select * From workheader"));
			// Floodway rows of profile FW at every cross section, with the 100YR level as the
			// regulatory elevation.
			List<object[]> floodway = Query(saved, "Select rs, profile, wsElev, regulatory From floodway Order By rs");
			Assert.Equal(4, floodway.Count);
			Assert.All(floodway, r => Assert.Equal("FW", r[1]));
			Assert.Equal(103.4f, Convert.ToSingle(floodway[2][3]), 3);
			Assert.Equal(103.9f, Convert.ToSingle(floodway[2][2]), 3);
			// The scratch tables are dropped from the saved database.
			Assert.Empty(Query(saved, "Select name From sqlite_master Where lower(name) In ('gr', 'master', 'hecrasoutput')"));
			// The project file rewritten for the floodway plan is put back.
			Assert.Contains("Current Plan=P01", File.ReadAllText(prj));
			Assert.True(File.Exists(working));
		}

		[Fact]
		public void ExtractData_WritesOutputLevelsUnderDecimalCommaCulture()
		{
			string prj = CopyProject("creek");
			OpenProject(prj);
			string working = PrepareExtract(Path.Combine(folder, "creek.mdb"));
			Assert.True(ExtractHecRasProgram.ReadGeometryFile(Get<TextBox>("textBoxGeometryPath").Text, working, Get<ProgressBar>("progressBar1")));
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				using (MessageBoxCatcher messages = new MessageBoxCatcher())
				{
					Assert.True(ExtractHecRasProgram.ReadHecRasOutput(working, Get<TextBox>("textBoxInputFile").Text, Get<ProgressBar>("progressBar1"), Get<DataGridView>("dataGridViewProfile")));
					Assert.Equal("", messages.Text);
				}
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
			object[] xs900 = Query(working, "Select prof1, prof2 From waterelevation Where rs = 900")[0];
			Assert.Equal(101.2f, Convert.ToSingle(xs900[0]), 3);
			Assert.Equal(103.4f, Convert.ToSingle(xs900[1]), 3);
		}

		[Fact]
		public void ReadFloodway_FolderWithCommaAndCommaLocale()
		{
			// The project in a folder named with a comma, apostrophe, brackets, tilde and accent,
			// read under a locale whose decimal separator is a comma.
			string odd = Path.Combine(folder, "O'Neil, [old] ~é");
			CopyProject("creek");
			Directory.CreateDirectory(odd);
			foreach (string file in Directory.GetFiles(folder)) File.Move(file, Path.Combine(odd, Path.GetFileName(file)));
			string prj = Path.Combine(odd, "creek.prj");
			OpenProject(prj);
			string working = PrepareExtract(Path.Combine(folder, "creek.mdb"));
			CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			using (MessageBoxCatcher messages = new MessageBoxCatcher())
			{
				try
				{
					Assert.True(ExtractHecRasProgram.ReadHecRasOutput_Floodway(working, prj, prj.Substring(0, prj.Length - 3) + "P02", Get<ProgressBar>("progressBar1"), "FW"));
				}
				finally
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				}
				Assert.Equal("", messages.Text);
			}
			List<object[]> floodway = Query(working, "Select wsElev, regulatory From floodway Where rs = 900");
			Assert.Equal(103.9f, Convert.ToSingle(floodway[0][0]), 3);
			Assert.Equal(103.4f, Convert.ToSingle(floodway[0][1]), 3);
			Assert.Contains("Current Plan=P01", File.ReadAllText(prj));
		}

		[Fact]
		public void ExtractData_FloodwayWidthWithLeftEdgeInChannel()
		{
			string prj = CopyProject("creek");
			string output = Path.ChangeExtension(prj, "O02");
			// At 900 the FW left edge (12) lies in the channel (10 to 30), the right edge (43) outside.
			File.WriteAllText(output, File.ReadAllText(output).Replace("900,1,FW,103.9,10,30,7,43,36", "900,1,FW,103.9,10,30,12,43,31"));
			OpenProject(prj);
			ExtractData(Path.Combine(folder, "creek.mdb"), null);

			List<object[]> rows = Query(Path.Combine(folder, "creek.mdb"), "Select width From floodway Where rs = 900");
			Assert.Equal(33f, Convert.ToSingle(rows[0][0]), 3);
		}

		[Fact]
		public void ExtractData_ReadsGeometryAndCulvertAsWritten()
		{
			string prj = CopyProject("creek");
			OpenProject(prj);
			string working = ExtractData(Path.Combine(folder, "creek.mdb"), null);

			// "Rch Text X Y=1250,2250": the whole x before the comma.
			Assert.Equal(1250.0, Convert.ToDouble(Query(working, "Select textx From connection")[0][0]));
			// "20.0000096.50000": a station that fills its 8 columns.
			Assert.Single(Query(working, "Select * From GR Where rs = 700 And station = 20 And elevation = 96.5"));
			// Culvert tops: each invert + rise, upstream 97.6 + 3 and downstream 97.4 + 3.
			foreach (object[] row in Query(working, "Select culvinvelup, culvinveldn From master Where struc Like 'Culvert%'"))
			{
				Assert.Equal(100.6f, Convert.ToSingle(row[0]), 3);
				Assert.Equal(100.4f, Convert.ToSingle(row[1]), 3);
			}
		}

		[Fact]
		public void ExtractData_ReadsShortLastGroundPairAndMultipleBarrelCulvert()
		{
			string prj = CopyProject("creek");
			string geometry = Path.ChangeExtension(prj, "G01");
			// XSA's first ground line ends in a pair shorter than 16 characters; a multiple barrel
			// culvert has a blank downstream invert (field 10) and two points (field 11).
			File.WriteAllText(geometry, File.ReadAllText(geometry)
				.Replace("      40   100.0\r\n", "      40   100\r\n")
				.Replace("Culvert Bottom n=0.013\r\n", "Culvert Bottom n=0.013\r\nMultiple Barrel Culv=2,3,4,30,0.013,0.5,1,8,1,97.6,,2,,0,20\r\n"
					+ "      10    97.6      30    97.6\r\nCulvert Bottom n=0.013\r\n"));
			OpenProject(prj);
			string working = PrepareExtract(Path.Combine(folder, "creek.mdb"));
			using (MessageBoxCatcher messages = new MessageBoxCatcher())
			{
				Assert.True(ExtractHecRasProgram.ReadGeometryFile(geometry, working, Get<ProgressBar>("progressBar1")));
				Assert.Equal("", messages.Text);
			}
			Assert.Single(Query(working, "Select * From GR Where rs = 1000 And station = 40 And elevation = 100"));
			Assert.Single(Query(working, "Select * From CULVERT Where struc = 'Culvert-Dn' And streamelevation = -9999"));
		}

		[Fact]
		public void ExtractData_CulvertFlowTypeAndInletLevel()
		{
			string prj = CopyProject("creek");
			string output = Path.ChangeExtension(prj, "O01");
			// 100YR without culvert or weir flow; 10YR keeps its culvert flow of 150 and no weir flow.
			File.WriteAllText(output, File.ReadAllText(output).Replace(",350,50", ",0,0"));
			OpenProject(prj);
			string working = ExtractData(Path.Combine(folder, "creek.mdb"), null);

			// 10YR is classed by its flow; 100YR has no flow type, and its upstream level (103.4 at
			// 900) lies between the low chord 100.6 and the road 107, so the inlet takes the culvert's
			// own upstream level 103.2.
			Assert.All(Query(working, "Select culvertflowtype From master Where struc Like 'Culvert%' And profile = '10YR'"), r => Assert.NotEqual("", r[0]));
			Assert.Equal(103.2f, Convert.ToSingle(Query(working, "Select prof2 From working Where struc = 'Culvert-UP'")[0][0]), 3);
		}

		[Fact]
		public void PostDataProcess_MultiOpenChordsFromRoad()
		{
			string db = Path.Combine(Directory.CreateDirectory(folder).FullName, "multi.mdb");
			File.Copy(Program.sysDbPath, db);
			Query(db, "Insert Into bank (river, reach, rs, struc, leftstation, rightstation) Values ('Creek', 'Main', 850, 'MultiOpen-UP', 10, 30)");
			Query(db, "Insert Into road (river, reach, rs, struc, station, hi, lo) Values ('Creek', 'Main', 850, 'MultiOpen-UP', 0, 107, 104), ('Creek', 'Main', 850, 'MultiOpen-UP', 40, 107, 104)");
			using (MessageBoxCatcher messages = new MessageBoxCatcher())
			{
				Assert.True(ExtractHecRasProgram.PostDataProcess(db));
				Assert.Equal("", messages.Text);
			}

			// The high chord is the road's highest hi, the low chord the highest lo where hi is that.
			object[] bank = Query(db, "Select highchordelevation, lowchordelevation From bank")[0];
			Assert.Equal(107f, Convert.ToSingle(bank[0]));
			Assert.Equal(104f, Convert.ToSingle(bank[1]));
		}

		[Fact]
		public void ExtractData_ProfileMissingFromOutputLeavesItsLevelsEmpty()
		{
			string prj = CopyProject("creek");
			string output = Path.ChangeExtension(prj, "O01");
			File.WriteAllLines(output, Array.FindAll(File.ReadAllLines(output), line => !line.Contains(",100YR,")));
			OpenProject(prj);
			ExtractData(Path.Combine(folder, "creek.mdb"), null);

			List<object[]> rows = Query(Path.Combine(folder, "creek.mdb"), "Select prof1, prof2 From working");
			Assert.Equal(6, rows.Count);
			Assert.All(rows, r => Assert.IsNotType<DBNull>(r[0]));
			Assert.All(rows, r => Assert.IsType<DBNull>(r[1]));
		}

		[Fact]
		public void ExtractData_StopsWhenOutputHasNoProfile()
		{
			string prj = CopyProject("creek");
			string output = Path.ChangeExtension(prj, "O01");
			File.WriteAllLines(output, Array.FindAll(File.ReadAllLines(output), line => !line.Contains("YR,")));
			OpenProject(prj);
			string working = PrepareExtract(Path.Combine(folder, "creek.mdb"));
			using (MessageBoxCatcher messages = new MessageBoxCatcher())
			{
				Assert.False((bool)Call("ExtractHecRasData", working));
				Assert.Equal("Cannot find any profile...\n", messages.Text);
			}
		}

		[Fact]
		public void ExtractData_MultiReachStitchesTheChosenStreamOrder()
		{
			string prj = CopyProject("fork");
			OpenProject(prj);
			string working = ExtractData(Path.Combine(folder, "fork.mdb"), new[] { "Lower", "Upper" });

			List<object[]> rows = Query(Path.Combine(folder, "fork.mdb"), "Select reach, rs, cumdist From working Order By ID");
			Assert.Equal(new[] { "Lower", "Lower", "Upper", "Upper" }, rows.ConvertAll(r => (string)r[0]).ToArray());
			Assert.Equal(new[] { 50f, 150f, 200f, 300f }, rows.ConvertAll(r => Convert.ToSingle(r[1])).ToArray());
			Assert.Equal(0f, Convert.ToSingle(rows[0][2]));
			Assert.True(Convert.ToSingle(rows[2][2]) > Convert.ToSingle(rows[1][2]));
		}

		// ---- helpers ---------------------------------------------------------------------

		/// <summary>
		/// Runs toolStripButtonExtractData_Click from after its save dialog: the checks before the
		/// dialog, the fresh working database, ExtractHecRasData, the floodway plan when one is
		/// chosen, FormConnection (reaches picked in the given order) with UpdateDatabaseByStream
		/// when the geometry has junctions, then MakeUserDatabase. Returns the working database.
		/// </summary>
		private string ExtractData(string savePath, string[] reaches)
		{
			using (MessageBoxCatcher messages = new MessageBoxCatcher())
			{
				string working = ExtractDataSteps(savePath, reaches);
				Assert.Equal("", messages.Text);
				return working;
			}
		}

		private string ExtractDataSteps(string savePath, string[] reaches)
		{
			string working = PrepareExtract(savePath);
			Assert.True((bool)Call("ExtractHecRasData", working));
			ComboBox plan = Get<ComboBox>("comboBoxFloodwayPlanFile");
			if (plan.Text != "")
			{
				Assert.True(ExtractHecRasProgram.ReadHecRasOutput_Floodway(working, Get<TextBox>("textBoxInputFile").Text, plan.Text, Get<ProgressBar>("progressBar1"), Get<ComboBox>("comboBoxFloodwayProfiles").Text));
			}
			if (Program.junctionArrayList.Count > 0)
			{
				Program.streamList = new List<Program.streamClass>();
				using (FormConnection connect = new FormConnection())
				{
					connect.Show();
					ListBox reachList = (ListBox)connect.Controls["listBoxReaches"];
					foreach (string reach in reaches)
					{
						reachList.SelectedIndex = Program.connectionList.FindIndex(c => c.reach == reach);
						((Button)connect.Controls["buttonAdd"]).PerformClick();
					}
					((Button)connect.Controls["buttonOK"]).PerformClick();
				}
				Assert.Equal(reaches, Program.streamList.ConvertAll(s => s.reach).ToArray());
				Assert.True((bool)Call("UpdateDatabaseByStream", working));
			}
			Assert.True((bool)Call("MakeUserDatabase", working));
			return working;
		}

		/// <summary>
		/// The part of toolStripButtonExtractData_Click up to its save dialog: the HEC-RAS program
		/// (here any file named ras.exe), the profile grid check, a fresh working database copied
		/// from rasplot.mdb, and savePath as the chosen file.
		/// </summary>
		private string PrepareExtract(string savePath)
		{
			string ras = Path.Combine(folder, "ras.exe");
			File.WriteAllText(ras, "");
			Program.programSettingsData.hecrasPath = ras;
			Assert.True((bool)Call("checkDataGridViewProfileData"));
			string working = Program.GetUserFolder() + "/working.mdb";
			if (File.Exists(working)) File.Delete(working);
			File.Copy(Program.sysDbPath, working);
			Set("curDbPath", savePath);
			return working;
		}

		private void OpenProject(string prj)
		{
			Application.EnableVisualStyles();
			form = new FormMain();
			form.Show();
			Application.DoEvents();
			Call("openHecRasFile", prj);
		}

		private string CopyProject(string name)
		{
			string source = DataFolder(name);
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(source))
			{
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			}
			return Path.Combine(folder, name + ".prj");
		}

		private static string DataFolder(string name)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "data", "hecras")))
			{
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			}
			return Path.Combine(dir, "data", "hecras", name);
		}

		private static List<object[]> Query(string db, string sql)
		{
			List<object[]> rows = new List<object[]>();
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + db))
			{
				connection.Open();
				using (SqliteCommand command = new SqliteCommand(sql, connection))
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}
				}
			}
			return rows;
		}

		private T Get<T>(string field)
		{
			return (T)typeof(FormMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private void Set(string field, object value)
		{
			typeof(FormMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
		}

		private object Call(string method, params object[] args)
		{
			return typeof(FormMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		/// <summary>
		/// Closes each message box the program shows while it lives and keeps their texts, so that
		/// a test of a refused input does not wait on the box.
		/// </summary>
		internal sealed class MessageBoxCatcher : IDisposable
		{
			private readonly Timer timer = new Timer();

			public string Text = "";

			public MessageBoxCatcher()
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					Form[] forms = new Form[Application.OpenForms.Count];
					((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
					foreach (Form box in forms)
					{
						if (box.GetType().Name == "MessageBoxForm")
						{
							Text += box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) + "\n";
							box.Close();
						}
					}
				};
				timer.Start();
			}

			public void Dispose()
			{
				timer.Stop();
				timer.Dispose();
			}
		}
	}
}
