/*
 * Builds the [working] table in a Jet database from HEC-RAS results and then splits its station
 * range into plot panels. PostDataProcess_CreateWorkingTable copies the profile columns of
 * [waterelevation] into a fresh [working] table, labels rows from [lateralweir] and [master],
 * fills missing structure chords from [road], writes one default [workheader] row and empties
 * [panel]. ComputePanels runs afterwards: it reads [working] and the scales in [workheader] and
 * writes one [panel] row per page-width slice of the channel. Clearing [panel] in the first method
 * is what makes the next ComputePanels call rebuild the panels instead of keeping the old ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ADODB;


namespace RASPLOT
{
    public static partial class ExtractHecRasProgram
    {
        /// <summary>
        /// Returns true when every step ran and false after any exception, which is shown to the
        /// user. It needs the [waterelevation], [lateralweir], [road], [workheader], [master] and
        /// [panel] tables in the file at dbPath, and it reads the class member nProfiles to know
        /// how many Prof columns to copy.
        /// </summary>
        public static bool PostDataProcess_CreateWorkingTable(string dbPath)
        {
            string sql = "";
            // Jet 4.0 OLE DB provider, so dbPath must point to an Access .mdb file.
            string aCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
            object Missing = System.Reflection.Missing.Value;
            object ra;

            ADODB.Connection con = new ADODB.ConnectionClass();
            try
            {
                con.Open(aCon, "", "", 0);
                ADODB.Recordset rs = new ADODB.RecordsetClass();
                ADODB.Recordset rsRoad = new ADODB.RecordsetClass();
                ADODB.Recordset rsW = new ADODB.RecordsetClass();
                ADODB.Recordset rsLateralWeir = new ADODB.RecordsetClass();
                ADODB.Recordset rsMaster = new ADODB.RecordsetClass();
                ADODB.Recordset schema = new ADODB.RecordsetClass();
                // Table names are compared in upper case, so an existing table named Working or
                // WORKING is found and dropped; SELECT INTO below fails if the target table
                // already exists.
                schema = con.OpenSchema(ADODB.SchemaEnum.adSchemaTables, Missing, Missing);
                bool workingFlag = false;
                if ((!schema.EOF) && (!schema.BOF))
                {
                    schema.MoveFirst();
                    while (!schema.EOF)
                    {
                        if (schema.Fields["TABLE_NAME"].Value.ToString().ToUpper() == "WORKING")
                        {
                            workingFlag = true;
                            break;
                        }
                        schema.MoveNext();
                    }
                }
                schema.Close();
                if (workingFlag)
                {
                    sql = "Drop Table [working]";
                    con.Execute(sql, out ra, 0);
                }
                // Grab Profiles
                string q = "[waterelevation].[river],[waterelevation].[reach],[waterelevation].[rs],[waterelevation].[struc],[waterelevation].[lengthchnl],[waterelevation].[cumdist],[waterelevation].[minchel],[waterelevation].[lowchord],[waterelevation].[highchord],[waterelevation].[labelletter],[waterelevation].[labeltext]";
                string strNum = "";
                string[] extraCols = new string[11 + nProfiles];
                extraCols[0] = "river";
                extraCols[1] = "reach";
                extraCols[2] = "rs";
                extraCols[3] = "struc";
                extraCols[4] = "lengthchnl";
                extraCols[5] = "cumdist";
                extraCols[6] = "minchel";
                extraCols[7] = "lowchord";
                extraCols[8] = "highchord";
                extraCols[9] = "labelletter";
                extraCols[10] = "labeltext";
                // For nProfiles = 3 this builds
                // "[waterelevation].[Prof1],[waterelevation].[Prof2],[waterelevation].[Prof3]",
                // with a comma after every column but the last.
                for (int i = 0; i < nProfiles; i++)
                {
                    extraCols[11 + i] = "prof " + (i + 1).ToString();
                    if ((i + 1) != nProfiles)
                    {
                        strNum = strNum + "[waterelevation].[Prof" + (i + 1).ToString() + "],";
                    }
                    else
                    {
                        strNum = strNum + "[waterelevation].[Prof" + (i + 1).ToString() + "]";
                    }
                }
                // SELECT INTO creates [working] with the eleven fixed columns and the profile
                // columns, taking the data from [waterelevation] sorted by river station and then
                // structure.
                sql = "SELECT " + q + "," + strNum + " INTO [Working]" + " FROM [waterelevation]" + " ORDER BY [rs],[struc]";
                con.Execute(sql, out ra, 0);
                // UCASE makes the match case-insensitive, so 'ls-up' rows are removed as well as
                // 'LS-UP'.
                sql = "DELETE From [Working] Where UCASE([STRUC]) = 'LS-UP' Or UCASE([STRUC]) = 'LS-DN'";
                con.Execute(sql, out ra, 0);
                // working 테이블에 컬럼추가
                sql = "ALTER TABLE [working] ADD [ID] AUTOINCREMENT";
                con.Execute(sql, out ra, 0);
                sql = "ALTER TABLE [working] ADD PRIMARY KEY (ID)";
                con.Execute(sql, out ra, 0);
                // lateralWeir Structure Type
                //============================
                string river;
                float curRs;
                float luRs = -9999;

                string reach;
                int status;
                List<lateralWeirClass> LateralWeirList = new List<lateralWeirClass>();
                lateralWeirClass lateralWeirClass;
                int type;
                float station;
                float elevation;

                string struc = "";

                // insert into working table LateralWeirInfo
                //===========================================
                sql = "Select * From lateralweir";
                // All lateral weirs are read into memory first, so the pass over [working] below
                // can test each row against the whole list without opening a second recordset per
                // row.
                rsLateralWeir.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if ((!rsLateralWeir.EOF) && (!rsLateralWeir.BOF))
                {
                    rsLateralWeir.MoveFirst();
                    while (!rsLateralWeir.EOF)
                    {
                        river = (String)rsLateralWeir.Fields["river"].Value;
                        reach = (String)rsLateralWeir.Fields["reach"].Value;
                        curRs = (Single)rsLateralWeir.Fields["rs"].Value;
                        status = Convert.ToInt32(rsLateralWeir.Fields["status"].Value);
                        type = Convert.ToInt32(rsLateralWeir.Fields["type"].Value);
                        station = (Single)rsLateralWeir.Fields["station"].Value;
                        elevation = (Single)rsLateralWeir.Fields["elevation"].Value;

                        lateralWeirClass = new lateralWeirClass();
                        lateralWeirClass.river = river;
                        lateralWeirClass.reach = reach;
                        lateralWeirClass.rs = curRs;
                        lateralWeirClass.status = status;
                        lateralWeirClass.type = type;
                        lateralWeirClass.station = station;
                        lateralWeirClass.elevation = elevation;
                        LateralWeirList.Add(lateralWeirClass);
                        rsLateralWeir.MoveNext();
                    }
                }
                rsLateralWeir.Close();
                // LateralWeirInfo insert

                if (LateralWeirList.Count > 0)
                {
                    // Each [working] row covers the station window from the previous row's rs up
                    // to its own rs, both ends included. The first weir in the list with the same
                    // river and reach and a station in that window writes its type number into
                    // labeltext; only one weir per row is used.
                    sql = "Select * From [working] Order By ID";
                    rs.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                    if ((!rs.EOF) && (!rs.BOF))
                    {
                        luRs = -9999;
                        rs.MoveFirst();
                        while (!rs.EOF)
                        {
                            river = (String)rs.Fields["river"].Value;
                            reach = (String)rs.Fields["reach"].Value;
                            curRs = (Single)rs.Fields["rs"].Value;
                            foreach (lateralWeirClass lc in LateralWeirList)
                            {
                                // Example: rows with rs 100 and 250 and a weir at station 180 on
                                // the same river and reach; the test fails for the row at 100 (180
                                // > 100) and passes for the row at 250 (100 <= 180 <= 250), so
                                // that row gets the label.
                                if (lc.river == river && lc.reach == reach && lc.station >= luRs && lc.station <= curRs)
                                {
                                    rs.Fields["labeltext"].Value = lc.type.ToString();
                                    rs.UpdateBatch(AffectEnum.adAffectCurrent);
                                    break;
                                }
                            }
                            // luRs is updated for every row whatever its river or reach, and
                            // starts at -9999, so the first row accepts any weir at or below its
                            // own rs.
                            luRs = curRs;
                            rs.MoveNext();
                        }
                    }
                    rs.Close();
                }
                // ==============================================================================
                // Structure chords
                // ==============================================================================
                float lowChord;
                float highChord;
                lowChord = -9999;
                highChord = -9999;
                // Only rows with a non-empty structure name are looked at; rows for plain cross
                // sections keep their chords as they are.
                sql = "Select * From [working] Where [struc] is not Null And [struc] <> '' Order By ID";
                rs.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if ((!rs.EOF) && (!rs.BOF))
                {
                    rs.MoveFirst();
                    while (!rs.EOF)
                    {
                        river = (String)rs.Fields["river"].Value;
                        reach = (String)rs.Fields["reach"].Value;
                        curRs = (Single)rs.Fields["rs"].Value;
                        struc = (String)rs.Fields["struc"].Value;
                        // lowChord
                        //=========
                        if (!Convert.IsDBNull(rs.Fields["lowChord"].Value))
                        {
                            lowChord = (Single)rs.Fields["lowChord"].Value;
                            if (lowChord == 0)
                            {
                                lowChord = -9999;
                            }
                        }
                        else
                        {
                            lowChord = -9999;
                        }

                        // highChord
                        //=========
                        if (!Convert.IsDBNull(rs.Fields["highChord"].Value))
                        {
                            highChord = (Single)rs.Fields["highChord"].Value;
                            if (highChord == 0)
                            {
                                highChord = -9999;
                            }
                        }
                        else
                        {
                            highChord = -9999;
                        }

                        // ===============================================================================
                        // IF Low Chord is Null
                        // BEGIN
                        // ===============================================================================
                        if (lowChord == -9999)
                        {
                            // ===============================================================================
                            // Get lo from [road] table
                            // ===============================================================================
                            if (struc.ToUpper().IndexOf("-UP") != -1)
                            {
                                // A structure name containing -UP is matched to [road] rows whose
                                // struc ends in -UP at the same river, reach and rs; any other
                                // name, not only those with -DN, is matched to rows ending in -DN.
                                // Only positive lo values count, and the lowest one is taken.
                                sql = "Select min(lo) as loMin From [road] Where river='" + EscapeSql(river) + "' And reach='" + EscapeSql(reach) + "' And rs = " + curRs.ToString() + " And struc Like '%-UP' And (lo Is Not Null And lo > 0) Group By river, reach, rs, struc";
                            }
                            else
                            {
                                sql = "Select min(lo) as loMin From [road] Where river='" + EscapeSql(river) + "' And reach='" + EscapeSql(reach) + "' And rs = " + curRs.ToString() + " And struc Like '%-DN' And (lo Is Not Null And lo > 0) Group By river, reach, rs, struc";
                            }
                            // Grouping by struc can return one row per matching structure name;
                            // only the first group's minimum is copied, and if no row matches the
                            // chord stays as it is.
                            rsRoad.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                            if ((!rsRoad.EOF) && (!rsRoad.BOF))
                            {
                                rsRoad.MoveFirst();
                                rs.Fields["LowChord"].Value = rsRoad.Fields["loMin"].Value;
                                rs.UpdateBatch(AffectEnum.adAffectCurrent);
                            }
                            rsRoad.Close();
                        }
                        // ===============================================================================
                        // IF Low Chord is Null
                        // END
                        // ===============================================================================
                        // ===============================================================================
                        // IF High Chord is Null
                        // BEGIN
                        // ===============================================================================
                        if (highChord == -9999)
                        {
                            // ===============================================================================
                            // Get hi from [road] table
                            // ===============================================================================
                            if (struc.ToUpper().IndexOf("-UP") != -1)
                            {
                                // The high chord takes the largest hi, and unlike the low chord
                                // any non-zero value counts, so negative hi values are included.
                                sql = "Select max(hi) as hiMax From road Where river='" + EscapeSql(river) + "' And reach='" + EscapeSql(reach) + "' And rs = " + curRs.ToString() + " And struc Like '%-UP' And (hi Is Not Null And hi <> 0) Group By river, reach, rs, struc";
                            }
                            else
                            {
                                sql = "Select max(hi) as hiMax From road Where river='" + EscapeSql(river) + "' And reach='" + EscapeSql(reach) + "' And rs = " + curRs.ToString() + " And struc Like '%-DN' And (hi Is Not Null And hi <> 0) Group By river, reach, rs, struc";
                            }
                            rsRoad.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                            if ((!rsRoad.EOF) && (!rsRoad.BOF))
                            {
                                rsRoad.MoveFirst();
                                // The update is written back to the current [working] row at once
                                // with UpdateBatch, before the cursor moves on.
                                rs.Fields["HighChord"].Value = rsRoad.Fields["hiMax"].Value;
                                rs.UpdateBatch(AffectEnum.adAffectCurrent);
                            }
                            rsRoad.Close();
                        }
                        // ===============================================================================
                        // IF High Chord is Null
                        // END
                        // ===============================================================================

                        rs.MoveNext();
                    }
                }
                rs.Close();

                //==============================
                // create Workheader data table
                //==============================
                float startX = 0;
                float endX = 0;
                // [workheader] is emptied so that it holds only the single row added below.
                sql = "Delete From [workheader]";
                con.Execute(sql, out ra, 0);
                sql = "Select * From [working] Order By ID";
                rs.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if ((!rs.EOF) && (!rs.BOF))
                {
                    rs.MoveFirst();
                    // Starting and ending are the rs of the first and last [working] rows by ID;
                    // if [working] is empty both stay 0.
                    startX = (float)rs.Fields["rs"].Value;
                    rs.MoveLast();
                    endX = (float)rs.Fields["rs"].Value;
                }

                sql = "Select * From [workheader]";
                rsW.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                // The fixed horizontal scale 500 and vertical scale 5 written here are the values
                // ComputePanels later reads as hScale and vScale.
                rsW.AddNew(Missing, Missing);
                rsW.Fields["starting"].Value = startX;
                rsW.Fields["ending"].Value = endX;
                rsW.Fields["unit"].Value = "Feet";
                rsW.Fields["verticalDatum"].Value = "NAVD88";
                rsW.Fields["horizontalscale"].Value = 500;
                rsW.Fields["verticalscale"].Value = 5;
                rsW.UpdateBatch(AffectEnum.adAffectCurrent);
                rsW.Close();
                //==============================
                // WorkHeader insert end
                //==============================
                //==============================
                // NodeName이 있는지 체크
                //==============================
                if (Program.useNodeNameStatus)
                {
                    string nodeName = "";
                    sql = "Select * From [master] Where [nodename] is not Null";
                    // Runs only when Program.useNodeNameStatus is set. Each [master] row with a
                    // node name issues one UPDATE on every [working] row at the same river, reach
                    // and rs, so if two master rows share a station the later one in the recordset
                    // wins.
                    rsMaster.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                    if ((!rsMaster.EOF) && (!rsMaster.BOF))
                    {
                        rsMaster.MoveFirst();
                        while (!rsMaster.EOF)
                        {
                            river = (String)rsMaster.Fields["river"].Value;
                            reach = (String)rsMaster.Fields["reach"].Value;
                            curRs = (Single)rsMaster.Fields["rs"].Value;
                            nodeName = (String)rsMaster.Fields["nodename"].Value;
                            // Names of up to three characters made only of A–Z and 0–9 go to
                            // labelletter. Anything else, or anything longer, goes to labeltext.
                            // Rows whose struc ends in UP are skipped, rows with no struc are
                            // not; '*' is the Jet wildcard here.
                            if (nodeName.Length <= 3)
                            {
                                if (!HasNonUpperAlphanumeric(nodeName)) sql = "Update [working] Set [labelletter] = '" + EscapeSql(nodeName) + "' Where [river] = '" + EscapeSql(river) + "' And [reach] = '" + EscapeSql(reach) + "' And [rs]= " + curRs.ToString() + " And ([struc] Is Null Or [struc] Not Like '*UP')";
                                else sql = "Update [working] Set [labeltext] = '" + EscapeSql(nodeName) + "' Where [river] = '" + EscapeSql(river) + "' And [reach] = '" + EscapeSql(reach) + "' And [rs]= " + curRs.ToString() + " And ([struc] Is Null Or [struc] Not Like '*UP')";
                            }
                            else sql = "Update [working] Set [labeltext] = '" + EscapeSql(nodeName) + "' Where [river] = '" + EscapeSql(river) + "' And [reach] = '" + EscapeSql(reach) + "' And [rs]= " + curRs.ToString() + " And ([struc] Is Null Or [struc] Not Like '*UP')";
                            // The update is run even when it matches no [working] row; the count
                            // of changed rows in ra is not checked.
                            con.Execute(sql, out ra, 0);
                            rsMaster.MoveNext();
                        }
                    }
                    rsMaster.Close();
                }
                //=====================================
                // Remove original information
                //=====================================
                sql = "Delete From [panel]";
                // With [panel] empty, ComputePanels finds no existing panels and recomputes them
                // whatever its reComputeStatus argument is.
                con.Execute(sql, out ra, 0);
                //=====================================
                // Change Structure Name
                //=====================================
                if (Program.multiOpenList.Count > 0)
                {
                    // Each entry renames a structure and also its paired side. Example: structure
                    // "B1-UP" with structureNew "BR-UP" at rs 500 renames B1-UP to BR-UP and then
                    // B1-DN to BR-DN at the same rs; a new name with -DN swaps the suffixes the
                    // other way. Entries whose new name has neither suffix are skipped.
                    foreach (Program.multiOpenClass li in Program.multiOpenList)
                    {
                        if (li.structureNew.IndexOf("-UP") != -1)
                        {
                            sql = "Update [working] Set [struc] = '" + EscapeSql(li.structureNew) + "' Where rs = " + li.rs + " And [struc] = '" + EscapeSql(li.structure) + "'";
                            con.Execute(sql, out ra, 0);
                            sql = "Update [working] Set [struc] = '" + EscapeSql(li.structureNew.Replace("-UP", "-DN")) + "' Where rs = " + li.rs + " And [struc] = '" + EscapeSql(li.structure.Replace("-UP", "-DN")) + "'";
                            con.Execute(sql, out ra, 0);
                        }
                        else if (li.structureNew.IndexOf("-DN") != -1)
                        {
                            sql = "Update [working] Set [struc] = '" + EscapeSql(li.structureNew) + "' Where rs = " + li.rs + " And [struc] = '" + EscapeSql(li.structure) + "'";
                            con.Execute(sql, out ra, 0);
                            sql = "Update [working] Set [struc] = '" + EscapeSql(li.structureNew.Replace("-DN", "-UP")) + "' Where rs = " + li.rs + " And [struc] = '" + EscapeSql(li.structure.Replace("-DN", "-UP")) + "'";
                            con.Execute(sql, out ra, 0);
                        }
                    }
                }
                //=====================================
                con.Close();
                // The connection is closed only on the success path here; the catch block below
                // closes it for the failure path.
                con = null;
                rs = null;
                rsW = null;
                rsRoad = null;
                rsLateralWeir = null;
                rsMaster = null;
                schema = null;
                return true;
            }
            catch (Exception e)
            {
                // Closing can itself throw when the connection never opened, so that error is
                // swallowed and the original exception is the one reported.
                try { con.Close(); } catch (Exception) { }
                con = null;
                Program.ShowErrorMessage(e, "postDataProcess_createWorkingTable");
                return false;
            }
        }

        /// <summary>
        /// Returns true as soon as one character is neither an upper-case letter A–Z (codes 65–90)
        /// nor a digit 0–9 (codes 48–57). "A1" gives false, "a1" and "A-1" give true, and an empty
        /// string gives false because the loop never runs.
        /// </summary>
        public static bool HasNonUpperAlphanumeric(string curStr)
        {
            int i;
            bool returnStatus = false;
            int tmpNum = 0;
            for (i = 0; i < curStr.Length; i++)
            {
                // Each character is compared by its UTF-16 code, so accented or other non-ASCII
                // letters count as non-matching.
                tmpNum = (int)curStr.Substring(i, 1)[0];
                if ((tmpNum < 65) || (tmpNum > 90))
                {
                    if ((tmpNum < 48) || (tmpNum > 57))
                    {
                        returnStatus = true;
                        break;
                    }
                }
            }
            return returnStatus;
        }
        //=============================================================================================================================================
        // Panel Function
        //=============================================================================================================================================
        public static bool ComputePanels(string dbPath, bool reComputeStatus, float startStation, float endStation, float startingPanelDistance)
        {
            // RecomputeStatus - 기존 Panel 정보 유무 확인. 있으면 Panel 을 재작성, 없으면 무조건 Panel 계산 실시

            try
            {
                // Defaults used until [workheader] supplies the scales. startStation and
                // endStation of -9999 mean no station range was chosen; startingPanelDistance
                // shifts every panel's start and origin to the right by that distance.
                float hScale = 500f;
                float vScale = 5f;
                float startPanelDistance = startingPanelDistance;
                float rStart = 0;
                float rStartMinChel = 0;
                float rEnd = 0;
                float rEndMinChel = 0;
                float spanWidth = 0;

                int panelNum = 0;

                float preEndPanel = 0;

                bool lastSetStatus = false;
                float preMinChel = 0;

                Recordset rsRB;
                Recordset rs;
                Recordset rsP;


                string sql = "";
                string link = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
                object Missing = System.Reflection.Missing.Value;
                object ra;

                bool tableStatus = false;
                bool workingStatus = false;

                ADODB.Connection con = new ADODB.ConnectionClass();
                con.Open(link, "", "", 0);

                rsRB = new ADODB.Recordset();
                rs = new ADODB.Recordset();
                rsP = new ADODB.Recordset();

                //================================
                // 생성된 panel table Check start
                //================================
                sql = "Delete * From [panel] Where panel is Null";
                // Rows without a panel number are removed first, so they neither count as existing
                // panels nor survive into the rebuilt table.
                con.Execute(sql, out ra, 0);
                sql = "Select * From [panel] Order By [ID]";
                rsP.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if ((!rsP.EOF) && (!rsP.BOF))
                {
                    // When panels already exist and reComputeStatus is false, the method closes
                    // the connection and returns true without touching [panel]; when none exist it
                    // always computes them.
                    tableStatus = true;
                }
                rsP.Close();
                if (tableStatus == false)
                {
                    reComputeStatus = true;
                }
                else
                {
                    if (reComputeStatus == false) // When do not need to overwrite panel table.
                    {
                        con.Close();
                        return true;
                    }
                }
                //================================
                // 생성된 panel table Check end
                //================================

                // 모든 테이블 비움.

                sql = "Delete * From [panel]";
                con.Execute(sql, out ra, 0);
                sql = "Select * From [panel] Order By [ID]";
                rsP.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                xsClass xsClass = new xsClass();
                List<xsClass> arr = new List<xsClass>();
                float curX = 0;
                float curCumdist = 0;
                float curMinch = 0;
                float pageWidth;

                // get out all [working] table info : insert into to xsClass
                //===========================================================
                sql = "Select * From [working] Where minchel <> -9999 And  minchel <> -8888 Order By [ID]";
                // Rows whose minchel is -9999 or -8888 are left out. When a station range is
                // given, rows are filtered by their rs, but each kept point stores cumdist as x,
                // so all panel positions below are in cumulative distance.
                rs.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if ((!rs.EOF) && (!rs.BOF))
                {
                    workingStatus = true;
                    rs.MoveFirst();
                    while (!rs.EOF)
                    {
                        curX = (Single)rs.Fields["rs"].Value;
                        curCumdist = (Single)rs.Fields["cumdist"].Value;
                        curMinch = (Single)rs.Fields["minchel"].Value;
                        xsClass = new xsClass();
                        xsClass.x = curCumdist;
                        xsClass.minChEl = curMinch;
                        // The range filter applies only when both ends are given; if either is
                        // -9999 every row is kept.
                        if ((startStation != -9999f) && (endStation != -9999))
                        {
                            if ((startStation <= curX) && (endStation >= curX))
                            {
                                arr.Add(xsClass);
                            }
                        }
                        else
                        {
                            arr.Add(xsClass);
                        }
                        rs.MoveNext();
                    }
                }
                rs.Close();
                if (workingStatus == false)
                {
                    con.Close();
                    // With no usable [working] rows the old panels have already been deleted and
                    // none are written, yet the result is still true.
                    return true;
                }

                // ======================================================
                // Processing Table - [workheader] info Table insert
                // ======================================================
                sql = "Select * From [WorkHeader]";
                rsRB.Open(sql, con, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if ((!rsRB.EOF) && (!rsRB.BOF))
                {
                    rsRB.MoveFirst();
                    // A chosen range is also written back into [workheader] as its new starting
                    // and ending stations; otherwise the stored values are read.
                    if ((startStation != -9999f) && (endStation != -9999f))
                    {
                        rStart = startStation;
                        rsRB.Fields["Starting"].Value = startStation;
                        rEnd = endStation;
                        rsRB.Fields["Ending"].Value = endStation;
                        rsRB.UpdateBatch(AffectEnum.adAffectCurrent);
                    }
                    else
                    {
                        rStart = Convert.ToSingle(rsRB.Fields["Starting"].Value);
                        rEnd = Convert.ToSingle(rsRB.Fields["Ending"].Value);
                    }
                    hScale = System.Convert.ToSingle(rsRB.Fields["HorizontalScale"].Value);
                    vScale = System.Convert.ToSingle(rsRB.Fields["VerticalScale"].Value);
                }
                rsRB.Close();


                // When points were kept, the first and last point override rStart and rEnd from
                // [workheader], so the panels always span the kept cumdist values; the header
                // values remain only when the range filter kept none.
                if (arr.Count > 0)
                {
                    rStart = arr[0].x;
                    rStartMinChel = arr[0].minChEl;
                    rEnd = arr[arr.Count - 1].x;
                    rEndMinChel = arr[arr.Count - 1].minChEl;
                }


                // ======================================================
                // XS Struct
                // ======================================================
                pageWidth = (Program.pageWidth - 5f) * hScale;
                // pageWidth is the station length one panel shows: the page width from Program
                // less 5, times the horizontal scale.
                spanWidth = rEnd - (rStart + startPanelDistance);
                // The division is rounded up. Example: with a page width of 6000 stations, a span
                // of 13000 gives 2.17 and so 3 panels, while a span of exactly 12000 gives 2.
                panelNum = spanWidth / pageWidth - (int)(spanWidth / pageWidth) > 0 ? (int)(spanWidth / pageWidth) + 1 : (int)(spanWidth / pageWidth);

                for (int i = 0; i < panelNum; i++)
                {
                    if (i == 0)
                    {
                        // The start elevation is rounded down to a multiple of vScale and then
                        // lowered by two vScale steps. Example: minChEl 103.7 with vScale 5 gives
                        // (int)20.74 = 20, so 100, then 90. The cast truncates toward zero, so
                        // -3.7 gives 0 and then -10.
                        rStartMinChel = (int)(rStartMinChel / vScale) * vScale - 2 * vScale;
                        rEndMinChel = rStartMinChel + (Program.pageHeight - 2f) * vScale;
                        rsP.AddNew(Missing, Missing);
                        rsP.Fields["panel"].Value = (i + 1);
                        rsP.Fields["hscale"].Value = hScale;
                        rsP.Fields["vscale"].Value = vScale;
                        rsP.Fields["startingstation"].Value = rStart + startPanelDistance;
                        rsP.Fields["endingstation"].Value = rStart + startPanelDistance + pageWidth;
                        rsP.Fields["orginx"].Value = rStart + startPanelDistance;
                        rsP.Fields["orginy"].Value = rStartMinChel;
                        rsP.Fields["startingelevation"].Value = rStartMinChel;
                        rsP.Fields["endingelevation"].Value = rEndMinChel;
                        rsP.UpdateBatch(AffectEnum.adAffectCurrent);
                        // preEndPanel marks the channel position where the next panel takes over;
                        // startPanelDistance is added to it when the next panel is written, not
                        // stored in it.
                        preEndPanel = rStart + pageWidth;
                    }
                    else
                    {
                        rsP.AddNew(Missing, Missing);
                        rsP.Fields["panel"].Value = (i + 1);
                        rsP.Fields["hscale"].Value = hScale;
                        rsP.Fields["vscale"].Value = vScale;
                        rsP.Fields["startingstation"].Value = preEndPanel + startPanelDistance;
                        // Example with rStart 0, startPanelDistance 200 and pageWidth 6000: panel
                        // 1 runs 200–6200, panel 2 starts at 6200 and ends at 12200 if that is
                        // below rEnd; otherwise it ends at rEnd + 200 and is marked as the last.
                        if ((preEndPanel + startPanelDistance) + pageWidth < rEnd)
                        {
                            rsP.Fields["endingstation"].Value = (preEndPanel + startPanelDistance) + pageWidth;
                        }
                        else
                        {
                            rsP.Fields["endingstation"].Value = rEnd + startPanelDistance;
                            lastSetStatus = true;
                        }
                        //=============================================
                        // create orginy
                        //=============================================
                        //start value 비교
                        float preX = 0;
                        // Looks for the bed elevation at preEndPanel: an exact match on a point's
                        // x, or a straight-line value between the previous point and the first
                        // point beyond it. preX restarts at 0 for each panel, while preMinChel
                        // keeps its value from the previous panel's scan. If no point lies at or
                        // past preEndPanel, the previous panel's start elevation is reused.
                        for (int j = 0; j < arr.Count; j++)
                        {
                            xsClass = arr[j];
                            if (preEndPanel == arr[j].x)
                            {
                                rStartMinChel = arr[j].minChEl;
                                rStartMinChel = (int)(rStartMinChel / vScale) * vScale - 2 * vScale;
                                break;
                            }
                            else if (preEndPanel > preX && preEndPanel < arr[j].x)
                            {
                                if (preMinChel > arr[j].minChEl)
                                {
                                    // Linear interpolation. Example: points (1000, 100) and (2000,
                                    // 90) with preEndPanel 1500 give 100 - 10 / 1000 * 500 = 95,
                                    // which the rounding below turns into 85.
                                    rStartMinChel = preMinChel - Math.Abs(preMinChel - arr[j].minChEl) / Math.Abs(preX - arr[j].x) * (preEndPanel - preX);
                                }
                                else if (preMinChel < arr[j].minChEl)
                                {
                                    rStartMinChel = preMinChel + Math.Abs(preMinChel - arr[j].minChEl) / Math.Abs(preX - arr[j].x) * (preEndPanel - preX);
                                }
                                else
                                {
                                    rStartMinChel = preMinChel;
                                }
                                rStartMinChel = (int)(rStartMinChel / vScale) * vScale - 2 * vScale;
                                break;
                            }
                            preX = arr[j].x;
                            preMinChel = arr[j].minChEl;
                        }
                        // Panels after the first span a fixed nine vScale steps of elevation,
                        // while the first panel's height comes from Program.pageHeight less 2.
                        rEndMinChel = rStartMinChel + 9 * vScale;
                        rsP.Fields["orginx"].Value = preEndPanel + startPanelDistance;
                        rsP.Fields["orginy"].Value = rStartMinChel;
                        rsP.Fields["startingelevation"].Value = rStartMinChel;
                        rsP.Fields["endingelevation"].Value = rEndMinChel;
                        rsP.UpdateBatch(AffectEnum.adAffectCurrent);
                        // Panels advance by whole page widths; once the last panel has been
                        // written, preEndPanel is pinned to rEnd.
                        preEndPanel = preEndPanel + pageWidth;
                        if (lastSetStatus)
                        {
                            preEndPanel = rEnd;
                        }
                    }
                }
                rsP.MoveLast();
                // Whatever end was computed above, the final panel's ending station is replaced by
                // its starting station plus 13 times the horizontal scale.
                rsP.Fields["endingstation"].Value = (float)rsP.Fields["startingstation"].Value + 13 * hScale;
                rsP.UpdateBatch(AffectEnum.adAffectCurrent);
                rsP.Close();
                con.Close();
                return true;
            }
            catch (System.Exception ex)
            {
                Program.ShowErrorMessage(ex, "computePanels");
                return false;
            }
        }
        //=============================================================================================================================================
        // Panel Function
        //=============================================================================================================================================
    }
}
