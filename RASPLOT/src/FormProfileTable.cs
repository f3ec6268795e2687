/*
 * Loads the [working] table of a Jet database into an editable grid and draws its rows as a
 * profile plot in the VectorDraw control below the grid. openDatabase fills a DataTable through an
 * OleDb adapter with a generated update command, binds and formats it, then calls
 * createProfilePlot, which rereads [workheader] and [working] from the file through ADODB and
 * rebuilds every drawing entity. createProfilePlot records in xsList the entity index of each
 * cross-section line, and dataGridView1_SelectionChanged uses that index to show grips on the line
 * for the selected row. The buttons that recompute cumulative distance and raise drawdowns edit
 * grid cells, write the DataTable back with da.Update and call openDatabase again so grid and plot
 * match the file; closing the form also writes back. The re-letter button renames lettered rows
 * with getletter and AToZ, which pass state through mPreFix.
 */
using System;
using System.Data;
using System.Collections.Generic;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Generics;
using System.Windows.Forms;
using RASPLOT;
using VectorDraw.Actions;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.AuxiliaryClasses;
using System.Linq;
using System.Drawing;
using ADODB;




namespace RASPLOT
{
	public class FormProfileTable : Form
	{
        /// <summary>
        /// Carries the prefix for the next pass from AToZ back to getletter; getletter clears it at
        /// the start of each call, so one call does not affect the next.
        /// </summary>
        private string mPreFix = "";

		/// <summary>
		/// One plotted cross-section row: xVal is the cumdist value, yVal holds one scaled value
		/// per profile column in Prof1 to ProfN order, minChEl is the scaled minchel value, and
		/// entId is the index of its section line in ActionLayout.Entities once createProfilePlot
		/// has drawn it.
		/// </summary>
		public struct xsClass
        {
			public int entId;
			public float xVal;
			public List<float> yVal;
			public float minChEl;
		}

		/// <summary>
		/// A structure built from a row whose struc value contains "-DN" and a later row containing
		/// "-UP": point1 and point2 hold the first row's scaled low and high chord at its
		/// cumulative distance, point3 and point4 the second row's. The code that fills it sets
		/// entId to -9999 and leaves xVal unset.
		/// </summary>
		public struct strucClass
		{
			public int entId;
			public float xVal;
			public string structure;
			public gPoint point1;
			public gPoint point2;
			public gPoint point3;
			public gPoint point4;
		}

		/// <summary>
		/// A vertex collected for a backwater-adjusted profile before it is copied into the
		/// polyline.
		/// </summary>
		public struct xyClass
		{
			public float x;
			public float y;
		}

		/// <summary>
		/// Extents of the profile polylines, filled by createProfilePlot and used by its zoom and
		/// by the Full Extent menu item. The starting values are sentinels that any real vertex
		/// replaces.
		/// </summary>
		private float xMin = 999999f,
			yMin = 999999f,
			xMax = -99999f,
			yMax = -99999f;

        private string curDbPath = "";
        
        /// <summary>
        /// Rebuilt on every createProfilePlot call; holds only rows where all profile values and
        /// minchel are present, so it can have fewer entries than the grid has rows.
        /// </summary>
        List<xsClass> xsList = new List<xsClass>();
		List<strucClass> strucList = new List<strucClass>();


        /// <summary>
        /// Only stores the path; the database is opened in the Load handler, after the designer
        /// controls exist.
        /// </summary>
        public FormProfileTable(string dbPath)
        {
			curDbPath = dbPath;
			InitializeComponent();
			
        }

        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                contextMenuStrip1.Show();
            }
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void populateDataViewGrid(string tableName, string conStr)
        {

        }

        /// <summary>
        /// Adapter and table behind the grid; openDatabase replaces both, and each write-back calls
        /// da.Update(dTable) with the update command generated there.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter da;
        private System.Data.DataTable dTable;

        /// <summary>
        /// Sets up the title-bar help button, the split between grid and plot and the plot options,
        /// then loads the data; if loading or plotting fails the form closes.
        /// </summary>
        private void FormProfileTable_Load(object sender, EventArgs e)
        {

            AddButton("?", new EventHandler(buttonClick));
			// The grid panel takes 45 percent of the form height and the plot the rest less 50
			// pixels: at a form height of 649 the panel gets 292 and the plot 307.
			panel1.Height = (int)(this.Height * 0.45);
			vdScrollableControl1.Height = this.Height - panel1.Height - 50;
			this.vdScrollableControl1.BaseControl.ActiveDocument.ShowUCSAxis = false;
			this.vdScrollableControl1.BaseControl.ActiveDocument.EnableAutoGripOn = false;
			this.vdScrollableControl1.BaseControl.ActiveDocument.EnableFullCircleArc = false;
			this.vdScrollableControl1.BaseControl.ActiveDocument.EnableToolTips = false;
            dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridView1_CellValidating);
            dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(dataGridView1_CellEndEdit);

