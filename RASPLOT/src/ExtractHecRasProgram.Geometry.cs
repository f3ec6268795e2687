/*
 * Imports a river geometry text file into a Jet database. It empties ten tables, reads the file
 * once to size the progress bar, then reads it again line by line. Each line that starts with a
 * known keyword becomes rows in GR (ground profiles), BANK, ROAD, CULVERT, MULTIOPEN, CONTROL,
 * JUNCTION, LATERALWEIR or [connection]. Every handler lives in one loop and shares local state:
 * the current river and reach, the station and structure label of the section opened by the latest
 * "Type RM Length L Ch R =" line, the bank stations, the deck distance and width, and the previous
 * profile. Because of that shared state the file's order matters, and handlers that read their own
 * data lines move the position the loop continues from. Program.connectionList,
 * Program.junctionArrayList and nodeNameList are rebuilt on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using VectorDraw.Geometry;
using VectorDraw.Serialize;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.ToolWindow;
using VectorDraw.Render;
using VectorDraw.Actions;


using ADODB;


namespace RASPLOT
{
    public static partial class ExtractHecRasProgram
    {
        /// <summary>
        /// Returns true once every line has been processed and the reader, the connection and most
        /// recordsets are closed. Any exception along the way (a short line, a non-numeric field,
        /// too few comma parts) jumps to the catch block, which shows the error and returns false.
        /// Rows already sent before the failure stay in the tables, and the deletes done at the
        /// start are not undone.
        /// </summary>
        public static bool ReadGeometryFile(string geomFile, string dbPath, ProgressBar progressBar)
        {
            // dbPath is the database file opened through the Jet 4.0 OLE DB provider. No user name
            // or password is passed when the connection opens below.
            string constr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
            string mySql = "Select * From GR";
            object RecordsAffected;
            object missing = System.Reflection.Missing.Value;
            // All ten recordsets below share this one connection. Each is bound to a single table
            // through its "Select * From" query and is used only to append rows to that table.
            ADODB.Connection myConnection = new ADODB.Connection();
            ADODB.Recordset rs = new ADODB.Recordset();
            ADODB.Recordset rsBank = new ADODB.Recordset();
            ADODB.Recordset rsRoadDeck = new ADODB.Recordset();
            ADODB.Recordset rsCulvert = new ADODB.Recordset();
            ADODB.Recordset rsMultiOpen = new ADODB.Recordset();
            ADODB.Recordset rsInlineWeir = new ADODB.Recordset();
            ADODB.Recordset rsControl = new ADODB.Recordset();
            ADODB.Recordset rsJunction = new ADODB.Recordset();
            ADODB.Recordset rsLateralWeir = new ADODB.Recordset();
            ADODB.Recordset rsConnection = new ADODB.Recordset();
            // Declared outside the try so the catch block can close the reader if the failure
            // happens mid-file.
            System.IO.StreamReader oFile = null;

            try
            {
                // Every target table is emptied before any parsing starts, so each call replaces
                // the previous import instead of adding to it. If the parse later fails, the
                // tables are left empty or only partly refilled.
                myConnection.Open(constr, "", "", 0);
                myConnection.Execute("Delete * From BANK", out RecordsAffected, 0);
                myConnection.Execute("Delete * From GR", out RecordsAffected, 0);
                myConnection.Execute("Delete * From ROAD", out RecordsAffected, 0);
                myConnection.Execute("Delete * From CULVERT", out RecordsAffected, 0);
                myConnection.Execute("Delete * From MULTIOPEN", out RecordsAffected, 0);
                myConnection.Execute("Delete * From INLINEWEIR", out RecordsAffected, 0);
                myConnection.Execute("Delete * From CONTROL", out RecordsAffected, 0);
                myConnection.Execute("Delete * From JUNCTION", out RecordsAffected, 0);
                myConnection.Execute("Delete * From LATERALWEIR", out RecordsAffected, 0);
                // The square brackets quote the table name as an identifier, and the matching
                // SELECT below quotes it the same way.
                myConnection.Execute("Delete * From [connection]", out RecordsAffected, 0);
                mySql = "Select * From GR";
                // Dynamic cursor with batch-optimistic locking. Every AddNew in the loop is
                // followed by UpdateBatch(adAffectCurrent), which sends just that one new row, so
                // rows reach the database one at a time as lines are parsed.
                rs.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From BANK";
                // rsBank is bound to the BANK table. Bank stations and structure
                // sides are written through it.
                rsBank.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From ROAD";
                rsRoadDeck.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From CULVERT";
                rsCulvert.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From MULTIOPEN";
                rsMultiOpen.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From INLINEWEIR";
                rsInlineWeir.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From CONTROL";
                rsControl.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From JUNCTION";
                rsJunction.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From LATERALWEIR";
                rsLateralWeir.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                mySql = "Select * From [connection]";
                rsConnection.Open(mySql, myConnection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);

                // arr and temp are scratch values shared by every keyword handler. Each handler
                // overwrites them before use, so neither carries meaning from one line to the
                // next.
                string[] arr;

                string temp;
                // Type code taken from the first field of the section line, with 6 folded into 1.
                // The bank handlers compare it with 1 to decide whether a section counts as plain.
                int structType = 0;

                int sfd = 0;
                int eraCount = 0;
                int controlCount = 0;

                string river = "";
                string reach = "";

                // -9999 marks a value not yet read. The section handler tests currentRs against it
                // to know whether an earlier section exists whose bank row still needs writing.
                // Fields missing from a line keep this value, and it is written to the database
                // as-is.
                float currentStation = -9999;
                float currentNumXs = -9999;
                float currentLeftStation = -9999;
                float currentRightStation = -9999;
                float currentMinElevWeir = -9999;

                // River station of the section being read. Every row written for node names,
                // lateral weirs, banks, profiles, decks, culverts and openings is tagged with it
                // until the next section line replaces it.
                float currentRs = -9999;

                // lastStructureLabel, together with lastRs below, keeps the label and station of
                // the section before the current one. The #Sta/Elev handler uses them to write a
                // structure's -UP and -DN profiles once the following section's profile is read.
                string lastStructureLabel = "";
                // Per-section counters for BC Mult openings. The section handler sets all three
                // back to zero, so numbering such as "Bridge #2" restarts in each section.
                int bridgeControl = 0;
                int xsCount = 0;
                int culvCount = 0;
                int bridgeCount = 0;

                // useExpConPierFlag and useExpConPierFlagDn are set when a BR U or BR D profile is
                // read, and are cleared only when a new structure section starts. wroteUp and
                // wroteDown record that the current section's -UP or -DN bank row is already
                // written, so the flush at the next section line does not repeat it.
                bool useExpConPierFlag = false;
                bool wroteUp = false;
                bool wroteDown = false;
                bool useExpConPierFlagDn = false;

                // currentCenter and currentBridgeWidth are overwritten by the Multiple Barrel Culv
                // handler with the largest station and largest elevation of its point list.
                float currentBridgeWidth = -9999;
                float currentCenter = -9999;
                float currentConveyance = -999;

                // Barrel count written into every CULVERT row. Both culvert handlers set it to 1
                // before writing.
                int numBarrels = 1;
                float lastRs = -9999;

                // prevDistUp and prevDeckWidth are set by the deck header handler and read again
                // by the later Culvert= and Multiple Barrel Culv= handlers. A culvert's rows
                // therefore carry whatever deck line came last, or -9999 if none has been read
                // yet.
                float prevDistUp = -9999;
                float prevDeckWidth = -9999;
                float dnPointCount = -9999;
                string structureLabel = "";

                // Both shared lists are replaced rather than cleared, so nothing from a previous
                // import remains in them.
                Program.connectionList = new List<connectionStreamClass>();
                Program.junctionArrayList = new System.Collections.ArrayList();
                // Counts reaches in the order their "Rch Text X Y=" lines appear. Each
                // connectionStreamClass entry stores this number.
                int iOrder = 0;

                List<pointClass> reachPoints = new List<pointClass>();
                connectionStreamClass connectionStreamData;
                pointClass pointData;

                // Column offset inside a fixed-width data line. The fixed-width readers below step
                // it by 8 or 16 characters.
                int arrayPair = -9999;

                Point3 elevation3DPoint = new Point3();
                // elevationsArrayList holds the profile just read. lowChordArrayList keeps the
                // profile read before it, so the #Sta/Elev handler can pair neighbouring profiles.
                ArrayList elevationsArrayList = new ArrayList();
                ArrayList lowChordArrayList = new ArrayList();

                int i;
                // Holds the line count from the first pass and only sizes the progress bar. It is
                // reset to 0 before the second pass.
                long nIndex = 0;
                // The path goes through CleanString before the file is opened, and both passes
                // below use the cleaned path.
                geomFile = CleanString(geomFile);
                string strLine;
                oFile = new System.IO.StreamReader(geomFile);

                // The first pass only counts lines. The reader is then closed and reopened so the
                // second pass starts again at the top of the file.
                while ((strLine = oFile.ReadLine()) != null)
                {
                    nIndex = nIndex + 1;
                }
                oFile.Close();
                oFile = new System.IO.StreamReader(geomFile);

                // The count goes into Convert.ToUInt16 below, which throws above 65535. Counts of
                // 32767 or more are replaced by 10000. For example, a 40000-line file gets a bar
                // with a maximum of 10000 that fills after the first 10000 steps.
                if (nIndex >= 32767)
                {
                    nIndex = 10000;
                }

                // The bar advances once per line read by the main loop, and again wherever a
                // handler reads an extra line and calls PerformStep.
                progressBar.Minimum = 1;
                progressBar.Maximum = Convert.ToUInt16(nIndex);
                progressBar.Step = 1;
                progressBar.Value = 1;

                //////////////////////////start of junction data//////////////////////

                string valueJunctionName = "";
                // valueRiverName gets the first part of the "Junct Desc=" value. valueUpRiverName
                // and valueDnRiverName are shared by the "Junct Up Dn=" handler, the junction
                // flush and the [connection] rows.
                string valueRiverName = "";
                string valueUpRiverName = "";
                string valueDnRiverName = "";
                // The names and lengths of the junction being read pile up in these three lists
                // until the next "Junct Name=" or "River Reach=" line writes them out as JUNCTION
                // rows.
                ArrayList UpRiverNamesArrayList = new ArrayList();
                ArrayList DnRiverNamesArrayList = new ArrayList();
                ArrayList JunctionLengthArrayList = new ArrayList();
                int iarr = 0;
                // These lateral weir settings persist across sections. Elevation rows written
                // later reuse whatever status and type were read last, or -9999 before any.
                int lateralWeirStatus = -9999;
                int lateralWeirType = -9999;
                float lateralWeirStation = -9999;
                float lateralWeirElevation = -9999;
                int numberOfElevations = -9999;

                // lIndex counts the lines taken by the main loop only. Lines read inside handlers
                // are not counted.
                nIndex = 0;
                long lIndex = 0;

                Point2 prevPoint2;
                // Collects the points of the latest "Reach XY=" block. They stay here until the
                // next "Rch Text X Y=" line turns them into [connection] rows.
                List<Point2> reachPointTemp = new List<Point2>();

                // Rebuilt on every call. Each "Node Name=" line adds one entry.
                nodeNameList = new List<nodeNameClass>();

                // Each line is tested against every keyword block in turn, and several blocks can
                // match the same line. When a block reads further lines itself, strLine is
                // replaced, so only the blocks after it in this loop body test the new line and
                // the blocks before it never see that line.
                while ((strLine = oFile.ReadLine()) != null)
                {
                    progressBar.PerformStep();
                    lIndex = lIndex + 1;
                    // The IndexOf test guarantees the line is at least as long as the key, so the
                    // Substring prefix check cannot run past the end. The prefix check then keeps
                    // only lines that start with the key.
                    if (strLine.IndexOf("Node Name=") != -1)
                    {
                        if (strLine.Substring(0, 10) == "Node Name=")
                        {
                            // add to node name list
                            nodeNameClass nodeDataName = new nodeNameClass();
                            nodeDataName.river = river;
                            nodeDataName.reach = reach;
                            // The node is tagged with the station of the section line read most
                            // recently, so the node name must follow its section line in the file.
                            nodeDataName.station = currentRs;
                            nodeDataName.nodeName = strLine.Substring(10, strLine.Length - 10);
                            nodeNameList.Add(nodeDataName);

                        }
                    }
                    //XY
                    if (strLine.IndexOf("Reach XY=") != -1)
                    {
                        // The value after "Reach XY=" is the number of points. The following lines
                        // hold two points each, in four 16-character columns.
                        if (strLine.Substring(0, 9) == "Reach XY=")
                        {
                            reachPointTemp = new List<Point2>();
                            // The count is parsed with Convert.ToInt32, so it must be a plain
                            // integer.
                            int maxPoints = Convert.ToInt32(strLine.Substring(9, strLine.Length - 9));
                            int maxReachPoints = 0;
                            // Gives the number of lines to read, which is half the point count
                            // rounded up. For 5 points, 5/2 = 2.5 leaves a fraction, so 2 + 1 = 3
                            // lines are read; for 6 points exactly 3 lines are read.
                            if (((float)maxPoints / 2 -
                                 Math.Truncate((double)maxPoints / 2)) == 0)
                            {
                                maxReachPoints = (int)Math.Truncate((double)maxPoints / 2);
                            }
                            else
                            {
                                maxReachPoints = (int)Math.Truncate((double)maxPoints / 2 + 1);
                            }
                            // These lines are read without PerformStep, so they don't advance the
                            // progress bar.
                            for (i = 1; i <= maxReachPoints; i++)
                            {
                                strLine = oFile.ReadLine();

                                // if 2 reach points on a line
                                if (strLine.Length > 50)
                                {
                                    prevPoint2 = new Point2();
                                    prevPoint2.x = (float)Convert.ToDouble(strLine.Substring(0, 16));
                                    prevPoint2.y = (float)Convert.ToDouble(strLine.Substring(16, 16));
                                    reachPointTemp.Add(prevPoint2);

                                    prevPoint2 = new Point2();
                                    prevPoint2.x = (float)Convert.ToDouble(strLine.Substring(32, 16));
                                    prevPoint2.y = (float)Convert.ToDouble(strLine.Substring(48, 16));
                                    reachPointTemp.Add(prevPoint2);
                                }
                                else // if only 1 reach point on a line
                                {
                                    prevPoint2 = new Point2();
                                    prevPoint2.x = (float)Convert.ToDouble(strLine.Substring(0, 16));
                                    prevPoint2.y = (float)Convert.ToDouble(strLine.Substring(16, 16));
                                    reachPointTemp.Add(prevPoint2);
                                }
                            }
                        }
                    }


                    // The reach label position marks the end of a reach's geometry. It is the
                    // point where the reach's collected points are written out.
                    if (strLine.IndexOf("Rch Text X Y=") != -1)
                    {

                        if (strLine.Substring(0, 13) == "Rch Text X Y=")
                        {
                            // The text position is "x,y".
                            temp = strLine.Substring(13, strLine.Length - 13);
                            // The value must contain a comma. Without one, IndexOf returns -1 and
                            // the Substring call throws.
                            int indexXY = temp.IndexOf(",");
                            double textX = Convert.ToDouble(temp.Substring(0, indexXY));
                            double textY = Convert.ToDouble(temp.Substring(indexXY + 1, temp.Length - (indexXY + 1)));
                            prevPoint2 = new Point2();
                            // Each pair of consecutive points becomes one [connection] row from
                            // the earlier point to the later one. Three points give two rows, and
                            // a single point gives none.
                            if (reachPointTemp.Count > 0)
                            {
                                reachPoints = new List<pointClass>();
                                int ptOrder = 0;
                                foreach (Point2 point2xy in reachPointTemp)
                                {
                                    pointData = new pointClass();
                                    pointData.x = point2xy.x;
                                    pointData.y = point2xy.y;
                                    reachPoints.Add(pointData);
                                    ptOrder++;

                                    // The first point only seeds prevPoint2. Rows start from the
                                    // second point, so no row ever uses the empty Point2 created
                                    // above.
                                    if (ptOrder > 1)
                                    {
                                        rsConnection.AddNew(missing, missing);

                                        rsConnection.Fields["river"].Value = river;
                                        rsConnection.Fields["reach"].Value = reach;
                                        // The junction names come from the last "Junct Up Dn="
                                        // line or from the most recent junction flush, whichever
                                        // set the variables later. Both are passed through
                                        // Program.getTextFitToFieldWidth together with the target
                                        // field before storing.
                                        rsConnection.Fields["JunctionUp"].Value = Program.getTextFitToFieldWidth(valueUpRiverName, rsConnection.Fields["JunctionUp"]);
                                        rsConnection.Fields["JunctionDn"].Value = Program.getTextFitToFieldWidth(valueDnRiverName, rsConnection.Fields["JunctionDn"]);
                                        rsConnection.Fields["ReachX1"].Value = prevPoint2.x;
                                        rsConnection.Fields["ReachY1"].Value = prevPoint2.y;
                                        rsConnection.Fields["ReachX2"].Value = point2xy.x;
                                        rsConnection.Fields["ReachY2"].Value = point2xy.y;
                                        // Every segment of a reach carries the same label
                                        // position.
                                        rsConnection.Fields["textx"].Value = textX;
                                        rsConnection.Fields["texty"].Value = textY;
                                        rsConnection.UpdateBatch(AffectEnum.adAffectCurrent);
                                    }
                                    // Advances the segment start, so the next row runs from this
                                    // point to the following one.
                                    prevPoint2 = point2xy;
                                }
                            }

                            // One connectionStreamClass entry is added per label line, numbered in
                            // file order. It starts unselected and holds the reach's points as
                            // pointClass objects.
                            iOrder++;
                            connectionStreamData = new connectionStreamClass();
                            connectionStreamData.river = river;
                            connectionStreamData.reach = reach;
                            connectionStreamData.pointList = reachPoints;
                            connectionStreamData.selected = false;
                            connectionStreamData.order = iOrder;
                            Program.connectionList.Add(connectionStreamData);

                        }
                    }

                    if (strLine.IndexOf("Junct Up Dn=") != -1)
                    {
                        // The up name is read from columns 13 to 28 and the down name from columns
                        // 30 to 45 of the line.
                        if (strLine.Substring(0, 12) == "Junct Up Dn=")
                        {
                            // A line too short for these columns throws inside this try, and the
                            // exception is swallowed. If only the second Substring fails,
                            // valueUpRiverName is already updated while valueDnRiverName keeps its
                            // older value.
                            try
                            {
                                valueUpRiverName = strLine.Substring(13, 16);
                                valueDnRiverName = strLine.Substring(30, 16);
                            }
                            catch
                            {
                            }
                        }
                    }

                    //*** lateralweir data ****//

                    if (strLine.IndexOf("Lateral Weir WSCriteria=") != -1)
                    {
                        // Only IndexOf is tested here, and 24 is the length of the key. The key is
                        // therefore taken to start the line, and the rest of the line must be an
                        // integer.
                        temp = strLine.Substring(24, strLine.Length - 24).Trim();
                        lateralWeirStatus = Convert.ToInt32(temp);
                    }
                    if (strLine.IndexOf("Lateral Weir Type=") != -1)
                    {
                        // 18 is the length of "Lateral Weir Type=". The value is kept for the
                        // elevation rows written later.
                        temp = strLine.Substring(18, strLine.Length - 18).Trim();
                        lateralWeirType = Convert.ToInt32(temp);
                    }
                    if (strLine.IndexOf("Lateral Weir SE=") != -1)
                    {
                        temp = strLine.Substring(16, strLine.Length - 16).Trim();
                        // Key length 16. The count says how many station/elevation pairs follow on
                        // the next line.
                        numberOfElevations = Convert.ToInt32(temp);

                        // Exactly one following line is read, and it does not advance the progress
                        // bar. Later blocks in this loop body still test that line for their
                        // keywords.
                        strLine = oFile.ReadLine();
                        eraCount = 0;
                        // Offsets 0, 16, 32 and 48 give at most four 16-character pairs, each an
                        // 8-character station and an 8-character elevation. With a count of 6,
                        // only four rows are written; with a count of 2, only offsets 0 and 16 are
                        // used.
                        for (arrayPair = 0; arrayPair < 4 * 16; arrayPair += 16)
                        {
                            eraCount = eraCount + 1;

                            if (eraCount <= numberOfElevations)
                            {
                                temp = strLine.Substring(arrayPair, 16);
                                lateralWeirStation = Convert.ToSingle(temp.Substring(0, 8));
                                lateralWeirElevation = Convert.ToSingle(temp.Substring(8, 8));

                                // Each pair becomes one LATERALWEIR row. The row is tagged with
                                // the current river, reach and station and with the last status
                                // and type read.
                                rsLateralWeir.AddNew(missing, missing);
                                rsLateralWeir.Fields["river"].Value = river;
                                rsLateralWeir.Fields["reach"].Value = reach;
                                rsLateralWeir.Fields["rs"].Value = currentRs;
                                rsLateralWeir.Fields["status"].Value = lateralWeirStatus;
                                rsLateralWeir.Fields["type"].Value = lateralWeirType;
                                rsLateralWeir.Fields["station"].Value = lateralWeirStation;
                                rsLateralWeir.Fields["elevation"].Value = lateralWeirElevation;
                                rsLateralWeir.UpdateBatch(AffectEnum.adAffectCurrent);
                            }
                        }
                    }
                    //---- end of lateralweir data ----//


                    /////////////////// start of reading junction data
                    if (strLine.IndexOf("Junct Name=") != -1)
                    {
                        // A new junction header first writes out the junction collected so far.
                        // valueJunctionName is empty when no junction is pending.
                        if (valueJunctionName != "")
                        {
                            // Two layouts are handled. If there is one length per upstream name,
                            // every upstream name is paired with the first downstream name. If
                            // there is one length per downstream name instead, every downstream
                            // name is paired with the first upstream name. If neither count
                            // matches, the collected junction is dropped without rows.
                            if (JunctionLengthArrayList.Count == UpRiverNamesArrayList.Count)
                            {
                                iarr = 0;
                                // This branch needs at least one downstream name, since index 0 is
                                // read. It also overwrites valueDnRiverName, which the
                                // [connection] rows use as JunctionDn.
                                valueDnRiverName = (string)DnRiverNamesArrayList[0];

                                foreach (string upRivers in UpRiverNamesArrayList)
                                {
                                    iarr = iarr + 1;
                                    rsJunction.AddNew(missing, missing);
                                    rsJunction.Fields["junctionName"].Value = valueJunctionName;
                                    rsJunction.Fields["junctionDesc"].Value = valueRiverName;
                                    rsJunction.Fields["junctionUp"].Value = upRivers;
                                    rsJunction.Fields["junctionDn"].Value = valueDnRiverName;
                                    // Example: two "Up River,Reach=" lines, one "Dn River,Reach="
                                    // line and two "Junc L&A=" lines give two rows. Both rows
                                    // carry the single downstream name, and their lengths come
                                    // from the first and second L&A lines in order.
                                    rsJunction.Fields["junctionLength"].Value = JunctionLengthArrayList[iarr - 1];
                                    rsJunction.UpdateBatch(AffectEnum.adAffectCurrent);
                                }
                            }
                            else if (JunctionLengthArrayList.Count == DnRiverNamesArrayList.Count)
                            {
                                iarr = 0;
                                // Mirror of the branch above. This one needs at least one upstream
                                // name and overwrites valueUpRiverName, which is also shared with
                                // the [connection] rows.
                                valueUpRiverName = (string)UpRiverNamesArrayList[0];

                                foreach (string dnRivers in DnRiverNamesArrayList)
                                {
                                    iarr = iarr + 1;
                                    rsJunction.AddNew(missing, missing);
                                    rsJunction.Fields["junctionName"].Value = valueJunctionName;
                                    rsJunction.Fields["junctionDesc"].Value = valueRiverName;
                                    rsJunction.Fields["junctionUp"].Value = valueUpRiverName;
                                    rsJunction.Fields["junctionDn"].Value = dnRivers;
                                    rsJunction.Fields["junctionLength"].Value = JunctionLengthArrayList[iarr - 1];
                                    rsJunction.UpdateBatch(AffectEnum.adAffectCurrent);
                                }
                            }
                        }
                        // The three lists start fresh here, so names from the previous junction,
                        // already flushed above, cannot mix into this one.
                        if (strLine.Substring(0, 11) == "Junct Name=")
                        {
                            UpRiverNamesArrayList = new ArrayList();
                            DnRiverNamesArrayList = new ArrayList();
                            JunctionLengthArrayList = new ArrayList();
                            // get the name of the junction
                            valueJunctionName = strLine.Substring(11, strLine.Length - 11).Trim();

                        }
                    }

                    if (strLine.IndexOf("Junct Desc=") != -1)
                    {
                        // get the description of the junction
                        if (strLine.Substring(0, 11) == "Junct Desc=")
                        {
                            // The value must split into at least four comma-separated parts. Fewer
                            // parts throw when the later indexes are read. Only the first part is
                            // kept, as the junction description.
                            temp = strLine.Substring(11, strLine.Length - 11).Trim();
                            arr = temp.Split(',');

                            valueRiverName = arr[0];
                            _ = arr[1];
                            _ = arr[2];
                            _ = arr[3];
                        }
                    }

                    // Key length 15. The whole "river,reach" text after the key is kept as one
                    // name.
                    if (strLine.IndexOf("Up River,Reach=") != -1)
                    {
                        if (strLine.Substring(0, 15) == "Up River,Reach=")
                        {
                            temp = strLine.Substring(15, strLine.Length - 15).Trim();
                            UpRiverNamesArrayList.Add(temp);

                            // Keys have the form "junction|river,reach". For example, junction J1
                            // with upstream "Main,Upper" gives "J1|Main,Upper". Contains keeps
                            // each key only once, even when a reach appears as both up and down.
                            if (!Program.junctionArrayList.Contains(valueJunctionName + "|" + temp))
                            {
                                Program.junctionArrayList.Add(valueJunctionName + "|" + temp);
                            }
                        }
                    }

                    if (strLine.IndexOf("Dn River,Reach=") != -1)
                    {
                        if (strLine.Substring(0, 15) == "Dn River,Reach=")
                        {
                            temp = strLine.Substring(15, strLine.Length - 15).Trim();
                            DnRiverNamesArrayList.Add(temp);

                            if (!Program.junctionArrayList.Contains(valueJunctionName + "|" + temp))
                            {
                                Program.junctionArrayList.Add(valueJunctionName + "|" + temp);
                            }
                        }
                    }

                    // Only the first comma part, the length, is stored. The number of these lines
                    // decides which layout the flush uses.
                    if (strLine.IndexOf("Junc L&A=") != -1)
                    {
                        if (strLine.Substring(0, 9) == "Junc L&A=")
                        {
                            temp = strLine.Substring(9, strLine.Length - 9).Trim();

                            arr = temp.Split(',');

                            JunctionLengthArrayList.Add(Convert.ToSingle(arr[0]));
                        }
                    }

                    // A reach header also ends any pending junction. The same two-layout flush as
                    // in the "Junct Name=" handler runs first.
                    if (strLine.IndexOf("River Reach=") != -1)
                    {
                        if (valueJunctionName != "")
                        {
                            if (JunctionLengthArrayList.Count == UpRiverNamesArrayList.Count)
                            {
                                iarr = 0;
                                valueDnRiverName = (string)DnRiverNamesArrayList[0];

                                foreach (string upRivers in UpRiverNamesArrayList)
                                {
                                    iarr = iarr + 1;
                                    rsJunction.AddNew(missing, missing);
                                    rsJunction.Fields["junctionName"].Value = valueJunctionName;
                                    rsJunction.Fields["junctionDesc"].Value = valueRiverName;
                                    rsJunction.Fields["junctionUp"].Value = upRivers;
                                    rsJunction.Fields["junctionDn"].Value = valueDnRiverName;
                                    rsJunction.Fields["junctionLength"].Value = JunctionLengthArrayList[iarr - 1];
                                    rsJunction.UpdateBatch(AffectEnum.adAffectCurrent);
                                }
                            }
                            else if (JunctionLengthArrayList.Count == DnRiverNamesArrayList.Count)
                            {
                                iarr = 0;
                                valueUpRiverName = (string)UpRiverNamesArrayList[0];

                                foreach (string dnRivers in DnRiverNamesArrayList)
                                {
                                    iarr = iarr + 1;
                                    rsJunction.AddNew(missing, missing);
                                    rsJunction.Fields["junctionName"].Value = valueJunctionName;
                                    rsJunction.Fields["junctionDesc"].Value = valueRiverName;
                                    rsJunction.Fields["junctionUp"].Value = valueUpRiverName;
                                    rsJunction.Fields["junctionDn"].Value = dnRivers;
                                    rsJunction.Fields["junctionLength"].Value = JunctionLengthArrayList[iarr - 1];
                                    rsJunction.UpdateBatch(AffectEnum.adAffectCurrent);
                                }
                            }
                        }

                        // Cleared for every line containing the key, so the pending junction is
                        // written exactly once even if another header follows.
                        valueJunctionName = "";
                        if (strLine.Substring(0, 12) == "River Reach=")
                        {
                            temp = strLine.Substring(12, strLine.Length - 12).Trim();

                            // The river is the first comma part and the reach is the last. Both go
                            // through Program.ReplaceExtraChar before they tag the rows that
                            // follow.
                            arr = temp.Split(',');
                            reach = arr[arr.Length - 1];
                            reach = Program.ReplaceExtraChar(reach);

                            river = arr[0];
                            river = Program.ReplaceExtraChar(river);
                        }
                    }

                    //---- end of junction data ----//

                    if (strLine.IndexOf("Reach=") != -1)
                    {
                        // A "River Reach=" line also contains "Reach=", but its first six
                        // characters are "River ", so this prefix check rejects it.
                        if (strLine.Substring(0, 6) == "Reach=")
                        {
                            // Starts one character past the end of the key. An empty name becomes
                            // "1", and the river is set to the same text as the reach.
                            reach = strLine.Substring(7, strLine.Length - 7);
                            reach = Program.ReplaceExtraChar(reach);

                            if (reach == "")
                                reach = "1";
                            river = reach;
                        }
                    }
                    //*** start cross sectional data ***//
                    if (strLine.IndexOf("Type RM Length L Ch R =") != -1)
                    {
                        // A section line (key length 23) closes the previous section and opens a
                        // new one. Its value is split on commas into type, station and three
                        // further numbers.
                        if (strLine.Substring(0, 23) == "Type RM Length L Ch R =")
                        {
                            // if not first iteration, write previous data to database
                            if (currentRs != -9999)
                            {
                                // For a structure, -UP and -DN bank rows are written, except for a
                                // side whose row was already written by a BR U Banks, BR D Banks,
                                // IW or Exp/Cntr line.
                                if (structureLabel != "")
                                {
                                    // write the upstream part of the structure name
                                    if (wroteUp == false)
                                    {
                                        rsBank.AddNew(missing, missing);
                                        rsBank.Fields["River"].Value = river;
                                        rsBank.Fields["Reach"].Value = reach;
                                        rsBank.Fields["rs"].Value = currentRs;
                                        rsBank.Fields["struc"].Value = structureLabel + "-UP";
                                        rsBank.Fields["leftstation"].Value = currentLeftStation;
                                        rsBank.Fields["rightstation"].Value = currentRightStation;
                                        // The center station is the mean of the two banks. For
                                        // example, banks at 100 and 180 give 140.
                                        rsBank.Fields["centerstation"].Value = (currentRightStation + currentLeftStation) / 2;
                                        rsBank.UpdateBatch(AffectEnum.adAffectCurrent);
                                    }

                                    // write the downstream part of the structure name
                                    if (wroteDown == false)
                                    {
                                        rsBank.AddNew(missing, missing);
                                        rsBank.Fields["River"].Value = river;
                                        rsBank.Fields["Reach"].Value = reach;
                                        rsBank.Fields["rs"].Value = currentRs;
                                        rsBank.Fields["struc"].Value = structureLabel + "-DN";
                                        rsBank.Fields["leftstation"].Value = currentLeftStation;
                                        rsBank.Fields["rightstation"].Value = currentRightStation;
                                        rsBank.Fields["centerstation"].Value = (currentRightStation + currentLeftStation) / 2;
                                        rsBank.UpdateBatch(AffectEnum.adAffectCurrent);
                                    }
                                }
                                else // when no structures exist
                                {
                                    rsBank.AddNew(missing, missing);
                                    rsBank.Fields["River"].Value = river;
                                    rsBank.Fields["Reach"].Value = reach;
                                    rsBank.Fields["rs"].Value = currentRs;
                                    rsBank.Fields["struc"].Value = structureLabel;
                                    rsBank.Fields["leftstation"].Value = currentLeftStation;
                                    rsBank.Fields["rightstation"].Value = currentRightStation;
                                    rsBank.Fields["centerstation"].Value = (currentRightStation + currentLeftStation) / 2;
                                    rsBank.UpdateBatch(AffectEnum.adAffectCurrent);
                                }
                            }

                            // Opening counters restart with every section, so "Left Conv" and the
                            // bridge and culvert group numbers are counted per section.
                            bridgeCount = 0;
                            culvCount = 0;
                            bridgeControl = 0;
                            //read the section
                            temp = strLine.Substring(23, strLine.Length - 23).Trim();

                            arr = temp.Split(',');

                            // The outgoing station and label are saved before they are
                            // overwritten. The next #Sta/Elev line can then still write the old
                            // section's -UP and -DN profiles.
                            lastRs = currentRs;
                            lastStructureLabel = structureLabel;

                            currentStation = -9999;
                            currentNumXs = -9999;
                            currentMinElevWeir = -9999;

                            structType = 0;

                            currentRs = -9999;

                            wroteUp = false;
                            wroteDown = false;

                            // The value must split into at least five parts, or the later indexes
                            // throw. An empty type leaves structType at 0, and an empty station
                            // leaves currentRs at -9999.
                            if (arr[0] != "")
                                structType = System.Convert.ToInt32(arr[0]);

                            // Asterisks are removed before the station is parsed, so a value such
                            // as "1200*" is stored as 1200.
                            if (arr[1] != "")
                                currentRs = Convert.ToSingle(arr[1].Replace("*", ""));

                            if (arr[2] != "")
                                currentStation = Convert.ToSingle(arr[2]);
                            if (arr[3] != "")
                                currentNumXs = Convert.ToSingle(arr[3]);
                            if (arr[4] != "")
                                currentMinElevWeir = Convert.ToSingle(arr[4]);

                            xsCount = xsCount + 1;

                            // Type 6 is handled exactly like type 1: no structure label, and bank
                            // rows are written at section end instead of from the BR Banks lines.
                            if (structType == 6)
                                structType = 1;

                            // Types 2 to 5 get fixed labels, and types 1 and 6 get an empty label.
                            switch (structType)
                            {
                                case 1:
                                    structureLabel = "";

                                    break;
                                case 2:
                                    structureLabel = "Culvert";
                                    break;
                                case 3:
                                    structureLabel = "Bridge";
                                    break;
                                case 4:
                                    structureLabel = "MultiOpen";
                                    break;
                                case 5:
                                    structureLabel = "InlineWeir";
                                    break;
                                // Any other code, including 0 from an empty first field, becomes
                                // its own number as text. That makes the label non-empty, so such
                                // a section is handled as a structure.
                                default:
                                    structureLabel = structType.ToString();
                                    break;
                            }

                            // The profile flags are cleared only when a structure section starts.
                            // After a plain section they keep the values left by the last
                            // structure.
                            if (structureLabel != "")
                            {
                                useExpConPierFlag = false;
                                useExpConPierFlagDn = false;
                            }

                            // One CONTROL row per section, holding only river, reach and station.
                            rsControl.AddNew(missing, missing);
                            rsControl.Fields["River"].Value = river;
                            rsControl.Fields["Reach"].Value = reach;
                            rsControl.Fields["rs"].Value = currentRs;
                            rsControl.UpdateBatch(AffectEnum.adAffectCurrent);
                        }
                    }

                    //---- end ser ----//

                    //*** start bridge cord data ***//
                    if (strLine.IndexOf("BEGIN DESCRIPTION:") != -1)
                    {
                        strLine = oFile.ReadLine();
                        progressBar.PerformStep();
                    }


                    // One handler serves three keys. Plain "#Sta/Elev=" is a section profile,
                    // while "BR U #Sta/Elev=" and "BR D #Sta/Elev=" are the upstream and
                    // downstream profiles of a bridge.
                    if (strLine.IndexOf("#Sta/Elev=") != -1)
                    {
                        int prev_iArrayPair = 0;
                        float prev_countGroundElevationData = -9999;
                        float previousMaxElevation = -9999;
                        string dnOrUp = "";
                        // The prefix checks pick the suffix for the struc field and set the
                        // matching flag. A line that contains the key but begins with none of the
                        // three prefixes keeps the count at -9999 and adds no points.
                        if (strLine.Substring(0, 10) == "#Sta/Elev=")
                        {
                            temp = strLine.Substring(10, strLine.Length - 10).Trim();
                            prev_countGroundElevationData = Convert.ToSingle(temp);
                        }
                        else if (strLine.Substring(0, 15) == "BR U #Sta/Elev=")
                        {
                            dnOrUp = "-UP";
                            temp = strLine.Substring(15, strLine.Length - 15).Trim();
                            prev_countGroundElevationData = Convert.ToSingle(temp);
                            useExpConPierFlag = true;
                        }
                        else if (strLine.Substring(0, 15) == "BR D #Sta/Elev=")
                        {
                            dnOrUp = "-DN";
                            temp = strLine.Substring(15, strLine.Length - 15).Trim();
                            prev_countGroundElevationData = Convert.ToSingle(temp);
                            useExpConPierFlagDn = true;
                        }

                        // Five points per line, rounded up. Convert.ToInt32 rounds to the nearest
                        // integer, so a value that was rounded down gets one more line. For 12
                        // points, 2.4 gives 2 and then 3 lines; for 13, 2.6 gives 3 lines; for 10,
                        // exactly 2. A count below 2.5 still reads one line, even when it is 0.
                        float unroundedLineCount = prev_countGroundElevationData / 5;
                        int roundedLineCount = Convert.ToInt32(unroundedLineCount);
                        int newSize = 0;
                        int arrayPair2 = 0;

                        if (roundedLineCount < 1)
                        {
                            newSize = 1;
                        }
                        else if (unroundedLineCount - roundedLineCount > 0)
                        {
                            newSize = roundedLineCount + 1;
                        }
                        else
                        {
                            newSize = roundedLineCount;
                        }

                        elevationsArrayList = new ArrayList();

                        // The point index continues across lines, so the count check in the inner
                        // loop ends reading at the right point even in the middle of the last
                        // line.
                        for (sfd = 1; sfd <= newSize; sfd++)
                        {
                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();
                            // Fields start at columns 0, 16, 32, 48 and 64. The first four are cut
                            // 16 wide, so the line must reach their end. The fifth runs to the end
                            // of the line.
                            for (arrayPair = 0; arrayPair <= 65; arrayPair += 16)
                            {
                                arrayPair2 = arrayPair2 + 1;

                                // Stops as soon as the running point index passes the count, so a
                                // short last line is never cut beyond its data.
                                if (arrayPair2 > prev_countGroundElevationData) break;

                                if (arrayPair < 64)
                                    temp = strLine.Substring(arrayPair, 16);
                                else
                                    temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);

                                // Only the fifth field, cut to the end of the line, can be empty.
                                // An empty field ends this line.
                                if (temp == "")
                                {
                                    break;
                                }

                                // Fields that contain a space are split on spaces. Fields without
                                // one are cut at column 8: the station is the first 8 characters,
                                // the elevation the 8 (or 7 in a short last field) after them.
                                arr = temp.Trim().Split(' ');

                                string strStation;
                                string strElevation;

                                if (arr.Length > 1)
                                {
                                    strStation = arr[0].Trim();
                                    strElevation = arr[arr.Length - 1].Trim();
                                }
                                else if (temp.Length == 16)
                                {
                                    strStation = temp.Substring(0, 8).Trim();
                                    strElevation = temp.Substring(8, 8).Trim();
                                }
                                else
                                {
                                    strStation = temp.Substring(0, 8).Trim();
                                    strElevation = temp.Substring(8, 7).Trim();
                                }

                                float pointStation = Convert.ToSingle(strStation);
                                float pointElevation = Convert.ToSingle(strElevation);

                                // The running maximum starts at -9999 and is only updated as the
                                // points are read.
                                if (pointElevation >= previousMaxElevation)
                                {
                                    previousMaxElevation = pointElevation;
                                }

                                prev_iArrayPair = prev_iArrayPair + 1;
                                // In each point the station goes into x, the elevation into hi,
                                // and the 1-based point number into lo. That number is later
                                // written to the seq column.
                                elevation3DPoint = new Point3();
                                elevation3DPoint.x = pointStation;
                                elevation3DPoint.hi = pointElevation;
                                elevation3DPoint.lo = arrayPair2;

                                elevationsArrayList.Add(elevation3DPoint);
                            }
                        }
                        //write data to database
                        if (!useExpConPierFlagDn && lastStructureLabel != "" && lowChordArrayList.Count > 0)
                        {
                            foreach (Point3 pWeirTemp in lowChordArrayList)
                            {
                                rs.AddNew(missing, missing);
                                rs.Fields["River"].Value = river;
                                rs.Fields["Reach"].Value = reach;
                                rs.Fields["rs"].Value = lastRs;
                                rs.Fields["struc"].Value = lastStructureLabel + "-UP";
                                rs.Fields["Station"].Value = pWeirTemp.x;
                                rs.Fields["Elevation"].Value = pWeirTemp.hi;
                                rs.Fields["seq"].Value = pWeirTemp.lo;
                                rs.UpdateBatch(AffectEnum.adAffectCurrent); // save data into table
                            }
                        }
                        // In the same example, C's own points are written as Culvert-DN at station
                        // 95. This is skipped while reading a BR U profile, and it is never done
                        // when the previous structure is an InlineWeir.
                        if (!useExpConPierFlag && lastStructureLabel != "" && lowChordArrayList.Count > 0 && lastStructureLabel + "-DN" != "InlineWeir-DN")
                        {
                            foreach (Point3 pWeirTemp in elevationsArrayList)
                            {
                                rs.AddNew(missing, missing);
                                rs.Fields["River"].Value = river;
                                rs.Fields["Reach"].Value = reach;
                                rs.Fields["rs"].Value = lastRs;
                                rs.Fields["struc"].Value = lastStructureLabel + "-DN";
                                rs.Fields["Station"].Value = pWeirTemp.x;
                                rs.Fields["Elevation"].Value = pWeirTemp.hi;
                                rs.Fields["seq"].Value = pWeirTemp.lo;
                                rs.UpdateBatch(AffectEnum.adAffectCurrent);
                            }
                        }
                        // Every profile is also written under its own section and label, plus the
                        // -UP or -DN suffix for BR profiles. The one exception is the downstream
                        // profile of an InlineWeir.
                        if (structureLabel + dnOrUp != "InlineWeir-DN")
                        {
                            foreach (Point3 pWeirTemp in elevationsArrayList)
                            {
                                rs.AddNew(missing, missing);
                                rs.Fields["River"].Value = river;
                                rs.Fields["Reach"].Value = reach;
                                rs.Fields["rs"].Value = currentRs;
                                if (dnOrUp == "")
                                {
                                    rs.Fields["struc"].Value = structureLabel;
                                }
                                else
                                {
                                    rs.Fields["struc"].Value = structureLabel + dnOrUp;
                                }
                                rs.Fields["Station"].Value = pWeirTemp.x;
                                rs.Fields["Elevation"].Value = pWeirTemp.hi;
                                rs.Fields["seq"].Value = pWeirTemp.lo;
                                rs.UpdateBatch(AffectEnum.adAffectCurrent);
                            }
                        }
                        // The profile just read becomes the one the next #Sta/Elev line pairs
                        // with.
                        lowChordArrayList = elevationsArrayList;
                    }

                    // The value must hold two comma parts. These stations are used for the
                    // section's bank row, which is written when the next section line arrives.
                    if (strLine.IndexOf("Bank Sta=") != -1)
                    {
                        if (strLine.Substring(0, 9) == "Bank Sta=")
                        {
                            temp = strLine.Substring(9, strLine.Length - 9).Trim();
                            arr = temp.Split(',');
                            currentLeftStation = Convert.ToSingle(arr[0]);
                            currentRightStation = Convert.ToSingle(arr[1]);
                        }
                    }

                    // Key length 11. Only IndexOf is tested, so the key is taken to start the
                    // line. An empty side gives -9999. Split always returns at least one part, but
                    // reading the right bank still needs a comma in the value.
                    if (strLine.IndexOf("BR U Banks=") != -1) //upstream
                    {
                        temp = strLine.Substring(11, strLine.Length - 11).Trim();
                        arr = temp.Split(',');

                        if (arr.Length >= 1)
                        {
                            if (arr[0] != "")
                            {
                                currentLeftStation = Convert.ToSingle(arr[0]);
                            }
                            else
                            {
                                currentLeftStation = -9999;
                            }

                            if (arr[1] != "")
                            {
                                currentRightStation = Convert.ToSingle(arr[1]);
                            }
                            else
                            {
                                currentRightStation = -9999;
                            }
                        }

                        // For structures the upstream bank row is written right away. wroteUp
                        // stops the flush at the next section line from writing it again.
                        if (structType != 1)
                        {
                            wroteUp = true;
                            rsBank.AddNew(missing, missing);
                            rsBank.Fields["River"].Value = river;
                            rsBank.Fields["Reach"].Value = reach;
                            rsBank.Fields["rs"].Value = currentRs;
                            rsBank.Fields["struc"].Value = structureLabel + "-UP";
                            rsBank.Fields["leftstation"].Value = currentLeftStation;
                            rsBank.Fields["rightstation"].Value = currentRightStation;
                            rsBank.Fields["centerstation"].Value = (currentRightStation + currentLeftStation) / 2;
                            rsBank.UpdateBatch(AffectEnum.adAffectCurrent);
                        }
                    }

                    // Downstream counterpart of the BR U handler. It writes the -DN bank row and
                    // sets wroteDown.
                    if (strLine.IndexOf("BR D Banks=") != -1) //downstream
                    {
                        temp = strLine.Substring(11, strLine.Length - 11).Trim();
                        arr = temp.Split(',');

                        if (arr.Length >= 1)
                        {
                            if (arr[0] != "")
                            {
                                currentLeftStation = Convert.ToSingle(arr[0]);
                            }
                            else
                            {
                                currentLeftStation = -9999;
                            }

                            if (arr[1] != "")
                            {
                                currentRightStation = Convert.ToSingle(arr[1]);
                            }
                            else
                            {
                                currentRightStation = -9999;
                            }
                        }

                        if (structType != 1)
                        {
                            wroteDown = true;
                            rsBank.AddNew(missing, missing);
                            rsBank.Fields["River"].Value = river;
                            rsBank.Fields["Reach"].Value = reach;
                            rsBank.Fields["rs"].Value = currentRs;
                            rsBank.Fields["struc"].Value = structureLabel + "-DN";
                            rsBank.Fields["leftstation"].Value = currentLeftStation;
                            rsBank.Fields["rightstation"].Value = currentRightStation;
                            rsBank.Fields["centerstation"].Value = (currentRightStation + currentLeftStation) / 2;
                            rsBank.UpdateBatch(AffectEnum.adAffectCurrent);
                        }
                    }

                    // The key (length 16) gives the number of weir station/elevation pairs that
                    // follow. The lines to read are computed with the same five-per-line rounding
                    // as the profile reader.
                    if (strLine.IndexOf("#Inline Weir SE=") != -1)
                    {
                        if (strLine.Substring(0, 16) == "#Inline Weir SE=")
                        {
                            temp = strLine.Substring(16, strLine.Length - 16).Trim();
                            float prev_countGroundElevationData = Convert.ToSingle(temp);
                            float weirStation = -9999;
                            float weirElevation = -9999;
                            float unroundedLineCount = prev_countGroundElevationData / 5;
                            int roundedLineCount = Convert.ToInt32(unroundedLineCount);
                            int newSize = 0;
                            int arrayPair2 = 0;

                            if (roundedLineCount < 1)
                            {
                                newSize = 1;
                            }
                            else if (unroundedLineCount - roundedLineCount > 0)
                            {
                                newSize = roundedLineCount + 1;
                            }
                            else
                            {
                                newSize = roundedLineCount;
                            }

                            // Unlike the profile reader, a zero count reads no data lines at all.
                            if (prev_countGroundElevationData > 0)
                            {
                                ArrayList lowChordDataList = new ArrayList();
                                for (sfd = 1; sfd <= newSize; sfd++)
                                {
                                    strLine = oFile.ReadLine();
                                    progressBar.PerformStep();
                                    // Offsets 0 to 64 give five pairs per line. Each pair is cut
                                    // from the rest of the line as an 8-character station and the
                                    // 8 characters after it.
                                    for (arrayPair = 0; arrayPair < 72; arrayPair += 16)
                                    {
                                        arrayPair2 = arrayPair2 + 1;
                                        if (arrayPair2 > prev_countGroundElevationData) break;
                                        temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);
                                        if (temp != "")
                                        {
                                            weirStation = Convert.ToSingle(temp.Substring(0, 8));
                                            weirElevation = Convert.ToSingle(temp.Substring(8, 8));
                                            elevation3DPoint = new Point3();
                                            elevation3DPoint.x = weirStation;
                                            elevation3DPoint.hi = weirElevation;
                                            // The weir has a single elevation per station, so the
                                            // same value is stored as both HI and LO.
                                            elevation3DPoint.lo = weirElevation;
                                            lowChordDataList.Add(elevation3DPoint);
                                        }
                                    }
                                }
                                // The weir line is stored twice in ROAD, once as -UP and once as
                                // -DN. Each copy is numbered from 1 in file order.
                                int sequenceCounter = 0;
                                foreach (Point3 pWeirTemp in lowChordDataList)
                                {
                                    sequenceCounter++;
                                    rsRoadDeck.AddNew(missing, missing);
                                    rsRoadDeck.Fields["River"].Value = river;
                                    rsRoadDeck.Fields["Reach"].Value = reach;
                                    rsRoadDeck.Fields["rs"].Value = currentRs;
                                    rsRoadDeck.Fields["struc"].Value = structureLabel + "-UP";
                                    rsRoadDeck.Fields["STATION"].Value = pWeirTemp.x;
                                    rsRoadDeck.Fields["HI"].Value = pWeirTemp.hi;
                                    rsRoadDeck.Fields["LO"].Value = pWeirTemp.lo;
                                    rsRoadDeck.Fields["seq"].Value = sequenceCounter;
                                    rsRoadDeck.UpdateBatch(AffectEnum.adAffectCurrent);

                                }
                                sequenceCounter = 0;
                                foreach (Point3 pWeirTemp in lowChordDataList)
                                {
                                    sequenceCounter++;
                                    rsRoadDeck.AddNew(missing, missing);
                                    rsRoadDeck.Fields["River"].Value = river;
                                    rsRoadDeck.Fields["Reach"].Value = reach;
                                    rsRoadDeck.Fields["rs"].Value = currentRs;
                                    rsRoadDeck.Fields["struc"].Value = structureLabel + "-DN";
                                    rsRoadDeck.Fields["STATION"].Value = pWeirTemp.x;
                                    rsRoadDeck.Fields["HI"].Value = pWeirTemp.hi;
                                    rsRoadDeck.Fields["LO"].Value = pWeirTemp.lo;
                                    rsRoadDeck.Fields["seq"].Value = sequenceCounter;
                                    rsRoadDeck.UpdateBatch(AffectEnum.adAffectCurrent);
                                }
                            }
                        }
                    }

                    // This key is 56 characters long. The values are on the next line.
                    if (strLine.IndexOf("IW Dist,WD,Coef,Skew,MaxSub,Min_El,Is_Ogee,SpillHt,DesHd") != -1)
                    {
                        if (strLine.Substring(0, 56) == "IW Dist,WD,Coef,Skew,MaxSub,Min_El,Is_Ogee,SpillHt,DesHd")
                        {
                            // The value line replaces strLine, so the blocks after this one test
                            // it too.
                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();

                            temp = strLine.Trim();
                            arr = temp.Split(',');
                            float distUpstreamInlineWeir = -9999;
                            float deckwidthInlineWeir = -9999;

                            // The first part is the upstream distance and the second the deck
                            // width. An empty part keeps -9999. At least two parts are needed.
                            if (arr[0].Trim() != "")
                            {
                                distUpstreamInlineWeir = Convert.ToSingle(arr[0]);
                            }
                            if (arr[1].Trim() != "")
                            {
                                deckwidthInlineWeir = Convert.ToSingle(arr[1]);
                            }

                            rsCulvert.AddNew(missing, missing);
                            rsCulvert.Fields["River"].Value = river;
                            rsCulvert.Fields["Reach"].Value = reach;
                            rsCulvert.Fields["rs"].Value = currentRs;
                            // CULVERT rows use the suffixes -Up and -Dn, spelled differently from
                            // the -UP and -DN used in the BANK, GR and ROAD tables.
                            rsCulvert.Fields["struc"].Value = structureLabel + "-Up";
                            rsCulvert.Fields["distup"].Value = distUpstreamInlineWeir;
                            rsCulvert.Fields["deckwidth"].Value = deckwidthInlineWeir;
                            rsCulvert.UpdateBatch(AffectEnum.adAffectCurrent);

                            rsCulvert.AddNew(missing, missing);
                            rsCulvert.Fields["River"].Value = river;
                            rsCulvert.Fields["Reach"].Value = reach;
                            rsCulvert.Fields["rs"].Value = currentRs;
                            rsCulvert.Fields["struc"].Value = structureLabel + "-Dn";
                            rsCulvert.Fields["distup"].Value = distUpstreamInlineWeir;
                            rsCulvert.Fields["deckwidth"].Value = deckwidthInlineWeir;
                            rsCulvert.UpdateBatch(AffectEnum.adAffectCurrent);


                            // For a labelled structure both bank rows are written here from the
                            // current bank stations. The two flags then stop the section-end flush
                            // from repeating them.
                            if (structureLabel != "")
                            {
                                wroteUp = true;
                                rsBank.AddNew(missing, missing);
                                rsBank.Fields["River"].Value = river;
                                rsBank.Fields["Reach"].Value = reach;
                                rsBank.Fields["rs"].Value = currentRs;
                                rsBank.Fields["struc"].Value = structureLabel + "-UP";
                                rsBank.Fields["leftstation"].Value = currentLeftStation;
                                rsBank.Fields["rightstation"].Value = currentRightStation;
                                rsBank.Fields["centerstation"].Value = (currentRightStation + currentLeftStation) / 2;
                                rsBank.UpdateBatch(AffectEnum.adAffectCurrent);

                                wroteDown = true;
                                rsBank.AddNew(missing, missing);
                                rsBank.Fields["River"].Value = river;
                                rsBank.Fields["Reach"].Value = reach;
                                rsBank.Fields["rs"].Value = currentRs;
                                rsBank.Fields["struc"].Value = structureLabel + "-DN";
                                rsBank.Fields["leftstation"].Value = currentLeftStation;
                                rsBank.Fields["rightstation"].Value = currentRightStation;
                                rsBank.Fields["centerstation"].Value = (currentRightStation + currentLeftStation) / 2;
                                rsBank.UpdateBatch(AffectEnum.adAffectCurrent);
                            }
                        }
                    }

                    //*** start culvert cord data ***//
                    if (strLine.IndexOf("Culvert=") != -1)
                    {
                        // A single culvert definition. Its comma value must reach index 15, and
                        // every non-empty part that is read must be numeric or Convert.ToSingle
                        // throws.
                        if (strLine.Substring(0, 8) == "Culvert=")
                        {
                            temp = strLine.Substring(8, strLine.Length - 8).Trim();


                            arr = temp.Split(',');
                            int numberCulvertType = Convert.ToInt32(arr[0]);
                            string culvertTypeStr = "";

                            // Shape codes 1 to 8 map to names. Any other code leaves the shape
                            // empty.
                            switch (numberCulvertType)
                            {
                                case 1:
                                    culvertTypeStr = "Circular";
                                    break;
                                case 2:
                                    culvertTypeStr = "Box";
                                    break;
                                case 3:
                                    culvertTypeStr = "Pipe Arch";
                                    break;
                                case 4:
                                    culvertTypeStr = "Ellipse";
                                    break;
                                case 5:
                                    culvertTypeStr = "Arch";
                                    break;
                                case 6:
                                    culvertTypeStr = "Semi-Circle";
                                    break;
                                case 7:
                                    culvertTypeStr = "Low Arch";
                                    break;
                                case 8:
                                    culvertTypeStr = "High Arch";
                                    break;
                            }

                            float culvertRise = -9999;
                            float culvertSpan = -9999;
                            float culvertLength = -9999;
                            float culvertChart = -9999;
                            float streamElevation = -9999;
                            float streamElevationDn = -9999;
                            float centerStationDn = -9999;
                            float max_ycord = -9999;
                            float culvertUpstreamDistance = -9999;
                            numBarrels = 1;

                            // Parts used: 1 rise, 2 span, 3 length, 7 chart, 9 and 11 upstream and
                            // downstream stream elevations, 10 and 12 upstream and downstream
                            // centerline stations, 15 upstream distance. Each empty part keeps
                            // -9999.
                            if (arr[1].Trim() != "")
                                culvertRise = Convert.ToSingle(arr[1]);
                            if (arr[2].Trim() != "")
                                culvertSpan = Convert.ToSingle(arr[2]);
                            if (arr[3].Trim() != "")
                                culvertLength = Convert.ToSingle(arr[3]);
                            if (arr[4].Trim() != "")
                                Convert.ToSingle(arr[4]);
                            if (arr[5].Trim() != "")
                                Convert.ToSingle(arr[5]);
                            if (arr[6].Trim() != "")
                                Convert.ToSingle(arr[6]);
                            if (arr[7].Trim() != "")
                                culvertChart = Convert.ToSingle(arr[7]);
                            if (arr[8].Trim() != "")
                                Convert.ToSingle(arr[8]);
                            if (arr[9].Trim() != "")
                                streamElevation = Convert.ToSingle(arr[9]);
                            if (arr[10].Trim() != "")
                                max_ycord = Convert.ToSingle(arr[10]);
                            if (arr[11].Trim() != "")
                                streamElevationDn = Convert.ToSingle(arr[11]);
                            if (arr[12].Trim() != "")
                                centerStationDn = Convert.ToSingle(arr[12]);
                            if (arr[14].Trim() != "")
                                Convert.ToSingle(arr[14]);
                            if (arr[15].Trim() != "")
                                culvertUpstreamDistance = Convert.ToSingle(arr[15]);

                            //to get the mannings n of the culvert
                            strLine = oFile.ReadLine();
                            // The line after the culvert definition is always consumed here,
                            // whether or not it is the roughness line. Blocks after this one still
                            // test it for their own keys.
                            progressBar.PerformStep();

                            if (strLine.IndexOf("Culvert Bottom n=") != -1)
                            {
                                temp = strLine.Substring(17, strLine.Length - 17).Trim();
                                if (temp != "")
                                {
                                    float bottomMannings = Convert.ToSingle(temp);
                                }
                            }

                            //to write data to database - upstream
                            rsCulvert.AddNew(missing, missing);
                            rsCulvert.Fields["River"].Value = river;
                            rsCulvert.Fields["Reach"].Value = reach;
                            rsCulvert.Fields["rs"].Value = currentRs;
                            rsCulvert.Fields["struc"].Value = structureLabel + "-Up";
                            // Distance and deck width come from the deck header handler, so they
                            // belong to whichever deck line was read last.
                            rsCulvert.Fields["distup"].Value = prevDistUp;
                            rsCulvert.Fields["deckwidth"].Value = prevDeckWidth;
                            rsCulvert.Fields["Rise"].Value = culvertRise;
                            rsCulvert.Fields["Span"].Value = culvertSpan;
                            rsCulvert.Fields["streamelevation"].Value = streamElevation;
                            rsCulvert.Fields["culvupdist"].Value = culvertUpstreamDistance;
                            rsCulvert.Fields["culvuplength"].Value = culvertLength;
                            // The upstream row uses part 10 as its centerline station, and the
                            // downstream row below uses parts 11 and 12.
                            rsCulvert.Fields["centerlinestation"].Value = max_ycord;
                            rsCulvert.Fields["culvertshape"].Value = culvertTypeStr;
                            rsCulvert.Fields["culvertchart"].Value = culvertChart;
                            rsCulvert.Fields["numBarrels"].Value = numBarrels;
                            rsCulvert.UpdateBatch(AffectEnum.adAffectCurrent);

                            //to write data to database - downstream
                            rsCulvert.AddNew(missing, missing);
                            rsCulvert.Fields["River"].Value = river;
                            rsCulvert.Fields["Reach"].Value = reach;
                            rsCulvert.Fields["rs"].Value = currentRs;
                            rsCulvert.Fields["struc"].Value = structureLabel + "-Dn";
                            rsCulvert.Fields["distup"].Value = prevDistUp;
                            rsCulvert.Fields["deckwidth"].Value = prevDeckWidth;
                            rsCulvert.Fields["Rise"].Value = culvertRise;
                            rsCulvert.Fields["Span"].Value = culvertSpan;
                            rsCulvert.Fields["streamelevation"].Value = streamElevationDn;
                            rsCulvert.Fields["culvupdist"].Value = culvertUpstreamDistance;
                            rsCulvert.Fields["culvuplength"].Value = culvertLength;
                            rsCulvert.Fields["centerlinestation"].Value = centerStationDn;
                            rsCulvert.Fields["culvertshape"].Value = culvertTypeStr;
                            rsCulvert.Fields["culvertchart"].Value = culvertChart;
                            rsCulvert.Fields["numBarrels"].Value = numBarrels;
                            rsCulvert.UpdateBatch(AffectEnum.adAffectCurrent);

                        }
                    }

                    //*** start multiple box culvert cord data ***//
                    if (strLine.IndexOf("Multiple Barrel Culv=") != -1)
                    {
                        // The multiple-barrel form (key length 21) uses the same first fields as
                        // "Culvert=". Part 10 is an invert elevation, part 11 is the number of
                        // station/elevation points that follow, and part 14 is the upstream
                        // distance. The value must reach index 14.
                        if (strLine.Substring(0, 21) == "Multiple Barrel Culv=")
                        {
                            temp = strLine.Substring(21, strLine.Length - 21).Trim();

                            arr = temp.Split(',');
                            int numberCulvertType = Convert.ToInt32(arr[0]);
                            string culvertTypeStr = "";

                            switch (numberCulvertType)
                            {
                                case 1:
                                    culvertTypeStr = "Circular";
                                    break;
                                case 2:
                                    culvertTypeStr = "Box";
                                    break;
                                case 3:
                                    culvertTypeStr = "Pipe Arch";
                                    break;
                                case 4:
                                    culvertTypeStr = "Ellipse";
                                    break;
                                case 5:
                                    culvertTypeStr = "Arch";
                                    break;
                                case 6:
                                    culvertTypeStr = "Semi-Circle";
                                    break;
                                case 7:
                                    culvertTypeStr = "Low Arch";
                                    break;
                                case 8:
                                    culvertTypeStr = "High Arch";
                                    break;
                            }

                            float culvertRise = -9999;
                            float culvertSpan = -9999;
                            float culvertLength = -9999;
                            float culvertInvertElev = -9999;
                            float culvertChart = -9999;
                            float streamElevation = -9999;
                            float culvertUpstreamDistance = -9999;
                            // These are reset for every multiple-barrel line. The -99999 start
                            // values are below any real station or elevation, so the maximum
                            // search below always replaces them once points exist.
                            currentConveyance = -999;
                            currentCenter = -99999;
                            currentBridgeWidth = -99999;
                            numBarrels = 1;

                            if (arr[1].Trim() != "")
                                culvertRise = Convert.ToSingle(arr[1]);
                            if (arr[2].Trim() != "")
                                culvertSpan = Convert.ToSingle(arr[2]);
                            if (arr[3].Trim() != "")
                                culvertLength = Convert.ToSingle(arr[3]);
                            if (arr[4].Trim() != "")
                                Convert.ToSingle(arr[4]);
                            if (arr[5].Trim() != "")
                                Convert.ToSingle(arr[5]);
                            if (arr[6].Trim() != "")
                                Convert.ToSingle(arr[6]);
                            if (arr[7].Trim() != "")
                                culvertChart = Convert.ToSingle(arr[7]);
                            if (arr[8].Trim() != "")
                                Convert.ToSingle(arr[8]);
                            if (arr[9].Trim() != "")
                                streamElevation = Convert.ToSingle(arr[9]);
                            if (arr[10].Trim() != "")
                                culvertInvertElev = Convert.ToSingle(arr[10]);
                            if (arr[13].Trim() != "")
                                Convert.ToSingle(arr[13]);
                            if (arr[14].Trim() != "")
                                culvertUpstreamDistance = Convert.ToSingle(arr[14]);
                            if (arr[11].Trim() != "")
                                currentConveyance = Convert.ToSingle(arr[11]);

                            // Point lines are read only for a positive count. With no points,
                            // neither the point lines nor the roughness line are consumed, and
                            // both centerline fields keep -99999.
                            if (currentConveyance > 0)
                            {
                                int convLines = Convert.ToInt32(currentConveyance);
                                float unroundedLineCount = currentConveyance / 5;
                                int roundedLineCount = Convert.ToInt32(unroundedLineCount);
                                int newSize = 0;
                                int arrayPair2 = 0;
                                // Both arrays have one slot per point. Slots whose field is empty
                                // keep 0 and still take part in the maximum search.
                                float[] stations = new float[convLines];
                                float[] elevations = new float[convLines];
                                float stationtmp = -9999;
                                float elevationtmp = -9999;

                                if (roundedLineCount < 1)
                                {
                                    newSize = 1;
                                }
                                else if (unroundedLineCount - roundedLineCount > 0)
                                {
                                    newSize = roundedLineCount + 1;
                                }
                                else
                                {
                                    newSize = roundedLineCount;
                                }
                                if (newSize > 0)
                                {
                                    for (sfd = 1; sfd <= newSize; sfd++)
                                    {
                                        strLine = oFile.ReadLine();
                                        progressBar.PerformStep();

                                        // Five pairs per line, each an 8-character station and the
                                        // 8 characters after it. The running point index picks the
                                        // array slot, so points carry over correctly from one line
                                        // to the next.
                                        for (arrayPair = 0; arrayPair < 72; arrayPair += 16)
                                        {
                                            arrayPair2 = arrayPair2 + 1;

                                            if (arrayPair2 > currentConveyance) break;

                                            temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);

                                            if (temp != "")
                                            {
                                                stationtmp = Convert.ToSingle(temp.Substring(0, 8));
                                                elevationtmp = Convert.ToSingle(temp.Substring(8, 8));
                                                stations[arrayPair2 - 1] = stationtmp;
                                                elevations[arrayPair2 - 1] = elevationtmp;
                                            }
                                        }
                                    }

                                    // to read the mannings n of the culvert
                                    strLine = oFile.ReadLine();
                                    progressBar.PerformStep();

                                    if (strLine.IndexOf("Culvert Bottom n=") != -1)
                                    {
                                        temp = strLine.Substring(17, strLine.Length - 17).Trim();
                                        if (temp != "")
                                        {
                                            float culvertMannings = Convert.ToSingle(temp);
                                        }
                                    }

                                    // maximum station and elevation of the culvert points
                                    for (arrayPair = 0; arrayPair < convLines; arrayPair++)
                                    {
                                        // Finds the largest station and the largest elevation.
                                        // Example: stations 0, 6, 12 with elevations 101.5, 98,
                                        // 101.5 give a currentCenter of 12 and a
                                        // currentBridgeWidth of 101.5.
                                        if (stations[arrayPair] > currentCenter)
                                            currentCenter = stations[arrayPair];

                                        if (elevations[arrayPair] > currentBridgeWidth)
                                            currentBridgeWidth = elevations[arrayPair];
                                    }

                                }
                            }


                            //to write data to database - upstream
                            rsCulvert.AddNew(missing, missing);
                            rsCulvert.Fields["River"].Value = river;
                            rsCulvert.Fields["Reach"].Value = reach;
                            rsCulvert.Fields["rs"].Value = currentRs;
                            rsCulvert.Fields["struc"].Value = structureLabel + "-Up";
                            rsCulvert.Fields["distup"].Value = prevDistUp;
                            rsCulvert.Fields["deckwidth"].Value = prevDeckWidth;
                            rsCulvert.Fields["Rise"].Value = culvertRise;
                            rsCulvert.Fields["Span"].Value = culvertSpan;
                            rsCulvert.Fields["streamelevation"].Value = streamElevation;
                            rsCulvert.Fields["culvupdist"].Value = culvertUpstreamDistance;
                            rsCulvert.Fields["culvuplength"].Value = culvertLength;
                            // The upstream row stores the largest station as its centerline
                            // station.
                            rsCulvert.Fields["centerlinestation"].Value = currentCenter;
                            rsCulvert.Fields["culvertshape"].Value = culvertTypeStr;
                            rsCulvert.Fields["culvertchart"].Value = culvertChart;
                            rsCulvert.Fields["numBarrels"].Value = numBarrels;
                            rsCulvert.UpdateBatch(AffectEnum.adAffectCurrent);

                            //to write data to database - downstream
                            rsCulvert.AddNew(missing, missing);
                            rsCulvert.Fields["River"].Value = river;
                            rsCulvert.Fields["Reach"].Value = reach;
                            rsCulvert.Fields["rs"].Value = currentRs;
                            rsCulvert.Fields["struc"].Value = structureLabel + "-Dn";
                            rsCulvert.Fields["distup"].Value = prevDistUp;
                            rsCulvert.Fields["deckwidth"].Value = prevDeckWidth;
                            rsCulvert.Fields["Rise"].Value = culvertRise;
                            rsCulvert.Fields["Span"].Value = culvertSpan;
                            // The downstream row stores the invert elevation (part 10) as its
                            // stream elevation and the largest point elevation as its centerline
                            // station.
                            rsCulvert.Fields["streamelevation"].Value = culvertInvertElev;
                            rsCulvert.Fields["culvupdist"].Value = culvertUpstreamDistance;
                            rsCulvert.Fields["centerlinestation"].Value = currentBridgeWidth;
                            rsCulvert.Fields["culvuplength"].Value = culvertLength;
                            rsCulvert.Fields["culvertshape"].Value = culvertTypeStr;
                            rsCulvert.Fields["culvertchart"].Value = culvertChart;
                            rsCulvert.Fields["numBarrels"].Value = numBarrels;
                            rsCulvert.UpdateBatch(AffectEnum.adAffectCurrent);
                            
                        }
                    }

                    //---- end of multiple box culvert cord data ----/

                    if (strLine.IndexOf("BC Mult=") != -1)
                    {
                        // Each "BC Mult=" line adds one MULTIOPEN row for an opening of the
                        // current section. Its first five comma parts are the type and four
                        // stagnation stations, and all must be numeric.
                        if (strLine.Substring(0, 8) == "BC Mult=")
                        {
                            temp = strLine.Substring(8, strLine.Length - 8).Trim();

                            arr = temp.Split(',');
                            // Convert.ToUInt16 throws on a negative type or one above 65535.
                            int openingTypeNumber = Convert.ToUInt16(arr[0]);
                            string openingTypeStr = "";
                            float leftStagnationUpstream = Convert.ToSingle(arr[1]);
                            float rightStagnationUpstream = Convert.ToSingle(arr[2]);
                            float leftStagnationDownstream = Convert.ToSingle(arr[3]);
                            float rightStagnationDownstream = Convert.ToSingle(arr[4]);


                            switch (openingTypeNumber)
                            {
                                // The first type-1 opening in a section is named "Left Conv" and
                                // any later one "Right Conv". For example, types 1, 3, 3, 1 in one
                                // section give "Left Conv", "Bridge #1", "Bridge #2", "Right
                                // Conv".
                                case 1: //left or right conv #
                                    bridgeControl = bridgeControl + 1;
                                    if (bridgeControl == 1)
                                    {
                                        openingTypeStr = "Left Conv";
                                    }
                                    else
                                    {
                                        openingTypeStr = "Right Conv";
                                    }
                                    break;
                                // Culvert groups and bridges are numbered separately within the
                                // section, from 1 upward.
                                case 2: //culv group #
                                    culvCount = culvCount + 1;
                                    openingTypeStr = "Culv Group#" + Convert.ToString(culvCount).Trim();
                                    break;
                                case 3: //bridge #
                                    bridgeCount = bridgeCount + 1;
                                    openingTypeStr = "Bridge #" + Convert.ToString(bridgeCount).Trim();
                                    break;
                                default:
                                    openingTypeStr = Convert.ToString(openingTypeNumber);
                                    break;
                            }

                            rsMultiOpen.AddNew(missing, missing);
                            rsMultiOpen.Fields["River"].Value = river;
                            rsMultiOpen.Fields["Reach"].Value = reach;
                            rsMultiOpen.Fields["RS"].Value = currentRs;
                            // Single quotes are removed from the name before it is stored.
                            rsMultiOpen.Fields["openType"].Value = openingTypeStr.Replace("'", "");
                            // The group column is filled only for bridge and culvert group
                            // openings. It holds the same running number that appears in the name.
                            if (openingTypeStr.IndexOf("Bridge #") != -1)
                            {
                                rsMultiOpen.Fields["group"].Value = bridgeCount;

                            }
                            else if (openingTypeStr.IndexOf("Culv Group#") != -1)
                            {
                                rsMultiOpen.Fields["group"].Value = culvCount;
                            }
                            rsMultiOpen.Fields["leftStagnUp"].Value = leftStagnationUpstream;
                            rsMultiOpen.Fields["rightStagnUp"].Value = rightStagnationUpstream;
                            rsMultiOpen.Fields["leftStagnDn"].Value = leftStagnationDownstream;
                            rsMultiOpen.Fields["rightStagnDn"].Value = rightStagnationDownstream;
                            rsMultiOpen.UpdateBatch(AffectEnum.adAffectCurrent);
                        }//end of multiple barrels
                    }


                    if (strLine.IndexOf("Vertical n Elevations=") != -1)
                    {
                        // Key length 22. The count says how many 8-character values follow on the
                        // next line, which this block consumes.
                        if (strLine.Substring(0, 22) == "Vertical n Elevations=")
                        {
                            temp = strLine.Substring(22, strLine.Length - 22).Trim();
                            int nManningCount = Convert.ToInt32(temp);
                            float[] mannings = new float[nManningCount];

                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();

                            eraCount = 0;


                            // Offsets 0 to 72 give at most ten values. The line must reach the end
                            // of each value that is read.
                            for (arrayPair = 0; arrayPair <= 9 * 8; arrayPair += 8)
                            {
                                eraCount = eraCount + 1;

                                if (eraCount > nManningCount) break;

                                temp = strLine.Substring(arrayPair, 8);

                                if (temp == "") break;

                                mannings[eraCount - 1] = Convert.ToSingle(temp.Trim());
                            }
                        }
                    }

                    if (strLine.IndexOf("Exp/Cntr=") != -1)
                    {
                        // The value must hold two numeric comma parts. The section's bank row is
                        // written as soon as this line is read.
                        if (strLine.Substring(0, 9) == "Exp/Cntr=")
                        {
                            temp = strLine.Substring(9, strLine.Length - 9).Trim();
                            arr = temp.Split(',');

                            float expansionCoefficient = Convert.ToSingle(arr[0]);
                            float contractionCoefficient = Convert.ToSingle(arr[1]);

                            // Both flags are set, so a structure's section-end flush writes
                            // neither an -UP nor a -DN row after this single row. The row always
                            // carries the bare label with no suffix.
                            wroteUp = true;
                            wroteDown = true;
                            rsBank.AddNew(missing, missing);
                            rsBank.Fields["River"].Value = river;
                            rsBank.Fields["Reach"].Value = reach;
                            rsBank.Fields["rs"].Value = currentRs;
                            rsBank.Fields["struc"].Value = structureLabel;
                            rsBank.Fields["leftstation"].Value = currentLeftStation;
                            rsBank.Fields["rightstation"].Value = currentRightStation;
                            rsBank.Fields["centerstation"].Value = (currentRightStation + currentLeftStation) / 2;
                            rsBank.UpdateBatch(AffectEnum.adAffectCurrent);
                        }
                    }

                    // Counts coefficient lines, starting again at each "Bridge Culvert-" line. The
                    // value must split into at least 11 comma parts, and the non-empty ones that
                    // are read must be numeric.
                    if (strLine.IndexOf("BR Coef=") != -1)
                    {
                        controlCount = controlCount + 1;
                        temp = strLine.Substring(8, strLine.Length - 8).Trim();

                        arr = temp.Split(',');
                        float bridgeExpansion = -9999;

                        if (arr[3].Trim() != "")
                            bridgeExpansion = Convert.ToSingle(arr[3]);
                        if (arr[6].Trim() != "")
                            Convert.ToSingle(arr[6]);
                        if (arr[7].Trim() != "")
                            Convert.ToSingle(arr[7]);
                        if (arr[8].Trim() != "")
                            Convert.ToSingle(arr[8]);
                        if (arr[9].Trim() != "")
                            Convert.ToSingle(arr[9]);
                        if (arr[10].Trim() != "")
                            Convert.ToSingle(arr[10]);
                    }

                    if (strLine.IndexOf("Bridge Culvert-") != -1)
                    {
                        // Resets the coefficient line counter for the structure that follows.
                        if (strLine.Substring(0, 15) == "Bridge Culvert-")
                        {
                            controlCount = 0;
                            temp = strLine.Substring(15, strLine.Length - 15).Trim();

                            arr = temp.Split(',');
                        }
                    }

                    // The deck header's values are on the next line. After them come three blocks
                    // of upstream lines (stations, high chords, low chords) and then three of
                    // downstream lines, all consumed here.
                    if (strLine.IndexOf("Deck Dist Width WeirC Skew NumUp NumDn MinLoCord MaxHiCord MaxSubmerge Is_Ogee") != -1)
                    {
                        strLine = oFile.ReadLine();
                        progressBar.PerformStep();

                        arr = strLine.Split(',');
                        prevDistUp = -9999;
                        prevDeckWidth = -9999;
                        dnPointCount = -9999;
                        int numUpPoints = -9999;
                        int numDnPoints = -9999;


                        // Parts used: 0 upstream distance, 1 deck width, 4 and 5 upstream and
                        // downstream point counts. The value must reach index 13.
                        if (arr[0].Trim() != "")
                        {
                            prevDistUp = Convert.ToSingle(arr[0]);
                        }
                        if (arr[1].Trim() != "")
                        {
                            prevDeckWidth = Convert.ToSingle(arr[1]);
                        }
                        if (arr[2].Trim() != "")
                        {
                            Convert.ToSingle(arr[2]);
                        }
                        if (arr[3].Trim() != "")
                        {
                            Convert.ToSingle(arr[3]);
                        }
                        if (arr[4].Trim() != "")
                        {
                            numUpPoints = Convert.ToInt32(arr[4]);
                        }
                        // Both point counts are converted here even when blank, so both must be
                        // present and be integers.
                        float upPointCount = Convert.ToInt32(arr[4]);
                        if (arr[5].Trim() != "")
                        {
                            numDnPoints = Convert.ToInt32(arr[5]);
                        }
                        dnPointCount = Convert.ToInt32(arr[5]);

                        if (arr[6].Trim() != "")
                        {
                            Convert.ToSingle(arr[6]);
                        }
                        if (arr[7].Trim() != "")
                        {
                            Convert.ToSingle(arr[7]);
                        }
                        if (arr[8].Trim() != "")
                        {
                            Convert.ToSingle(arr[8]);
                        }
                        if (arr[9].Trim() != "")
                        {
                            Convert.ToSingle(arr[9]);
                        }
                        if (arr[10].Trim() != "")
                        {
                            Convert.ToSingle(arr[10]);
                        }
                        if (arr[11].Trim() != "")
                        {
                            Convert.ToSingle(arr[11]);
                        }
                        if (arr[12].Trim() != "")
                        {
                            Convert.ToSingle(arr[12]);
                        }
                        if (arr[13].Trim() != "")
                        {
                            Convert.ToSingle(arr[13]);
                        }

                        currentStation = prevDeckWidth;
                        currentMinElevWeir = prevDeckWidth;
                        currentNumXs = prevDeckWidth;

                        // Culvert structures get their CULVERT rows from the "Culvert=" handler,
                        // which reuses this distance and width. Here rows are written only for
                        // other labels.
                        if (structureLabel != "Culvert")
                        {
                            rsCulvert.AddNew(missing, missing);
                            rsCulvert.Fields["River"].Value = river;
                            rsCulvert.Fields["Reach"].Value = reach;
                            rsCulvert.Fields["rs"].Value = currentRs;
                            rsCulvert.Fields["struc"].Value = structureLabel + "-Up";
                            rsCulvert.Fields["distup"].Value = prevDistUp;
                            rsCulvert.Fields["deckwidth"].Value = prevDeckWidth;
                            rsCulvert.UpdateBatch(AffectEnum.adAffectCurrent);

                            rsCulvert.AddNew(missing, missing);
                            rsCulvert.Fields["River"].Value = river;
                            rsCulvert.Fields["Reach"].Value = reach;
                            rsCulvert.Fields["rs"].Value = currentRs;
                            rsCulvert.Fields["struc"].Value = structureLabel + "-Dn";
                            rsCulvert.Fields["distup"].Value = prevDistUp;
                            rsCulvert.Fields["deckwidth"].Value = prevDeckWidth;
                            rsCulvert.UpdateBatch(AffectEnum.adAffectCurrent);
                        }

                        // Arrays are sized by the point counts. Values that are never read stay 0.
                        float[] stationUp = new float[numUpPoints];
                        float[] hiUp = new float[numUpPoints];
                        float[] loUp = new float[numUpPoints];

                        float[] stationDn = new float[numDnPoints];
                        float[] hiDn = new float[numDnPoints];
                        float[] loDn = new float[numDnPoints];

                        string valueStation = "";
                        float parsedStation = 0;

                        string valueHi = "";
                        float parsedHi = 0;

                        string valueLo = "";
                        float parsedLo = 0;

                        int myInt = 0;
                        // Ten values per line, rounded up the same way as the profile reader. For
                        // 23 points, 2.3 gives 2 and then 3 lines per block, so 9 upstream lines.
                        // For 7 points, 0.7 rounds to 1, giving 1 line. A count of 0 still reads
                        // one line per block.
                        float unroundedLineCount = upPointCount / 10F;
                        int roundedLineCount = Convert.ToInt32(unroundedLineCount);
                        int newSize = 0;
                        int arrayPair2 = 0;

                        if (roundedLineCount < 1)
                        {
                            newSize = 1;
                        }
                        else if (unroundedLineCount - roundedLineCount > 0)
                        {
                            newSize = roundedLineCount + 1;
                        }
                        else
                        {
                            newSize = roundedLineCount;
                        }

                        valueStation = "";
                        parsedStation = -9999;

                        // The same line count is used for all three upstream blocks, which are
                        // read one after another.
                        for (sfd = 1; sfd <= newSize; sfd++) // read upstream station data
                        {
                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();
                            // Offsets 0 to 80 give eleven positions. On a full 80-character line
                            // the eleventh is an empty string, so only ten values are taken from
                            // each line.
                            for (arrayPair = 0; arrayPair <= 80; arrayPair += 8)
                            {
                                arrayPair2 = arrayPair2 + 1;
                                if (arrayPair2 > numUpPoints) break;

                                // Near the end of a short line the cut takes what is left. The cut
                                // value is then read 8 characters wide, so a final field shorter
                                // than 8 characters throws.
                                if (arrayPair + 8 <= strLine.Length)
                                    temp = strLine.Substring(arrayPair, 8);
                                else
                                    temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);

                                // The index is stepped back so the next line continues with the
                                // same point number.
                                if (temp == "")
                                {
                                    arrayPair2 = arrayPair2 - 1;
                                    break;

                                }

                                // A blank station keeps the value parsed before it, or -9999 at
                                // the start of the block.
                                valueStation = temp.Substring(0, 8).Trim();
                                if (valueStation != "")
                                {
                                    parsedStation = Convert.ToSingle(valueStation);
                                }
                                stationUp[arrayPair2 - 1] = parsedStation;
                            }

                        }
                        arrayPair2 = 0;
                        valueHi = "";
                        parsedHi = -9999;
                        for (sfd = 1; sfd <= newSize; sfd++) // read upstream hi chord data
                        {
                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();
                            for (arrayPair = 0; arrayPair <= 80; arrayPair += 8)
                            {
                                arrayPair2 = arrayPair2 + 1;
                                if (arrayPair2 > numUpPoints) break;

                                if (arrayPair + 8 <= strLine.Length)
                                    temp = strLine.Substring(arrayPair, 8);
                                else
                                    temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);

                                if (temp == "")
                                {
                                    arrayPair2 = arrayPair2 - 1;
                                    break;
                                }

                                // Unlike stations, a blank high chord is stored as -9999 rather
                                // than repeating the previous value.
                                parsedHi = -9999;
                                valueHi = temp.Substring(0, 8).Trim();
                                if (valueHi.Trim() != "")
                                {
                                    parsedHi = Convert.ToSingle(valueHi);
                                }
                                hiUp[arrayPair2 - 1] = parsedHi;
                            }
                        }
                        arrayPair2 = 0;
                        valueLo = "";
                        parsedLo = -9999;
                        for (sfd = 1; sfd <= newSize; sfd++) // read upstream low chord data
                        {
                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();
                            for (arrayPair = 0; arrayPair <= 80; arrayPair += 8)
                            {
                                arrayPair2 = arrayPair2 + 1;
                                if (arrayPair2 > numUpPoints) break;

                                if (arrayPair + 8 <= strLine.Length)
                                    temp = strLine.Substring(arrayPair, 8);
                                else
                                    temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);

                                if (temp == "")
                                {
                                    arrayPair2 = arrayPair2 - 1;
                                    break;
                                }

                                // Blank low chords are stored as -9999 as well.
                                parsedLo = -9999;
                                valueLo = temp.Substring(0, 8).Trim();
                                if (valueLo.Trim() != "")
                                {
                                    parsedLo = Convert.ToSingle(valueLo);
                                }
                                loUp[arrayPair2 - 1] = parsedLo;
                            }
                        }

                        // read downstream stations data
                        unroundedLineCount = dnPointCount / 10F;
                        // The downstream line count comes from the downstream point count, and all
                        // three downstream blocks use it.
                        roundedLineCount = Convert.ToInt32(unroundedLineCount);
                        newSize = 0;
                        arrayPair2 = 0;
                        valueStation = "";
                        parsedStation = -9999;
                        if (roundedLineCount < 1)
                        {
                            newSize = 1;
                        }
                        else if (unroundedLineCount - roundedLineCount > 0)
                        {
                            newSize = roundedLineCount + 1;
                        }
                        else
                        {
                            newSize = roundedLineCount;
                        }

                        for (sfd = 1; sfd <= newSize; sfd++)
                        {
                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();
                            for (arrayPair = 0; arrayPair <= 80; arrayPair += 8)
                            {
                                arrayPair2 = arrayPair2 + 1;
                                if (arrayPair2 > numDnPoints) break;

                                if (arrayPair + 8 <= strLine.Length)
                                    temp = strLine.Substring(arrayPair, 8);
                                else
                                    temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);

                                if (temp == "")
                                {
                                    arrayPair2 = arrayPair2 - 1;
                                    break;
                                }

                                valueStation = temp.Substring(0, 8).Trim();
                                if (valueStation != "")
                                {
                                    parsedStation = Convert.ToSingle(valueStation);
                                }
                                // As upstream, a blank downstream station repeats the station
                                // before it.
                                stationDn[arrayPair2 - 1] = parsedStation;
                            }

                        }
                        arrayPair2 = 0;
                        valueHi = "";
                        parsedHi = -9999;
                        for (sfd = 1; sfd <= newSize; sfd++) //read downstream hi chord data
                        {
                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();
                            for (arrayPair = 0; arrayPair <= 80; arrayPair += 8)
                            {
                                arrayPair2 = arrayPair2 + 1;
                                if (arrayPair2 > numDnPoints) break;

                                if (arrayPair + 8 <= strLine.Length)
                                    temp = strLine.Substring(arrayPair, 8);
                                else
                                    temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);

                                if (temp == "")
                                {
                                    arrayPair2 = arrayPair2 - 1;
                                    break;
                                }

                                parsedHi = -9999;
                                valueHi = temp.Substring(0, 8).Trim();
                                if (valueHi.Trim() != "")
                                {
                                    parsedHi = Convert.ToSingle(valueHi);
                                }
                                hiDn[arrayPair2 - 1] = parsedHi;
                            }
                        }
                        arrayPair2 = 0;
                        valueLo = "";
                        parsedLo = -9999;
                        for (sfd = 1; sfd <= newSize; sfd++) // read downstream low chord data
                        {
                            strLine = oFile.ReadLine();
                            progressBar.PerformStep();
                            for (arrayPair = 0; arrayPair <= 80; arrayPair += 8)
                            {
                                arrayPair2 = arrayPair2 + 1;
                                if (arrayPair2 > numDnPoints) break;

                                if (arrayPair + 8 <= strLine.Length)
                                    temp = strLine.Substring(arrayPair, 8);
                                else
                                    temp = strLine.Substring(arrayPair, strLine.Length - arrayPair);

                                if (temp == "")
                                {
                                    arrayPair2 = arrayPair2 - 1;
                                    break;
                                }

                                parsedLo = -9999;
                                valueLo = temp.Substring(0, 8).Trim();
                                if (valueLo.Trim() != "")
                                {
                                    parsedLo = Convert.ToSingle(valueLo);
                                }
                                loDn[arrayPair2 - 1] = parsedLo;
                            }
                        }

                        // One ROAD row per upstream point, with -UP appended to the label and seq
                        // numbered from 1.
                        for (myInt = 0; myInt < numUpPoints; myInt++)
                        {
                            rsRoadDeck.AddNew(missing, missing);
                            rsRoadDeck.Fields["River"].Value = river;
                            rsRoadDeck.Fields["Reach"].Value = reach;
                            rsRoadDeck.Fields["rs"].Value = currentRs;
                            rsRoadDeck.Fields["struc"].Value = structureLabel + "-UP";
                            rsRoadDeck.Fields["STATION"].Value = stationUp[myInt];
                            rsRoadDeck.Fields["HI"].Value = hiUp[myInt];
                            rsRoadDeck.Fields["LO"].Value = loUp[myInt];
                            rsRoadDeck.Fields["seq"].Value = myInt + 1;
                            rsRoadDeck.UpdateBatch(AffectEnum.adAffectCurrent);
                        }

                        // The downstream points follow as -DN rows, again numbered from 1.
                        for (myInt = 0; myInt < numDnPoints; myInt++)
                        {
                            rsRoadDeck.AddNew(missing, missing);
                            rsRoadDeck.Fields["River"].Value = river;
                            rsRoadDeck.Fields["Reach"].Value = reach;
                            rsRoadDeck.Fields["rs"].Value = currentRs;
                            rsRoadDeck.Fields["struc"].Value = structureLabel + "-DN";
                            rsRoadDeck.Fields["STATION"].Value = stationDn[myInt];
                            rsRoadDeck.Fields["HI"].Value = hiDn[myInt];
                            rsRoadDeck.Fields["LO"].Value = loDn[myInt];
                            rsRoadDeck.Fields["seq"].Value = myInt + 1;


                            rsRoadDeck.UpdateBatch(AffectEnum.adAffectCurrent);
                        }
                    }
                }
                // Reached only after the file is fully read. The reader is closed before the
                // recordsets and the connection.
                oFile.Close();
                oFile = null;

                rsBank.Close();
                rs.Close();
                rsCulvert.Close();
                rsRoadDeck.Close();
                rsMultiOpen.Close();
                rsInlineWeir.Close();
                rsJunction.Close();
                rsLateralWeir.Close();
                myConnection.Close();

                rsBank = null;
                rs = null;
                rsCulvert = null;
                rsRoadDeck = null;
                rsMultiOpen = null;
                rsInlineWeir = null;
                rsJunction = null;
                rsLateralWeir = null;
                myConnection = null;

                // True means the whole file was parsed without an exception.
                return true;
            }
            catch (Exception ex)
            {
                // The error path closes the file and the connection (if it was opened) and drops
                // references. Rows already sent by UpdateBatch stay in the database.
                if (oFile != null) oFile.Close();
                try { myConnection.Close(); } catch (Exception) { }
                rsBank = null;
                rs = null;
                rsCulvert = null;
                rsRoadDeck = null;
                rsMultiOpen = null;
                rsInlineWeir = null;
                rsJunction = null;
                rsLateralWeir = null;
                myConnection = null;

                // The error is shown with the tag "readgeometryfile", and false tells the caller
                // the import stopped partway.
                Program.ShowErrorMessage(ex, "readgeometryfile");
                return false;
            }
        }

    }
}
