/*
 * Loads one database's plot panels, lets the user edit and move them, and draws them with the
 * river profiles. OpenPanelData reads stations, scales, panels, cross sections and structures
 * through ADODB, binds [workheader] to the header controls and [panel] to the grid through OleDb
 * adapters, then has CreateProfilePlot fill the VectorDraw document. Each panel's frame and legend
 * box are added as adjacent entities, and panelList keeps the frame's index so highlightPanel and
 * the arrow buttons can find both and write the new origin back to the grid. Save handlers update
 * both tables, some rerun ExtractHecRasProgram.ComputePanels, and then all of them call
 * OpenPanelData again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using ADODB;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;

namespace RASPLOT
{
    public partial class FormPanelInfo : Form
    {
        /// <summary>
        /// Path of the Jet database. It goes into every connection string built by OpenPanelData
        /// and into each ComputePanels call, and it is shown in the caption.
        /// </summary>
        private string curDbPath = "";

        /// <summary>
        /// Adapters for [workheader] and [panel]. OpenPanelData creates them with command builders
        /// so that Update can write edited rows back. Both stay null until a load reaches the
        /// binding step.
        /// </summary>
        private OleDbDataAdapter daHeader;
        private OleDbDataAdapter daPanel;
        /// <summary>
        /// In-memory copies of [workheader] and [panel]. The header controls bind to dTableHeader
        /// and the grid shows dTablePanel through bindingSource2. Changes reach the database only
        /// when the matching adapter's Update is called.
        /// </summary>
        private DataTable dTableHeader;
        private DataTable dTablePanel;
        /// <summary>
        /// Page-wide horizontal and vertical scales. OpenPanelData resets them to 500 and 10 and
        /// then overwrites them from the first [workheader] row, so these starting values matter
        /// only before the first load.
        /// </summary>
        private float hScale = 500f;
        private float vScale = 5f;
        /// <summary>
        /// Stretch applied to every elevation before drawing, equal to hScale / vScale. For example
        /// 500 / 10 = 50, so an elevation of 100 is drawn at y = 5000. Anything read back from the
        /// drawing, such as the cursor y or a moved panel's origin y, is divided by it again.
        /// </summary>
        private float yRatio = 1f;

        /// <summary>
        /// Drawing model rebuilt on each load: panel frames, cross sections that have every profile
        /// value, and paired structure chord points. CreateProfilePlot reads all three. panelList
        /// also maps a grid row to its drawn rectangles by position.
        /// </summary>
        private List<panelInfoClass> panelList = new List<panelInfoClass>();
        private List<xsClass> xsList = new List<xsClass>();
        private List<strucClass> strucList =new List<strucClass>();

        /// <summary>
        /// Set only after a load and its plot both succeed. highlightPanel and the save in
        /// FormClosed do nothing until then.
        /// </summary>
        private bool started = false;

        /// <summary>
        /// Number of [working] columns whose name contains PROF. Every cross section that is kept
        /// has exactly this many profile values.
        /// </summary>
        private int numProfiles = 0;

        /// <summary>
        /// Only stores the path before InitializeComponent. The data is read later, in the Load
        /// handler.
        /// </summary>
        public FormPanelInfo(string dbPath)
        {
            curDbPath = dbPath;
            InitializeComponent();
        }


        #region =============================================================functions for events
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Fills the fixed choice lists, configures the drawing document, hooks the cursor readout
        /// and then loads the data. The lists are filled before OpenPanelData binds each combo
        /// box's Text to the header row.
        /// </summary>
        private void FormPanelInfo_Load(object sender, EventArgs e)
        {
            //Combobox lists

            this.comboBoxVDatum.Items.Clear();
            // The datum box is a drop-down list, so the header's VerticalDatum value can appear as
            // a selection only when it matches one of these entries.
            this.comboBoxVDatum.Items.Add("NAVD88");
            this.comboBoxVDatum.Items.Add("NGVD29");
            this.comboBoxVDatum.Items.Add("MSL");
            this.comboBoxVDatum.Items.Add("TIDAL");
            this.comboBoxVDatum.Items.Add("MLLW");
            this.comboBoxVDatum.Items.Add("MLW");

            this.comboBoxDistanceUnit.Items.Clear();
            this.comboBoxDistanceUnit.Items.Add("Feet".ToUpper());
            this.comboBoxDistanceUnit.Items.Add("HUNDRED FEET".ToUpper());
            this.comboBoxDistanceUnit.Items.Add("THOUSAND FEET".ToUpper());
            this.comboBoxDistanceUnit.Items.Add("Meters".ToUpper());
            this.comboBoxDistanceUnit.Items.Add("Kilometers".ToUpper());
            this.comboBoxDistanceUnit.Items.Add("Miles".ToUpper());

            // The scale boxes keep the default editable drop-down style, so these entries are
            // suggestions. Whatever text is bound or typed is what Convert.ToSingle later reads in
            // the move and Add Panel handlers.
            this.comboBoxHScale.Items.Clear();
            this.comboBoxHScale.Items.Add("2000");
            this.comboBoxHScale.Items.Add("1000");
            this.comboBoxHScale.Items.Add("500");
            this.comboBoxHScale.Items.Add("400");
            this.comboBoxHScale.Items.Add("200");
            this.comboBoxHScale.Items.Add("100");
            this.comboBoxHScale.Items.Add("");

            this.comboBoxVScale.Items.Clear();
            this.comboBoxVScale.Items.Add("20");
            this.comboBoxVScale.Items.Add("10");
            this.comboBoxVScale.Items.Add("5");
            this.comboBoxVScale.Items.Add("2");
            this.comboBoxVScale.Items.Add("1");
            this.comboBoxVScale.Items.Add("");

            // Turns off the axis icon, automatic grips, full-circle arcs and tooltips. With
            // automatic grips off, grips appear only where highlightPanel turns them on.
            this.vdScrollableControl1.BaseControl.ActiveDocument.ShowUCSAxis = false;
            this.vdScrollableControl1.BaseControl.ActiveDocument.EnableAutoGripOn = false;
            this.vdScrollableControl1.BaseControl.ActiveDocument.EnableFullCircleArc = false;
            // now disable tooltips

            this.vdScrollableControl1.BaseControl.ActiveDocument.EnableToolTips = false;
            // Each mouse move over the drawing updates labelCoordinate through
            // BaseControl_MouseMoveAfter.
            this.vdScrollableControl1.BaseControl.MouseMoveAfter += BaseControl_MouseMoveAfter;

            dataGridView1.CellValidating += dataGridView1_CellValidating;
            dataGridView1.CellEndEdit += dataGridView1_CellEndEdit;
            labelCoordinate.Text = "";

            // A failed load has already shown its error, and the form closes instead of staying
            // open with partial bindings. started stays false, so FormClosed skips the save.
            if (OpenPanelData() == false)
            {
                this.Close();
            }
            this.Text = "Panel Setup Information - " + curDbPath;

            // Snap mode is switched on only after the drawing has been filled.
            this.vdScrollableControl1.BaseControl.ActiveDocument.SnapMode = true;


        }
        /// <summary>
        /// Builds a modal prompt with one text box and OK and Cancel buttons. value is passed by
        /// ref: it seeds the text box and, after the dialog closes, receives the box's text
        /// whichever button was used. Callers must therefore check the returned DialogResult before
        /// using value.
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
            textBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // Widens the form to fit the auto-sized label, and never makes it narrower than 300
            // pixels. A short prompt gives a width of exactly 300.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            // ShowDialog blocks until a button, Enter (AcceptButton) or Escape (CancelButton) sets
            // the result. The text is read before Dispose.
            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }

        #endregion
        #region =============================================================functions

        /// <summary>
        /// Rebuilds everything from the database and redraws it. The order is: station lists from
        /// [working], page scales from [workheader], panel rows from [panel], cross sections and
        /// structures from [working], OleDb data binding, then CreateProfilePlot. It returns true
        /// only when all of these succeed. Any exception is shown and gives false, leaving whatever
        /// was already rebuilt. Every save handler calls it again, so each list, binding and grid
        /// column set is cleared before it is refilled.
        /// </summary>
        private bool OpenPanelData()
        {
            try
            {
                // New lists, so nothing from a previous load survives into this one.
                panelList = new List<panelInfoClass>();
                xsList = new List<xsClass>();
                strucList = new List<strucClass>();

                //display in data grid
                //======================================================================
                ADODB.Connection cn1 = new ADODB.Connection();
                // The same Jet connection string later feeds the OleDb adapters, so both access
                // paths read the same file.
                string connectionstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curDbPath;
                string sql = "Select * From [working] Order By [ID]";
                cn1.Open(connectionstring, "", "", 0);

                Recordset tRs = new ADODB.Recordset();
                tRs.Open(sql, cn1, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);

                // Distinct stations from [working] fill both station lists; null stations are
                // skipped. The lists are emptied first, so a reload does not repeat them.
                this.comboBoxStartStation.Items.Clear();
                this.comboBoxEndStation.Items.Clear();
                // EOF and BOF both false means the recordset has at least one row. An empty
                // [working] table leaves both station lists empty.
                if (tRs.EOF == false && tRs.BOF == false)
                {
                    // rsVals holds the stations already added. A station repeated on several rows
                    // appears once, in first-seen order, which follows [ID].
                    List<float> rsVals = new List<float>();
                    float rs = -9999;
                    tRs.MoveFirst();

                    while (tRs.EOF == false)
                    {
                        if (Convert.IsDBNull(tRs.Fields["rs"].Value) == false)
                        {
                            // This unboxing cast succeeds only when the field's value is a boxed
                            // float. Most other numeric fields go through Convert.ToSingle
                            // instead.
                            rs = (float)tRs.Fields["rs"].Value;

                            if (rsVals.Contains(rs) == false)
                            {
                                this.comboBoxStartStation.Items.Add(rs);
                                this.comboBoxEndStation.Items.Add(rs);

                                rsVals.Add(rs);
                            }
                        }

                        tRs.MoveNext();
                    }
                }

                tRs.Close();
                tRs = null;

                // Defaults used when [workheader] has no rows.
                hScale = 500;
                vScale = 10;


                sql = "Select * From [workheader]";
                Recordset tHeaderRs = new ADODB.Recordset();
                tHeaderRs.Open(sql, cn1, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                if (tHeaderRs.EOF == false && tHeaderRs.BOF == false)
                {
                    tHeaderRs.MoveFirst();
                    // Only the first header row is read. A DBNull scale makes Convert.ToSingle
                    // throw, and the catch below turns that into a failed load.
                    hScale = Convert.ToSingle(tHeaderRs.Fields["HorizontalScale"].Value);
                    vScale = Convert.ToSingle(tHeaderRs.Fields["VerticalScale"].Value);

                }

                tHeaderRs.Close();
                tHeaderRs = null;




                float x1 = 0;
                float x2 = 0;
                float y1 = 0;
                float y2 = 0;
                float localHScale = 0;
                float localVScale = 0;
                float letterXsY = 0;
                object rowsAffected;

                // Rows with no panel number are deleted from the database before reading, so they
                // never enter panelList or the grid, which reads [panel] later.
                sql = "Delete * From [panel] Where panel is Null";
                cn1.Execute(sql, out rowsAffected, 0);


                sql = "Select * From [panel] Where panel is not Null";
                Recordset tPanelRs = new ADODB.Recordset();
                tPanelRs.Open(sql, cn1, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                // Frame and legend sizes are shared by every panel and come from the page size and
                // the header scales, not from each row's HScale and VScale. Heights are later
                // multiplied by yRatio = hScale / vScale, so in drawing units a frame is
                // (pageHeight - 2) * hScale tall and a legend is 3 * hScale wide by 2 * hScale
                // tall. For example hScale 500 gives a 1500 by 1000 legend.
                float frameWidth = (Program.pageWidth - 5) * hScale;
                float frameHeight = (Program.pageHeight - 2) * vScale;
                float legendWidth = 3 * hScale;
                float legendHeight = 2 * vScale;
                yRatio = hScale / vScale;
                // Counts the rows read and becomes panelId, so ids run 1, 2, 3 in recordset order
                // whatever the panel column holds.
                int numPanels = 0;
                panelList = new List<panelInfoClass>();
                if (tPanelRs.EOF == false && tPanelRs.BOF == false)
                {
                    tPanelRs.MoveFirst();

                    while (tPanelRs.EOF == false)
                    {
                        numPanels += 1;

                        // Reset for each row so that a null column reads as 0 instead of the
                        // previous panel's value.
                        x1 = 0;
                        x2 = 0;
                        y1 = 0;
                        y2 = 0;
                        localHScale = 0;
                        localVScale = 0;
                        letterXsY = 0;

                        if (Convert.IsDBNull(tPanelRs.Fields["startingStation"].Value) == false)
                        {
                            x1 = Convert.ToSingle(tPanelRs.Fields["startingStation"].Value);
                        }

                        if (Convert.IsDBNull(tPanelRs.Fields["endingStation"].Value) == false)
                        {
                            x2 = Convert.ToSingle(tPanelRs.Fields["endingStation"].Value);
                        }

                        if (Convert.IsDBNull(tPanelRs.Fields["startingElevation"].Value) == false)
                        {
                            y1 = Convert.ToSingle(tPanelRs.Fields["startingElevation"].Value);
                        }

                        if (Convert.IsDBNull(tPanelRs.Fields["endingElevation"].Value) == false)
                        {
                            y2 = Convert.ToSingle(tPanelRs.Fields["endingElevation"].Value);
                        }

                        if (Convert.IsDBNull(tPanelRs.Fields["HScale"].Value) == false)
                        {
                            localHScale = Convert.ToSingle(tPanelRs.Fields["HScale"].Value);
                        }

                        if (Convert.IsDBNull(tPanelRs.Fields["VScale"].Value) == false)
                        {
                            localVScale = Convert.ToSingle(tPanelRs.Fields["VScale"].Value);
                        }

                        gPoint origPoint = new gPoint();
                        // Origin y is stretched by yRatio like every elevation. These unboxing
                        // casts need orginx and orginy to hold non-null float values.
                        origPoint.x = (float)tPanelRs.Fields["orginx"].Value;
                        origPoint.y = (float)tPanelRs.Fields["orginy"].Value * yRatio;
                        // Height of the cross-section letter circles above a frame's origin: 0.4 *
                        // vScale * yRatio. For example 0.4 * 10 * 50 = 200 drawing units, which
                        // always equals 0.4 * hScale.
                        letterXsY = (float)(.4 * vScale * yRatio);

                        gPoint legendPoint = new gPoint();
                        // The legend box starts (pageWidth - 8) * hScale to the right of the panel
                        // origin, at the same stretched origin y.
                        legendPoint.x = (float)tPanelRs.Fields["orginx"].Value + (Program.pageWidth - 8 )* hScale;
                        legendPoint.y = (float)tPanelRs.Fields["orginy"].Value*yRatio;

                        vdRect rect1 = new vdRect();
                        rect1.InsertionPoint = origPoint;
                        rect1.Width = frameWidth;
                        rect1.Height = frameHeight * yRatio;

                        vdRect rect2 = new vdRect();
                        rect2.InsertionPoint = legendPoint;
                        rect2.Width = legendWidth;
                        rect2.Height = legendHeight * yRatio;

                        panelInfoClass newPanel = new panelInfoClass();
                        newPanel.box = rect1;
                        newPanel.legendBox = rect2;
                        newPanel.panelId = numPanels;
                        // Placeholder until CreateProfilePlot assigns the index of the drawn
                        // frame. highlightPanel and the move handlers ignore negative ids.
                        newPanel.entId = -99999;
                        newPanel.startingStation = x1;
                        newPanel.endingStation = x2;
                        newPanel.startingElevation = y1;
                        newPanel.endingElevation = y2;
                        newPanel.localHScale = localHScale;
                        newPanel.localVScale = localVScale;
                        newPanel.letterXsY = letterXsY;

                        panelList.Add(newPanel);

                        tPanelRs.MoveNext();
                    }

                }

                tPanelRs.Close();
                tPanelRs = null;

                xsList = new List<xsClass>();
                strucList = new List<strucClass>();
                //read the cross sections
                //---------------------------------------------------------
                numProfiles = 0;
                // Second pass over [working], in the same [ID] order as the station pass, now
                // reading the profile, channel, label and structure columns.
                sql = "Select * From [working] Order By [ID]";
                Recordset tWorkingRs = new ADODB.Recordset();
                tWorkingRs.Open(sql, cn1, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                // Counts profile columns by name. The loop below then reads them as Prof1 to
                // ProfN, so the matching columns must be named that way. For example columns
                // Prof1, Prof2 and Prof3 give numProfiles = 3.
                for (int k = 0; k <= tWorkingRs.Fields.Count - 1; k++)
                {
                    if (tWorkingRs.Fields[k].Name.ToUpper().IndexOf("PROF") >= 0)
                    {
                        numProfiles += 1;
                    }
                }

                string structType = "";
                float x = 0;
                float y = 0;
                float z = 0;
                float minChannel = -9999;
                List<float> allProfs = new List<float>();
                string xsLabelLetter = "";
                string xsLabelText = "";
                gPoint lchDn1 = null;
                gPoint hchDn1 = null;
                gPoint lchUp1 = null;
                gPoint hchUp1 = null;
                if (tWorkingRs.EOF == false && tWorkingRs.BOF == false)
                {
                    tWorkingRs.MoveFirst();

                    while (tWorkingRs.EOF == false)
                    {
                        // Cumulative distance is the drawn x and is not scaled; only elevations
                        // are multiplied by yRatio.
                        x = (float)tWorkingRs.Fields["cumdist"].Value;

                        if (Convert.IsDBNull(tWorkingRs.Fields["struc"].Value) == false)
                        {
                            structType = (string)tWorkingRs.Fields["struc"].Value;
                        }
                        else
                        {
                            structType = "";
                        }

                        // z is the stretched minimum channel elevation that gets drawn. minChannel
                        // keeps the raw value only for the missing-value check further down.
                        z = (float)tWorkingRs.Fields["minchel"].Value * yRatio;

                        minChannel = (float)tWorkingRs.Fields["minchel"].Value;

                        xsLabelLetter = "";
                        if (Convert.IsDBNull(tWorkingRs.Fields["labelletter"].Value) == false)
                        {
                            xsLabelLetter = (string)tWorkingRs.Fields["labelletter"].Value;
                        }

                        xsLabelText = "";
                        if (Convert.IsDBNull(tWorkingRs.Fields["labeltext"].Value) == false)
                        {
                            xsLabelText = (string)tWorkingRs.Fields["labeltext"].Value;
                        }

                        xsLabelLetter = xsLabelLetter.Trim();
                        xsLabelText = xsLabelText.Trim();


                        //if it is not a local structure
                        if (structType != "LS-DN" && structType != "LS-UP")
                        {
                            // A struc value containing -DN starts a new structure. The pending
                            // downstream and upstream chord points are cleared.
                            if (structType.IndexOf("-DN") >= 0)
                            {
                                lchDn1 = null;
                                hchDn1 = null;

                                lchUp1 = null;
                                hchUp1 = null;

                                // Both chords must be present. If either is null the downstream
                                // points stay null, and the following -UP row adds no structure.
                                if (Convert.IsDBNull(tWorkingRs.Fields["lowchord"].Value) == false && Convert.IsDBNull(tWorkingRs.Fields["highchord"].Value) == false)
                                {
                                    lchDn1 = new gPoint();
                                    hchDn1 = new gPoint();
                                    lchDn1.x = x;
                                    lchDn1.y = (float)tWorkingRs.Fields["lowchord"].Value * yRatio;
                                    hchDn1.x = x;
                                    hchDn1.y = (float)tWorkingRs.Fields["highchord"].Value * yRatio;


                                }
                            }
                            else if (structType.IndexOf("-UP") >= 0)
                            {
                                // An -UP row supplies the upstream chords. A structure is kept
                                // only when the preceding -DN row also had both chords. For
                                // example, a -DN row at x 1000 with chords 50 and 60 and an -UP
                                // row at x 1040 with chords 52 and 62 give points (1000,
                                // 50*yRatio), (1000, 60*yRatio), (1040, 52*yRatio) and (1040,
                                // 62*yRatio).
                                if (Convert.IsDBNull(tWorkingRs.Fields["lowchord"].Value) == false && Convert.IsDBNull(tWorkingRs.Fields["highchord"].Value) == false)
                                {
                                    lchUp1 = new gPoint();
                                    hchUp1 = new gPoint();
                                    lchUp1.x = x;
                                    lchUp1.y = (float)tWorkingRs.Fields["lowchord"].Value * yRatio;
                                    hchUp1.x = x;
                                    hchUp1.y = (float)tWorkingRs.Fields["highchord"].Value * yRatio;
                                }

                                if (lchDn1 != null && hchDn1 != null && lchUp1 != null && hchUp1 != null)
                                {

                                    strucClass newStruc = new strucClass();
                                    // structure keeps the -UP row's struc text. CreateProfilePlot
                                    // searches it for BRIDGE to choose the drawing style.
                                    newStruc.entId = -9999;
                                    newStruc.structure = structType;
                                    newStruc.point1 = lchDn1;
                                    newStruc.point2 = hchDn1;
                                    newStruc.point3 = lchUp1;
                                    newStruc.point4 = hchUp1;
                                    strucList.Add(newStruc);

                                }
                            }

                        }

                        // A null or -9999 marks a missing profile value. One missing value drops
                        // the whole cross section, so every xsClass kept has exactly numProfiles
                        // entries in yVal. CreateProfilePlot indexes yVal[j] for every j on that
                        // basis.
                        bool allProfsPresent = true;
                        // A new list for every row, because xsClass stores this list object itself
                        // in yVal.
                        allProfs = new List<float>();

                        for (int j = 0; j <= numProfiles - 1; j++)
                        {
                            // Each ProfN value goes through Convert.ToSingle, so any numeric field
                            // type is accepted here.
                            if (Convert.IsDBNull(tWorkingRs.Fields["Prof" + (j + 1).ToString()].Value) == false && Convert.ToSingle(tWorkingRs.Fields["Prof" + (j + 1).ToString()].Value) != (float)-9999)
                            {
                                y = Convert.ToSingle(tWorkingRs.Fields["Prof" + (j + 1).ToString()].Value) * yRatio;
                                allProfs.Add(y);
                            }
                            else
                            {
                                allProfsPresent = false;
                            }
                        }

                        // Rows whose minimum channel is -9999 are dropped even when every profile
                        // value is present.
                        if (minChannel != -9999)
                        {
                            if (allProfsPresent == true)
                            {
                                xsClass newXs = new xsClass();
                                newXs.entId = -99999;
                                newXs.xVal = x;
                                newXs.yVal = allProfs;
                                newXs.minChEl = z;
                                newXs.labelLetter = xsLabelLetter;
                                newXs.labelText = xsLabelText;
                                xsList.Add(newXs);
                            }
                        }

                        tWorkingRs.MoveNext();
                    }
                }

                tWorkingRs.Close();

                // The ADODB connection is closed before the OleDb adapters open their own
                // connections from the same string.
                cn1.Close();
                cn1 = null;
                //----------------------------------------------------

                //Fill the grid
                //=====================================================


                sql = "Select * From [workheader]";
                dataGridView1.DataSource = null;
                dataGridView1.Columns.Clear();
                dataGridView1.Rows.Clear();

                // daHeader opens its own OleDb connection from the connection string. Fill opens
                // and closes that connection itself.
                daHeader = new OleDbDataAdapter(sql, connectionstring);
                OleDbCommandBuilder tCommandHeader = new OleDbCommandBuilder(daHeader);

                dTableHeader = new DataTable();
                daHeader.Fill(dTableHeader);
                // The command builder derives the UPDATE statement from the SELECT.
                // daHeader.Update uses it in every save handler.
                daHeader.UpdateCommand = tCommandHeader.GetUpdateCommand();

                bindingSource1.DataSource = dTableHeader;
                // Old bindings are cleared first, because adding a second Text binding to a
                // control that already has one throws, and then a reload would fail.
                textBoxCommunityName.DataBindings.Clear();
                textBoxCountyName.DataBindings.Clear();
                textBoxStateName.DataBindings.Clear();
                textBoxStreamName.DataBindings.Clear();
                textBoxStartPanelNo.DataBindings.Clear();
                textBoxStreamDistanceLabel.DataBindings.Clear();
                comboBoxDistanceUnit.DataBindings.Clear();
                comboBoxStartStation.DataBindings.Clear();
                comboBoxEndStation.DataBindings.Clear();
                comboBoxHScale.DataBindings.Clear();
                comboBoxVScale.DataBindings.Clear();
                comboBoxVDatum.DataBindings.Clear();
                // Binding every control to the table itself gives them one shared position, the
                // table's first row.
                textBoxCommunityName.DataBindings.Add("Text", dTableHeader, "CommunityName");
                textBoxCountyName.DataBindings.Add("Text", dTableHeader, "CountyName");
                textBoxStateName.DataBindings.Add("Text", dTableHeader, "StateName");
                textBoxStreamName.DataBindings.Add("Text", dTableHeader, "StreamName");
                textBoxStartPanelNo.DataBindings.Add("Text", dTableHeader, "StartPanelNo");
                textBoxStreamDistanceLabel.DataBindings.Add("Text", dTableHeader, "StreamDistanceLabel");
                comboBoxDistanceUnit.DataBindings.Add("Text", dTableHeader, "Unit");
                comboBoxStartStation.DataBindings.Add("Text", dTableHeader, "Starting");
                comboBoxEndStation.DataBindings.Add("Text", dTableHeader, "Ending");
                comboBoxHScale.DataBindings.Add("Text", dTableHeader, "HorizontalScale");
                comboBoxVScale.DataBindings.Add("Text", dTableHeader, "VerticalScale");
                comboBoxVDatum.DataBindings.Add("Text", dTableHeader, "VerticalDatum");


                dataGridView1.DataSource = null;
                dataGridView1.Columns.Clear();
                dataGridView1.Rows.Clear();

                sql = "Select * From [panel]";

                // The panel adapter gets update, insert and delete commands, so daPanel.Update can
                // write grid edits, rows added by the Add Panel menu and deleted rows.
                daPanel = new OleDbDataAdapter(sql, connectionstring);
                dTablePanel = new DataTable();
                daPanel.Fill(dTablePanel);

                OleDbCommandBuilder tCommandPanel = new OleDbCommandBuilder(daPanel);
                daPanel.UpdateCommand = tCommandPanel.GetUpdateCommand();
                daPanel.InsertCommand = tCommandPanel.GetInsertCommand();
                daPanel.DeleteCommand = tCommandPanel.GetDeleteCommand();


                //===============================================
                bindingSource2.DataSource = dTablePanel;
                dataGridView1.DataSource = bindingSource2;
                dataGridView1.Columns[dataGridView1.Columns.Count - 1].Visible = false;
                dataGridView1.AutoGenerateColumns = true;

                // Headers are upper-cased and sorting is turned off. Grid row order must match
                // panelList order, which highlightPanel and the move handlers rely on, so a sorted
                // grid would pair rows with the wrong rectangles.
                for (int j = 0; j <= dataGridView1.Columns.Count - 1; j++)
                {
                    dataGridView1.Columns[j].HeaderText = dataGridView1.Columns[j].HeaderText.ToUpper();
                    dataGridView1.Columns[j].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dataGridView1.AutoResizeColumn(j);

                    switch (dataGridView1.Columns[j].HeaderText.ToUpper())
                    {
                        case "ID":
                            break;
                        case "STARTINGELEVATION":
                            break;
                        case "ENDINGELEVATION":
                            break;
                        case "HSCALE":
                            break;
                        // The switch matches on the upper-cased name. Only ORGINX and ORGINY are
                        // renamed; the other listed cases leave the header as it is.
                        case "ORGINX":
                            dataGridView1.Columns[j].HeaderText = "Panel X";
                            break;
                        case "ORGINY":
                            dataGridView1.Columns[j].HeaderText = "Panel Y";
                            break;

                        default:
                            break;
                    }
                }

                // Column 0 stays in place while scrolling sideways and is tinted. The Mono click
                // path also sets the current cell in this column.
                dataGridView1.Columns[0].Frozen = true;
                dataGridView1.Columns[0].DefaultCellStyle.BackColor = Color.LightYellow;

                //draw plot
                if (CreateProfilePlot() == true)
                {
                    // started is set only here, after the plot, so panel entity ids exist before
                    // any highlight or close-time save can run.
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
                // The exception is shown and false is returned. The Load handler closes the form
                // on false; the other callers ignore the result.
                Program.ShowErrorMessage(ex, "openPaneldata");
                return false;
            }
        }

        /// <summary>
        /// Disposes the drawing control, then, if a load completed, pushes pending edits and writes
        /// both tables. Validate and EndEdit commit a value still being edited in a control or grid
        /// cell before Update, so the last edit is not lost. Errors are shown and not rethrown, and
        /// the form closes either way.
        /// </summary>
        private void FormPanelInfo_FormClosed(object sender, FormClosedEventArgs e)
        {

            // The drawing control goes first; the saves below touch only the adapters, tables and
            // grid.
            vdScrollableControl1.Dispose();

            if (this.started)
            {
                try
                {
                    this.Validate();
                    this.bindingSource1.EndEdit();
                    this.daHeader.Update(dTableHeader);

                    dataGridView1.Refresh();
                    dataGridView1.EndEdit();
                    dataGridView1.Invalidate();
                    this.bindingSource2.EndEdit();
                    this.daPanel.Update(dTablePanel);

                    daHeader.Dispose();
                    daPanel.Dispose();
                    dTableHeader.Dispose();
                    dTablePanel.Dispose();

                }
                catch (Exception ex2)
                {
                    Program.ShowErrorMessage(ex2, "");
                }

            }
        }



        /// <summary>
        /// Clears the drawing and redraws it in a fixed order: one polyline per profile, one
        /// vertical line per cross section, the minimum channel line, the structures, then for each
        /// panel its frame, its legend box and its letter circles. mCount always equals the number
        /// of entities added, so right after a frame is added mCount - 1 is its index in Entities,
        /// and the legend follows at mCount. Any new AddItem must raise mCount too. The min and max
        /// values collect the extents for the final zoom.
        /// </summary>
        private bool CreateProfilePlot()
        {
            float xOrig = 0;
            float yOrig = 0;
            strucClass tStruc;
            int mCount = 0;
            List<float> profValues = new List<float>();
            string labelLetter = "";
            gPoint lowPt = null;
            gPoint highPt = null;
            // Starting values that the first point or panel replaces. With no cross sections and
            // no panels they reach ZoomWindow unchanged.
            float xmin = 999999;
            float xmax = -999999;
            float ymin = 999999;
            float ymax = -999999;
            float tMinCh = 999999;
            float tMaxCh = -999999;
            


            // empty the vd Layout
            vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.RemoveAll();
            vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Sections.RemoveAll();


            //set some grip colors (no need to use style manager)
            vdScrollableControl1.BaseControl.ActiveDocument.GlobalRenderProperties.GripColor = System.Drawing.Color.Yellow;
            mCount = 0;
            //first draw all the elevations
            //============================================
            for (int j = 0; j <= numProfiles - 1; j++)
            {
                // Each profile gets its own polyline. It is attached to the document so it takes
                // the document's defaults before its color is set.
                vdPolyline tPline = new vdPolyline();//create a new polyline object
                tPline.SetUnRegisterDocument(vdScrollableControl1.BaseControl.ActiveDocument);//Attach it to the current document
                tPline.setDocumentDefaults();//Set Document defaults so that we adopt document colors and properties

                // The default color index is the profile number plus one, so profiles 0, 1 and 2
                // get indexes 1, 2 and 3. The override below applies only when
                // Program.profileNameList has exactly one entry per profile, so entry j is used
                // for profile j.
                tPline.PenColor.ColorIndex = (short)(j + 1.0); // layer color

                tPline.LineTypeScale = hScale;

                if (this.numProfiles == Program.profileNameList.Count)
                {
                    if (Program.profileNameList[j].layerColor != "")
                        tPline.PenColor.ColorIndex = Convert.ToInt16(Program.profileNameList[j].layerColor);

                    // FindName looks up the line type by name in the document's line type table.
                    if (Program.profileNameList[j].layerLineType != "")
                        tPline.LineType = vdScrollableControl1.BaseControl.ActiveDocument.LineTypes.FindName(Program.profileNameList[j].layerLineType);
                }

                List<xyClass> newLine = new List<xyClass>();

                //backwater calculations
                if (this.numProfiles == Program.profileNameList.Count)
                {
                    // When profile j has a backwater elevation, newLine replaces the profile with
                    // a flat water surface at that level up to where the profile rises above it,
                    // and follows the profile after that. The override applies only when the
                    // stretched elevation lies strictly between the profile's lowest and highest
                    // values. Otherwise newLine stays empty and the plain profile is drawn.
                    if (Program.profileNameList[j].backwaterElev != "")
                    {
                        float minWSE = 999999;
                        float maxWSE = -99999;
                        // Stretched like the profile values, so the comparisons below are in
                        // drawing units. For example backwater 50 with yRatio 50 becomes 2500.
                        float wseVal = Convert.ToSingle(Program.profileNameList[j].backwaterElev) * yRatio;

                        bool addStartingWSEVert = true;

                        for (int k = 0; k < xsList.Count; k++)
                        {
                            yOrig = xsList[k].yVal[j];

                            if (yOrig <= minWSE)
                                minWSE = yOrig;

                            if (yOrig >= maxWSE)
                                maxWSE = yOrig;
                        }

                        if (wseVal > minWSE && wseVal < maxWSE)
                        {
                            for (int k = 0; k < xsList.Count; k++)
                            {
                                xsClass tXs = xsList[k];

                                xOrig = tXs.xVal;
                                yOrig = tXs.yVal[j];

                                //adding the wseVertical section
                                if (wseVal >= yOrig)
                                {
                                    // While the profile is at or below the backwater level, the
                                    // point is drawn on the flat surface at this cross section's
                                    // x.
                                    xyClass tPt = new xyClass();
                                    tPt.x = xOrig;
                                    tPt.y = wseVal;
                                    newLine.Add(tPt);
                                }
                                else
                                {
                                    // At the first cross section whose profile is above the
                                    // surface, the crossing point is added once, and the flag
                                    // stops later rows from adding another.
                                    if (addStartingWSEVert == true)
                                    {
                                        if (k > 0)
                                        {
                                            //add the point where the wse meets the profile
                                            float tY = wseVal;
                                            // Linear interpolation of where the surface meets the
                                            // profile between this cross section and the previous
                                            // one. Every earlier row took the flat branch, so the
                                            // previous value is at or below wseVal and this one is
                                            // above it, which keeps the denominator positive. For
                                            // example x 0 and 100 with values 40 and 60 and wseVal
                                            // 50 give tX = 0 + 100 * 10 / 20 = 50. This cross
                                            // section's own point is not added in this step.
                                            float tX = xsList[k - 1].xVal + (xsList[k].xVal - xsList[k - 1].xVal) * (tY - xsList[k - 1].yVal[j]) / (xsList[k].yVal[j] - xsList[k - 1].yVal[j]);
                                            xyClass tPt = new xyClass();
                                            tPt.x = tX;
                                            tPt.y = tY;
                                            newLine.Add(tPt);
                                            addStartingWSEVert = false;
                                        }
                                        else
                                        {
                                            //add the wse point
                                            float tX = xOrig;
                                            // k = 0 means the profile starts above the surface, so
                                            // the line starts with a single point at the first
                                            // cross section's x on the surface level.
                                            float tY = wseVal;

                                            xyClass tPt = new xyClass();
                                            tPt.x = tX;
                                            tPt.y = tY;
                                            newLine.Add(tPt);
                                            addStartingWSEVert = false;
                                        }
                                    }
                                    else
                                    {
                                        // After the crossing, the line follows the profile's own
                                        // values. A later cross section that drops back to or
                                        // below the surface takes the flat branch again.
                                        float tX = xOrig;
                                        float tY = yOrig;
                                        xyClass tPt = new xyClass();
                                        tPt.x = tX;
                                        tPt.y = tY;
                                        newLine.Add(tPt);
                                    }

                                }
                            }
                        }
                    }
                }



                // No backwater line was built, so the profile's own value is drawn at every cross
                // section. Both branches widen the extents in the same way.
                if (newLine.Count <= 0)
                {
                    //default profile computation
                    //--------------------------
                    for (int k = 0; k < xsList.Count; k++)
                    {
                        xsClass tXs = xsList[k];

                        xOrig = tXs.xVal;
                        yOrig = tXs.yVal[j];

                        //write the points
                        if (xOrig <= xmin) xmin = xOrig;
                        if (xOrig >= xmax) xmax = xOrig;


                        gPoint newpoint = new gPoint();//create a new point

                        newpoint.x = xOrig;//x
                        newpoint.y = yOrig;//y

                        tPline.VertexList.Add(newpoint);//add the point

                        if (yOrig <= ymin) ymin = yOrig;
                        if (yOrig >= ymax) ymax = yOrig;
                    }
                }
                else
                {
                    for (int k = 0; k < newLine.Count; k++)
                    {
                        xyClass tPt = newLine[k];

                        xOrig = tPt.x;
                        yOrig = tPt.y;

                        //write the points
                        if (xOrig <= xmin) xmin = xOrig;
                        if (xOrig >= xmax) xmax = xOrig;


                        gPoint newpoint = new gPoint();//create a new point

                        newpoint.x = xOrig;//x
                        newpoint.y = yOrig;//y

                        tPline.VertexList.Add(newpoint);//add the point

                        if (yOrig <= ymin) ymin = yOrig;
                        if (yOrig >= ymax) ymax = yOrig;
                    }

                }
                //======================================================
                mCount += 1;

                //add the plyline to the layount
                vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.AddItem(tPline);
            }

            //now do the vertical lines on the xs's
            for (int k = 0; k <= xsList.Count - 1; k++)
            {
                // Vertical line at each cross section from its lowest to its highest stretched
                // profile value. It indexes yVal up to numProfiles - 1, which holds because
                // OpenPanelData keeps only complete cross sections.
                xsClass tXs = xsList[k];
                xOrig = tXs.xVal;
                profValues = tXs.yVal;

                tMinCh = 999999;
                tMaxCh = -99999;

                for (int j = 0; j <= numProfiles - 1; j++)
                {
                    if (profValues[j] <= tMinCh)
                    {
                        tMinCh = profValues[j];
                    }
                    if (profValues[j] >= tMaxCh)
                    {
                        tMaxCh = profValues[j];
                    }
                }

                lowPt = new gPoint();
                lowPt.x = xOrig;
                lowPt.y = tMinCh;
                highPt = new gPoint();
                highPt.x = xOrig;
                highPt.y = tMaxCh;

                vdPolyline tPline2 = new vdPolyline();//create a new polyline object
                tPline2.SetUnRegisterDocument(vdScrollableControl1.BaseControl.ActiveDocument);//Attach it to the current document
                tPline2.setDocumentDefaults();//Set Document defaults so that we adopt document colors and properties
                tPline2.PenColor.ColorIndex = 7;//Set the Pen color

                //Add gripPoints to the polyline
                tPline2.VertexList.Add(lowPt);//add the  gripPoint
                tPline2.VertexList.Add(highPt);//add the  gripPoint

                mCount += 1;

                //Attach the polyline to the Layout
                vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.AddItem(tPline2);//add the polyline to the layou
            }

            //the minimum channel line
            vdPolyline tPline4 = new vdPolyline();//create a new polyline object
            tPline4.SetUnRegisterDocument(vdScrollableControl1.BaseControl.ActiveDocument);//Attach it to the current document
            tPline4.setDocumentDefaults();//Set Document defaults so that we adopt document colors and properties
            // Minimum channel line through every cross section's stretched minChEl, drawn with a
            // wider pen than the profiles.
            tPline4.PenColor.ColorIndex = 10;//Set the Pen color
            tPline4.PenWidth = 2;
            for (int k = 0; k < xsList.Count; k++)
            {
                xsClass tXs = xsList[k];

                xOrig = tXs.xVal;
                yOrig = tXs.minChEl;

                gPoint newpoint = new gPoint();//create a new point

                newpoint.x = xOrig;//x
                newpoint.y = yOrig;//y

                tPline4.VertexList.Add(newpoint);//add the point
            }

            mCount += 1;

            //add the plyline to the layount
            vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.AddItem(tPline4);




            // Structures whose name contains BRIDGE are drawn as a polyline from the downstream
            // low chord to the high chord and back, a vertical segment at the downstream x. Other
            // structures become a hatched closed outline through downstream low, downstream high,
            // upstream high, upstream low and back to the start.
            for (int k = 0; k < strucList.Count; k++)
            {
                tStruc = strucList[k];

                if (tStruc.structure.ToUpper().IndexOf("BRIDGE") != -1)
                {
                    vdPolyline tPline3 = new vdPolyline();//create a new polyline object
                    tPline3.SetUnRegisterDocument(vdScrollableControl1.BaseControl.ActiveDocument);//Attach it to the current document
                    tPline3.setDocumentDefaults();//Set Document defaults so that we adopt document colors and properties
                    tPline3.PenColor.ColorIndex = 11;//Set the Pen color
                    tPline3.PenWidth = 1;
                    tPline3.VertexList.Add(tStruc.point1);//add the  gripPoint
                    tPline3.VertexList.Add(tStruc.point2);//add the  gripPoint
                    tPline3.VertexList.Add(tStruc.point1);
                    vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.AddItem(tPline3);
                    mCount += 1;
                }
                else
                {
                    vdPolyline tPline3 = new vdPolyline();//create a new polyline object
                    // This outline is not attached to the document. It only serves as the boundary
                    // curve of the hatch, and the hatch is the entity that is added and counted.
                    tPline3.VertexList.Add(tStruc.point1);//add the  gripPoint
                    tPline3.VertexList.Add(tStruc.point2);//add the  gripPoint
                    tPline3.VertexList.Add(tStruc.point4);
                    tPline3.VertexList.Add(tStruc.point3);
                    tPline3.VertexList.Add(tStruc.point1);


                    vdCurves tCurves = new vdCurves();
                    tCurves.AddItem(tPline3);

                    vdPolyhatch tHatch = new vdPolyhatch();
                    tHatch.SetUnRegisterDocument(vdScrollableControl1.BaseControl.ActiveDocument);//Attach it to the current document
                    tHatch.setDocumentDefaults();//Set Document defaults so that we adopt document colors and properties
                    tHatch.PenColor.ColorIndex = 11;//Set the Pen color
                    tHatch.PenWidth = 1;
                    tHatch.HatchProperties = new vdHatchProperties();
                    tHatch.HatchProperties.FillMode = VdConstFill.vdFillModeHatch;
                    tHatch.HatchProperties.HatchScale = 0.5;
                    tHatch.HatchProperties.FillColor.SystemColor = System.Drawing.Color.Blue;
                    tHatch.HatchProperties.FillBkColor.SystemColor = System.Drawing.Color.Aquamarine;
                    tHatch.PolyCurves.AddItem(tCurves);

                    mCount += 1;

                    vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.AddItem(tHatch);

                }
            }
            //draw all the panels

            panelInfoClass pInfo;
            gPoint tPoint1;
            gPoint tPoint2;

            // The frame and legend are added back to back, so entId = mCount - 1 after the frame,
            // and entId + 1 is the legend. panelInfoClass is a struct, so the changed copy must be
            // stored back into panelList.
            for (int k = 0; k <= panelList.Count - 1; k++)
            {
                pInfo = panelList[k];

                // the panel rectangle
                vdRect newRect = new vdRect();
                newRect.SetUnRegisterDocument(vdScrollableControl1.BaseControl.ActiveDocument);
                newRect.setDocumentDefaults();

                //calcuate the panel extents
                if (xmin >= pInfo.box.InsertionPoint.x) xmin = Convert.ToSingle(pInfo.box.InsertionPoint.x);
                // Extents grow to include each frame's stretched origin and size, so the final
                // zoom shows every panel even beyond the profiles.
                if (ymin >= pInfo.box.InsertionPoint.y) ymin = Convert.ToSingle(pInfo.box.InsertionPoint.y);

                if (xmax <= pInfo.box.InsertionPoint.x + pInfo.box.Width) xmax = Convert.ToSingle(pInfo.box.InsertionPoint.x + pInfo.box.Width);
                if (ymax <= pInfo.box.InsertionPoint.y + pInfo.box.Height) ymax = Convert.ToSingle(pInfo.box.InsertionPoint.y + pInfo.box.Height);

                newRect.InsertionPoint = pInfo.box.InsertionPoint;
                newRect.Width = pInfo.box.Width;
                newRect.Height = pInfo.box.Height;

                newRect.PenColor.Red = 255;
                newRect.PenColor.Blue = 0;
                newRect.PenColor.Green = 0;

                mCount += 1;

                vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.AddItem(newRect);

                pInfo.entId = mCount - 1;
                panelList[k] = pInfo;

                //the panel rectangle (legend the ticks)
                vdRect newRect2 = new vdRect();
                newRect2.SetUnRegisterDocument(vdScrollableControl1.BaseControl.ActiveDocument);
                newRect2.setDocumentDefaults();

                newRect2.InsertionPoint = pInfo.legendBox.InsertionPoint;
                newRect2.Width = pInfo.legendBox.Width;
                newRect2.Height = pInfo.legendBox.Height;

                newRect2.PenColor.Red = 255;
                newRect2.PenColor.Blue = 255;
                newRect2.PenColor.Green = 0;

                mCount += 1;

                vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.AddItem(newRect2);

                //the cross section letters
                //----------------
                for (int j = 0; j <= xsList.Count - 1; j++)
                {
                    // Letter circles are drawn only for cross sections that have a letter and lie
                    // within the frame's x range. A cross section left of the legend's x gets a
                    // circle letterXsY above the frame's origin y. One at or past it is placed
                    // letterXsY above the top of the legend box instead.
                    xsClass tXs = xsList[j];
                    xOrig = tXs.xVal;
                    yOrig = tXs.yVal[0];
                    labelLetter = tXs.labelLetter;

                    if (xOrig >= pInfo.box.InsertionPoint.x && xOrig <= pInfo.box.InsertionPoint.x + pInfo.box.Width && labelLetter != "")
                    {
                        vdCircle tXsChar = new vdCircle();
                        tXsChar.SetUnRegisterDocument(vdScrollableControl1.BaseControl.ActiveDocument);
                        tXsChar.setDocumentDefaults();

                        if (xOrig < pInfo.legendBox.InsertionPoint.x)
                        {
                            tXsChar.Center.x = xOrig;
                            tXsChar.Center.y = pInfo.box.InsertionPoint.y + pInfo.letterXsY;
                            // The radius is a fixed 100 drawing units and does not change with the
                            // scales.
                            tXsChar.Radius = 100;
                        }
                        else
                        {
                            tXsChar.Center.x = xOrig;
                            tXsChar.Center.y = pInfo.legendBox.InsertionPoint.y + pInfo.legendBox.Height + pInfo.letterXsY;
                            tXsChar.Radius = 100;
                        }

                        mCount += 1;

                        vdScrollableControl1.BaseControl.ActiveDocument.ActionLayout.Entities.AddItem(tXsChar);
                    }

                }
                //-------------






            }

            //Zoom the window
            vdScrollableControl1.BaseControl.ActiveDocument.ZoomWindow(new VectorDraw.Geometry.gPoint(xmin, ymin), new VectorDraw.Geometry.gPoint(xmax, ymax));
            //Redraw the document
            vdScrollableControl1.BaseControl.ActiveDocument.Redraw(true);

            // This is the only return, so callers see failures only as exceptions, which
            // OpenPanelData catches.
            return true;


        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows grips on the frame and legend of the grid's current row. The row index maps to
        /// panelList by position, so rows past panelList, such as the new-row placeholder, and
        /// panels not yet drawn (negative entId) are skipped. Entities in the grip selection have
        /// their grips hidden and the selection is emptied before the two rectangles are added and
        /// the drawing is redrawn. Errors are ignored.
        /// </summary>
        private void highlightPanel()
        {
            if (started == true && panelList.Count > dataGridView1.CurrentCell.RowIndex)
            {
                int entityId = panelList[dataGridView1.CurrentCell.RowIndex].entId;

                if (entityId >= 0)
                {
                    try
                    {
                        int entityId2 = entityId + 1;

                        vdFigure ent = null;
                        vdFigure ent2 = null;
                        vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;

                        // The selection name is built from the active layout handle, plus the
                        // viewport handle when a viewport is active, giving one grip set per view.
                        string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                        vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                        gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection

                        if (gripsSelection.Count > 0)
                        {
                            int j = 0;

                            for (j = 0; j <= gripsSelection.Count - 1; j++)
                            {
                                ent = (vdFigure)gripsSelection[j];
                                ent.ShowGrips = false;
                            }

                        }

                        // reset selection
                        gripsSelection.RemoveAll();

                        // Entities are looked up by position: entId for the frame and entId + 1
                        // for its legend, the order in which CreateProfilePlot added them.
                        ent = tempDoc.ActionLayout.Entities[entityId];
                        ent2 = tempDoc.ActionLayout.Entities[entityId2];

                        if (ent != null && ent2 != null)
                        {
                            ent.ShowGrips = true;
                            ent2.ShowGrips = true;

                            // Both rectangles go into the named grip selection, so the next
                            // highlight can find them and hide their grips.
                            gripsSelection.AddItem(ent, true, vdSelection.AddItemCheck.Nochecking);
                            gripsSelection.AddItem(ent2, true, vdSelection.AddItemCheck.Nochecking);

                            tempDoc.Redraw(true);
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// The four view menu items hand the document's CommandAction its own Zoom option letters
        /// or Pan. Zoom Out passes a scale factor of .85, and the other calls pass no points.
        /// </summary>
        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("w", null, null);
        }

        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("S", .85, null);
        }

        private void fullExtentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Zoom("A", null, null);
        }

        private void panToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.vdScrollableControl1.BaseControl.ActiveDocument.CommandAction.Pan();
        }
        /// <summary>
        /// Refresh button: saves header and panel edits, has ComputePanels rebuild the panels for
        /// the chosen station range, and reloads. The range is used only when both stations are set
        /// and start is less than end; otherwise both are passed as -9999. For example start 1200
        /// and end 800 send -9999 and -9999. The final 0 is the starting distance.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            try
            {

                // Validate pushes a pending control edit into its binding before EndEdit and
                // Update, so the last typed value is saved.
                this.Validate();
                this.bindingSource1.EndEdit();
                this.daHeader.Update(dTableHeader);

                this.bindingSource2.EndEdit();
                this.daPanel.Update(dTablePanel);

                float computeStartSt = -9999;
                float computeEndSt = -9999;

                if (this.comboBoxStartStation.Text != "" && this.comboBoxEndStation.Text != "")
                {
                    computeStartSt = Convert.ToSingle(this.comboBoxStartStation.Text);
                    computeEndSt = Convert.ToSingle(this.comboBoxEndStation.Text);

                    if (computeStartSt >= computeEndSt)
                    {
                        computeStartSt = -9999;
                        computeEndSt = -9999;
                    }
                }
                //compute and save cross sections , write panels, save header information
                if (ExtractHecRasProgram.ComputePanels(this.curDbPath, true, computeStartSt, computeEndSt, 0) == true)
                {
                    // The reload runs only when ComputePanels reports success, and its own result
                    // is not checked; a failed reload has already shown its error.
                    OpenPanelData();
                }

            }
            catch (Exception ex2)
            {
                Program.ShowErrorMessage(ex2, "updateDatabase");
            }


        }

        /// <summary>
        /// Moves the selected panel's frame and legend left, or every panel when All Panels is
        /// checked. With Scale checked the step is the vertical-scale text times yRatio, for
        /// example 10 * 50 = 500 drawing units. Otherwise it is textBoxMoveStep percent of the
        /// frame width, for example 10 % of 6500 = 650. Both rectangles move by the same amount,
        /// measured from the frame, so the legend keeps its place in the frame.
        /// </summary>
        private void buttonLeft_Click(object sender, EventArgs e)
        {
            float step = 0;

            if (checkBoxMoveByScale.Checked == false)
            {
                // Text that does not parse throws here, outside the try blocks below, and then
                // nothing moves.
                step = Convert.ToSingle(this.textBoxMoveStep.Text);
            }
            else
            {
                step = Convert.ToSingle(this.comboBoxVScale.Text);
            }

            if (checkBoxMoveAllPanels.Checked == false)
            {
                // Only rows that map to a panelList entry can move; other rows have no drawn
                // panel.
                if (this.dataGridView1.CurrentCell.RowIndex >= 0 && this.dataGridView1.CurrentCell.RowIndex < panelList.Count)
                {

                    int entityId = panelList[dataGridView1.CurrentCell.RowIndex].entId;

                    if (entityId >= 0)
                    {
                        try
                        {
                            int entityId2 = entityId + 1;

                            string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                            vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                            gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection
                            // The shared grip selection is emptied before moving. Grips on the
                            // moved rectangles are turned off after the move.
                            gripsSelection.RemoveAll();

                            vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;
                            vdFigure ent = tempDoc.ActionLayout.Entities[entityId];
                            vdFigure ent2 = tempDoc.ActionLayout.Entities[entityId2];

                            if (ent != null && ent2 != null)
                            {
                                // entId and entId + 1 always hold the frame and legend rectangles
                                // added by CreateProfilePlot, so both casts target vdRect
                                // entities. Any exception here is swallowed by the empty catch.
                                vdRect tRect = (vdRect)ent;
                                vdRect tRect2 = (vdRect)ent2;

                                if (checkBoxMoveByScale.Checked == true)
                                {
                                    tRect.InsertionPoint.x = tRect.InsertionPoint.x - (step * yRatio);
                                }
                                else
                                {
                                    tRect.InsertionPoint.x = tRect.InsertionPoint.x - tRect.Width * step / 100;

                                }

                                ent = tRect;
                                ent.Invalidate();
                                ent.Update();

                                if (checkBoxMoveByScale.Checked == true)
                                {
                                    tRect2.InsertionPoint.x = tRect2.InsertionPoint.x - (step * yRatio);
                                }
                                else
                                {
                                    tRect2.InsertionPoint.x = tRect2.InsertionPoint.x - tRect.Width * step / 100;
                                }

                                ent2 = tRect2;
                                ent2.Invalidate();
                                ent2.Update();

                                ent.ShowGrips = false;
                                ent2.ShowGrips = false;

                                //Redraw the document
                                tempDoc.Redraw(true);

                                // Grid cell 5 receives the frame's new x. x is never stretched, so
                                // the drawing value is stored as is and goes to the database at
                                // the next save.
                                this.dataGridView1.CurrentRow.Cells[5].Value = tRect.InsertionPoint.x;

                            }

                        }
                        catch
                        {
                            ;
                        }
                    }
                }
            }
            else
            {
                // Grid row i is paired with panelList[i]. Rows past panelList's count, such as the
                // new-row placeholder, are skipped.
                for (int i = 0; i <= dataGridView1.RowCount - 1; i++)
                {
                    if (i < panelList.Count)
                    {
                        int entityId = panelList[i].entId;

                        if (entityId >= 0)
                        {
                            try
                            {
                                int entityId2 = entityId + 1;

                                string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                                vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                                gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection
                                gripsSelection.RemoveAll();


                                vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;
                                vdFigure ent = tempDoc.ActionLayout.Entities[entityId];
                                vdFigure ent2 = tempDoc.ActionLayout.Entities[entityId2];

                                if (ent != null && ent2 != null)
                                {
                                    vdRect tRect = (vdRect)ent;
                                    vdRect tRect2 = (vdRect)ent2;

                                    if (checkBoxMoveByScale.Checked == true)
                                    {
                                        tRect.InsertionPoint.x = tRect.InsertionPoint.x - (step * yRatio);
                                    }
                                    else
                                    {
                                        tRect.InsertionPoint.x = tRect.InsertionPoint.x - tRect.Width * step / 100;

                                    }
                                    
                                    ent = tRect;
                                      ent.Invalidate();
                                    ent.Update();

                                    if (checkBoxMoveByScale.Checked == true)
                                    {
                                        tRect2.InsertionPoint.x = tRect2.InsertionPoint.x - (step * yRatio);
                                    }
                                    else
                                    {
                                        tRect2.InsertionPoint.x = tRect2.InsertionPoint.x - tRect.Width * step / 100;
                                    }

                                    ent2 = tRect2;
                                    ent2.Invalidate();
                                    ent2.Update();

                                    ent.ShowGrips = false;
                                    ent2.ShowGrips = false;

                                    //Redraw the document
                                    tempDoc.Redraw(true);

                                    this.dataGridView1.Rows[i].Cells[5].Value = tRect.InsertionPoint.x;
                                }
                            }
                            catch
                            {
                                ;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as buttonLeft_Click except that the step is added instead of subtracted. The same
        /// step rules and the cell 5 write-back apply.
        /// </summary>
        private void buttonRight_Click(object sender, EventArgs e)
        {
            float step = 0;

            if (checkBoxMoveByScale.Checked == false)
            {
                step = Convert.ToSingle(this.textBoxMoveStep.Text);
            }
            else
            {
                step = Convert.ToSingle(this.comboBoxVScale.Text);
            }

            if (checkBoxMoveAllPanels.Checked == false)
            {
                if (this.dataGridView1.CurrentCell.RowIndex >= 0 && this.dataGridView1.CurrentCell.RowIndex < panelList.Count)
                {
                    int entityId = panelList[dataGridView1.CurrentCell.RowIndex].entId;

                    if (entityId >= 0)
                    {
                        try
                        {
                            int entityId2 = entityId + 1;

                            string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                            vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                            gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection
                            gripsSelection.RemoveAll();


                            vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;
                            vdFigure ent = tempDoc.ActionLayout.Entities[entityId];
                            vdFigure ent2 = tempDoc.ActionLayout.Entities[entityId2];

                            if (ent != null && ent2 != null)
                            {
                                vdRect tRect = (vdRect)ent;
                                vdRect tRect2 = (vdRect)ent2;

                                if (checkBoxMoveByScale.Checked == true)
                                {
                                    tRect.InsertionPoint.x = tRect.InsertionPoint.x + (step * yRatio);
                                }
                                else
                                {
                                    tRect.InsertionPoint.x = tRect.InsertionPoint.x + tRect.Width * step / 100;

                                }
                                ent = tRect;
                                  ent.Invalidate();
                                ent.Update();

                                if (checkBoxMoveByScale.Checked == true)
                                {
                                    tRect2.InsertionPoint.x = tRect2.InsertionPoint.x + (step * yRatio);
                                }
                                else
                                {
                                    tRect2.InsertionPoint.x = tRect2.InsertionPoint.x + tRect.Width * step / 100;
                                }

                                ent2 = tRect2;
                                  ent2.Invalidate();
                                ent2.Update();

                                ent.ShowGrips = false;
                                ent2.ShowGrips = false;

                                //Redraw the document
                                tempDoc.Redraw(true);

                                this.dataGridView1.CurrentRow.Cells[5].Value = tRect.InsertionPoint.x;

                            }

                        }
                        catch
                        {
                            ;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i <= dataGridView1.RowCount - 1; i++)
                {
                    if (i < panelList.Count)
                    {
                        int entityId = panelList[i].entId;

                        if (entityId >= 0)
                        {
                            try
                            {
                                int entityId2 = entityId + 1;

                                string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                                vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                                gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection
                                gripsSelection.RemoveAll();


                                vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;
                                vdFigure ent = tempDoc.ActionLayout.Entities[entityId];
                                vdFigure ent2 = tempDoc.ActionLayout.Entities[entityId2];

                                if (ent != null && ent2 != null)
                                {
                                    vdRect tRect = (vdRect)ent;
                                    vdRect tRect2 = (vdRect)ent2;

                                    if (checkBoxMoveByScale.Checked == true)
                                    {
                                        tRect.InsertionPoint.x = tRect.InsertionPoint.x + (step * yRatio);
                                    }
                                    else
                                    {
                                        tRect.InsertionPoint.x = tRect.InsertionPoint.x + tRect.Width * step / 100;

                                    }
                                    ent = tRect;
                                    ent.Invalidate();
                                    ent.Update();

                                    if (checkBoxMoveByScale.Checked == true)
                                    {
                                        tRect2.InsertionPoint.x = tRect2.InsertionPoint.x + (step * yRatio);
                                    }
                                    else
                                    {
                                        tRect2.InsertionPoint.x = tRect2.InsertionPoint.x + tRect.Width * step / 100;
                                    }

                                    ent2 = tRect2;
                                    ent2.Invalidate();
                                    ent2.Update();

                                    ent.ShowGrips = false;
                                    ent2.ShowGrips = false;

                                    //Redraw the document
                                    tempDoc.Redraw(true);

                                    this.dataGridView1.Rows[i].Cells[5].Value = tRect.InsertionPoint.x;
                                }

                            }
                            catch
                            {
                                ;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves frames and legends up. In Scale mode the move is yRatio times the vertical-scale
        /// text, for example 50 * 10 = 500 drawing units. In percent mode it is a share of the
        /// frame height. Cell 6 gets the frame's y divided by yRatio, turning drawing units back
        /// into the stored origin y. For example y 5500 with yRatio 50 writes 110.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            float step = 0;

            if (checkBoxMoveByScale.Checked == false)
            {
                step = Convert.ToSingle(this.textBoxMoveStep.Text);
            }
            else
            {
                step = Convert.ToSingle(this.comboBoxVScale.Text);
            }

            if (checkBoxMoveAllPanels.Checked == false)
            {
                if (this.dataGridView1.CurrentCell.RowIndex >= 0 && this.dataGridView1.CurrentCell.RowIndex < panelList.Count)
                {
                    int entityId = panelList[dataGridView1.CurrentCell.RowIndex].entId;

                    if (entityId >= 0)
                    {
                        try
                        {
                            int entityId2 = entityId + 1;

                            vdFigure ent = null;
                            vdFigure ent2 = null;
                            string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                            vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                            gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection
                            gripsSelection.RemoveAll();

                            if (gripsSelection.Count > 0)
                            {
                                for (int j = 0; j <= gripsSelection.Count - 1; j++)
                                {
                                    ent = (vdFigure)gripsSelection[j];
                                    ent.ShowGrips = false;
                                }

                            }
                            gripsSelection.RemoveAll();

                            vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;
                            ent = tempDoc.ActionLayout.Entities[entityId];
                            ent2 = tempDoc.ActionLayout.Entities[entityId2];

                            if (ent != null && ent2 != null)
                            {
                                vdRect tRect = (vdRect)ent;
                                vdRect tRect2 = (vdRect)ent2;

                                if (checkBoxMoveByScale.Checked == true)
                                {
                                    tRect.InsertionPoint.y = tRect.InsertionPoint.y + yRatio * step;
                                }
                                else
                                {
                                    tRect.InsertionPoint.y = tRect.InsertionPoint.y + tRect.Height * step / 100;

                                }


                                ent = tRect;
                                ent.Invalidate();
                                ent.Update();

                                if (checkBoxMoveByScale.Checked == true)
                                {
                                    tRect2.InsertionPoint.y = tRect2.InsertionPoint.y + yRatio * step;
                                }
                                else
                                {
                                    tRect2.InsertionPoint.y = tRect2.InsertionPoint.y + tRect.Height * step / 100;
                                }

                                ent2 = tRect2;
                                ent2.Invalidate();
                                ent2.Update();

                                ent.ShowGrips = false;
                                ent2.ShowGrips = false;

                                //Redraw the document
                                tempDoc.Redraw(true);

                                this.dataGridView1.CurrentRow.Cells[6].Value = Convert.ToSingle(tRect.InsertionPoint.y / yRatio);

                            }

                        }
                        catch     
                        {
                            ;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i <= dataGridView1.RowCount - 1; i++)
                {
                    if (i < panelList.Count)
                    {
                        int entityId = panelList[i].entId;

                        if (entityId >= 0)
                        {
                            try
                            {
                                int entityId2 = entityId + 1;

                                vdFigure ent = null;
                                vdFigure ent2 = null;
                                string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                                vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                                gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection
                                gripsSelection.RemoveAll();

                                if (gripsSelection.Count > 0)
                                {
                                    for (int j = 0; j <= gripsSelection.Count - 1; j++)
                                    {
                                        ent = (vdFigure)gripsSelection[j];
                                        ent.ShowGrips = false;
                                    }

                                }
                                gripsSelection.RemoveAll();

                                vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;
                                ent = tempDoc.ActionLayout.Entities[entityId];
                                ent2 = tempDoc.ActionLayout.Entities[entityId2];

                                if (ent != null && ent2 != null)
                                {
                                    vdRect tRect = (vdRect)ent;
                                    vdRect tRect2 = (vdRect)ent2;

                                    if (checkBoxMoveByScale.Checked == true)
                                    {
                                        tRect.InsertionPoint.y = tRect.InsertionPoint.y + yRatio * step;
                                    }
                                    else
                                    {
                                        tRect.InsertionPoint.y = tRect.InsertionPoint.y + tRect.Height * step / 100;

                                    }
                                    ent = tRect;
                                    ent.Invalidate();
                                    ent.Update();

                                    if (checkBoxMoveByScale.Checked == true)
                                    {
                                        tRect2.InsertionPoint.y = tRect2.InsertionPoint.y + yRatio * step;
                                    }
                                    else
                                    {
                                        tRect2.InsertionPoint.y = tRect2.InsertionPoint.y + tRect.Height * step / 100;
                                    }

                                    ent2 = tRect2;
                                    ent2.Invalidate();
                                    ent2.Update();

                                    ent.ShowGrips = false;
                                    ent2.ShowGrips = false;

                                    //Redraw the document
                                    tempDoc.Redraw(true);

                                    this.dataGridView1.Rows[i].Cells[6].Value = Convert.ToSingle(tRect.InsertionPoint.y / yRatio);
                                }

                            }
                            catch
                            {
                                ;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as buttonUp_Click moving down: the step is subtracted, and cell 6 again gets y /
        /// yRatio.
        /// </summary>
        private void buttonDn_Click(object sender, EventArgs e)
        {
            float step = 0;

            if (checkBoxMoveByScale.Checked == false)
            {
                step = Convert.ToSingle(this.textBoxMoveStep.Text);
            }
            else
            {
                step = Convert.ToSingle(this.comboBoxVScale.Text);
            }

            if (checkBoxMoveAllPanels.Checked == false)
            {
                if (this.dataGridView1.CurrentCell.RowIndex >= 0 && this.dataGridView1.CurrentCell.RowIndex < panelList.Count)
                {
                    int entityId = panelList[dataGridView1.CurrentCell.RowIndex].entId;

                    if (entityId >= 0)
                    {
                        try
                        {
                            int entityId2 = entityId + 1;

                            vdFigure ent = null;
                            vdFigure ent2 = null;
                            string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                            vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                            gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection

                            gripsSelection.RemoveAll();

                            if (gripsSelection.Count > 0)
                            {
                                for (int j = 0; j <= gripsSelection.Count - 1; j++)
                                {
                                    ent = (vdFigure)gripsSelection[j];
                                    ent.ShowGrips = false;
                                }

                            }
                            gripsSelection.RemoveAll();


                            vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;
                            ent = tempDoc.ActionLayout.Entities[entityId];
                            ent2 = tempDoc.ActionLayout.Entities[entityId2];

                            if (ent != null && ent2 != null)
                            {
                                vdRect tRect = (vdRect)ent;
                                vdRect tRect2 = (vdRect)ent2;

                                if (checkBoxMoveByScale.Checked == true)
                                {
                                    tRect.InsertionPoint.y = tRect.InsertionPoint.y - yRatio * step;
                                }
                                else
                                {
                                    tRect.InsertionPoint.y = tRect.InsertionPoint.y - tRect.Height * step / 100;

                                }

                                ent = tRect;
                                  ent.Invalidate();
                                ent.Update();

                                if (checkBoxMoveByScale.Checked == true)
                                {
                                    tRect2.InsertionPoint.y = tRect2.InsertionPoint.y - yRatio * step;
                                }
                                else
                                {
                                    tRect2.InsertionPoint.y = tRect2.InsertionPoint.y - tRect.Height * step / 100;
                                }

                                ent2 = tRect2;
                                  ent2.Invalidate();
                                ent2.Update();

                                ent.ShowGrips = false;
                                ent2.ShowGrips = false;

                                //Redraw the document
                                tempDoc.Redraw(true);

                                this.dataGridView1.CurrentRow.Cells[6].Value = Convert.ToSingle(tRect.InsertionPoint.y / yRatio);

                            }

                        }
                        catch 
                        {
                            ;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i <= dataGridView1.RowCount - 1; i++)
                {
                    if (i < panelList.Count)
                    {
                        int entityId = panelList[i].entId;

                        if (entityId >= 0)
                        {
                            try
                            {
                                int entityId2 = entityId + 1;

                                vdFigure ent = null;
                                vdFigure ent2 = null;
                                string vdGripSetID = "VDGRIPSET_" + this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Handle.ToStringValue() + ((this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort == null) ? "" : this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.ActiveViewPort.Handle.ToStringValue());
                                vdSelection gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.FindName(vdGripSetID);
                                gripsSelection = this.vdScrollableControl1.BaseControl.ActiveDocument.ActiveLayOut.Document.Selections.Add(vdGripSetID); // add a name to this selection

                                gripsSelection.RemoveAll();

                                if (gripsSelection.Count > 0)
                                {
                                    for (int j = 0; j <= gripsSelection.Count - 1; j++)
                                    {
                                        ent = (vdFigure)gripsSelection[j];
                                        ent.ShowGrips = false;
                                    }

                                }
                                gripsSelection.RemoveAll();

                                vdDocument tempDoc = this.vdScrollableControl1.BaseControl.ActiveDocument;
                                ent = tempDoc.ActionLayout.Entities[entityId];
                                ent2 = tempDoc.ActionLayout.Entities[entityId2];

                                if (ent != null && ent2 != null)
                                {
                                    vdRect tRect = (vdRect)ent;
                                    vdRect tRect2 = (vdRect)ent2;

                                    if (checkBoxMoveByScale.Checked == true)
                                    {
                                        tRect.InsertionPoint.y = tRect.InsertionPoint.y - yRatio * step;
                                    }
                                    else
                                    {
                                        tRect.InsertionPoint.y = tRect.InsertionPoint.y - tRect.Height * step / 100;

                                    }
                                    ent = tRect;
                                    ent.Invalidate();
                                    ent.Update();

                                    if (checkBoxMoveByScale.Checked == true)
                                    {
                                        tRect2.InsertionPoint.y = tRect2.InsertionPoint.y - yRatio * step;
                                    }
                                    else
                                    {
                                        tRect2.InsertionPoint.y = tRect2.InsertionPoint.y - tRect.Height * step / 100;
                                    }

                                    ent2 = tRect2;
                                    ent2.Invalidate();
                                    ent2.Update();

                                    ent.ShowGrips = false;
                                    ent2.ShowGrips = false;

                                    //Redraw the document
                                    tempDoc.Redraw(true);

                                    this.dataGridView1.Rows[i].Cells[6].Value = Convert.ToSingle(tRect.InsertionPoint.y / yRatio);
                                }

                            }
                            catch
                            {
                                ;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Context-menu Refresh: saves both tables, disposes the adapters and tables, and reloads.
        /// Disposal comes after Update and before OpenPanelData, which replaces all four fields.
        /// Unlike the Refresh button, it does not call ComputePanels.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Validate();
                this.bindingSource1.EndEdit();
                this.daHeader.Update(dTableHeader);

                dataGridView1.Refresh();
                dataGridView1.EndEdit();
                dataGridView1.Invalidate();
                this.bindingSource2.EndEdit();
                this.daPanel.Update(dTablePanel);

                daHeader.Dispose();
                daPanel.Dispose();
                dTableHeader.Dispose();
                dTablePanel.Dispose();
                OpenPanelData();

            }
            catch (Exception ex)
            {
                Program.ShowErrorMessage(ex, "refreshTool");
            }
        }

        /// <summary>
        /// Rejects cell text that is not numeric, in every column. e.Cancel keeps the user in the
        /// cell, and the row shows an error until CellEndEdit clears it. The placeholder new row is
        /// not checked. Any exception during the check is ignored and the edit goes through.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Confirm that the cell is not the "new row" cell
            // and that the value entered is numeric.

            try
            {
                if (dataGridView1.Rows[e.RowIndex].IsNewRow) { return; }

                string type = dataGridView1.Columns[e.ColumnIndex].HeaderText;

                float tDummy = 0;

                // float.TryParse uses the current culture, so the accepted decimal separator
                // follows the system settings.
                if (float.TryParse(e.FormattedValue.ToString(), out tDummy) == false)
                {
                    dataGridView1.Rows[e.RowIndex].ErrorText = "Must be an numeric";
                    e.Cancel = true;
                }
            }
            catch
            {
                ;
            }
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Clears the row error left by a rejected edit once editing ends.
            dataGridView1.Rows[e.RowIndex].ErrorText = String.Empty;
        }

        private void FormPanelInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Empties the drawing's entities before FormClosed disposes the control.
            this.vdScrollableControl1.BaseControl.ActiveDocument.ActionRemoveAll(false);
        }

        private void dataGridView1_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        /// <summary>
        /// The step box is editable only when Scale is unchecked, because Scale mode takes its step
        /// from the vertical-scale box instead.
        /// </summary>
        private void checkBoxMoveByScale_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxMoveByScale.Checked == true)
            {
                textBoxMoveStep.Enabled = false;
            }
            else
            {
                textBoxMoveStep.Enabled = true;
            }
        }

        /// <summary>
        /// Returns false when any grid cell holds DBNull. break leaves only the inner loop, but the
        /// result is the same once isOK is false.
        /// </summary>
        private bool checkDataGridView()
        {
            bool isOK = true;

            for (int m = 0; m < this.dataGridView1.RowCount; m++)
            {
                for (int n = 0; n < this.dataGridView1.ColumnCount; n++)
                {
                    if (Convert.IsDBNull(this.dataGridView1.Rows[m].Cells[n].Value) == true)
                    {
                        isOK = false;
                        break;
                    }
                }
            }

            return isOK;
        }   

        /// <summary>
        /// Saves and redraws from the database without recomputing panels. It is refused while any
        /// cell is DBNull. Exceptions are shown.
        /// </summary>
        private void buttonRefreshLocal_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkDataGridView() == false)
                {
                    Program.ShowMessage("Please fill required fields.");
                    return;
                }

                // The same save sequence as the close handler but without disposing, because
                // OpenPanelData then replaces the adapters and tables.
                this.Validate();
                this.bindingSource1.EndEdit();
                this.daHeader.Update(dTableHeader);

                dataGridView1.Refresh();
                dataGridView1.EndEdit();
                dataGridView1.Invalidate();
                this.bindingSource2.EndEdit();
                this.daPanel.Update(dTablePanel);

                // The redraw comes from reloading the tables, so the drawing shows exactly what
                // was saved.
                OpenPanelData();
            }
            catch (Exception ex)
            {
                Program.ShowErrorMessage(ex, "refreshLocal");
            }
        }

        /// <summary>
        /// Recomputes the grid's stations in place without saving. Row 0 keeps its starting and
        /// ending stations, and each later row starts where the previous one ends and spans HScale
        /// * 13. For example row 0 from 0 to 6000 with HScale 500 gives row 1 from 6000 to 12500
        /// and row 2 from 12500 to 19000. RowCount - 2 stops before the last grid row, the new-row
        /// placeholder. The changes reach the database at the next save.
        /// </summary>
        private void buttonComputePanels_Click(object sender, EventArgs e)
        {
            if (checkDataGridView() == false)
            {
                Program.ShowMessage("Please fill required fields.");
                return;
            }
            float x1 = 0;
            float x2= 0;
            for (int k = 0; k <= this.dataGridView1.RowCount-2; k++)
            {
                if (k == 0)
                {
                    x1 = Convert.ToSingle(this.dataGridView1.Rows[k].Cells[1].Value);
                    x2 = Convert.ToSingle(this.dataGridView1.Rows[k].Cells[2].Value);                  
                }
                else
                {
                    x1 = x2;
                    x2 =x1+Convert.ToSingle(this.comboBoxHScale.Text) * 13;

                    this.dataGridView1.Rows[k].Cells[1].Value = x1;
                    this.dataGridView1.Rows[k].Cells[2].Value = x2;
                }
            }
            this.dataGridView1.Refresh();
            dataGridView1.EndEdit();
            dataGridView1.Invalidate();

        }

        /// <summary>
        /// Add Panel: appends a row after the last row of dTablePanel, saves it and reloads. The
        /// new panel number is one more than the last row's. The panel begins at the last row's
        /// ending station and elevation, which also become its origin. Its width is (pageWidth - 5)
        /// * HScale and its height (pageHeight - 2) * VScale, the sizes OpenPanelData uses for
        /// frames, but taken from the scale boxes. RowCount &gt; 1 requires at least one real row
        /// besides the placeholder.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

            if (this.dataGridView1.RowCount > 1)
            {
                DataRow row1 = this.dTablePanel.Rows[this.dTablePanel.Rows.Count - 1];

                float basehScale = Convert.ToSingle(comboBoxHScale.Text);
                float basevScale = Convert.ToSingle(comboBoxVScale.Text);

                float frmWidth = (Program.pageWidth - 5) * basehScale;

                // The last DataTable row by position is used, which follows the order rows were
                // read or added, not the panel number.
                int curPanel = Convert.ToInt32(row1["panel"]) + 1;

                float xVal = Convert.ToSingle(row1["EndingStation"]);
                float yVal = Convert.ToSingle(row1["EndingElevation"]);

                float endElevation = yVal + (Program.pageHeight - 2) * basevScale;

                DataRow newRow = this.dTablePanel.NewRow();

                newRow.SetField<int>("panel", curPanel);
                newRow.SetField<float>("StartingStation", xVal);
                newRow.SetField<float>("EndingStation", xVal + frmWidth);

                newRow.SetField<float>("StartingElevation", yVal);
                newRow.SetField<float>("EndingElevation", endElevation);

                newRow.SetField<float>("OrginX", xVal);
                newRow.SetField<float>("OrginY", yVal);

                newRow.SetField<float>("HScale", basehScale);
                newRow.SetField<float>("VScale", basevScale);

                // Adding the row to dTablePanel shows it in the grid through bindingSource2.
                // daPanel's insert command writes it on Update.
                this.dTablePanel.Rows.Add(newRow);


                this.dataGridView1.Refresh();

                try
                {
                    dataGridView1.Refresh();
                    dataGridView1.EndEdit();
                    dataGridView1.Invalidate();
                    // Update inserts the new row, and OpenPanelData then redraws so the new frame
                    // appears.
                    this.daPanel.Update(dTablePanel);                    

                    OpenPanelData();
                }
                catch (Exception ex)
                {
                    Program.ShowErrorMessage(ex, "addPanel");
                }
            }


        }

        private void FormPanelInfo_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Opens the help file in a separate window at the topic string the help form takes.
            FormOpenWebFile newForm = new FormOpenWebFile(Program.sysHelpFile, "39");
            newForm.Show();
        }

        #endregion

        /// <summary>
        /// Shows the cursor position in the drawing: x as drawn, and y divided by yRatio to give
        /// the unstretched elevation, both formatted with the document's length units. For example
        /// cursor y 5000 with yRatio 50 shows 100.
        /// </summary>
        private void BaseControl_MouseMoveAfter(MouseEventArgs e)
        {
         
            VectorDraw.Geometry.gPoint pt = this.vdScrollableControl1.BaseControl.ActiveDocument.CCS_CursorPos();

            double x = pt.x;
            double y = pt.y;
            double z = pt.z;


            string pointText = this.vdScrollableControl1.BaseControl.ActiveDocument.lunits.FormatLength(x) + " , " + this.vdScrollableControl1.BaseControl.ActiveDocument.lunits.FormatLength(y/this.yRatio);

            // measure the text size

            Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            Size textSize = g.MeasureString(pointText, this.labelCoordinate.Font).ToSize();
            g.Dispose();
            this.labelCoordinate.Text = pointText;
        }
        #region WORKING figure
        /// <summary>
        /// Panel record built by OpenPanelData and completed by CreateProfilePlot. As a struct, a
        /// copy read from panelList keeps its changes only after being stored back. box and
        /// legendBox hold stretched drawing coordinates. The station, elevation and local scale
        /// fields hold the [panel] values, with 0 for nulls. entId is -99999 until the panel is
        /// drawn.
        /// </summary>
        public struct panelInfoClass
        {
            public int panelId;
            public int entId;
            public vdRect box;
            public vdRect legendBox;
            public float startingStation;
            public float endingStation;
            public float startingElevation;
            public float endingElevation;
            public float localHScale;
            public float localVScale;

            public float letterXsY;
        }

        /// <summary>
        /// Chord points of one structure: point1 and point2 come from the -DN row's low and high
        /// chords, point3 and point4 from the -UP row's. Their y values are stretched by yRatio.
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
        /// One cross section. xVal is the cumulative distance, yVal has one stretched value per
        /// profile in Prof1 to ProfN order, and minChEl is the stretched minimum channel elevation.
        /// </summary>
        public struct xsClass
        {
            public int entId;
            public float xVal;
            public List<float> yVal;
            public float minChEl;

            public string labelLetter;
            public string labelText;
        }

        /// <summary>
        /// Plain point used while building a backwater line, before the vertices become gPoints.
        /// </summary>
        public struct xyClass
        {
            public float x;
            public float y;
        }

        #endregion

        /// <summary>
        /// Asks for a starting distance, saves both tables, reruns ComputePanels with that distance
        /// and reloads. Empty or non-numeric input only shows a message, and Cancel does nothing.
        /// The station range follows the same rule as the Refresh button.
        /// </summary>
        private void setStartingDistanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string value = "0";
                if (InputBox("RASPLOT", "Starting Distance:", ref value) == DialogResult.OK)
                {
                    if (value != "")
                    {
                        // Program.IsNumeric is checked first, so Convert.ToSingle below gets only
                        // text that passed that test.
                        if (Program.IsNumeric(value) == true)
                        {
                            float startingDistance = Convert.ToSingle(value);

                            try
                            {
                                this.Validate();
                                this.bindingSource1.EndEdit();
                                this.daHeader.Update(dTableHeader);

                                this.bindingSource2.EndEdit();
                                this.daPanel.Update(dTablePanel);

                                float computeStartSt = -9999;
                                float computeEndSt = -9999;

                                if (this.comboBoxStartStation.Text != "" && this.comboBoxEndStation.Text != "")
                                {
                                    computeStartSt = Convert.ToSingle(this.comboBoxStartStation.Text);
                                    computeEndSt = Convert.ToSingle(this.comboBoxEndStation.Text);

                                    if (computeStartSt >= computeEndSt)
                                    {
                                        computeStartSt = -9999;
                                        computeEndSt = -9999;
                                    }
                                }
                                //compute and save cross sections , write panels, save header information
                                if (ExtractHecRasProgram.ComputePanels(this.curDbPath, true, computeStartSt, computeEndSt, startingDistance) == true)
                                {
                                    OpenPanelData();
                                }

                            }
                            catch (Exception ex2)
                            {
                                Program.ShowErrorMessage(ex2, "updateDatabase");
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

        private void dataGridView1_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicking a row header highlights that row's panel through highlightPanel, which
            // reads the grid's current cell.
            this.highlightPanel();
        }

        // Mono's DataGridView raises no RowHeaderMouseClick and leaves the current cell where it
        // was, so there a click on a row header comes here.
        private void dataGridView1_MouseClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = dataGridView1.HitTest(e.X, e.Y);
            // Type.GetType("Mono.Runtime") is non-null only under the Mono runtime. Elsewhere this
            // handler does nothing, and RowHeaderMouseClick does the work.
            if (Type.GetType("Mono.Runtime") != null && hit.Type == DataGridViewHitTestType.RowHeader)
            {
                // Column 0 is the frozen first column. Setting the current cell there makes
                // highlightPanel read the clicked row.
                dataGridView1.CurrentCell = dataGridView1[0, hit.RowIndex];
                this.highlightPanel();
            }
        }
    }
}