            if (!openDatabase(curDbPath))
            {
                this.Close();
            }
            this.Text = "Edit Profile Table - " + curDbPath;
		}

        /// <summary>
        /// Set only after openDatabase has drawn the plot. Selection changes before then are
        /// ignored because xsList and the entity indices are not built yet, and FormClosed writes
        /// data back only when it is true.
        /// </summary>
        bool started = false;
        /// <summary>
        /// Adds a button with the given text and click handler to the ActiveMenu attached to this
        /// form.
        /// </summary>
        private void AddButton(string text, EventHandler handler)
        {
            TheCodeKing.ActiveButtons.Controls.IActiveMenu menu = TheCodeKing.ActiveButtons.Controls.ActiveMenu.GetInstance(this);
            TheCodeKing.ActiveButtons.Controls.ActiveButton menuItem = new TheCodeKing.ActiveButtons.Controls.ActiveButton();
            menuItem.Text = text;
            menuItem.BackColor = System.Drawing.Color.Transparent;
            menuItem.Click += handler;
            menu.Items.Add(menuItem);
        }

        /// <summary>
        /// Opens the program help file through FormOpenWebFile, passing "31" as its second
        /// argument.
        /// </summary>
        private void buttonClick(Object sender, EventArgs e)
        {
            FormOpenWebFile frmHelp = new FormOpenWebFile(Program.sysHelpFile, "31");
            frmHelp.Show();
        }


        /// <summary>
        /// Gives the grid panel 40 percent here, a smaller share than Load's 45 percent; any
        /// exception from resizing is ignored.
        /// </summary>
        private void FormProfileTable_Resize(object sender, EventArgs e)
        {
            try
            {
				panel1.Height = (int)(this.Height * 0.40);
				vdScrollableControl1.Height = this.Height - panel1.Height - 50;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called on load and again after every write-back, so it resets the grid fully each time.
        /// Returns false, after showing the error, if loading throws, and also when
        /// createProfilePlot returns false.
        /// </summary>
        private bool openDatabase(string dbPath)
        {
			string conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
			string selectStatement = "Select * From [working] Order By ID";

            // Unbinding and clearing first lets a repeat call start from an empty grid with
            // freshly generated columns.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            dataGridView1.Rows.Clear();

			try
			{
				// The command builder derives the update statement from this select, which needs
				// key column information for [working].
				da = new System.Data.OleDb.OleDbDataAdapter(selectStatement, conStr);
				var cb = new System.Data.OleDb.OleDbCommandBuilder(da);
				dTable = new System.Data.DataTable();
				da.Fill(dTable);

				// This is first and CRITICAL for update to work.
				da.UpdateCommand = cb.GetUpdateCommand();

				bindingSource1.DataSource = dTable;
				dataGridView1.AutoGenerateColumns = true;
				dataGridView1.DataSource = bindingSource1;

				dataGridView1.AutoGenerateColumns = true;
                int profCount = 0;
                List<int> iCol = new List<int>();
				// Indexes dTable.Columns with the grid column index, which relies on the generated
				// columns following the DataTable's column order.
				for (int j = 0; j < dataGridView1.Columns.Count; j++)
				{
					dataGridView1.AutoResizeColumn(j);
					dataGridView1.Columns[j].HeaderText = dataGridView1.Columns[j].HeaderText.ToUpper();
					// Single and Double columns show two decimals, except the RS column, which
					// keeps its default format.
					if ((dTable.Columns[j].DataType.ToString()) == "System.Double" || (dTable.Columns[j].DataType.ToString()) == "System.Single")
					{
						if (dataGridView1.Columns[j].HeaderText.ToUpper() != "RS")
						{
							dataGridView1.Columns[j].DefaultCellStyle.Format = "0.00";
						}
					}

					// Sorting is disabled so rows stay in ID order; the drop check, the drawdown
					// raising and the cumulative distance all compare each row with the one above.
					dataGridView1.Columns[j].SortMode = DataGridViewColumnSortMode.NotSortable;

					if (dataGridView1.Columns[j].HeaderText.ToUpper() == "ID")
					{
						dataGridView1.Columns[j].Visible = false;
					}

					if (dataGridView1.Columns[j].HeaderText.ToUpper() == "LABELLETTER")
					{
						((DataGridViewTextBoxColumn)dataGridView1.Columns[j]).MaxInputLength = 10;
					}


					if (dataGridView1.Columns[j].HeaderText.ToUpper() == "LABELTEXT")
					{
						((DataGridViewTextBoxColumn)dataGridView1.Columns[j]).MaxInputLength = 80;
					}


					// Any column whose header contains PROF counts as a profile column; iCol keeps
					// their grid indices in column order.
					if (dataGridView1.Columns[j].HeaderText.ToUpper().IndexOf("PROF") != -1)
					{
                        profCount++;
                        iCol.Add(j);
                    }

				}

				// Freezes the first three columns when scrolling sideways, so the table must have
				// at least three columns.
				dataGridView1.Columns[2].Frozen = true;
                // Flags drops: a profile value more than 0.01 below the same profile in the row
                // above turns red. With 10.20 above, 10.18 is flagged and 10.195 is not. Each row
                // is compared with the stored value of the row above, not with a raised one.
                if (profCount > 0)
                {
					float[] curVal = new float[profCount];
					float[] prevVal = new float[profCount];
					for (int i=0; i<dataGridView1.Rows.Count; i++)
                    {
                        for(int j = 0; j < profCount; j++)
                        {
							// Convert.ToSingle throws on a DBNull cell, and the catch below then
							// makes openDatabase return false.
							curVal[j] = Convert.ToSingle(dataGridView1.Rows[i].Cells[iCol[j]].Value);
                        }
                        if (i > 0)
                        {
                            for(int j = 0; j < profCount; j++)
                            {
                                if(prevVal[j] > curVal[j] && (prevVal[j] - curVal[j]) > 0.01)
                                {
                                    dataGridView1.Rows[i].Cells[iCol[j]].Style.ForeColor = Color.Red;
                                }
                            }
                        }
                        for (int j = 0; j < profCount; j++)
                        {
                            prevVal[j] = curVal[j];
                        }
                    }
                }

                // Any cell whose text is exactly -8888 is also shown in red.
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    for (int j = 0; j < dataGridView1.ColumnCount; j++)
                    {
                        if (!Convert.IsDBNull(dataGridView1.Rows[i].Cells[j].Value))
                        {
                            if (Convert.ToString(dataGridView1.Rows[i].Cells[j].Value) == "-8888" || Convert.ToString(dataGridView1.Rows[i].Cells[j].Value) == "-8888")
                            {
                                dataGridView1.Rows[i].Cells[j].Style.ForeColor = Color.Red;
                            }
                        }
                    }

                }


                // The plot is built from the file, not from the grid, so grid edits appear in it
                // only after they are written back and this method runs again.
                if (createProfilePlot(curDbPath))
                {
                    started = true;

                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                Program.ShowErrorMessage(ex, "openDatabase");
                return false;
            }
		}


        /// <summary>
        /// Reads the header scales, collects complete rows into xsList and structure pairs into
        /// strucList, then draws into an emptied layout in a fixed order: one polyline per profile,
        /// one vertical line per section, the channel bed line, then the structures. The
        /// position-based entId values depend on that order. Returns false after showing the error
        /// if anything throws.
        /// </summary>
        bool createProfilePlot(string dbPath)
        {
            try
            {
                xsList = new List<xsClass>();
                strucList = new List<strucClass>();
				xsClass xs = new xsClass();
                strucClass sc = new strucClass();

                int entityCount = 0;

                float scaleRatio = 1;

                string selectStatement = "Select * From [working] Order By [ID]";
                string conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
                object affectedRecords = System.Reflection.Missing.Value;

                // A separate ADODB connection reads the file; it is closed before drawing starts.
                Connection conn = new ConnectionClass();
                conn.Open(conStr, "", "", 0);

				// These defaults stay when [workheader] has no row or a null scale; only its first
				// row is read.
				float mHorScale = 500;
				float mVertScale = 5;
  

                selectStatement = "Select * From [workheader]";
                Recordset headRecordSet = new RecordsetClass();

                headRecordSet.Open(selectStatement, conn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);

                if (!headRecordSet.EOF && !headRecordSet.BOF)
                {
                    headRecordSet.MoveFirst();
                    if (!Convert.IsDBNull(headRecordSet.Fields["HorizontalScale"].Value))
                    {
                        mHorScale = Convert.ToSingle(headRecordSet.Fields["HorizontalScale"].Value);
                    }

					if (!Convert.IsDBNull(headRecordSet.Fields["VerticalScale"].Value))
					{
						mVertScale = Convert.ToSingle(headRecordSet.Fields["VerticalScale"].Value);
					}

				}
				headRecordSet.Close();

				float ah = Program.pageWidth;

				float av = Program.pageHeight;

                // Every elevation is multiplied by horizontal over vertical scale, which stretches
                // the vertical axis in drawing units: with the defaults 500 and 5 the ratio is
                // 100, so an elevation of 10.2 is drawn at 1020.
                scaleRatio = mHorScale / mVertScale;

                selectStatement = "Select * From [working] Order By [ID]";
                Recordset recordSet = new RecordsetClass();
     
                recordSet.Open(selectStatement, conn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);

                int n = 0;

                // n counts fields whose name contains PROF, and the row loop then reads them by
                // the names Prof1 to ProfN, so the profile fields must be numbered that way from
                // 1.
                for (int j = 0; j < recordSet.Fields.Count; j++)
                {
                    if (recordSet.Fields[j].Name.ToUpper().IndexOf("PROF") >= 0)
                    {
                        n++;
                    }
                }

				string mStruct = "";
				float xVal = 0,
					max = 0,
					min = 0,
					val = 0,
					minChEl = 0,
					minVal = -9999;
				List<float> yVal = new List<float>();

                VectorDraw.Geometry.gPoint p1, p2, p3, p4;
                p1 = null;
                p2 = null;
                p3 = null;
                p4 = null;

				xMin = 999999f;
				yMin = 999999f;
				xMax = -99999f;
				yMax = -99999f;



                if (!recordSet.EOF && !recordSet.BOF)
                {
                    recordSet.MoveFirst();



                    while (!recordSet.EOF)
                    {
                        // These direct float casts unbox the field value, so cumdist, minchel,
                        // lowchord and highchord must hold Single values; a Double or null value
                        // throws, and the method returns false.
                        xVal = (float)recordSet.Fields["cumdist"].Value;
                        // minChEl is scaled for drawing; minVal keeps the raw value so the -9999
                        // missing marker can be tested below.
                        minChEl = ((float)recordSet.Fields["minchel"].Value)*scaleRatio;
                        minVal = ((float)((recordSet.Fields["minchel"].Value)));

                        if (!Convert.IsDBNull(recordSet.Fields["struc"].Value))
                        {
                            mStruct = (string)recordSet.Fields["struc"].Value;
                        }
                        else
                        {
                            mStruct = "";
                        }


                        // The LS-DN and LS-UP markers are skipped. A row containing -DN clears all
                        // four points and stores its chords in p1 and p2; a later row containing
                        // -UP stores p3 and p4 and, when all four are set, adds one structure.
                        // BRIDGE-DN on one row and BRIDGE-UP on the next give one entry; an -UP
                        // row with no earlier -DN adds nothing, nor does a pair where either row
                        // has a null chord.
                        if (mStruct != "LS-DN" && mStruct != "LS-UP")
                        {
                            if (mStruct.IndexOf("-DN") >= 0)
                            {
                                p1 = null;
                                p2 = null;
                                p3 = null;
                                p4 = null;
                                if (!Convert.IsDBNull(recordSet.Fields["lowchord"].Value) && !Convert.IsDBNull(recordSet.Fields["highchord"].Value))
                                {
                                    p1 = new VectorDraw.Geometry.gPoint();
                                    p2 = new VectorDraw.Geometry.gPoint();
                                    p1.x = xVal;
                                    p1.y = (float)recordSet.Fields["lowchord"].Value * scaleRatio;
                                    p2.x = xVal;
                                    p2.y = (float)recordSet.Fields["highchord"].Value * scaleRatio;
                                }
                            }
                            else if (mStruct.IndexOf("-UP") >= 0)
                            {
                                if (!Convert.IsDBNull(recordSet.Fields["lowchord"].Value) && !Convert.IsDBNull(recordSet.Fields["highchord"].Value))
                                {
                                    p3 = new VectorDraw.Geometry.gPoint();
                                    p4 = new VectorDraw.Geometry.gPoint();
                                    p3.x = xVal;
                                    p3.y = (float)recordSet.Fields["lowchord"].Value * scaleRatio;
                                    p4.x = xVal;
                                    p4.y = (float)recordSet.Fields["highchord"].Value * scaleRatio;
                                }
                                if (p1 != null && p2 != null && p3 != null && p4 != null)
                                {
                                    sc = new strucClass();
                                    sc.entId = -9999;
                                    sc.structure = mStruct;
                                    sc.point1 = p1;
                                    sc.point2 = p2;
                                    sc.point3 = p3;
                                    sc.point4 = p4;
                                    strucList.Add(sc);
                                }
                            }
                        }

						// A new list per row keeps each xsClass from sharing its y values with
						// another entry.
						yVal = new List<float>();

						bool hasAllVal = true;

						for (int j = 0; j < n; j++)
						{
							// A profile value of -9999 marks the row incomplete; a DBNull value is
							// not tested for and throws in Convert.ToSingle.
							if (Convert.ToSingle(recordSet.Fields[("Prof" + (j + 1).ToString())].Value) != -9999)
							{
								val = Convert.ToSingle(recordSet.Fields[("Prof" + (j + 1).ToString())].Value) * scaleRatio;
								yVal.Add(val);
							}
                            else
                            {
								hasAllVal = false;
							}
						}

						// A row is kept only when minchel is not -9999 and no profile is -9999, so
						// every xsList entry has exactly n values and the index j used later stays
						// in range.
						if (minVal != -9999)
						{
                            if (hasAllVal) { 
								xs = new xsClass();
								xs.entId = -99999;
								xs.xVal = xVal;
								xs.yVal = yVal;
								xs.minChEl = minChEl;

								xsList.Add(xs);
							}
						}

						recordSet.MoveNext();
                    }


                }

                recordSet.Close();
				conn.Close();

				xMin = 999999f;
				xMax = -999999f;
				yMin = 999999f;
				yMax = -999999f;


				entityCount = 0;

				vdDocument doc = vdScrollableControl1.BaseControl.ActiveDocument;
				// Emptying the layout makes entity indices start at 0 on every call, which the
				// entId values set below rely on.
				doc.ActionLayout.Entities.RemoveAll();
				doc.GlobalRenderProperties.GripColor = Color.Yellow;

				// Draws one polyline per profile in Prof1 to ProfN order, colored by index j + 1
				// unless a style is configured.
				for (int j = 0; j < n; j++) {

					vdPolyline polyLine = new vdPolyline();
					polyLine.SetUnRegisterDocument(doc);
					polyLine.setDocumentDefaults();

					polyLine.PenColor.ColorIndex = (short)(j + 1);

					polyLine.LineType = vdScrollableControl1.BaseControl.ActiveDocument.LineTypes.Solid;

					polyLine.LineTypeScale = mHorScale;

                    List<xyClass> pTemp = new List<xyClass>();
                    xyClass pTempPt;

                    // Per-profile color, line type and backwater elevation from
                    // Program.profileNameList apply only when that list has one entry per profile
                    // column, matched by position.
                    if (n == Program.profileNameList.Count)
                    {
                        if (Program.profileNameList[j].layerColor != "")
                        {
							polyLine.PenColor.ColorIndex = Convert.ToInt16(Program.profileNameList[j].layerColor);
						}
                        if(Program.profileNameList[j].layerLineType != "")
                        {
							polyLine.LineType = vdScrollableControl1.BaseControl.ActiveDocument.LineTypes.FindName(Program.profileNameList[j].layerLineType);
                        }

                        // With a backwater elevation inside the profile's range, the profile is
                        // flattened below it: points at or below it are drawn at it, and at the
                        // first section above it the crossing is interpolated. In scaled units,
                        // backwater 105 and sections (0,100), (100,104), (200,110), (300,112) give
                        // (0,105), (100,105), (116.67,105), (200,110), (300,112), since 100 + 100
                        // × (105 − 104) / (110 − 104) = 116.67.
                        if(Program.profileNameList[j].backwaterElev != "")
                        {
                            float profYMin = 999999,
                                profYMax = -99999,
                                backElev = Convert.ToSingle(Program.profileNameList[j].backwaterElev) * scaleRatio;
                            bool crossingPending = true;
                            for(int i = 0; i < xsList.Count; i++)
                            {
                                xsClass xs1 = xsList[i];
                                val = xs1.yVal[j];
								if (val <= profYMin)
								{
									profYMin = val;
								}

								if (val >= profYMax)
								{
									profYMax = val;
								}

							}

							// The bounds are strict: an elevation equal to the lowest or highest
							// value, or an empty xsList, leaves pTemp empty and the plain profile
							// is drawn.
							if (backElev > profYMin && backElev < profYMax)
							{
								for (int i = 0; i < xsList.Count; i++)
								{
									xsClass xs1 = xsList[i];
									xVal = xs1.xVal;
									val = xs1.yVal[j];
									// Tested before crossingPending, so sections after the
									// crossing that dip back to or below the backwater are also
									// drawn at the backwater elevation.
									if (backElev >= val)
									{
										minVal = backElev;
										pTempPt = new xyClass();
										pTempPt.x = xVal;
										pTempPt.y = minVal;
										pTemp.Add(pTempPt);
									}
									else
									{
                                        if (crossingPending) { 
                                            if(i > 0)
                                            {
												minVal = backElev;
                                                float xv = xsList[i - 1].xVal + ((xsList[i].xVal - xsList[i - 1].xVal) * (backElev - xsList[i - 1].yVal[j]) / (xsList[i].yVal[j] - xsList[i - 1].yVal[j]));
												pTempPt = new xyClass();
												pTempPt.x = xv;
												pTempPt.y = minVal;
												pTemp.Add(pTempPt);

												minVal = val;
												xv = xVal;
												pTempPt = new xyClass();
												pTempPt.x = xv;
												pTempPt.y = minVal;
												pTemp.Add(pTempPt);

												crossingPending = false;
											} else
                                            {
												// When the first section is already above the
												// backwater, only a point at the backwater elevation
												// is added for it, not the section's own value.
												minVal = backElev;
												float xv = xVal;
												pTempPt = new xyClass();
												pTempPt.x = xv;
												pTempPt.y = minVal;
												pTemp.Add(pTempPt);

												crossingPending = false;
											}


										} else
                                        {

											minVal = val;
											pTempPt = new xyClass();
											pTempPt.x = xVal;
											pTempPt.y = minVal;
											pTemp.Add(pTempPt);

										}
									}      
								}
							}
                            



                        }

                    }


                    // Both branches update xMin to yMax, so the extents come only from profile
                    // vertices, not from the bed line or the structures.
                    if (pTemp.Count <= 0)
                    {
                        for (int i = 0; i < xsList.Count; i++)
                        {
                            xsClass xs1 = xsList[i];

                            xVal = xs1.xVal;
                            val = xs1.yVal[j];

                            if (xVal <= xMin)
                            {
                                xMin = xVal;
                            }

                            if (xVal >= xMax)
                            {
                                xMax = xVal;
                            }

                            gPoint vertex = new gPoint();
                            vertex.x = xVal;
                            vertex.y = val;
                            polyLine.VertexList.Add(vertex);

                            if (val <= yMin)
                            {
                                yMin = val;
                            }

                            if (val >= yMax)
                            {
                                yMax = val;
                            }
                        }


                    } else {
                        for (int i = 0; i < pTemp.Count; i++)
                        {
                            pTempPt = pTemp[i];

                            xVal = pTempPt.x;
                            val = pTempPt.y;

                            if (xVal <= xMin)
                            {
                                xMin = xVal;
                            }

                            if (xVal >= xMax)
                            {
                                xMax = xVal;
                            }

                            gPoint vertex = new gPoint();
                            vertex.x = xVal;
                            vertex.y = val;
                            polyLine.VertexList.Add(vertex);

                            if (val <= yMin)
                            {
                                yMin = val;
                            }

                            if (val >= yMax)
                            {
                                yMax = val;
                            }
                        }
                    }

					entityCount = entityCount + 1;
					doc.ActionLayout.Entities.AddItem(polyLine);
				}


				// Each kept section gets a vertical line, color 7, from its lowest to its highest
				// profile value.
				for (int j = 0; j < xsList.Count; j++)
				{
					xsClass xs1 = xsList[j];
					xVal = xs1.xVal;
					yVal = xs1.yVal;

					float min1 = 999999;
					float max1 = -99999;

					vdPolyline polyLine;



					for (int i = 0; i < n; i++)
					{
						if (yVal[i] <= min1)
						{
							min1 = yVal[i];
						}

						if (yVal[i] >= max1)
						{
							max1 = yVal[i];
						}
					}


					p1 = new VectorDraw.Geometry.gPoint();
					p1.x = xVal;
					p1.y = min1;

					p2 = new VectorDraw.Geometry.gPoint();
					p2.x = xVal;
					p2.y = max1;

					polyLine = new vdPolyline();
					polyLine.SetUnRegisterDocument(doc);
					polyLine.setDocumentDefaults();

					polyLine.PenColor.ColorIndex = 7;

					polyLine.VertexList.Add(p1);
					polyLine.VertexList.Add(p2);

					doc.ActionLayout.Entities.AddItem(polyLine);
					entityCount = entityCount + 1;
					// xsClass is a struct, so the list element is replaced rather than edited in
					// place. entityCount counts the entities added in this call: n profile polylines first,
					// then one section line per entry, so entId is n + j. With three profiles the
					// first section gets 3. This matches the position in ActionLayout.Entities
					// because the layout is emptied above, and the bed and structures must stay
					// after these lines.
					xsList[j] = new xsClass { entId = entityCount - 1, xVal= xs1.xVal, yVal= xs1.yVal, minChEl= xs1.minChEl };
				}

				// The bed line joins the scaled minchel of each kept section in ID order, drawn
				// with color 10 and width 2; it is added after the section lines so their indices
				// stay as recorded.
				vdPolyline chPolyLine = new vdPolyline();
				chPolyLine.SetUnRegisterDocument(doc);
				chPolyLine.setDocumentDefaults();

				chPolyLine.PenColor.ColorIndex = 10;
				chPolyLine.PenWidth = 2;

				for (int j = 0; j < xsList.Count; j++)
				{
					xsClass xs1 = xsList[j];
					xVal = xs1.xVal;
					minVal = xs1.minChEl;

					gPoint vertex = new gPoint();
					vertex.x = xVal;
					vertex.y = minVal;
					chPolyLine.VertexList.Add(vertex);
				}

				doc.ActionLayout.Entities.AddItem(chPolyLine);
				for (int i = 0; i < strucList.Count; i++)
				{

					sc = strucList[i];

					// A structure whose name contains BRIDGE is drawn as its downstream chord
					// only, out to point2 and back to point1; the upstream points are not used.
					if (sc.structure.ToUpper().IndexOf("BRIDGE") != -1)
					{
						vdPolyline polyline;
						polyline = new vdPolyline();
						polyline.SetUnRegisterDocument(doc);
						polyline.setDocumentDefaults();

						polyline.PenColor.ColorIndex = 11;
						polyline.PenWidth = 1;
						polyline.VertexList.Add(sc.point1);
						polyline.VertexList.Add(sc.point2);
						polyline.VertexList.Add(sc.point1);
						doc.ActionLayout.Entities.AddItem(polyline);
					}
					else
					{
						// Other structures become a hatched quadrilateral: low and high
						// downstream, then high and low upstream, with point1 repeated to close
						// the outline. This polyline only serves as the hatch boundary and is not
						// added to the layout itself.
						vdPolyline pline = new vdPolyline();

						pline.VertexList.Add(sc.point1);
						pline.VertexList.Add(sc.point2);
						pline.VertexList.Add(sc.point4);
						pline.VertexList.Add(sc.point3);
                        pline.VertexList.Add(sc.point1);

                        vdCurves pCurve = new vdCurves();
                        pCurve.AddItem(pline);

                        vdPolyhatch pHatch = new vdPolyhatch();
                        pHatch.SetUnRegisterDocument(doc);
                        pHatch.setDocumentDefaults();
                        pHatch.PenColor.ColorIndex = 11;
                        pHatch.PenWidth = 1.0;
						pHatch.HatchProperties = new vdHatchProperties();
						pHatch.HatchProperties.FillMode = VectorDraw.Professional.Constants.VdConstFill.vdGradient;
						pHatch.HatchProperties.HatchScale = 0.5;
                        pHatch.HatchProperties.FillColor.SystemColor = System.Drawing.Color.Blue;
                        pHatch.HatchProperties.FillBkColor.SystemColor = System.Drawing.Color.Aquamarine;
						pHatch.PolyCurves.AddItem(pCurve);
						doc.ActionLayout.Entities.AddItem(pHatch);
					}
				}

				// Zooms to the profile extents gathered above.
				doc.ZoomWindow(new gPoint(xMin, yMin), new gPoint(xMax, yMax));

				doc.Redraw(true);

                return true;
			}
            catch (Exception ex)
            {
                Program.ShowErrorMessage(ex, "createProfilePlot");
                return false;
            }
        }

        /// <summary>
        /// Highlights the section line for the selected row: it hides grips on the entities in the
        /// current grip selection, empties it, finds the xsList entry whose xVal equals column 5 of
        /// the selected row, and shows grips on the entity at that entry's entId. Any exception,
        /// such as column 5 not holding a Single value, is ignored.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (started)
            {
                if (dataGridView1.CurrentRow != null)
				{
					try
                    {
						vdFigure ent = null;
                        float xVal = (float)dataGridView1.Rows[dataGridView1.SelectedCells[0].RowIndex].Cells[5].Value;
                        vdPolyline polyLine = new vdPolyline();
                        
						vdSelection grips;
                        // The grip selection name combines the active layout handle and, when
                        // there is one, the active viewport handle.
                        string cmpGripSetName = ("VDGRIPSET_" + vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + (vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort != null ? vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue() : ""));
                        grips = vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(cmpGripSetName);
                        grips = vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(cmpGripSetName);

                        if (grips.Count > 0)
                        {

                            for (int i = 0; i < grips.Count; i++)
                            {
                                ent = grips[i];
                                ent.ShowGrips = false;

                            }

                        }
                        grips.RemoveAll();
						vdDocument doc = vdScrollableControl1.BaseControl.ActiveDocument;
						foreach (xsClass xsc in xsList)
						{
							// Exact float equality: the grid value must be the same cumdist value
							// read into xsList, so an edited but unsaved distance, or a row left
							// out of xsList, finds nothing and no grips are shown.
							if (xsc.xVal == xVal)
							{
								ent = doc.ActionLayout.Entities[xsc.entId];
								break;
							}
						}


                        if(ent != null)
                        {
							ent.ShowGrips = true;
							grips.AddItem(ent, true, 0);
							doc.Redraw(true);
						}



                    }
                    catch
                    {
                    }
                }

            }

        }

        private void dataGridView1_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Uses the extents stored by the last createProfilePlot call, unlike the Extents item,
        /// which passes "A" to the control's Zoom.
        /// </summary>
        private void fullExtentToolStripMenuItem_Click(object sender, EventArgs e)
        {
			vdScrollableControl1.BaseControl.ActiveDocument.ZoomWindow(new gPoint(xMin, yMin), new gPoint(xMax, yMax));
			vdScrollableControl1.BaseControl.ActiveDocument.Redraw(true);
		}

        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("w", null, null);
        }

        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("S", 0.85, null);
        }

        private void panToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Pan();
        }

        private void vdScrollableControl1_Load(object sender, EventArgs e)
        {

        }

        private void vdScrollableControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void zoomInToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("w", null, null);
        }

        /// <summary>
        /// Disposes the plot control, then, if loading succeeded, ends any pending edit and writes
        /// the DataTable back to the file; write errors are shown, not rethrown.
        /// </summary>
        private void FormProfileTable_FormClosed(object sender, FormClosedEventArgs e)
        {
            vdScrollableControl1.Dispose();
            if (started)
            {
                try
                {
                    this.dataGridView1.Refresh();
                    this.dataGridView1.Invalidate();
                    // EndEdit on the binding source pushes a pending row edit into dTable before
                    // Update reads it.
                    this.bindingSource1.EndEdit();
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

        private void zoomOutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("S", 0.85, null);
        }

        private void extentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("A", null, null);
        }

        /// <summary>
        /// Recomputes column 5 from column 4 by position, in grid order, with the first row set to
        /// the entered start: with start 0 and column 4 values 50, 30, 20, column 5 becomes 0, 30,
        /// 50, as the first row's column 4 value is not used. This menu version only changes grid
        /// cells; it neither writes to the file nor redraws.
        /// </summary>
        private void computeCumulativeDistanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string TextInput = "0";
                if (InputBox("RASPLOT", "Starting Distance:", ref TextInput) == DialogResult.OK)
                {
                    if (TextInput != "")
                    {
                        if (Program.IsNumeric(TextInput))
                        {
                            float startDist = Convert.ToSingle(TextInput);
                            float XsLen = 0;
                            if (dataGridView1.RowCount > 0)
                            {
                                for (int i = 0; i < dataGridView1.RowCount; i++)
                                {
                                    XsLen = Convert.ToSingle(dataGridView1.Rows[i].Cells[4].Value);
                                    if (i == 0)
                                    {
                                        dataGridView1.Rows[i].Cells[5].Value = startDist;
                                    }
                                    else
                                    {
                                        dataGridView1.Rows[i].Cells[5].Value = startDist + XsLen;
                                        startDist = startDist + XsLen;
                                    }
                                }
                            }

                        }
                        else
                        {
                            Program.ShowMessage("Please enter an numeric value.");
                        }
                    }
                    else
                    {
                        Program.ShowMessage("Please enter an numeric value.");
                    }
                }
            }
            catch (Exception ex)
            {
                Program.ShowErrorMessage(ex, "computeCumulativeFistance");
            }
        }


        /// <summary>
        /// Builds a modal prompt and returns which button closed it; value receives the box text
        /// whether OK or Cancel was pressed, so callers check the result first. The form widens to
        /// fit a long prompt, with 300 as the least width.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            var dialogResult = form.ShowDialog();
            value = textBox.Text;
            return dialogResult;
        }

        /// <summary>
        /// Rejects an edit by setting the row's error text and cancelling, which keeps the cell in
        /// edit mode; CellEndEdit clears the text. RIVER and REACH must not be empty, STRUC,
        /// LABELLETTER and LABELTEXT accept any text, and every other column must be empty or parse
        /// as a float in the current culture.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (dataGridView1.Rows[e.RowIndex].IsNewRow) { return; }
            float parsedValue;
            switch (dataGridView1.Columns[e.ColumnIndex].HeaderText.ToUpper())
            {
                case "RIVER":
                case "REACH":
                    if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
                    {
                        dataGridView1.Rows[e.RowIndex].ErrorText = "Must not be empty";
                        e.Cancel = true;
                    }
                    break;
                case "STRUC":
                    break;
                case "LABELLETTER":
                    break;
                case "LABELTEXT":
                    break;
                default:
                    if (!string.IsNullOrEmpty(e.FormattedValue.ToString()))
                    {
                        if (!float.TryParse(e.FormattedValue.ToString(), out parsedValue))
                        {
                            dataGridView1.Rows[e.RowIndex].ErrorText = "Must be an numeric or empty";
                            e.Cancel = true;
                        }
                    }
                    break;
            }
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            dataGridView1.Rows[e.RowIndex].ErrorText = String.Empty;
        }

        private void FormProfileTable_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Calls ActionRemoveAll on the plot document; this runs before FormClosed disposes the
            // control.
            vdScrollableControl1.BaseControl.ActiveDocument.ActionRemoveAll(false);
        }

        /// <summary>
        /// After a Yes answer, raises every drop in each profile column to the value above; No and
        /// Cancel both abort. The grid is then written to the file and openDatabase rebuilds grid
        /// and plot, which also recomputes the red flags.
        /// </summary>
        private void fixDrawdownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Draawdown at all Xss wll be fixed, do you want to continue?", "RASPLOT", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
            {
                return;
            }
			
			int profCount = 0;
			List<int> iCol = new List<int>();
			for (int j = 0; j < dataGridView1.Columns.Count; j++)
			{
				if (dataGridView1.Columns[j].HeaderText.ToUpper().IndexOf("PROF") != -1)
				{
					profCount++;
					iCol.Add(j);
				}
			}

			if (profCount > 0)
			{
				float[] curVal = new float[profCount];
				float[] prevVal = new float[profCount];
				for (int i = 0; i < dataGridView1.Rows.Count; i++)
				{
					for (int j = 0; j < profCount; j++)
					{
						curVal[j] = Convert.ToSingle(dataGridView1.Rows[i].Cells[iCol[j]].Value);
					}
					if (i > 0)
					{
						for (int j = 0; j < profCount; j++)
						{
							// Each drop is raised to the value in the row above. curVal takes the
							// raised value, so the next row is compared with it: 10.2, 10.0, 10.5
							// becomes 10.2, 10.2, 10.5. Unlike the red flag on load, any drop
							// counts, however small.
							if (prevVal[j] > curVal[j])
							{
								curVal[j] = prevVal[j];
								dataGridView1.Rows[i].Cells[iCol[j]].Value = prevVal[j];
								dataGridView1.Rows[i].Cells[iCol[j]].Style.ForeColor = Color.Black;
							}
						}
					}

					for (int j = 0; j < profCount; j++)
					{
						prevVal[j] = curVal[j];
					}
				}

				this.dataGridView1.Refresh();
				this.dataGridView1.Invalidate();
				this.bindingSource1.EndEdit();
				this.da.Update(this.dTable);

				openDatabase(curDbPath);
            }

        }

        private void FormProfileTable_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void dataGridView1_ColumnHeaderMouseClick_1(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Same cumulative distance as the menu item, then it writes to the file and reloads. da
        /// and dTable are disposed before openDatabase creates new ones; if reloading fails the
        /// form closes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
			try
			{
				string TextInput = "0";
				if (InputBox("RASPLOT", "Starting Distance:", ref TextInput) == DialogResult.OK)
				{
					if (TextInput != "")
					{
						if (Program.IsNumeric(TextInput))
						{
							float startDist = Convert.ToSingle(TextInput);
							float XsLen = 0;
							if (dataGridView1.RowCount > 0)
							{
								for (int i = 0; i < dataGridView1.RowCount; i++)
								{
									XsLen = Convert.ToSingle(dataGridView1.Rows[i].Cells[4].Value);
									if (i == 0)
									{
										dataGridView1.Rows[i].Cells[5].Value = startDist;
									}
									else
									{
										dataGridView1.Rows[i].Cells[5].Value = startDist + XsLen;
										startDist = startDist + XsLen;
									}
								}
							}

							try
							{
								this.dataGridView1.Refresh();
								this.dataGridView1.Invalidate();
								this.bindingSource1.EndEdit();
								this.da.Update(this.dTable);
								this.da.Dispose();
								this.dTable.Dispose();
							}
							catch (Exception ex)
							{
								Program.ShowErrorMessage(ex, "");
							}


							if (!openDatabase(curDbPath))
							{
								this.Close();
								return;
							}


						}
						else
						{
							Program.ShowMessage("Please enter an numeric value.");
						}
					}
					else
					{
						Program.ShowMessage("Please enter an numeric value.");
					}
				}
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "computeCumulativeFistance");
			}
		}

        /// <summary>
        /// Same drawdown raising as the menu item, and it also warns after reloading when any
        /// raised cell lies in a row whose column 9 is non-blank, the test used for lettered rows
        /// elsewhere.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
			if (MessageBox.Show("Drawdowns at all Xss wll be fixed, do you want to continue?", "RASPLOT", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
			{
				return;
			}

			int profCount = 0;
            List<int> iCol = new List<int>();
            bool letteredRowChanged = false;
			for (int j = 0; j < dataGridView1.Columns.Count; j++)
			{
				if (dataGridView1.Columns[j].HeaderText.ToUpper().IndexOf("PROF") != -1)
				{
					profCount++;
					iCol.Add(j);
                }
			}

			if (profCount > 0)
			{
				float[] curVal = new float[profCount];
				float[] prevVal = new float[profCount];
				for (int i = 0; i < dataGridView1.Rows.Count; i++)
				{
					for (int j = 0; j < profCount; j++)
					{
						curVal[j] = Convert.ToSingle(dataGridView1.Rows[i].Cells[iCol[j]].Value);
					}
					if (i > 0)
					{
						for (int j = 0; j < profCount; j++)
						{
							if (prevVal[j] > curVal[j])
							{
								curVal[j] = prevVal[j];
								// Checked for each raised cell, but one hit is enough to show the
								// warning once.
								if(!Convert.IsDBNull(dataGridView1.Rows[i].Cells[9].Value) && dataGridView1.Rows[i].Cells[9].Value.ToString().Trim() !="")
								{
									letteredRowChanged = true;
								}

								dataGridView1.Rows[i].Cells[iCol[j]].Value = prevVal[j];
								dataGridView1.Rows[i].Cells[iCol[j]].Style.ForeColor = Color.Black;
							}
						}
					}

					for (int j = 0; j < profCount; j++)
					{
						prevVal[j] = curVal[j];
					}
				}

				this.dataGridView1.Refresh();
				this.dataGridView1.Invalidate();
				this.bindingSource1.EndEdit();
				this.da.Update(this.dTable);

				openDatabase(curDbPath);
				if (letteredRowChanged)
				{
					Program.ShowMessage("Warning: letterd cross section  is affected by fixing drawdown");
				}
			}
		}

        /// <summary>
        /// Relabels lettered rows from the current row down; the current row must be lettered, that
        /// is, have a non-blank column 9. Each lettered row at or below it gets the code after the
        /// previous one, starting from the entered letter, so entering C gives D, E, F to the first
        /// three, the current row itself included.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            int colIndex1 = dataGridView1.CurrentCell.ColumnIndex;
            int rowIndex1 = dataGridView1.CurrentCell.RowIndex;

			bool isLettered = false;
			if (!Convert.IsDBNull(dataGridView1[9, rowIndex1].Value) && dataGridView1[9, rowIndex1].Value.ToString().Trim() != "")
			{
				isLettered = true;
			}

            if (!isLettered)
            {
				Program.ShowMessage("You must select a Lettered Cross-section...");
				return;
			}

            string TextInput = "";
            if (InputBox("RASPLOT", "New Letter:", ref TextInput) == DialogResult.OK)
            {
                if (TextInput != "")
                {
                    // Upper-casing is needed because getletter compares case-sensitively.
                    string lastChar = TextInput.ToUpper();

                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (i >= rowIndex1)
                        {
                            if (!Convert.IsDBNull(dataGridView1[9, i].Value) && dataGridView1[9, i].Value.ToString().Trim() != "")
                            {
                                string letterVal = getletter(lastChar);

                                // When getletter returns an empty string the row and lastChar stay
                                // unchanged, so every later lettered row is left as it was too.
                                // The new letters only change grid cells; they reach the file when
                                // the form closes or a button writes back.
                                if (letterVal != "")
                                {
                                    dataGridView1[9, i].Value = letterVal;
                                    lastChar = letterVal;
                                }
                                isLettered = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the letter code after mLetter, or an empty string if none is found in 26 passes.
        /// The first pass checks A to Z with no prefix. Each later pass checks the 26 codes after
        /// the prefix that AToZ stored in mPreFix during the pass before. C gives D, AB gives AC,
        /// BA gives BB, Z gives AA and AZ gives BA. The match is case-sensitive, so callers pass
        /// upper case.
        /// </summary>
        public string getletter(string mLetter)
        {
            string retVal = "";
            mPreFix = "";
            // Pass i checks codes with the prefix set by the pass before: pass 1 checks A to Z,
            // pass 2 AA to AZ, and pass 26 YA to YZ. Codes from ZA on are never matched and return
            // an empty string, while YZ still gives ZA.
            for (int i = 1; i < 27; i++)
            {
                retVal = AToZ(mPreFix, 1, i, mLetter);
                if (retVal != "") {
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Scans prefix + A to prefix + Z for mLetter and, on a match, returns prefix plus the next
        /// character, or after Z the next pass's prefix plus A. While at the first candidate it
        /// also sets mPreFix for the next pass. After
        /// the empty prefix it becomes A; after a one-letter prefix it becomes the following
        /// letter, so A becomes B.
        /// </summary>
        private string AToZ(string prefix, int level, int length, string mLetter)
        {
            string retVal = "";
            if (level <= length)
            {
                for (int i = 0; i < 26; i++)
                {
                    String curChar = prefix + Convert.ToChar(((int)'A') + i);
                    if (curChar == mLetter)
                    {
                        // On Z the result uses mPreFix, which was set at i = 0 of this same pass
                        // to the next pass's prefix: for AZ the pass with prefix A sets mPreFix to
                        // B, so the result is BA.
                        retVal = i < 25 ? prefix + Convert.ToChar(((int)'A') + (i + 1)) : mPreFix + "A";
                        break;
                    }
                    else if (i == 0)
                    {
                        // For a prefix of one or two letters the next prefix is only its last
                        // letter moved on by one, so prefix A gives B; longer prefixes keep their
                        // leading letters, and prefix Z gives AAA.
                        if(curChar.Length > 1)
                        {
                            string tt = prefix.Substring(prefix.Length - 1, 1);
                            if(prefix.Length <= 2)
                            {
                                tt = Convert.ToChar(Convert.ToInt32(Convert.ToChar(tt)) + 1).ToString();
                            }
                            else
                            {
                                tt = prefix.Substring(0, prefix.Length - 1) + Convert.ToChar(Convert.ToInt32(Convert.ToChar(tt)) + 1).ToString();
                            }
                            if (prefix == "Z")
                            {
                                tt = "AAA";
                            }
                            mPreFix = tt.Trim();
                        } else
                        {
                            // With the empty prefix the first candidate is A itself, which becomes
                            // the prefix for pass 2.
                            mPreFix = curChar;
                        }


                    }
                }
            }
            else
            {
                Console.WriteLine(prefix);
            }
            return retVal;
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private vdScrollableControl.vdScrollableControl vdScrollableControl1;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullExtentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem panToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem computeCumulativeDistanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fixDrawdownToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a top panel holding the button strip and the grid, with the plot control docked
        /// at the bottom and the zoom and pan menu as its context menu. The grid's event handlers,
        /// CellValidating and CellEndEdit included, are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullExtentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.computeCumulativeDistanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fixDrawdownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vdScrollableControl1 = new vdScrollableControl.vdScrollableControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolStripMenuItem,
            this.zoomOutToolStripMenuItem,
            this.fullExtentToolStripMenuItem,
            this.panToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(130, 92);
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.zoomInToolStripMenuItem.Text = "Zoom In";
            this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.zoomOutToolStripMenuItem.Text = "Zoom Out";
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
            // 
            // fullExtentToolStripMenuItem
            // 
            this.fullExtentToolStripMenuItem.Name = "fullExtentToolStripMenuItem";
            this.fullExtentToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.fullExtentToolStripMenuItem.Text = "Full Extent";
            this.fullExtentToolStripMenuItem.Click += new System.EventHandler(this.fullExtentToolStripMenuItem_Click);
            // 
            // panToolStripMenuItem
            // 
            this.panToolStripMenuItem.Name = "panToolStripMenuItem";
            this.panToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.panToolStripMenuItem.Text = "Pan";
            this.panToolStripMenuItem.Click += new System.EventHandler(this.panToolStripMenuItem_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.DataSource = this.bindingSource1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(802, 176);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick_1);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValidated);
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick_1);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.computeCumulativeDistanceToolStripMenuItem,
            this.fixDrawdownToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(237, 48);
            // 
            // computeCumulativeDistanceToolStripMenuItem
            // 
            this.computeCumulativeDistanceToolStripMenuItem.Name = "computeCumulativeDistanceToolStripMenuItem";
            this.computeCumulativeDistanceToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.computeCumulativeDistanceToolStripMenuItem.Text = "Compute Cumulative Distance";
            this.computeCumulativeDistanceToolStripMenuItem.Click += new System.EventHandler(this.computeCumulativeDistanceToolStripMenuItem_Click);
            // 
            // fixDrawdownToolStripMenuItem
            // 
            this.fixDrawdownToolStripMenuItem.Name = "fixDrawdownToolStripMenuItem";
            this.fixDrawdownToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.fixDrawdownToolStripMenuItem.Text = "Fix all drawdowns?";
            this.fixDrawdownToolStripMenuItem.Click += new System.EventHandler(this.fixDrawdownToolStripMenuItem_Click);
            // 
            // vdScrollableControl1
            // 
            this.vdScrollableControl1.BackColor = System.Drawing.SystemColors.Control;
            this.vdScrollableControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.vdScrollableControl1.ContextMenuStrip = this.contextMenuStrip1;
            this.vdScrollableControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vdScrollableControl1.Location = new System.Drawing.Point(0, 295);
            this.vdScrollableControl1.Name = "vdScrollableControl1";
            this.vdScrollableControl1.ShowLayoutPopupMenu = true;
            this.vdScrollableControl1.Size = new System.Drawing.Size(802, 354);
            this.vdScrollableControl1.TabIndex = 3;
            this.vdScrollableControl1.Load += new System.EventHandler(this.vdScrollableControl1_Load);
            this.vdScrollableControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.vdScrollableControl1_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(802, 210);
            this.panel1.TabIndex = 33;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 34);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(802, 176);
            this.panel3.TabIndex = 35;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(802, 34);
            this.panel2.TabIndex = 34;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(198, 6);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(147, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Fix Drawdowns";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(7, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(185, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Recalculate Cumulative Distance";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(355, 6);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(147, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "Re-letter";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // FormProfileTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(802, 649);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.vdScrollableControl1);
            this.HelpButton = true;
            this.Name = "FormProfileTable";
            this.Text = "Edit Profile Table";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormProfileTable_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormProfileTable_FormClosed);
            this.Load += new System.EventHandler(this.FormProfileTable_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormProfileTable_KeyPress);
            this.Resize += new System.EventHandler(this.FormProfileTable_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
