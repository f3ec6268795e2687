/*
 * Drives the profile table, landmark table and panel info forms against a temporary SQLite
 * database filled by each test, then checks the drawn figures, the grid contents and the rows
 * saved back. Each test makes its own directory in the constructor and fills it with MakeDatabase;
 * forms are shown and pumped with Application.DoEvents so they load and draw before any assertion.
 * Mouse input is raised by invoking Control's protected mouse handlers through reflection, and
 * plot menu commands that wait for clicks are fed by a timer. Figures are read in layout order, so
 * index-based assertions depend on the forms' drawing order. The last two tests use a small form
 * with a layers combo and a DXF file written to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using vdControls;
using vdLayersComboBox;
using Xunit;

namespace RASPLOT.Tests
{
	/// <summary>
	/// The plots of Edit Profile Table, Edit Landmark Table and Paneling/Plotting, on a small
	/// RASPLOT database made by the program's own CreateBlankRasplotDatabase and
	/// AddProfilesToRasplotDatabase: six cross sections (a bridge pair among them), two profiles,
	/// two landmarks; the header has scales 500 and 5.
	/// </summary>
	public class CadViewTests : IDisposable
	{
		/// <summary>
		/// A per-test temporary directory with a unique name, so tests never share files; Dispose
		/// removes it with everything in it.
		/// </summary>
		readonly string dir;
		/// <summary>
		/// Named .mdb, yet every query in these tests opens it through SqliteConnection.
		/// </summary>
		readonly string dbPath;

		public CadViewTests()
		{
			// The "N" format gives 32 hex digits with no hyphens, so the name needs no escaping.
			dir = Path.Combine(Path.GetTempPath(), "rasplot_cad_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			dbPath = Path.Combine(dir, "study.mdb");
		}

		public void Dispose()
		{
			// Errors are swallowed so that cleanup can never turn a passed test into a failure.
			try { Directory.Delete(dir, true); } catch { }
		}

		// ---------------------------------------------------------------- data

		static void Exec(SqliteConnection cn, string sql, params object[] values)
		{
			// Values bind by position to @p0, @p1, and so on; a null becomes DBNull.Value so SQL
			// NULL is stored, as in the struc and chord columns of plain sections.
			using (SqliteCommand cmd = new SqliteCommand(sql, cn))
			{
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.Add(new SqliteParameter("@p" + i, values[i] ?? DBNull.Value));
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The order matters: the blank schema first, then the two profile columns Prof1 and Prof2
		/// used by the inserts below, then the header is replaced so exactly one header row exists
		/// for later reads of row [0].
		/// </summary>
		void MakeDatabase()
		{
			Assert.True(Program.CreateBlankRasplotDatabase(dbPath));
			Assert.True(Program.AddProfilesToRasplotDatabase(dbPath, 2));
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + dbPath))
			{
				cn.Open();
				Exec(cn, "Delete From [workheader]");
				// Starting and Ending match the first and last rs; scales 500 and 5 give the
				// factor 100 that the plots apply to elevations.
				Exec(cn, "Insert Into [workheader] ([CommunityName], [CountyName], [StateName], [StreamName], [StreamDistanceLabel], [Starting], [Ending], [HorizontalScale], [VerticalScale], [Unit], [StartPanelNo], [VerticalDatum]) Values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
					"Springfield", "Green County", "Ohio", "Mill Creek", "feet", 100f, 14100f, 500f, 5f, "FEET", 1, "NAVD88");
				// rs, struc, cumdist, minchel, lowchord, highchord, labelletter, Prof1, Prof2
				object[][] rows =
				{
					new object[] { 100f, null, 0f, 12.4f, null, null, "A", 20f, 22f },
					new object[] { 2600f, null, 2500f, 14f, null, null, null, 21f, 23f },
					new object[] { 5100f, "BRIDGE-DN", 5000f, 15f, 24f, 27f, "B", 22f, 24f },
					new object[] { 5150f, "BRIDGE-UP", 5050f, 15.1f, 24.2f, 27.2f, null, 22.5f, 24.5f },
					new object[] { 9000f, null, 9000f, 18f, null, null, "C", 24f, 26f },
					new object[] { 14100f, null, 14000f, 21f, null, null, "D", 26f, 28f },
				};
				// Each row's nine values fill @p0..@p8; river, reach and lengthchnl are fixed.
				// Rows 5100 and 5150 carry low and high chords and form the bridge pair.
				foreach (object[] r in rows)
					Exec(cn, "Insert Into [working] ([river], [reach], [rs], [struc], [lengthchnl], [cumdist], [minchel], [lowchord], [highchord], [labelletter], [Prof1], [Prof2]) Values ('Mill Creek', 'Main', @p0, @p1, 0, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", r);
				// Later reads order by ID, so this insert becomes row 0 (horizontal) and the next
				// one row 1 (vertical).
				Exec(cn, "Insert Into [landmark] ([CumulativeDistance], [Elevation], [Text], [Orientation], [adjusted], [underline]) Values (@p0, @p1, @p2, 'H', 'L', 'N')", 1000f, 25f, "MAIN STREET");
				Exec(cn, "Insert Into [landmark] ([CumulativeDistance], [Elevation], [Text], [Orientation], [adjusted], [underline]) Values (@p0, @p1, @p2, 'V', 'T', 'Y')", 8000f, 30f, "RAILROAD");
			}
		}

		/// <summary>
		/// Opens a fresh connection per query, so it sees whatever a form saved when it closed;
		/// GetValues fills one object per selected column, in select order.
		/// </summary>
		List<object[]> Rows(string sql)
		{
			List<object[]> rows = new List<object[]>();
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + dbPath))
			{
				cn.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, cn))
				using (SqliteDataReader rd = cmd.ExecuteReader())
					while (rd.Read())
					{
						object[] row = new object[rd.FieldCount];
						rd.GetValues(row);
						rows.Add(row);
					}
			}
			return rows;
		}

		// ---------------------------------------------------------------- forms

		static T Find<T>(Control parent, string name = null) where T : Control
		{
			// Depth-first: a control is tested before its children and the first match wins; a
			// null name matches any control of type T.
			foreach (Control c in parent.Controls)
			{
				if (c is T && (name == null || c.Name == name))
					return (T)c;
				T inner = Find<T>(c, name);
				if (inner != null)
					return inner;
			}
			// Callers such as Doc dereference the result, so a missing control fails there with a
			// NullReferenceException.
			return null;
		}

		static vdDocument Doc(Form form)
		{
			// Takes the first scrollable control on the form and returns its view's active
			// document.
			return Find<vdScrollableControl.vdScrollableControl>(form).BaseControl.ActiveDocument;
		}

		/// <summary>A mouse event on the plot, as the view gets it from the user.</summary>
		static void MouseOnView(vdBaseControl view, string what, int x, int y)
		{
			// A click count of 2 only for the double-click handler, so the view treats it as a
			// double-click; the wheel delta is 0.
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, what == "OnMouseDoubleClick" ? 2 : 0, x, y, 0);
			// The handlers are protected on Control; invoking the base MethodInfo on the view
			// dispatches to its override, as a real event would.
			typeof(Control).GetMethod(what, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e });
		}

		static List<vdFigure> Figures(vdDocument doc)
		{
			List<vdFigure> figs = new List<vdFigure>();
			// Entities are copied in layout order; assertions such as figs[8] rely on it.
			for (int i = 0; i < doc.ActionLayout.Entities.Count; i++)
				figs.Add(doc.ActionLayout.Entities[i]);
			return figs;
		}

		// ---------------------------------------------------------------- the jobs

		[Fact]
		public void EditProfileTable_PlotsTheReachAndShowsGripsOnTheSelectedSection()
		{
			MakeDatabase();
			using (FormProfileTable form = new FormProfileTable(dbPath))
			{
				form.Show();
				Application.DoEvents();
				// Read after DoEvents, once the form has loaded its data and drawn the plot.
				List<vdFigure> figs = Figures(Doc(form));
				// 2 profiles, 6 section lines, the channel bed, 1 bridge.
				Assert.Equal(10, figs.Count);
				vdPolyline prof1 = (vdPolyline)figs[0];
				Assert.Equal(6, prof1.VertexList.Count);
				// Elevations are drawn times HorizontalScale / VerticalScale = 100.
				Assert.Equal(2000.0, prof1.VertexList[0].y, 3);
				// Indices 2..7 are the six section lines, so index 8 is the bed; minchel 12.4
				// times 100 is 1240.
				vdPolyline bed = (vdPolyline)figs[8];
				Assert.Equal(1240.0, bed.VertexList[0].y, 2);

				DataGridView grid = Find<DataGridView>(form);
				// A row selected by its header: row 4 (cumdist 9000) is the fifth section line,
				// after the 2 profiles.
				grid.ClearSelection();
				// Row 4 maps to figure 2 + 4 = 6.
				grid.Rows[4].Selected = true;
				Application.DoEvents();
				Assert.True(figs[6].ShowGrips);
				Assert.Equal(1, figs.Count(f => f.ShowGrips));
				// A cell clicked in row 1.
				grid.CurrentCell = grid.Rows[1].Cells[2];
				Assert.True(figs[3].ShowGrips);
				Assert.Equal(1, figs.Count(f => f.ShowGrips));
				form.Close();
			}
		}

		[Fact]
		public void EditLandmarkTable_DoubleClickOnThePlotWritesDistanceAndElevationIntoTheSelectedRow()
		{
			MakeDatabase();
			using (FormLandmarkTable form = new FormLandmarkTable(dbPath, "landmark"))
			{
				form.Show();
				Application.DoEvents();
				vdScrollableControl.vdScrollableControl plot = Find<vdScrollableControl.vdScrollableControl>(form);
				Assert.NotEmpty(Figures(plot.BaseControl.ActiveDocument));
				DataGridView grid = Find<DataGridView>(form);
				// Cells[2] holds the landmark text.
				Assert.Equal("MAIN STREET", grid.Rows[0].Cells[2].Value);
				// The row header click selects the row; the current cell stays in row 0.
				grid.ClearSelection();
				grid.Rows[1].Selected = true;

				MouseOnView(plot.BaseControl, "OnMouseDoubleClick", plot.BaseControl.Width / 3, plot.BaseControl.Height / 2);
				// The world point of the last mouse event; comparing against it avoids recomputing
				// the pixel-to-world mapping here.
				VectorDraw.Geometry.gPoint picked = plot.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveAction.MouseLocation;
				// The plot draws elevations times 500 / 5.
				Assert.Equal(Math.Round(picked.x, 2), Convert.ToDouble(grid.Rows[1].Cells[0].Value), 2);
				Assert.Equal(Math.Round(picked.y / 100, 2), Convert.ToDouble(grid.Rows[1].Cells[1].Value), 2);
				Assert.Equal("1000", Convert.ToString(grid.Rows[0].Cells[0].Value));
				form.Close();

				// Read after Close, so these rows show what the form saved on closing.
				List<object[]> saved = Rows("Select [CumulativeDistance], [Elevation], [Text], [Orientation] From [landmark] Order By [ID]");
				Assert.Equal(2, saved.Count);
				Assert.Equal(1000.0, Convert.ToDouble(saved[0][0]), 2);
				// One decimal of tolerance here, against two for the grid values above.
				Assert.Equal(Math.Round(picked.x, 2), Convert.ToDouble(saved[1][0]), 1);
				Assert.Equal(Math.Round(picked.y / 100, 2), Convert.ToDouble(saved[1][1]), 1);
				Assert.Equal("RAILROAD", saved[1][2]);
				Assert.Equal("V", saved[1][3]);
			}
		}

		[Fact]
		public void EditLandmarkTable_AMarkerWithABlankOrWrongNumberIsNotSavedAndNoOtherIsLost()
		{
			MakeDatabase();
			using (FormLandmarkTable form = new FormLandmarkTable(dbPath, "landmark"))
			{
				form.Show();
				Application.DoEvents();
				DataGridView grid = Find<DataGridView>(form);
				// A blank and a mistyped elevation: those markers are left out, the other is still saved.
				grid.Rows[0].Cells[1].Value = "";
				grid.Rows.Add("9000", "3O", "WATER TOWER");
				// Close runs inside the catcher, and its Text must stay empty: the invalid markers
				// are to be dropped without any message.
				using (HecRasTests.MessageBoxCatcher messages = new HecRasTests.MessageBoxCatcher())
				{
					form.Close();
					Assert.Equal("", messages.Text);
				}
			}
			List<object[]> saved = Rows("Select [Text] From [landmark]");
			// MAIN STREET, stored before the form opened, is gone as well, so saving replaces the
			// stored markers with the valid grid rows.
			Assert.Single(saved);
			Assert.Equal("RAILROAD", saved[0][0]);
		}

		[Fact]
		public void EditLandmarkTableAndPanelInfo_LeaveOutASectionWithAMissingProfile()
		{
			MakeDatabase();
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + dbPath))
			{
				cn.Open();
				// rs 2600 now lacks its second profile.
				Exec(cn, "Update [working] Set [Prof2] = Null Where [rs] = 2600");
			}
			// Panels are computed first, because the panel info form shows the panel table.
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			// Both forms get the same checks; using (form) disposes each one before the next.
			foreach (Form form in new Form[] { new FormLandmarkTable(dbPath, "landmark"), new FormPanelInfo(dbPath) })
				using (form)
				{
					using (HecRasTests.MessageBoxCatcher messages = new HecRasTests.MessageBoxCatcher())
					{
						form.Show();
						Application.DoEvents();
						Assert.Equal("", messages.Text);
					}
					// Each profile line joins the five sections that have both profiles.
					Assert.Equal(5, ((vdPolyline)Figures(Doc(form))[0]).VertexList.Count);
					form.Close();
				}
		}

		[Fact]
		public void ComputePanels_CoversTheReachWithPanelsOfThirteenHorizontalScales()
		{
			MakeDatabase();
			// Same arguments as the other tests; a later test shows that false keeps stored
			// panels.
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			List<object[]> panels = Rows("Select [panel], [StartingStation], [EndingStation], [OrginX], [OrginY], [StartingElevation], [EndingElevation], [HScale], [VScale] From [panel] Order By [ID]");
			// 14000 feet of reach over (18 - 5) * 500 = 6500 per panel: 3 panels.
			Assert.Equal(3, panels.Count);
			// Each panel's origin x equals its start station, origin y and start elevation rise by
			// 5 per panel, and the end elevation is the start plus 9 * 5 = 45; 14000 / 6500 rounds
			// up to three panels.
			float[][] expected =
			{
				// panel, start, end, origin x, origin y, start elevation, end elevation
				new float[] { 1, 0, 6500, 0, 0, 0, 45 },
				new float[] { 2, 6500, 13000, 6500, 5, 5, 50 },
				new float[] { 3, 13000, 19500, 13000, 10, 10, 55 },
			};
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 7; j++)
					Assert.Equal(expected[i][j], Convert.ToSingle(panels[i][j]), 2);
				// Every panel keeps the header scales.
				Assert.Equal(500f, Convert.ToSingle(panels[i][7]));
				Assert.Equal(5f, Convert.ToSingle(panels[i][8]));
			}
		}

		[Fact]
		public void PanelInfo_ShowsHeaderAndPanelsAndSavesAnArrowMove()
		{
			MakeDatabase();
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			using (FormPanelInfo form = new FormPanelInfo(dbPath))
			{
				form.Show();
				Application.DoEvents();
				Assert.Equal("Springfield", Find<TextBox>(form, "textBoxCommunityName").Text);
				Assert.Equal("Mill Creek", Find<TextBox>(form, "textBoxStreamName").Text);
				DataGridView grid = Find<DataGridView>(form, "dataGridView1");
				// The new-row placeholder is not a panel.
				Assert.Equal(3, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
				vdDocument doc = Doc(form);
				List<vdRect> rects = Figures(doc).OfType<vdRect>().ToList();
				// A frame and a legend box per panel.
				Assert.Equal(6, rects.Count);
				Assert.Equal(6500.0, rects[2].InsertionPoint.x, 2);

				// The coordinate label follows the mouse.
				vdBaseControl view = Find<vdScrollableControl.vdScrollableControl>(form).BaseControl;
				Label coordinate = Find<Label>(form, "labelCoordinate");
				// The second move is 40 px right and 40 px up, since screen y decreases upward.
				MouseOnView(view, "OnMouseMove", view.Width / 2, view.Height / 2);
				string first = coordinate.Text;
				MouseOnView(view, "OnMouseMove", view.Width / 2 + 40, view.Height / 2 - 40);
				// The label reads "distance , elevation".
				string[] a = first.Split(new[] { " , " }, StringSplitOptions.None);
				string[] b = coordinate.Text.Split(new[] { " , " }, StringSplitOptions.None);
				// Right and up: a larger distance and a higher elevation (shown in feet, not drawing units).
				Assert.True(double.Parse(b[0]) > double.Parse(a[0]));
				Assert.True(double.Parse(b[1]) > double.Parse(a[1]));
				// The elevation at the centre is in feet; drawing units would be about 100 times
				// larger.
				Assert.InRange(double.Parse(a[1]), -100, 200);

				// Panel 2 (a cell of its row clicked) one step to the right: with "Scale" checked
				// (as it opens) the step is the vertical scale (5 feet) drawn at 500 / 5, so 500.
				// Refresh Local saves it.
				grid.CurrentCell = grid.Rows[1].Cells[1];
				Find<Button>(form, "buttonRight").PerformClick();
				Assert.Equal(7000.0, rects[2].InsertionPoint.x, 2);
				// Grid column 5 shows the moved origin: 6500 + 500 = 7000.
				Assert.Equal(7000.0, Convert.ToDouble(grid.Rows[1].Cells[5].Value), 2);
				Find<Button>(form, "buttonRefreshLocal").PerformClick();
				Application.DoEvents();
				// Read straight from the database after Refresh Local, before the form closes.
				Assert.Equal(7000.0, Convert.ToDouble(Rows("Select [OrginX] From [panel] Where [panel] = 2")[0][0]), 2);
				form.Close();
			}
		}

		// ---------------------------------------------------------------- the rules

		[Fact]
		public void PanelInfo_ArrowsMoveEveryPanelWithAllPanelsAndTheHeaderFieldsAreSavedOnClose()
		{
			MakeDatabase();
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			using (FormPanelInfo form = new FormPanelInfo(dbPath))
			{
				form.Show();
				Application.DoEvents();
				DataGridView grid = Find<DataGridView>(form, "dataGridView1");
				// Row 0 is current, but with Move All Panels checked every frame moves.
				grid.CurrentCell = grid.Rows[0].Cells[1];
				Find<CheckBox>(form, "checkBoxMoveAllPanels").Checked = true;
				Find<CheckBox>(form, "checkBoxMoveByScale").Checked = false;
				// With Scale unchecked the step is a percentage of the frame.
				Find<TextBox>(form, "textBoxMoveStep").Text = "20";
				// 20% of the 6500-wide frame to the left.
				Find<Button>(form, "buttonLeft").PerformClick();
				// Up and down move the origin's elevation: 20% of the frame height (9 * 5 = 45 feet).
				Find<Button>(form, "buttonUp").PerformClick();
				TextBox community = Find<TextBox>(form, "textBoxCommunityName");
				// Focus moves away from the community box before Close so the edit leaves the
				// field like a user's would; the saved header below depends on it.
				form.Activate();
				community.Focus();
				community.Text = "Shelbyville";
				Find<TextBox>(form, "textBoxCountyName").Focus();
				form.Close();
			}
			List<object[]> panels = Rows("Select [OrginX], [OrginY] From [panel] Order By [ID]");
			// 0 - 0.2 * 6500 = -1300; the later panels shift likewise, 6500 to 5200 and 13000 to
			// 11700.
			Assert.Equal(-1300.0, Convert.ToDouble(panels[0][0]), 2);
			Assert.Equal(5200.0, Convert.ToDouble(panels[1][0]), 2);
			Assert.Equal(11700.0, Convert.ToDouble(panels[2][0]), 2);
			// The up step, 20% of 45 feet = 9, lifts origin y from 0 to 9 and from 5 to 14.
			Assert.Equal(9.0, Convert.ToDouble(panels[0][1]), 2);
			Assert.Equal(14.0, Convert.ToDouble(panels[1][1]), 2);
			Assert.Equal("Shelbyville", Rows("Select [CommunityName] From [workheader]")[0][0]);
		}

		[Fact]
		public void PanelInfo_ArrowsOnTheNewRowMoveNothing()
		{
			MakeDatabase();
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			using (FormPanelInfo form = new FormPanelInfo(dbPath))
			{
				form.Show();
				Application.DoEvents();
				DataGridView grid = Find<DataGridView>(form, "dataGridView1");
				// The new-row placeholder has no panel: no arrow moves a frame.
				grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[1];
				foreach (string arrow in new[] { "buttonLeft", "buttonRight", "buttonUp", "buttonDn" })
					Find<Button>(form, arrow).PerformClick();
				// Even-indexed rectangles are the frames; their origins are unchanged.
				Assert.Equal(new[] { 0.0, 6500.0, 13000.0 }, Figures(Doc(form)).OfType<vdRect>().Where((r, i) => i % 2 == 0).Select(r => r.InsertionPoint.x));
				form.Close();
			}
		}

		[Fact]
		public void PanelInfo_RePanelingChainsTheStationsAndAddPanelAppendsOneThatIsSaved()
		{
			MakeDatabase();
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			using (FormPanelInfo form = new FormPanelInfo(dbPath))
			{
				form.Show();
				Application.DoEvents();
				DataGridView grid = Find<DataGridView>(form, "dataGridView1");
				// Panel 1 now ends at 6000 instead of 6500.
				grid.Rows[0].Cells[2].Value = 6000f;
				Find<Button>(form, "buttonComputePanels").PerformClick();
				// Each later panel starts where the one before ends and spans 13 * 500.
				Assert.Equal(6000f, Convert.ToSingle(grid.Rows[1].Cells[1].Value));
				Assert.Equal(12500f, Convert.ToSingle(grid.Rows[1].Cells[2].Value));
				Assert.Equal(19000f, Convert.ToSingle(grid.Rows[2].Cells[2].Value));

				// Found by its text; if absent, addPanel stays null and PerformClick throws.
				ToolStripItem addPanel = null;
				foreach (ToolStripItem item in grid.ContextMenuStrip.Items)
					if (item.Text == "Add Panel")
						addPanel = item;
				addPanel.PerformClick();
				Application.DoEvents();
				Assert.Equal(4, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
				form.Close();
			}
			List<object[]> panels = Rows("Select [panel], [StartingStation], [EndingStation], [StartingElevation], [EndingElevation] From [panel] Order By [ID]");
			Assert.Equal(4, panels.Count);
			// Panel 2's recomputed end reached the database on close.
			Assert.Equal(12500.0, Convert.ToDouble(panels[1][2]), 2);
			// The new panel continues from the last one: 19000 + 6500, elevation 55 + 9 * 5.
			Assert.Equal(4, Convert.ToInt32(panels[3][0]));
			Assert.Equal(19000.0, Convert.ToDouble(panels[3][1]), 2);
			Assert.Equal(25500.0, Convert.ToDouble(panels[3][2]), 2);
			Assert.Equal(55.0, Convert.ToDouble(panels[3][3]), 2);
			Assert.Equal(100.0, Convert.ToDouble(panels[3][4]), 2);
		}

		[Fact]
		public void PanelInfo_PlotMenuZoomsOutAndShowsTheFullExtent()
		{
			MakeDatabase();
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			using (FormPanelInfo form = new FormPanelInfo(dbPath))
			{
				form.Show();
				Application.DoEvents();
				vdScrollableControl.vdScrollableControl plot = Find<vdScrollableControl.vdScrollableControl>(form);
				Label coordinate = Find<Label>(form, "labelCoordinate");
				// Moves the mouse 10 px from the left edge and parses the distance part of the
				// label.
				Func<double> distanceAtLeft = () =>
				{
					MouseOnView(plot.BaseControl, "OnMouseMove", 10, plot.BaseControl.Height / 2);
					return double.Parse(coordinate.Text.Split(new[] { " , " }, StringSplitOptions.None)[0]);
				};
				// First throws if the menu has no item with that text.
				Func<string, ToolStripItem> item = text => plot.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == text);
				double opened = distanceAtLeft();
				// The left edge of the opened view is at the first frame (distance 0).
				Assert.InRange(opened, -700, 700);
				item("Zoom Out").PerformClick();
				double zoomedOut = distanceAtLeft();
				// Zooming out moves the left edge more than 500 units further left.
				Assert.True(zoomedOut < opened - 500);
				item("Full Extent").PerformClick();
				// Full extent brings the left edge back near the opened view but not as far left
				// as the zoomed-out one.
				Assert.InRange(distanceAtLeft(), zoomedOut + 500, opened + 100);
				form.Close();
			}
		}

		[Fact]
		public void PanelInfo_RefreshSavesTheHeaderAndRecomputesPanelsOverTheChosenStations()
		{
			MakeDatabase();
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			using (FormPanelInfo form = new FormPanelInfo(dbPath))
			{
				form.Show();
				Application.DoEvents();
				// The user picks the stations and types a stream name, field after field.
				ComboBox start = Find<ComboBox>(form, "comboBoxStartStation");
				ComboBox end = Find<ComboBox>(form, "comboBoxEndStation");
				TextBox stream = Find<TextBox>(form, "textBoxStreamName");
				Button refresh = Find<Button>(form, "buttonApply");
				// Focusing each field before typing makes every edit leave its field in turn, as
				// it does when a user moves through the form.
				form.Activate();
				start.Focus();
				start.Text = "2600";
				end.Focus();
				end.Text = "9000";
				stream.Focus();
				stream.Text = "Mill Creek Tributary";
				refresh.Focus();
				refresh.PerformClick();
				Application.DoEvents();
				// Sections with rs 2600 to 9000 lie at 2500 to 9000: one panel, redrawn.
				DataGridView grid = Find<DataGridView>(form, "dataGridView1");
				Assert.Equal(1, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
				// One panel: its frame and its legend box.
				Assert.Equal(2, Figures(Doc(form)).OfType<vdRect>().Count());
				form.Close();
			}
			List<object[]> panels = Rows("Select [StartingStation], [EndingStation] From [panel]");
			Assert.Equal(1, panels.Count);
			// The starting station is the cumdist of rs 2600 (2500), not the rs itself.
			Assert.Equal(2500.0, Convert.ToDouble(panels[0][0]), 2);
			Assert.Equal(9000.0, Convert.ToDouble(panels[0][1]), 2);
			object[] header = Rows("Select [StreamName], [Starting], [Ending] From [workheader]")[0];
			Assert.Equal("Mill Creek Tributary", header[0]);
			// The header keeps the chosen rs values, 2600 and 9000.
			Assert.Equal(2600.0, Convert.ToDouble(header[1]), 2);
			Assert.Equal(9000.0, Convert.ToDouble(header[2]), 2);
		}

		[Fact]
		public void ComputePanels_KeepsStoredPanelsUnlessAskedToRecomputeAndTakesTheStationRangeAndStartingDistance()
		{
			MakeDatabase();
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + dbPath))
			{
				cn.Open();
				// Marks panel 1 so the next call shows whether it rewrites stored panels.
				Exec(cn, "Update [panel] Set [OrginX] = @p0 Where [panel] = 1", -50f);
			}
			// Stored panels stay as they are when no recompute is asked for.
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, false, -9999f, -9999f, 0f));
			Assert.Equal(-50.0, Convert.ToDouble(Rows("Select [OrginX] From [panel] Where [panel] = 1")[0][0]), 2);

			// Refresh with a station range: only sections with rs 2600..9000 (cumdist 2500..9000),
			// shifted by a starting distance of 100; the range is written to the header.
			Assert.True(ExtractHecRasProgram.ComputePanels(dbPath, true, 2600f, 9000f, 100f));
			List<object[]> panels = Rows("Select [StartingStation], [EndingStation], [OrginX], [OrginY] From [panel] Order By [ID]");
			Assert.Equal(1, panels.Count);
			Assert.Equal(2600.0, Convert.ToDouble(panels[0][0]), 2);
			Assert.Equal(2600.0 + 6500, Convert.ToDouble(panels[0][1]), 2);
			Assert.Equal(2600.0, Convert.ToDouble(panels[0][2]), 2);
			Assert.Equal(0.0, Convert.ToDouble(panels[0][3]), 2);
			object[] header = Rows("Select [Starting], [Ending] From [workheader]")[0];
			Assert.Equal(2600.0, Convert.ToDouble(header[0]), 2);
			Assert.Equal(9000.0, Convert.ToDouble(header[1]), 2);
		}

		[Fact]
		public void EditProfileTable_ZoomInTakesItsWindowFromTwoClicksOnThePlot()
		{
			MakeDatabase();
			using (FormProfileTable form = new FormProfileTable(dbPath))
			{
				form.Show();
				Application.DoEvents();
				vdScrollableControl.vdScrollableControl plot = Find<vdScrollableControl.vdScrollableControl>(form);
				vdBaseControl view = plot.BaseControl;
				// Presses at x and reads the world x; the difference of two presses measures how
				// much drawing the view shows across that span.
				Func<int, double> worldX = x =>
				{
					MouseOnView(view, "OnMouseDown", x, view.Height / 2);
					return view.ActiveDocument.ActiveLayOut.OverAllActiveAction.MouseLocation.x;
				};
				double before = worldX(view.Width / 2) - worldX(10);
				// The two corners are clicked while the command waits for them.
				ClickWhileMenuCommandWaits(plot, "Zoom In", new[] { view.Width / 4, view.Height / 4 }, new[] { view.Width / 2, view.Height / 2 });
				double after = worldX(view.Width / 2) - worldX(10);
				// The same pixel span must cover less than two thirds of its former width.
				Assert.True(after < before / 1.5);
				form.Close();
			}
		}

		[Fact]
		public void EditProfileTable_PanMovesTheViewFromTheFirstClickToTheSecond()
		{
			MakeDatabase();
			using (FormProfileTable form = new FormProfileTable(dbPath))
			{
				form.Show();
				Application.DoEvents();
				vdScrollableControl.vdScrollableControl plot = Find<vdScrollableControl.vdScrollableControl>(form);
				vdBaseControl view = plot.BaseControl;
				Func<double> worldXAtCenter = () =>
				{
					MouseOnView(view, "OnMouseDown", view.Width / 2, view.Height / 2);
					return view.ActiveDocument.ActiveLayOut.OverAllActiveAction.MouseLocation.x;
				};
				double before = worldXAtCenter();
				// From the centre 100 pixels to the right: the drawing follows the mouse.
				ClickWhileMenuCommandWaits(plot, "Pan", new[] { view.Width / 2, view.Height / 2 }, new[] { view.Width / 2 + 100, view.Height / 2 });
				Assert.True(worldXAtCenter() < before - 1);
				form.Close();
			}
		}

		/// <summary>Runs the plot menu's command and clicks the points on the view while it waits for them.</summary>
		static void ClickWhileMenuCommandWaits(vdScrollableControl.vdScrollableControl plot, string command, params int[][] points)
		{
			// A Windows Forms timer ticks on the UI thread only while messages are pumped, so the
			// clicks land while the menu command waits inside PerformClick, one every 50 ms.
			Queue<int[]> clicks = new Queue<int[]>(points);
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += (o, e) =>
				{
					if (clicks.Count > 0)
					{
						int[] c = clicks.Dequeue();
						MouseOnView(plot.BaseControl, "OnMouseDown", c[0], c[1]);
					}
				};
				timer.Start();
				plot.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == command).PerformClick();
			}
			// An empty queue proves the command consumed every click before it returned.
			Assert.Empty(clicks);
		}

		[Fact]
		public void EditProfileTable_LeavesOutSectionsWithAMissingProfileAndDrawsOtherStructuresAsHatches()
		{
			MakeDatabase();
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + dbPath))
			{
				cn.Open();
				// The bridge pair becomes a culvert pair, and the -9999 in Prof2 is expected to
				// drop rs 2600 just as Null did in the earlier test.
				Exec(cn, "Update [working] Set [struc] = 'CULVERT-DN' Where [rs] = 5100");
				Exec(cn, "Update [working] Set [struc] = 'CULVERT-UP' Where [rs] = 5150");
				Exec(cn, "Update [working] Set [Prof2] = -9999 Where [rs] = 2600");
			}
			using (FormProfileTable form = new FormProfileTable(dbPath))
			{
				form.Show();
				Application.DoEvents();
				List<vdFigure> figs = Figures(Doc(form));
				// 2 profiles, 5 section lines, the bed, 1 culvert hatch.
				Assert.Equal(9, figs.Count);
				Assert.Equal(5, ((vdPolyline)figs[0]).VertexList.Count);
				// The last figure, after the bed, is the culvert's hatch.
				Assert.IsType<vdPolyhatch>(figs[8]);
				form.Close();
			}
		}

		/// <summary>
		/// The README's example of the vdLayersComboBox library.
		/// </summary>
		public class LayersForm : Form
		{
			private vdFramedControl view = new vdFramedControl();
			private vdLayersCombo layersCombo = new vdLayersCombo();

			/// <summary>
			/// The fill view is added before the top-docked combo; WinForms docks the later-added
			/// control first, so the combo takes its strip at the top and the view fills the rest.
			/// </summary>
			public LayersForm(string dxfFile)
			{
				view.Dock = DockStyle.Fill;
				layersCombo.Dock = DockStyle.Top;
				Controls.Add(view);
				Controls.Add(layersCombo);

				// Open the drawing first: opening empties the document, layers included.
				view.BaseControl.ActiveDocument.Open(dxfFile);
				layersCombo.ApplicationsMainForm = this;
				layersCombo.LayersDocument = view.BaseControl.ActiveDocument;
			}
		}

		[Fact]
		public void LayersComboExample_ShowsTheDocumentsActiveLayer()
		{
			string dxf = Path.Combine(dir, "layers.dxf");
			// DXF group-code pairs: 0 starts an object, 2 names it, 70 holds flags, 62 the colour
			// number and 6 the linetype; on the LINE, 8 is its layer and 10/20 and 11/21 are its
			// ends.
			File.WriteAllText(dxf, string.Join("\n", new[] {
				"0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER",
				"0", "LAYER", "2", "0", "70", "0", "62", "7", "6", "CONTINUOUS",
				"0", "LAYER", "2", "STREAM", "70", "0", "62", "5", "6", "CONTINUOUS",
				"0", "LAYER", "2", "WS100", "70", "0", "62", "1", "6", "CONTINUOUS",
				"0", "ENDTAB", "0", "ENDSEC",
				"0", "SECTION", "2", "ENTITIES",
				"0", "LINE", "8", "STREAM", "10", "0", "20", "0", "11", "100", "21", "0",
				"0", "ENDSEC", "0", "EOF", "" }));
			using (LayersForm form = new LayersForm(dxf))
			{
				form.Show();
				Application.DoEvents();
				vdLayersCombo combo = Find<vdLayersCombo>(form);
				ComboBox shown = Find<ComboBox>(combo);
				vdDocument doc = combo.LayersDocument;
				// Layers 0, STREAM and WS100 from the table.
				Assert.Equal(3, doc.Layers.Count);
				// Same checks identity: the combo's first item is the active layer object itself,
				// not a copy of it.
				Assert.Same(doc.ActiveLayer, shown.Items[0]);
				// Changing the active layer must update the combo's first item.
				doc.ActiveLayer = doc.Layers.FindName("WS100");
				Assert.Equal("WS100", ((VectorDraw.Professional.vdPrimaries.vdLayer)shown.Items[0]).Name);
				form.Close();
			}
		}

		/// <summary>
		/// A name of wide characters, wider than the combo yet too short to be cut, is drawn whole;
		/// a document the combo is moved off keeps none of its handlers.
		/// </summary>
		[Fact]
		public void LayersCombo_DrawsAShortWideNameAndLeavesAReplacedDocument()
		{
			string dxf = Path.Combine(dir, "empty.dxf");
			// A DXF holding nothing but EOF still gives a document with an active layer to rename.
			File.WriteAllText(dxf, "0\nEOF\n");
			using (LayersForm form = new LayersForm(dxf))
			{
				form.Show();
				Application.DoEvents();
				vdLayersCombo combo = Find<vdLayersCombo>(form);
				ComboBox shown = Find<ComboBox>(combo);
				vdDocument first = combo.LayersDocument;
				// A per mille sign is nearly twice as wide as the "A" the combo counts with.
				first.ActiveLayer.Name = new string('\u2030', 17);
				// Draws item 0 into a bitmap of the combo's size through the protected OnDrawItem;
				// the test needs this to finish without throwing.
				using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(shown.Width, shown.Height))
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
					typeof(ComboBox).GetMethod("OnDrawItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shown,
						new object[] { new DrawItemEventArgs(g, shown.Font, new System.Drawing.Rectangle(0, 0, shown.Width, shown.Height), 0, DrawItemState.None) });
				// Replacing the document must detach the combo from the first one.
				combo.LayersDocument = new vdDocument();
				// A null private event field on the first document means no handler is left
				// subscribed.
				Assert.Null(typeof(vdDocument).GetField("ActionLayoutActivated", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(first));
				form.Close();
			}
		}
	}
}
