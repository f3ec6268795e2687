/*
 * Loads an Access database's landmark list and profile data into an editor: a grid of labelled
 * points above a VectorDraw plot of profiles, structures and page panels. OpenData reads the
 * landmark, workheader, panel and working tables. It fills the grid and builds panelList, xsList
 * and strucList, with every elevation multiplied by yRatio, and CreateProfilePlot draws those
 * lists. Double-clicking the plot writes the picked distance and elevation, the elevation divided
 * back by yRatio, into the one selected grid row. When the form closes, the landmark table is
 * emptied and rewritten from the grid, with names turned back into one-letter codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Serialize;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Actions;
using VectorDraw.Professional.ActionUtilities;


namespace RASPLOT
{
    public partial class FormLandmarkTable : Form
    {
        /// <summary>
        /// One page panel as read from a row of the panel table. The y values of box and legendBox
        /// are already multiplied by yRatio, so they share the plot's coordinates with the profile
        /// lines.
        /// </summary>
        public struct panelInfoClass
        {
            /// <summary>
            /// Panel number, counting from 1 in the order the panel rows are read.
            /// </summary>
            public int panelId;
            /// <summary>
            /// Holds -99999 until CreateProfilePlot draws the panel's rectangle, then the
            /// zero-based position of that rectangle in the order entities were added.
            /// </summary>
            public int entId;
            /// <summary>
            /// Panel outline. The insertion point is orginx and orginy times yRatio; the width and
            /// height come from the page size and the two scales.
            /// </summary>
            public vdRect box;
            /// <summary>
            /// Box at the panel's lower y, shifted right from orginx by (Program.pageWidth - 8)
            /// times the horizontal scale.
            /// </summary>
            public vdRect legendBox;
            /// <summary>
            /// Station and elevation limits copied from the panel row as read, without scaling.
            /// </summary>
            public float startingStation;
            public float endingStation;
            public float startingElevation;
            public float endingElevation;
            /// <summary>
            /// HScale and VScale of the panel row, as read.
            /// </summary>
            public float localHScale;
            public float localVScale;
            /// <summary>
            /// Offset above the panel bottom, or above the legend box top, where label circles are
            /// centred. It is 0.4 times the vertical scale times yRatio, e.g. 0.4 × 10 × 50 = 200.
            /// </summary>
            public float letterXsY;
        }

        /// <summary>
        /// A structure footprint made from a working row whose struc contains -DN and a later row
        /// whose struc contains -UP.
        /// </summary>
        public struct strucClass
        {
            /// <summary>
            /// Set to -9999 when a footprint is stored.
            /// </summary>
            public int entId;
            public float xVal;
            public string structure;
            /// <summary>
            /// Low chord at the -DN row: x is that row's cumdist, y is lowchord times yRatio.
            /// </summary>
            public gPoint point1;
            /// <summary>
            /// High chord at the -DN row, y being highchord times yRatio.
            /// </summary>
            public gPoint point2;
            /// <summary>
            /// Low chord at the -UP row.
            /// </summary>
            public gPoint point3;
            /// <summary>
            /// High chord at the -UP row.
            /// </summary>
            public gPoint point4;
        }

        /// <summary>
        /// One working row kept as a cross section because minchel and every profile value are
        /// present.
        /// </summary>
        public struct xsClass
        {
            /// <summary>
            /// Set to -99999 when a section is stored.
            /// </summary>
            public int entId;
            /// <summary>
            /// The row's cumdist, used as the plot x of everything drawn for this section.
            /// </summary>
            public float xVal;
            /// <summary>
            /// One elevation per profile, each times yRatio; index i holds Prof(i + 1), and the
            /// count equals numProfiles for every stored section.
            /// </summary>
            public List<float> yVal;
            /// <summary>
            /// minchel times yRatio, so it plots on the same y scale as the profiles.
            /// </summary>
            public float minChEl;
            /// <summary>
            /// Trimmed labelletter. A section with a non-empty letter gets a circle in each panel
            /// whose x range holds its station.
            /// </summary>
            public string labelLetter;
            /// <summary>
            /// Trimmed labeltext.
            /// </summary>
            public string labelText;
        }


        /// <summary>
        /// Path of the Access database, used for reading in OpenData, for the rewrite on close, and
        /// in the form title.
        /// </summary>
        string curDbPath;
        /// <summary>
        /// Table name passed to the constructor; the queries in this class name their tables
        /// directly.
        /// </summary>
        string curTablename;
        /// <summary>
        /// Grid row whose Adjusted cell comboBox_SelectedIndexChanged changes. It is refreshed each
        /// time an editing control is shown.
        /// </summary>
        int curRowIndex;
        /// <summary>
        /// Number of working-table fields whose name contains PROF; those profiles are read back by
        /// the names Prof1 to ProfN.
        /// </summary>
        int numProfiles;
        /// <summary>
        /// Horizontal scale divided by vertical scale, set in OpenData. Plotted y is elevation
        /// times this, and a picked y is divided by it; it stays 1 until a load sets it.
        /// </summary>
        float yRatio = 1f;
        /// <summary>
        /// The combo editor while it carries the Orientation handler. The grid reuses one combo
        /// editor for every combo column, so CellEndEdit takes the handler off again.
        /// </summary>
        ComboBox orientationCombo;

        /// <summary>
        /// The three lists are replaced with new ones on each OpenData call, so a reload never adds
        /// to old data.
        /// </summary>
        List<panelInfoClass> panelList = new List<panelInfoClass>();
        List<xsClass> xsList = new List<xsClass>();
        List<strucClass> strucList = new List<strucClass>();

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="tableName"></param>
        public FormLandmarkTable(string dbPath, string tableName)
        {
            // The constructor only stores its arguments; reading the database and drawing wait for
            // the Load event.
            curDbPath = dbPath;
            curTablename = tableName;

            // Builds the designer controls; the grid columns are added later in Load.
            InitializeComponent();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLandmarkTable_Load(object sender, EventArgs e)
        {
            // Adds one "?" button to this form's ActiveButtons menu; its click opens the help
            // view.
            AddButton("?", this.ButtonClick);

            // Hides the coordinate axis icon in the drawing; OpenData sets this again before
            // drawing.
            vdScrollableControl1.BaseControl.ActiveDocument.ShowUCSAxis = false;

            // The grid takes 45% of the form height and the plot the rest less 50 pixels, e.g. a
            // form 650 high gives a grid of 292 and a plot of 308.
            dataGridView1.Height = (int)(this.Height * 0.45);
            vdScrollableControl1.Height = this.Height - dataGridView1.Height - 50;

            #region "Column Headers"

            // The grid columns are built in code, and the rest of the class reaches cells by index
            // in this order: 0 distance, 1 elevation, 2 text, 3 orientation, 4 adjusted, 5
            // underline.
            DataGridViewColumn col1 = new DataGridViewTextBoxColumn();
            col1.Width = 100;
            col1.HeaderText = "Distance";

            DataGridViewColumn col2 = new DataGridViewTextBoxColumn();
            col2.Width = 100;
            col2.HeaderText = "Elevation";

            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.Width = 100;
            col3.HeaderText = "Text";
            // Limits typed landmark text to 50 characters.
            col3.MaxInputLength = 50;

            dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(
                    dataGridView1_CellValidating);
            dataGridView1.EditingControlShowing +=
                new DataGridViewEditingControlShowingEventHandler(
                    dataGridView1_EditingControlShowing);
            // CellEndEdit is wired only here; its handler takes the orientation handler off the
            // combo editor.
            dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(dataGridView1_CellEndEdit);

            // The order of these two items matters: comboBox_SelectedIndexChanged treats index 0
            // as Horizontal and any other index as Vertical.
            DataGridViewComboBoxColumn col4 = new DataGridViewComboBoxColumn();
            col4.Width = 100;
            col4.HeaderText = "Orientation";
            col4.Items.Add("Horizontal");
            col4.Items.Add("Vertical");
            // NullValue only changes what an empty cell shows; its value stays null, and the save
            // on close fills in the same default.
            col4.DefaultCellStyle.NullValue = "Horizontal";

            DataGridViewComboBoxColumn col5 = new DataGridViewComboBoxColumn();
            col5.Width = 100;
            col5.HeaderText = "Adjusted";
            // The Adjusted column starts with all six choices; an orientation change trims one
            // row's list to the three that suit it.
            col5.Items.Add("Left");
            col5.Items.Add("Center");
            col5.Items.Add("Right");
            col5.Items.Add("Bottom");
            col5.Items.Add("Middle");
            col5.Items.Add("Top");
            col5.DefaultCellStyle.NullValue = "Left";

            DataGridViewComboBoxColumn col6 = new DataGridViewComboBoxColumn();
            col6.Width = 100;
            col6.HeaderText = "Underline";
            col6.Items.Add("No");
            col6.Items.Add("Yes");
            col6.DefaultCellStyle.NullValue = "No";

            // Clears any columns and rows before the six columns are added, so that the index
            // order above holds.
            dataGridView1.Columns.Clear();
            dataGridView1.Rows.Clear();

            dataGridView1.Columns.Add(col1);
            dataGridView1.Columns.Add(col2);
            dataGridView1.Columns.Add(col3);
            dataGridView1.Columns.Add(col4);
            dataGridView1.Columns.Add(col5);
            dataGridView1.Columns.Add(col6);

            #endregion

            // The plot's double-click fills the selected row from the picked point.
            vdScrollableControl1.BaseControl.vdMouseDoubleClick += new VectorDraw.Professional.Control.MouseDoubleClickEventHandler(
                    BaseControl_vdMouseDoubleClick);

            // If reading or drawing fails the form closes; OpenData or CreateProfilePlot has
            // already shown the error.
            if (!OpenData())
            {
                Close();
            }

            // Upper-cases the header text only, after loading; cell values and combo item names
            // keep their case, which the save depends on.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].HeaderText = dataGridView1.Columns[i].HeaderText.ToUpper();
            }

            // Shows the database path in the title.
            this.Text = "Edit Landmark Table - " + curDbPath;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="text"></param>
        /// <param name="handler"></param>
        private void AddButton(string text, EventHandler handler)
        {
            // GetInstance returns the menu belonging to this form, so each call adds one more
            // button beside the existing ones.
            TheCodeKing.ActiveButtons.Controls.IActiveMenu menu = TheCodeKing.ActiveButtons.Controls.ActiveMenu.GetInstance(this);
            TheCodeKing.ActiveButtons.Controls.IActiveItem item = new TheCodeKing.ActiveButtons.Controls.ActiveButton();
            item.Text = text;
            item.BackColor = System.Drawing.Color.Transparent;
            item.Click += handler;
            menu.Items.Add(item);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ButtonClick(object sender, EventArgs e)
        {
            // Opens FormOpenWebFile without blocking, on Program.sysHelpFile with a fixed key.
            FormOpenWebFile fTmp = new FormOpenWebFile(Program.sysHelpFile, "34");
            fTmp.Show();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="cancel"></param>
        void BaseControl_vdMouseDoubleClick(MouseEventArgs e, ref bool cancel)
        {
            // Fills the distance and elevation of the selected row from the clicked point, rounded
            // to 2 decimals. It does this only when exactly one row is selected, and it writes to
            // that row. Errors are ignored, so a failed pick leaves the cells unchanged.
            try
            {
                if (dataGridView1.SelectedRows.Count == 1)
                {
                    dataGridView1.SelectedRows[0].Cells[0].Value = Math.Round(vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveAction.MouseLocation.x, 2);
                    // Only y is divided back, since x is drawn unscaled. With yRatio 50, a picked
                    // y of 5012.5 becomes an elevation of 100.25 and x 4321.237 becomes 4321.24.
                    dataGridView1.SelectedRows[0].Cells[1].Value = Math.Round((vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.OverAllActiveAction.MouseLocation.y) / yRatio, 2);
                }
            }
            catch { }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLandmarkTable_Resize(object sender, EventArgs e)
        {
            // Repeats the split used in Load each time the form is resized; any error leaves the
            // previous sizes.
            try
            {
                dataGridView1.Height = (int)(this.Height * 0.45);
                vdScrollableControl1.Height = this.Height - dataGridView1.Height - 50;
            }
            catch { }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private bool OpenData()
        {
            try
            {
                // Fresh lists, so a failure part way leaves no mix of old and new data for the
                // plot.
                panelList = new List<panelInfoClass>();
                xsList = new List<xsClass>();
                strucList = new List<strucClass>();

                // Jet 4.0 OLE DB through ADODB, for the .mdb at curDbPath; the save on close
                // builds the same string.
                string conString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                    + curDbPath;
                string qryStr = "Select * From [working] Order By [ID]";

                object rowsAffected = System.Reflection.Missing.Value;
                ADODB.ConnectionClass conClass = new ADODB.ConnectionClass();
                // One connection serves all four recordsets below and is closed after the working
                // table is read.
                conClass.Open(conString, "", "", 0);

                string cumulativeDistance = "";
                string elevation = "";
                string text = "";
                string orientation = "";
                string adjusted = "";
                string underline = "";

                qryStr = "Select * From [landmark]";
                ADODB.Recordset rstLandmark = new ADODB.RecordsetClass();
                // A static cursor reads the landmark table in the order the provider returns its
                // rows.
                rstLandmark.Open(qryStr, conClass, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, 0);
                // EOF and BOF both false means the recordset has at least one row.
                if (!rstLandmark.EOF && !rstLandmark.BOF)
                {
                    rstLandmark.MoveFirst();
                    while (!rstLandmark.EOF)
                    {
                        // A null distance, elevation or text becomes an empty cell.
                        if (!Convert.IsDBNull(rstLandmark.Fields["cumulativeDistance"].Value))
                        {
                            cumulativeDistance = Convert.ToString(rstLandmark.Fields["cumulativeDistance"].Value);
                        }
                        else
                        {
                            cumulativeDistance = "";
                        }
                        if (!Convert.IsDBNull(rstLandmark.Fields["elevation"].Value))
                        {
                            elevation = Convert.ToString(rstLandmark.Fields["elevation"].Value);
                        }
                        else
                        {
                            elevation = "";
                        }
                        if (!Convert.IsDBNull(rstLandmark.Fields["text"].Value))
                        {
                            text = Convert.ToString(rstLandmark.Fields["text"].Value);
                        }
                        else
                        {
                            text = "";
                        }

                        if (!Convert.IsDBNull(rstLandmark.Fields["orientation"].Value))
                        {
                            orientation = Convert.ToString(rstLandmark.Fields["orientation"].Value);
                        }
                        if (!Convert.IsDBNull(rstLandmark.Fields["adjusted"].Value))
                        {
                            adjusted = Convert.ToString(rstLandmark.Fields["adjusted"].Value);
                        }
                        if (!Convert.IsDBNull(rstLandmark.Fields["underline"].Value))
                        {
                            underline = Convert.ToString(rstLandmark.Fields["underline"].Value);
                        }

                        // Stored one-letter codes become the combo names, e.g. "v" becomes
                        // Vertical; an empty or unknown code becomes Horizontal.
                        switch (orientation.ToUpper())
                        {
                            case "H":
                                orientation = "Horizontal";
                                break;
                            case "V":
                                orientation = "Vertical";
                                break;
                            default:
                                orientation = "Horizontal";
                                break;
                        }
                        // Adjusted letters L, C, R, T, M and B map to their names; anything else
                        // becomes Left.
                        switch (adjusted.ToUpper())
                        {
                            case "L":
                                adjusted = "Left";
                                break;
                            case "C":
                                adjusted = "Center";
                                break;
                            case "R":
                                adjusted = "Right";
                                break;
                            case "T":
                                adjusted = "Top";
                                break;
                            case "M":
                                adjusted = "Middle";
                                break;
                            case "B":
                                adjusted = "Bottom";
                                break;
                            default:
                                adjusted = "Left";
                                break;
                        }
                        // Y becomes Yes; anything else, including empty, becomes No.
                        switch (underline.ToUpper())
                        {
                            case "N":
                                underline = "No";
                                break;
                            case "Y":
                                underline = "Yes";
                                break;
                            default:
                                underline = "No";
                                break;
                        }

                        // Values go in column order; distance and elevation are stored in the
                        // cells as text.
                        dataGridView1.Rows.Add(cumulativeDistance, elevation, text, orientation, adjusted, underline);
                        rstLandmark.MoveNext();
                    }
                }
                rstLandmark.Close();
                rstLandmark = null;


                //Determine panel locations
                float horizontalScale = 500f;
                float verticalScale = 10f;

                // Only the first workheader row is read; with no rows the defaults of 500 and 10
                // stay.
                qryStr = "Select * From [workheader]";
                ADODB.Recordset rstHead = new ADODB.RecordsetClass();
                rstHead.Open(qryStr, conClass, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, 0);
                if (!rstHead.EOF && !rstHead.BOF)
                {
                    rstHead.MoveFirst();
                    // Convert.ToSingle throws on a null field, which ends in the catch and makes
                    // OpenData return false.
                    horizontalScale = Convert.ToSingle(rstHead.Fields["HorizontalScale"].Value);
                    verticalScale = Convert.ToSingle(rstHead.Fields["VerticalScale"].Value);
                }
                rstHead.Close();
                rstHead = null;

                float startingStation = 0f;
                float endingStation = 0f;
                float startingElevation = 0f;
                float endingElevation = 0f;
                float localHScale = 0f;
                float localVScale = 0f;
                float letterXsY = 0f;
                // Panel width in plot units, e.g. with a page width of 17 and a horizontal scale
                // of 500: (17 - 5) × 500 = 6000.
                float panelWidth = (Program.pageWidth-5) * horizontalScale;
                // Panel height in elevation units; it is multiplied by yRatio where the box is
                // built.
                float panelHeight = (Program.pageHeight-2) * verticalScale;
                // With scales 500 and 10 the legend box is 3 × 500 = 1500 wide and 2 × 10 = 20
                // tall, before yRatio.
                float legendBoxWidth = 3f * horizontalScale;
                float legendBoxHeight = 2f * verticalScale;//a legend line

                // E.g. 500 / 10 = 50, so an elevation of 100 is drawn at y 5000 and the legend
                // height of 20 becomes 1000.
                yRatio = horizontalScale / (verticalScale);//Attention! The ratio of horizontal scale to vertical scale must be kept;

                qryStr = "Select * From [panel]";
                ADODB.Recordset rstPanel = new ADODB.RecordsetClass();
                rstPanel.Open(qryStr, conClass, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, 0);
                // cnt numbers the panels from 1 in read order.
                int cnt = 0;
                panelList = new List<panelInfoClass>();
                if (!rstPanel.EOF && !rstPanel.BOF)
                {
                    rstPanel.MoveFirst();
                    while (!rstPanel.EOF)
                    {
                        cnt++;
                        // Each of these fields must be non-null, or Convert.ToSingle throws and
                        // the load fails.
                        startingStation = Convert.ToSingle(rstPanel.Fields["startingStation"].Value);
                        endingStation = Convert.ToSingle(rstPanel.Fields["endingStation"].Value);
                        startingElevation = Convert.ToSingle(rstPanel.Fields["startingElevation"].Value);
                        endingElevation = Convert.ToSingle(rstPanel.Fields["endingElevation"].Value);
                        localHScale = Convert.ToSingle(rstPanel.Fields["HScale"].Value);
                        localVScale = Convert.ToSingle(rstPanel.Fields["VScale"].Value);

                        gPoint panelOrigin = new gPoint();
                        // The (float) cast unboxes, so orginx and orginy must come back as Single;
                        // any other numeric type throws InvalidCastException and the load fails.
                        panelOrigin.x = (float)rstPanel.Fields["orginx"].Value;
                        // Only y is scaled by yRatio; x is used as read, since the horizontal
                        // scale is the reference.
                        panelOrigin.y = ((float)rstPanel.Fields["orginy"].Value) * yRatio;

                        // The same for every panel, as it depends only on the scales.
                        letterXsY = (float)(0.4 * verticalScale * yRatio);

                        gPoint legendStart = new gPoint();
                        // E.g. orginx 0, page width 17, horizontal scale 500: 0 + (17 - 8) × 500 =
                        // 4500.
                        legendStart.x = (float)rstPanel.Fields["orginx"].Value + (Program.pageWidth-8) * horizontalScale;//Assume the width of xs lib and title is 8 inches
                        legendStart.y = ((float)rstPanel.Fields["orginy"].Value) * yRatio;

                        vdRect newBox = new vdRect();
                        newBox.InsertionPoint = panelOrigin;
                        newBox.Width = panelWidth;
                        // Height scaled like every other y, e.g. 10 × 50 = 500 per elevation unit
                        // of panel height.
                        newBox.Height = panelHeight * yRatio;

                        vdRect legendBox = new vdRect();
                        legendBox.InsertionPoint = legendStart;
                        legendBox.Width = legendBoxWidth;
                        legendBox.Height = legendBoxHeight * yRatio;

                        panelInfoClass itemTmp = new panelInfoClass();
                        itemTmp.box = newBox;
                        itemTmp.legendBox = legendBox;
                        itemTmp.panelId = cnt;
                        // Placeholder until CreateProfilePlot stores the rectangle's position.
                        itemTmp.entId = -99999;
                        itemTmp.startingStation = startingStation;
                        itemTmp.endingStation = endingStation;
                        itemTmp.startingElevation = startingElevation;
                        itemTmp.endingElevation = endingElevation;
                        itemTmp.localHScale = localHScale;
                        itemTmp.localVScale = localVScale;
                        itemTmp.letterXsY = letterXsY;

                        // Panels are kept in read order; CreateProfilePlot writes back into the
                        // same slots.
                        panelList.Add(itemTmp);

                        rstPanel.MoveNext();
                    }
                }
                rstPanel.Close();
                rstPanel = null;

                //Get data for table and strucutres
                xsList = new List<xsClass>();
                strucList = new List<strucClass>();
                numProfiles = 0;

                // Working rows are read in ID order; the plot lines follow this order and
                // footprints pair a -DN row with a later -UP row in it.
                qryStr = "Select * From [working] Order By [ID]";
                ADODB.Recordset rstWork = new ADODB.RecordsetClass();
                rstWork.Open(qryStr, conClass, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, 0);
                cnt = 0;

                // Counts fields with PROF anywhere in the name, in any case, e.g. Prof1, Prof2 and
                // Prof3 give 3. Those fields are then read by the exact names Prof1 to Prof3, so
                // the count must match them.
                for (; cnt < rstWork.Fields.Count; cnt++)
                {
                    if (rstWork.Fields[cnt].Name.ToUpper().IndexOf("PROF") >= 0) numProfiles++;
                }

                String structType = "";
                float xVal = 0f;
                float yValtmp = 0f;
                float minChEl = 0f;
                float minchelTmp = -9999.0f;
                List<float> yVal = new List<float>();
                string labelLetter = "";
                string labelText = "";

                // The four points live outside the row loop, so the -DN row's chords are still
                // held when the -UP row is reached.
                gPoint point1 = null;
                gPoint point2 = null;
                gPoint point3 = null;
                gPoint point4 = null;

                if (!rstWork.EOF && !rstWork.BOF)
                {
                    rstWork.MoveFirst();
                    while (!rstWork.EOF)
                    {
                        // Per-row reset; -9999 marks a missing cumdist or minchel.
                        xVal = -9999;
                        structType = "";
                        minChEl = -9999f;
                        minchelTmp = -9999.0f;
                        labelLetter = "";
                        labelText = "";

                        if (!Convert.IsDBNull(rstWork.Fields["cumdist"].Value))
                        {
                            // Direct casts here unbox, so cumdist and minchel must be Single and
                            // struc, labelletter and labeltext must be strings.
                            xVal = (float)rstWork.Fields["cumdist"].Value;
                        }
                        if (!Convert.IsDBNull(rstWork.Fields["struc"].Value))
                        {
                            structType = (string)rstWork.Fields["struc"].Value;
                        }
                        if (!Convert.IsDBNull(rstWork.Fields["minchel"].Value))
                        {
                            // minChEl is scaled for drawing; minchelTmp keeps the raw value, or
                            // -9999 when null, for the test further down.
                            minChEl = (float)rstWork.Fields["minchel"].Value * yRatio;
                            minchelTmp = (float)rstWork.Fields["minchel"].Value;
                        }
                        if (!Convert.IsDBNull(rstWork.Fields["labelletter"].Value))
                        {
                            labelLetter = (string)rstWork.Fields["labelletter"].Value;
                        }
                        if (!Convert.IsDBNull(rstWork.Fields["labeltext"].Value))
                        {
                            labelText = (string)rstWork.Fields["labeltext"].Value;
                        }
                        // Trimmed so that a letter of only spaces counts as empty and draws no
                        // circle.
                        labelLetter = labelLetter.Trim();
                        labelText = labelText.Trim();

                        // LS-DN and LS-UP rows never start or finish a footprint, though they can
                        // still be kept as cross sections.
                        if (structType != "LS-DN" && structType != "LS-UP")
                        {
                            // A -DN row starts a footprint and clears all four points, so chords
                            // from an earlier structure cannot be paired with it.
                            if (structType.IndexOf("-DN") >= 0)
                            {
                                point1 = null; point2 = null; point3 = null; point4 = null;
                                // Both chords are needed; otherwise point1 and point2 stay null
                                // and the next -UP row adds no footprint.
                                if (!Convert.IsDBNull(rstWork.Fields["lowchord"].Value) && !Convert.IsDBNull(rstWork.Fields["highchord"].Value))
                                {
                                    point1 = new gPoint();
                                    point2 = new gPoint();
                                    point1.x = xVal;
                                    point1.y = ((float)rstWork.Fields["lowchord"].Value) * yRatio;
                                    point2.x = xVal;
                                    point2.y = ((float)rstWork.Fields["highchord"].Value) * yRatio;
                                }
                            }
                            else if (structType.IndexOf("-UP") >= 0)
                            {
                                // The -UP row supplies the far side of the footprint from its own
                                // chords.
                                if (!Convert.IsDBNull(rstWork.Fields["lowchord"].Value) && !Convert.IsDBNull(rstWork.Fields["highchord"].Value))
                                {
                                    point3 = new gPoint();
                                    point4 = new gPoint();
                                    point3.x = xVal;
                                    point3.y = ((float)rstWork.Fields["lowchord"].Value) * yRatio;
                                    point4.x = xVal;
                                    point4.y = ((float)rstWork.Fields["highchord"].Value) * yRatio;
                                }

                                // A footprint is stored only when a -DN row with both chords came
                                // before. E.g. -DN at x 5000 with chords 100 and 110, then -UP at
                                // x 5100 with chords 101 and 111, give four corners with y times
                                // yRatio.
                                if (point1 != null && point2 != null && point3 != null && point4 != null)
                                {
                                    strucClass strucTmp = new strucClass();
                                    strucTmp.entId = -9999;
                                    strucTmp.structure = structType;
                                    strucTmp.point1 = point1;
                                    strucTmp.point2 = point2;
                                    strucTmp.point3 = point3;
                                    strucTmp.point4 = point4;
                                    strucList.Add(strucTmp);
                                }
                            }
                        }

                        // A new list for each row, since each stored xsClass keeps a reference to
                        // its list.
                        yVal = new List<float>();
                        for (int n = 0; n < numProfiles; n++)
                        {
                            // Profiles are read as Prof1 to ProfN, in that order.
                            if (!Convert.IsDBNull(rstWork.Fields["Prof" + (n + 1).ToString()].Value))
                            {
                                // -9999 marks a profile with no value. Such values, and nulls, are
                                // left out, so yVal can hold fewer than numProfiles entries; such a
                                // section is not kept below.
                                if (Convert.ToSingle(rstWork.Fields["Prof" + (n + 1).ToString()].Value) != -9999f)
                                {
                                    // Convert.ToSingle accepts any numeric type, unlike the direct
                                    // casts above.
                                    yValtmp = Convert.ToSingle(rstWork.Fields["Prof" + (n + 1).ToString()].Value) * yRatio;
                                    yVal.Add(yValtmp);
                                }
                            }
                        }

                        // A row is kept as a cross section only when minchel and every profile
                        // have a value, so index i of yVal is profile i + 1 in every section;
                        // minchelTmp still holding -9999 means the field was null. Rows skipped
                        // here still count toward structures.
                        if (minchelTmp != -9999f && yVal.Count == numProfiles)
                        {
                            xsClass xsTmp = new xsClass();
                            xsTmp.entId = -99999;
                            xsTmp.xVal = xVal;
                            xsTmp.yVal = yVal;
                            xsTmp.minChEl = minChEl;
                            xsTmp.labelLetter = labelLetter;
                            xsTmp.labelText = labelText;

                            xsList.Add(xsTmp);
                        }

                        rstWork.MoveNext();
                    }
                }
                // Each recordset is closed before the connection is closed.
                rstWork.Close();
                conClass.Close();
                conClass = null;

                // Turns off grips, full-circle arcs and tooltips in the drawing before it is
                // filled.
                vdScrollableControl1.BaseControl.ActiveDocument.ShowUCSAxis = false;
                vdScrollableControl1.BaseControl.ActiveDocument.EnableAutoGripOn = false;
                vdScrollableControl1.BaseControl.ActiveDocument.EnableFullCircleArc = false;
                vdScrollableControl1.BaseControl.ActiveDocument.EnableToolTips = false;

                // The load succeeds only when the drawing succeeds too.
                if (CreateProfilePlot())
                {
                    return true;
                }

                return false;

            }
            catch (Exception ex)
            {
                // The error is shown with the tag "openData", and Load closes the form on false.
                Program.ShowErrorMessage(ex, "openData");
                return false;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private bool CreateProfilePlot()
        {
            // Builds every entity of the action layout from the three lists, then zooms to the
            // area they cover. Any error is shown and returns false.
            try
            {
                #region Body
                float xVal = 0f;
                float yVal = 0f;
                strucClass strTmp = new strucClass();

                int cnt = 0;
                List<float> profValues = new List<float>();
                string labelLetter = "";
                gPoint ptTmp1 = null;
                gPoint ptTmp2 = null;
                // Opposite starting values, so the first point seen sets both minimum and maximum.
                float stationMin = 999999f;
                float stationMax = -999999f;
                float elevationMin = 999999f;
                float elevationMax = -999999f;
                float profileMin = 999999f;
                float profileMax = -999999f;

                #region "Remove roadway entities"

                vdDocument dwgDoc = vdScrollableControl1.BaseControl.ActiveDocument;
                // Removes entities and sections from any earlier drawing, so a second call draws
                // afresh instead of on top.
                dwgDoc.ActionLayout.Entities.RemoveAll();
                dwgDoc.ActionLayout.Sections.RemoveAll();
                // cnt counts entities added; each AddItem below follows cnt++, so cnt - 1 is the
                // position of the entity just added.
                cnt = 0;

                #endregion

                #region "Plot xs lines"

                // One polyline per profile through every section in ID order, coloured by index i
                // + 1, so each profile has its own colour.
                for (int i = 0; i < numProfiles; i++)
                {
                    vdPolyline sLine = new vdPolyline();
                    // Attaches the entity to dwgDoc and takes the document's defaults before its
                    // colour is set.
                    sLine.SetUnRegisterDocument(dwgDoc);
                    sLine.setDocumentDefaults();
                    sLine.PenColor.ColorIndex = (short)(i + 1);

                    for (int j = 0; j < xsList.Count; j++)
                    {
                        xsClass xsTmp = xsList[j];
                        xVal = xsTmp.xVal;
                        // Relies on every section holding numProfiles values, which OpenData
                        // ensures.
                        yVal = xsTmp.yVal[i];

                        // The extents collect station and plotted, already scaled, y; ZoomWindow
                        // uses them at the end.
                        if (xVal <= stationMin)
                        {
                            stationMin = xVal;
                        }
                        if (xVal >= stationMax)
                        {
                            stationMax = xVal;
                        }

                        gPoint pt = new gPoint();
                        pt.x = xVal;
                        pt.y = yVal;
                        sLine.VertexList.Add(pt);

                        if (yVal <= elevationMin)
                        {
                            elevationMin = yVal;
                        }
                        if (yVal >= elevationMax)
                        {
                            elevationMax = yVal;
                        }
                    }

                    cnt++;
                    dwgDoc.ActionLayout.Entities.AddItem(sLine);
                }

                #endregion

                #region "Plot xs ticks"

                // At each section a vertical tick, colour 7, runs from the lowest to the highest
                // profile value there.
                for (int j = 0; j < xsList.Count; j++)
                {
                    xsClass xsTmp = xsList[j];
                    xVal = xsTmp.xVal;
                    profValues = xsTmp.yVal;
                    // Reset per section, so each tick spans only that section's own values.
                    profileMin = 100000000f;
                    profileMax = -100000000f;
                    for (int i = 0; i < numProfiles; i++)
                    {
                        if (profValues[i] <= profileMin)
                        {
                            profileMin = profValues[i];
                        }
                        if (profValues[i] >= profileMax)
                        {
                            profileMax = profValues[i];
                        }
                    }
                    ptTmp1 = new gPoint();
                    ptTmp1.x = xVal;
                    ptTmp1.y = profileMin;

                    ptTmp2 = new gPoint();
                    ptTmp2.x = xVal;
                    ptTmp2.y = profileMax;

                    vdPolyline pTmp = new vdPolyline();
                    pTmp.SetUnRegisterDocument(dwgDoc);
                    pTmp.setDocumentDefaults();
                    pTmp.PenColor.ColorIndex = 7;

                    pTmp.VertexList.Add(ptTmp1);
                    pTmp.VertexList.Add(ptTmp2);

                    cnt++;
                    dwgDoc.ActionLayout.Entities.AddItem(pTmp);
                }
               
                #endregion

                #region "Plot minchel values"

                // One line, colour 10 and pen width 2, joins the minChEl of every section in ID
                // order.
                vdPolyline mLine = new vdPolyline();
                mLine.SetUnRegisterDocument(dwgDoc);
                mLine.setDocumentDefaults();
                mLine.PenColor.ColorIndex = 10;
                mLine.PenWidth = 2;

                for (int i = 0; i < xsList.Count; i++)
                {
                    xsClass xsTmp = xsList[i];
                    xVal = xsTmp.xVal;
                    yVal = xsTmp.minChEl;

                    gPoint pt = new gPoint();
                    pt.x = xVal;
                    pt.y = yVal;
                    mLine.VertexList.Add(pt);
                }

                cnt++;
                dwgDoc.ActionLayout.Entities.AddItem(mLine);
                
                #endregion

                #region "Create structure footprint"

                // Each footprint outline visits point1, point2, point4, point3 and back to point1:
                // down-side low, down-side high, up-side high, up-side low, so the quadrilateral
                // closes without crossing itself.
                for (int i = 0; i < strucList.Count; i++)
                {
                    strTmp = strucList[i];

                    vdPolyline curLine = new vdPolyline();
                    curLine.VertexList.Add(strTmp.point1);
                    curLine.VertexList.Add(strTmp.point2);
                    curLine.VertexList.Add(strTmp.point4);
                    curLine.VertexList.Add(strTmp.point3);
                    curLine.VertexList.Add(strTmp.point1);

                    // The hatch takes its boundary as a curve list; here it holds the one closed
                    // outline.
                    vdCurves sCurves = new vdCurves();
                    sCurves.AddItem(curLine);

                    vdPolyhatch bTmp = new vdPolyhatch();
                    bTmp.SetUnRegisterDocument(dwgDoc);
                    bTmp.setDocumentDefaults();
                    bTmp.PenColor.ColorIndex = 11;
                    bTmp.PenWidth = 1;
                    bTmp.HatchProperties = new vdHatchProperties();
                    // A linear stepped fill from blue to aquamarine at hatch scale 0.5.
                    bTmp.HatchProperties.FillMode = VdConstFill.VdFillModeLinearStep;
                    bTmp.HatchProperties.HatchScale = 0.5;
                    bTmp.HatchProperties.FillColor.SystemColor = Color.Blue;
                    bTmp.HatchProperties.FillBkColor.SystemColor = Color.Aquamarine;
                    bTmp.PolyCurves.AddItem(sCurves);

                    cnt++;
                    dwgDoc.ActionLayout.Entities.AddItem(bTmp);
                }

                #endregion

                #region "Plot panel boxes and legend boxes"

                panelInfoClass panelTmp;

                for (int i = 0; i < panelList.Count; i++)
                {
                    panelTmp = panelList[i];

                    vdRect bTmp = new vdRect();
                    bTmp.SetUnRegisterDocument(dwgDoc);
                    bTmp.setDocumentDefaults();

                    // The extents grow to cover every panel box, so the zoom shows whole panels
                    // even where no section lies.
                    if(stationMin >= panelTmp.box.InsertionPoint.x)
                        stationMin = Convert.ToSingle(panelTmp.box.InsertionPoint.x);
                    if (elevationMin >= panelTmp.box.InsertionPoint.y)
                        elevationMin = Convert.ToSingle(panelTmp.box.InsertionPoint.y);
                    if (stationMax <= panelTmp.box.InsertionPoint.x + panelTmp.box.Width)
                        stationMax = Convert.ToSingle(panelTmp.box.InsertionPoint.x + panelTmp.box.Width);
                    if (elevationMax <= panelTmp.box.InsertionPoint.y + panelTmp.box.Height)
                        elevationMax = Convert.ToSingle(panelTmp.box.InsertionPoint.y + panelTmp.box.Height);

                    // The red rectangle copies the panel box from OpenData.
                    bTmp.InsertionPoint = panelTmp.box.InsertionPoint;
                    bTmp.Width = panelTmp.box.Width;
                    bTmp.Height = panelTmp.box.Height;
                    bTmp.PenColor.Red = 255;
                    bTmp.PenColor.Blue = 0;
                    bTmp.PenColor.Green = 0;

                    cnt++;
                    dwgDoc.ActionLayout.Entities.AddItem(bTmp);

                    // panelInfoClass is a struct, so panelTmp is a copy; it is written back to
                    // store entId in the list.
                    panelTmp.entId = cnt - 1;
                    panelList[i] = panelTmp;

                    // The legend box is drawn in magenta, with red and blue at 255.
                    vdRect bTmp1 = new vdRect();
                    bTmp1.SetUnRegisterDocument(dwgDoc);
                    bTmp1.setDocumentDefaults();

                    bTmp1.InsertionPoint = panelTmp.legendBox.InsertionPoint;
                    bTmp1.Width = panelTmp.legendBox.Width;
                    bTmp1.Height = panelTmp.legendBox.Height;
                    bTmp1.PenColor.Red = 255;
                    bTmp1.PenColor.Blue = 255;
                    bTmp1.PenColor.Green = 0;

                    cnt++;
                    dwgDoc.ActionLayout.Entities.AddItem(bTmp1);

                    // Each section with a label letter inside this panel's x range gets a circle;
                    // a section inside two overlapping panels gets one in each.
                    for (int j = 0; j < xsList.Count; j++)
                    {
                        xsClass xsTmp = xsList[j];
                        xVal = xsTmp.xVal;
                        yVal = xsTmp.yVal[0];
                        labelLetter = xsTmp.labelLetter;

                        if(xVal >= panelTmp.box.InsertionPoint.x && xVal <= panelTmp.box.InsertionPoint.x + panelTmp.box.Width && labelLetter!="")
                        {
                            vdCircle cTmp = new vdCircle();

                            cTmp.SetUnRegisterDocument(dwgDoc);
                            cTmp.setDocumentDefaults();

                            // Left of the legend box the circle sits letterXsY above the panel
                            // bottom; from the legend box rightward it sits letterXsY above the
                            // legend box top. E.g. panel y 0, legend height 1000, letterXsY 200:
                            // centre y 200 or 1200.
                            if(xVal < panelTmp.legendBox.InsertionPoint.x)
                            {
                                cTmp.Center.x = xVal;
                                cTmp.Center.y = panelTmp.box.InsertionPoint.y + panelTmp.letterXsY;
                                // Radius 100 in plot units for both placements.
                                cTmp.Radius = 100;
                            }
                            else
                            {
                                cTmp.Center.x = xVal;
                                cTmp.Center.y = panelTmp.legendBox.InsertionPoint.y + panelTmp.legendBox.Height + panelTmp.letterXsY;
                                cTmp.Radius = 100;
                            }

                            cnt++;
                            dwgDoc.ActionLayout.Entities.AddItem(cTmp);
                        }
                    }
                }

                #endregion

                // Zooms to the rectangle that covers all profile points and all panel boxes.
                dwgDoc.ZoomWindow(new gPoint(stationMin, elevationMin),
                    new gPoint(stationMax, elevationMax));

                dwgDoc.Redraw(true);
                dwgDoc.Redraw(true);

                #endregion

                return true;
            }
            catch (Exception ex)
            {
                // The error is shown with the tag "createProfilePlot", and the caller gets false.
                Program.ShowErrorMessage(ex, "createProfilePlot");
                return false;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Zoom with "w" starts a window zoom, in which the user picks the rectangle on the
            // plot.
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("w", null, null);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Zoom with "S" and 0.85 scales the view by that factor; below 1 more of the drawing
            // comes into view.
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("S", 0.85, null);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fullExtentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Zoom with "A" fits the view to the whole drawing.
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("A", null, null);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts interactive panning on the plot.
            vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Pan();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vdScrollableControl1_DoubleClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vdScrollableControl1_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vdScrollableControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLandmarkTable_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any error while saving is shown with the tag "updateDatabase"; rows written before
            // it stay written.
            try
            {
                try
                {
                    // Commits a cell still being edited, so the loop below reads its value.
                    dataGridView1.EndEdit();
                    dataGridView1.Invalidate();
                }
                catch
                {
                    // After this message the save still goes on with the values the grid holds.
                    Program.ShowMessage("Please check your data input.");
                }
                // Ends any actions still running in the drawing before the form is gone.
                vdScrollableControl1.BaseControl.ActiveDocument.ActionRemoveAll(false);

                //Update landmark table in database
                string conString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                    + curDbPath;
                string qryStr = "Select * From [working] Order By [ID]";

                Object rowsAffected = System.Reflection.Missing.Value;
                ADODB.ConnectionClass conClass = new ADODB.ConnectionClass();
                // Right after the connection opens every landmark row is deleted, so the table
                // then holds only the grid rows that pass the checks below.
                conClass.Open(conString, "", "", 0);

                //Update landmark table
                conClass.Execute("delete * from landmark", out rowsAffected, 0);

                float ruleEleTmp = -9999;
                float ruleStaTmp = -9999;
                string cellTextTmp = "";
                string cellOrieTmp = "";
                string cellAdjTmp = "";
                string cellUndTmp = "";

                #region "Update landmark table database"

                // Rows.Count includes the grid's blank new row, which the checks below skip.
                if (dataGridView1.Rows.Count > 0)
                {
                    qryStr = "Select * From [landmark]";
                    ADODB.Recordset rstLandmark = new ADODB.RecordsetClass();
                    // The recordset is opened only to add rows to.
                    rstLandmark.Open(qryStr, conClass, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, 0);

                    DataGridViewRow rowTmp;
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        rowTmp = dataGridView1.Rows[i];
                        // The grid's blank new row has null cells. A distance or elevation that is
                        // empty or not a number stays -9999, and Convert.ToString turns a null
                        // text into "", so the test below skips such a row.
                        if (!Convert.IsDBNull(rowTmp.Cells[0].Value) && !Convert.IsDBNull(rowTmp.Cells[1].Value) && !Convert.IsDBNull(rowTmp.Cells[2].Value))
                        {
                            // Per-row reset, so a value from the previous row never carries over.
                            ruleEleTmp = -9999;
                            ruleStaTmp = -9999;
                            cellTextTmp = "";
                            cellOrieTmp = "";
                            cellAdjTmp = "";
                            cellUndTmp = "";

                            // Parses with the current culture, e.g. "12.5" gives 12.5, while "abc"
                            // or an empty cell gives -9999; a typed -9999 is also treated as
                            // missing.
                            if (!float.TryParse(Convert.ToString(rowTmp.Cells[0].Value), out ruleStaTmp))
                                ruleStaTmp = -9999;
                            if (!float.TryParse(Convert.ToString(rowTmp.Cells[1].Value), out ruleEleTmp))
                                ruleEleTmp = -9999;
                            cellTextTmp = Convert.ToString(rowTmp.Cells[2].Value);

                            if (!Convert.IsDBNull(rowTmp.Cells[3].Value))
                            {
                                cellOrieTmp = Convert.ToString(rowTmp.Cells[3].Value);
                            }
                            if (!Convert.IsDBNull(rowTmp.Cells[4].Value))
                            {
                                cellAdjTmp = Convert.ToString(rowTmp.Cells[4].Value);
                            }
                            if (!Convert.IsDBNull(rowTmp.Cells[5].Value))
                            {
                                cellUndTmp = Convert.ToString(rowTmp.Cells[5].Value);
                            }

                            // A row is saved only with a numeric distance, a numeric elevation and
                            // non-empty text.
                            if (ruleEleTmp != -9999 && ruleStaTmp != -9999 && cellTextTmp != "")
                            {
                                // An orientation never chosen is null and was shown through
                                // NullValue; it is saved as Horizontal.
                                if (cellOrieTmp == "")
                                    cellOrieTmp = "Horizontal";
                                // Adjusted must suit the orientation, e.g. Horizontal with Top
                                // becomes Left, Vertical with Center becomes Top, and an empty
                                // Adjusted becomes Left or Top.
                                if ((cellOrieTmp == "Horizontal") && (cellAdjTmp != "Left" && cellAdjTmp != "Center" && cellAdjTmp != "Right"))
                                    cellAdjTmp = "Left";
                                if ((cellOrieTmp == "Vertical") && (cellAdjTmp != "Bottom" && cellAdjTmp != "Middle" && cellAdjTmp != "Top"))
                                    cellAdjTmp = "Top";
                                if (cellUndTmp == "")
                                    cellUndTmp = "No";

                                // Turns names back into the single letters that OpenData reads.
                                switch (cellOrieTmp.ToUpper())
                                {
                                    case "HORIZONTAL":
                                        cellOrieTmp = "H";
                                        break;
                                    case "VERTICAL":
                                        cellOrieTmp = "V";
                                        break;
                                    default:
                                        cellOrieTmp = "H";
                                        break;
                                }

                                switch (cellAdjTmp.ToUpper())
                                {
                                    case "LEFT":
                                        cellAdjTmp = "L";
                                        break;
                                    case "RIGHT":
                                        cellAdjTmp = "R";
                                        break;
                                    case "CENTER":
                                        cellAdjTmp = "C";
                                        break;
                                    case "TOP":
                                        cellAdjTmp = "T";
                                        break;
                                    case "MIDDLE":
                                        cellAdjTmp = "M";
                                        break;
                                    case "BOTTOM":
                                        cellAdjTmp = "B";
                                        break;
                                    default:
                                        cellAdjTmp = "H";
                                        break;
                                }

                                switch (cellUndTmp.ToUpper())
                                {
                                    case "NO":
                                        cellUndTmp = "N";
                                        break;
                                    case "YES":
                                        cellUndTmp = "Y";
                                        break;
                                    default:
                                        cellUndTmp = "N";
                                        break;
                                }

                                // AddNew, then the six fields, then UpdateBatch writes this one
                                // row.
                                rstLandmark.AddNew(Type.Missing, Type.Missing);
                                rstLandmark.Fields["cumulativedistance"].Value = ruleStaTmp;
                                rstLandmark.Fields["elevation"].Value = ruleEleTmp;
                                rstLandmark.Fields["text"].Value = cellTextTmp;
                                rstLandmark.Fields["orientation"].Value = cellOrieTmp;
                                rstLandmark.Fields["adjusted"].Value = cellAdjTmp;
                                rstLandmark.Fields["underline"].Value = cellUndTmp;
                                rstLandmark.UpdateBatch(ADODB.AffectEnum.adAffectAllChapters);
                            }
                        }
                    }
                    // rstLandmark is closed only when the grid had rows; the connection is closed
                    // in either case.
                    rstLandmark.Close();
                }

                #endregion

                conClass.Close();

            }
            catch (Exception ex)
            {
                Program.ShowErrorMessage(ex, "updateDatabase");
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vdScrollableControl1_MouseUp(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLandmarkTable_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Sends an Escape keystroke as the form starts closing, which can end a command still
            // running on the plot, such as Pan.
            SendKeys.Send("{ESC}");
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // If there is no current row this throws, and the catch below ignores it.
                curRowIndex = dataGridView1.CurrentRow.Index;

                // Only the Orientation column, index 3, drives the Adjusted list. The row index is
                // kept because the combo handler changes that row's Adjusted cell. This method is
                // wired both in the designer and in Load, so the handler is taken off before it is
                // added, to be on the editor once.
                if (dataGridView1.CurrentCell.ColumnIndex == 3)
                {
                    // The grid hosts a ComboBox as the editor of every combo column.
                    ComboBox cbTemp = e.Control as ComboBox;
                    cbTemp.SelectedIndexChanged -= new EventHandler(comboBox_SelectedIndexChanged);
                    cbTemp.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
                    orientationCombo = cbTemp;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Takes the Orientation handler off the reused combo editor, so the next edit of any
            // combo column does not run it.
            if (orientationCombo != null)
            {
                orientationCombo.SelectedIndexChanged -= new EventHandler(comboBox_SelectedIndexChanged);
                orientationCombo = null;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This row's own Adjusted cell, so the trimmed list applies to this row only.
                DataGridViewComboBoxCell tempCell = (DataGridViewComboBoxCell)dataGridView1.Rows[curRowIndex].Cells[4];
                // Index 0 is Horizontal in the Orientation column order set in Load.
                if (((ComboBox)sender).SelectedIndex == 0)
                {
                    //set "" to be empty
                    dataGridView1.CurrentRow.Cells[4].Value = null;
                    // With the value cleared first, removing the vertical choices cannot leave the
                    // cell holding one of them.
                    if (tempCell.Items.Contains("Top"))
                        tempCell.Items.Remove("Top");
                    if (tempCell.Items.Contains("Middle"))
                        tempCell.Items.Remove("Middle");
                    if (tempCell.Items.Contains("Bottom"))
                        tempCell.Items.Remove("Bottom");
                    if (!tempCell.Items.Contains("Left"))
                        tempCell.Items.Add("Left");
                    if (!tempCell.Items.Contains("Center"))
                        tempCell.Items.Add("Center");
                    if (!tempCell.Items.Contains("Right"))
                        tempCell.Items.Add("Right");
                    // Choosing Horizontal always resets Adjusted to Left, the same default the
                    // save uses.
                    dataGridView1.CurrentRow.Cells[4].Value = "Left";
                }
                else
                {
                    //set "" to be empty
                    dataGridView1.CurrentRow.Cells[4].Value = null;
                    // Vertical keeps only Top, Middle and Bottom in this row's list.
                    if (tempCell.Items.Contains("Left"))
                        tempCell.Items.Remove("Left");
                    if (tempCell.Items.Contains("Center"))
                        tempCell.Items.Remove("Center");
                    if (tempCell.Items.Contains("Right"))
                        tempCell.Items.Remove("Right");
                    if (!tempCell.Items.Contains("Top"))
                        tempCell.Items.Add("Top");
                    if (!tempCell.Items.Contains("Middle"))
                        tempCell.Items.Add("Middle");
                    if (!tempCell.Items.Contains("Bottom"))
                        tempCell.Items.Add("Bottom");
                    // Choosing Vertical always resets Adjusted to Top, the same default the save
                    // uses.
                    dataGridView1.CurrentRow.Cells[4].Value = "Top";
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling DataError stops the grid's default error dialog, e.g. for a combo value
            // missing from a row's trimmed list; Cancel is set on the event.
            e.Cancel = true;
        }
    }
}
