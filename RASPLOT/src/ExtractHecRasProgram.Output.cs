/*
 * Reads the results of a HEC-RAS project through its COM controller and stores them in an Access
 * database over ADODB. ReadHecRasOutput reads the selected output variables from the Hecras41
 * table and sorts them into one list per kind of node. It then walks every river, reach and node
 * of the project and asks the controller for each variable under each profile. The collected
 * records go into HecrasOutput, and from there into waterelevation (one column per profile in the
 * grid) and master. StrQuoteReplace prepares text for the SQL literals, and Interpolate is a
 * separate linear interpolation helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using ADODB;
using RAS41;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;
namespace RASPLOT
{
	public static partial class ExtractHecRasProgram
	{

        /// <summary>
        /// Linear interpolation through (X1,Y1) and (X2,Y2): returns Y1 + (x - X1) * (Y2 - Y1) /
        /// (X2 - X1). For example X1=0, X2=10, Y1=100, Y2=120 and x=5 gives m=10, n=20, slope=2 and
        /// y=10, so the result is 110. There is no clamping, so an x outside [X1, X2] extrapolates
        /// along the same line.
        /// </summary>
        private static float Interpolate(float X1, float X2, float Y1, float Y2, float x)
        {
            float m = X2 - X1;
            float n = Y2 - Y1;
            float slope = 0;
            float y = 0;
            // A zero width would divide by zero, so it returns Y1. A zero rise takes the same path
            // and gives Y1, which is also what the formula would give.
            if ((n != 0) & (m != 0))
            {
                slope = n / m;
                y = ((x - X1) * slope);
            }
            else
            {
                y = 0;
            }
            return (Y1 + y);
        }

        /// <summary>
        /// Returns true after all tables are written. Returns false when the project has no
        /// profiles, or after any exception, once a message has been shown. It expects the first
        /// grid column to hold the profile names in the order they should be numbered. The first
        /// row's profile seeds waterelevation.prof1.
        /// </summary>
        public static bool ReadHecRasOutput(string dbPath, string hecRasFile,
            ProgressBar progressBar, DataGridView dataGridView)
        {
            //---------------------------
            //Read hecras result files
            //and save them to a database
            //---------------------------
            nProfiles = dataGridView.Rows.Count;
            // Any value the controller returns at or above this threshold is treated as no data
            // and stored as -9999 instead.
            float MAXNUM = 1000000;  
            string strsql = "";
            // Uses the Jet 4.0 OLE DB provider, which is available only to 32-bit processes.
            string strConn = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
            object missing = Missing.Value;
            object RA;
            ADODB.Connection conn = new ADODB.ConnectionClass();
            ADODB.Recordset rs = new ADODB.RecordsetClass();
            HECRASController RASObject = null;
            try
            {
                conn.Open(strConn, "", "", 0);
                // Old results are removed first, so HecrasOutput holds only the rows of this run
                // when the later INSERT ... SELECT statements copy from it.
                conn.Execute("Delete * From HecrasOutput", out RA, 0);
                // Selects only variables flagged 'O' that are not marked not_used. Ordering by
                // varID fixes the order of the per-variable columns in every INSERT built below.
                strsql = "Select * From [Hecras41] Where [output] = 'O' "
                        + "And [not_used] Is Null Order By [varID]";
                // The recordset is walked twice with MoveFirst between the passes, so it needs a
                // cursor that can move back; a dynamic cursor can.
                rs.Open(strsql, conn, ADODB.CursorTypeEnum.adOpenDynamic, 
                    ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                //This record of all hecras variables and results
                System.Collections.ArrayList outputPar = new System.Collections.ArrayList();
                //This one for ajacent variables and results
                System.Collections.ArrayList Par = new System.Collections.ArrayList(); 
                ParClass pr = new ParClass();
                OutputClass Output = new OutputClass();
                // -9999 is the no-data marker used for every value the controller does not supply.
                int varID = -9999;
                string varName = "";
                float valueAtUpNode = -9999, valueAtDnNode = -9999;
                int nVariables = 0;
                // Each counter is the exact length of one varID/varName array pair. The node-type
                // switch further down decides which pair serves bridges, culverts, inline weirs,
                // multiple openings and every other node.
                int chnlcnt = 0, bricnt = 0, chnlstc = 0, instc = 0;
                int lststc = 0, multicnt = 0, culvcnt = 0;
                // This first pass only counts, so the arrays can be sized exactly. The second pass
                // must classify each row the same way, or an index would run past its array.
                if (!rs.EOF && !rs.BOF)
                {
                    rs.MoveFirst();
                    while (!rs.EOF)
                    {
                        nVariables++;
                        // A null or blank struc means the variable applies to every kind of node,
                        // so all seven counters go up.
                        if (rs.Fields["struc"].Value == System.DBNull.Value)
                        {
                            chnlcnt++; bricnt++; culvcnt++; instc++; 
                            lststc++; chnlstc++; multicnt++;
                        }
                        else
                        {
                            // The codes are matched as exact trimmed strings, and a combined code
                            // counts toward each list it names. For example, rows with struc null,
                            // "B" and "C,B" give bricnt=3, culvcnt=2 and chnlcnt=1. A code not
                            // listed here, such as "B,C", falls to default and is counted only in
                            // nVariables.
                            switch (Convert.ToString(rs.Fields["struc"].Value).Trim())
                            {
                                case "":
                                    chnlcnt++; bricnt++; culvcnt++; instc++; 
                                    lststc++; chnlstc++; multicnt++;
                                    break;
                                case "B":
                                    bricnt++;
                                    break;
                                case "C":
                                    culvcnt++;
                                    break;
                                case "C,B":
                                    bricnt++; culvcnt++;
                                    break;
                                case "C,I":
                                    instc++; culvcnt++;
                                    break;
                                case "C,B,I":
                                    bricnt++; instc++; culvcnt++;
                                    break;
                                case "I":
                                    instc++;
                                    break;
                                case "L":
                                    chnlstc++;
                                    break;
                                case "LV":
                                    lststc++;
                                    break;
                                case "M":
                                    multicnt++;
                                    break;
                                default:
                                    break;
                            }
                        }
                        rs.MoveNext();
                    }
                }
                // Arrays are sized from the first-pass counts. An empty table gives zero-length
                // arrays, and no variables are requested later.
                int[] varIDAll = new int[nVariables];
                string[] varNameAll = new string[nVariables];
                float[] valueALLAtUpNode = new float[nVariables];
                float[] valueALLAtDnNode = new float[nVariables];
                int[] varIDChnl = new int[chnlcnt];
                string[] varNameChnl = new string[chnlcnt];
                int[] varIDBri = new int[bricnt];
                string[] varNameBri = new string[bricnt];
                int[] varIDCulv = new int[culvcnt];
                string[] varNameCulv = new string[culvcnt];
                int[] varIDInline = new int[instc];
                string[] varNameInline = new string[instc];
                int[] varIDLat = new int[lststc];
                string[] varNameLat = new string[lststc];
                int[] varIDChnlStc = new int[chnlstc];
                string[] varNameChnlStc = new string[chnlstc];
                int[] varIDMulti = new int[multicnt];
                string[] varNameMulti = new string[multicnt];
                int chnl = 0, bri = 0, culv = 0, inl = 0, lat = 0, chst = 0, multi = 0;
                int nAll = 0;
                // Second pass: each counter is incremented before it is used, so counter - 1 is
                // the next free slot. After this pass each counter equals its first-pass total.
                rs.MoveFirst();
                while (!rs.EOF)
                {
                    varID = Convert.ToInt32(rs.Fields["varID"].Value);
                    varName = Convert.ToString(rs.Fields["varName_short"].Value);
                    nAll++;
                    // varIDAll and varNameAll receive every selected variable, whatever its struc.
                    varIDAll[nAll - 1] = varID;
                    varNameAll[nAll - 1] = varName;
                    if (rs.Fields["struc"].Value == System.DBNull.Value)
                    {
                        chnl++; bri++; culv++; inl++; lat++; chst++; multi++;
                        varIDChnl[chnl - 1] = varID;
                        varNameChnl[chnl - 1] = varName;
                        varIDBri[bri - 1] = varID;
                        varNameBri[bri - 1] = varName;
                        varIDCulv[culv - 1] = varID;
                        varNameCulv[culv - 1] = varName;
                        varIDInline[inl - 1] = varID;
                        varNameInline[inl - 1] = varName;
                        varIDLat[lat - 1] = varID;
                        varNameLat[lat - 1] = varName;
                        varIDChnlStc[chst - 1] = varID;
                        varNameChnlStc[chst - 1] = varName;
                        varIDMulti[multi - 1] = varID;
                        varNameMulti[multi - 1] = varName;
                    }
                    else
                    {
                        // This switch mirrors the counting switch case by case; the two must stay
                        // in step.
                        switch (Convert.ToString(rs.Fields["struc"].Value).Trim())
                        {
                            case "":
                                chnl++; bri++; culv++; inl++; lat++; chst++; multi++;
                                varIDChnl[chnl - 1] = varID;
                                varNameChnl[chnl - 1] = varName;
                                varIDBri[bri - 1] = varID;
                                varNameBri[bri - 1] = varName;
                                varIDCulv[culv - 1] = varID;
                                varNameCulv[culv - 1] = varName;
                                varIDInline[inl - 1] = varID;
                                varNameInline[inl - 1] = varName;
                                varIDLat[lat - 1] = varID;
                                varNameLat[lat - 1] = varName;
                                varIDChnlStc[chst - 1] = varID;
                                varNameChnlStc[chst - 1] = varName;
                                varIDMulti[multi - 1] = varID;
                                varNameMulti[multi - 1] = varName;
                                break;
                            case "B":
                                bri++;
                                varIDBri[bri - 1] = varID;
                                varNameBri[bri - 1] = varName;
                                break;
                            case "C":
                                culv++;
                                varIDCulv[culv - 1] = varID;
                                varNameCulv[culv - 1] = varName;
                                break;
                            case "C,B":
                                bri++; culv++;
                                varIDBri[bri - 1] = varID;
                                varNameBri[bri - 1] = varName;
                                varIDCulv[culv - 1] = varID;
                                varNameCulv[culv - 1] = varName;
                                break;
                            case "C,I":
                                inl++; culv++;
                                varIDInline[inl - 1] = varID;
                                varNameInline[inl - 1] = varName;
                                varIDCulv[culv - 1] = varID;
                                varNameCulv[culv - 1] = varName;
                                break;
                            case "C,B,I":
                                bri++; inl++; culv++;
                                varIDBri[bri - 1] = varID;
                                varNameBri[bri - 1] = varName;
                                varIDInline[inl - 1] = varID;
                                varNameInline[inl - 1] = varName;
                                varIDCulv[culv - 1] = varID;
                                varNameCulv[culv - 1] = varName;
                                break;
                            case "I":
                                inl++;
                                varIDInline[inl - 1] = varID;
                                varNameInline[inl - 1] = varName;
                                break;
                            case "L":
                                chst++;
                                varIDChnlStc[chst - 1] = varID;
                                varNameChnlStc[chst - 1] = varName;
                                break;
                            case "LV":
                                lat++;
                                varIDLat[lat - 1] = varID;
                                varNameLat[lat - 1] = varName;
                                break;
                            case "M":
                                multi++;
                                varIDMulti[multi - 1] = varID;
                                varNameMulti[multi - 1] = varName;
                                break;
                            default:
                                break;
                        }
                    }
                    rs.MoveNext();
                }
                rs.Close();
                //---------------------------------
                RASObject = new HECRASControllerClass();
                // The controller's arrays are read from index 1 throughout, as the loops starting
                // at 1 show.
                RASObject.Project_Open(hecRasFile);
                int numProfiles = 0;
                Array profileName = null;
                int nRivers = 0;
                Array riverName = null;
                // The profile count and names come back through the ref arguments. numProfiles
                // decides below between writing results and returning "no profile".
                RASObject.Output_GetProfiles(ref numProfiles, ref profileName);
                RASObject.Geometry_GetRivers(ref nRivers, ref riverName);
                Array arrReachName = null;
                Array arrNodeName = null;
                Array arrNodeType = null;
                string riverNm = "";
                int nNode = -9999;
                string reachNm = "";
                int nReaches = -9999;
                string nodeNm = "";
                string nodeType = "";
                string profNm = "";
                //Variables
                int nVarIDUp = 1;
                int nVarIDDn = 2;
                // Total node count over all reaches of all rivers. A first walk over the geometry
                // gathers only this number, for the progress bar maximum.
                int maxNode = 0;
                if (numProfiles > 0)
                {
                    for (int j0 = 1; j0 <= nRivers; j0++)
                    {
                        riverNm = riverName.GetValue(j0).ToString().Trim();
                        nReaches = 0;
                        arrReachName = null;
                        // The river index goes in by ref and nReaches gets back the number of
                        // reaches of that river.
                        RASObject.Geometry_GetReaches(ref j0, ref nReaches, ref arrReachName);
                        for (int i0 = 1; i0 <= nReaches; i0++)
                        {
                            reachNm = arrReachName.GetValue(i0).ToString().Trim();
                            nNode = 0;
                            arrNodeName = null;
                            arrNodeType = null;
                            // Fills nNode with the node count of reach i0 in river j0, together
                            // with the names and type codes of those nodes.
                            RASObject.Geometry_GetNodes(ref j0, ref i0, ref nNode, ref arrNodeName, ref arrNodeType);
                            maxNode = maxNode + nNode;
                        }
                    }
                }
                // Minimum is 1 and Value starts at 1, so the bar begins one step ahead of the
                // nodes already done. Maximum stays at least 1 for a model without profiles.
                progressBar.Minimum = 1;
                progressBar.Maximum = Math.Max(maxNode, 1);
                progressBar.Step = 1;
                progressBar.Value = 1;
                // The second walk repeats the same river/reach/node traversal and this time reads
                // the outputs. Its indices must match the first walk for the progress bar to end
                // at its maximum.
                if (numProfiles > 0)
                {
                    for (int j = 1; j <= nRivers; j++)
                    {
                        riverNm = riverName.GetValue(j).ToString().Trim();
                        nReaches = 0;
                        arrReachName = null;
                        RASObject.Geometry_GetReaches(ref j, ref nReaches, ref arrReachName);
                        for (int i = 1; i <= nReaches; i++)
                        {
                            reachNm = arrReachName.GetValue(i).ToString().Trim();
                            nNode = 0;
                            arrNodeName = null;
                            arrNodeType = null;
                            RASObject.Geometry_GetNodes(ref j, ref i, ref nNode, ref arrNodeName, ref arrNodeType);
                            for (int k0 = 1; k0 <= nNode; k0++)
                            {
                                // One step per node. With 3 nodes, Maximum is 3 and Value starts
                                // at 1, so the bar is full after the second step; the third step
                                // stays at Maximum because PerformStep does not pass it.
                                progressBar.PerformStep();
                                nodeNm = arrNodeName.GetValue(k0).ToString().Trim();
                                nodeType = arrNodeType.GetValue(k0).ToString();
                                int numNodeType;
                                int[] varIDS;
                                string[] varNameS;
                                // Maps a controller node-type code to a label and to the variable
                                // list for that kind of node. Any other code keeps its raw text
                                // and uses the channel list. A blank code stays "", which selects
                                // the single-value path below. Any other non-blank code is treated
                                // like a structure, with up and down values.
                                switch (nodeType.ToUpper().Trim())
                                {
                                    case "BR":
                                        nodeType = "Bridge";
                                        numNodeType = bricnt;
                                        varIDS = varIDBri;
                                        varNameS = varNameBri;
                                        break;
                                    case "CULV":
                                        nodeType = "Culvert";
                                        numNodeType = culvcnt;
                                        varIDS = varIDCulv;
                                        varNameS = varNameCulv;
                                        break;
                                    case "IS":
                                        nodeType = "InlineWeir";
                                        numNodeType = instc;
                                        varIDS = varIDInline;
                                        varNameS = varNameInline;
                                        break;
                                    case "MO":
                                        nodeType = "MultiOpen";
                                        numNodeType = multicnt;
                                        varIDS = varIDMulti;
                                        varNameS = varNameMulti;
                                        break;
                                    default:
                                        numNodeType = chnlcnt;
                                        varIDS = varIDChnl;
                                        varNameS = varNameChnl;
                                        break;
                                }

                                // One OutputClass record per node and profile. Its key is
                                // "river;reach;node;type;profile" and its value list holds one
                                // ParClass per variable, in varID order.
                                for (int k = 1; k <= numProfiles; k++)
                                {
                                    profNm = profileName.GetValue(k).ToString();
                                    // A fresh list for each profile, so records never share their
                                    // value lists.
                                    Par = new System.Collections.ArrayList();
                                    for (int c = 0; c < numNodeType; c++)
                                    {
                                        varName = varNameS[c];
                                        varID = varIDS[c];
                                        valueAtUpNode = -9999;
                                        valueAtDnNode = -9999;
                                        // A plain node (empty type) is read only at position
                                        // nVarIDUp, and its downstream value stays -9999.
                                        // Structures are read at both positions.
                                        if (nodeType == "")
                                        {
                                            try
                                            {
                                                // The empty catch leaves valueAtUpNode at -9999 when
                                                // the controller cannot return this variable for
                                                // this node. The remaining variables are still read.
                                                valueAtUpNode = RASObject.Output_NodeOutput(ref j, ref i, ref k0, ref nVarIDUp, ref k, ref varID);
                                            }
                                            catch
                                            {
                                            };
                                        }
                                        else
                                        {
                                            try
                                            {
                                                valueAtUpNode = RASObject.Output_NodeOutput(ref j, ref i, ref k0, ref nVarIDUp, ref k, ref varID);
                                            }
                                            catch
                                            {
                                            };
                                            try
                                            {
                                                valueAtDnNode = RASObject.Output_NodeOutput(ref j, ref i, ref k0, ref nVarIDDn, ref k, ref varID);
                                            }
                                            catch
                                            {
                                            };
                                        }
                                        // For example, a returned 1.0E+6 is stored as -9999.
                                        if (valueAtUpNode >= MAXNUM)
                                        {
                                            valueAtUpNode = -9999;
                                        }
                                        if (valueAtDnNode >= MAXNUM)
                                        {
                                            valueAtDnNode = -9999;
                                        }
                                        pr = new ParClass();
                                        pr.varName = varName;
                                        pr.valUp = valueAtUpNode;
                                        pr.valDn = valueAtDnNode;
                                        Par.Add(pr);
                                    }
                                    Output = new OutputClass();
                                    // Later code splits this key on ';', so it depends on none of
                                    // the river, reach, node, type or profile names containing a
                                    // semicolon.
                                    Output.RS = riverNm + ";" + reachNm + ";" + nodeNm + ";" + nodeType + ";" + profNm;
                                    Output.Val = Par;
                                    outputPar.Add(Output);
                                }
                            }
                        }
                    }

                    //---Save results to the database---------------------------
                    string strvalues = "", strvalues2 = "", strSqlValues = "", strvalues3 = "", strSqlValues2 = "";
                    // Each record becomes one INSERT for a plain node. A structure becomes two
                    // INSERTs, with Struc set to "<type>-UP" and "<type>-DN".
                    foreach (OutputClass outputEntry in outputPar)
                    {
                        string key = outputEntry.RS;
                        System.Collections.ArrayList value = (ArrayList)outputEntry.Val;
                        string[] stationNodes = key.Split(';');
                        riverNm = stationNodes[0];
                        riverNm = Program.ReplaceExtraChar(riverNm);
                        reachNm = stationNodes[1];
                        reachNm = Program.ReplaceExtraChar(reachNm);
                        // The station is stored unquoted as a number, so '*' marks are removed and
                        // the text is parsed and rewritten with the invariant culture. For
                        // example, "1250.5*" becomes 1250.5. Non-numeric node text throws here and
                        // ends the method through the catch block, returning false.
                        nodeNm = decimal.Parse(stationNodes[2].Replace("*", ""),
                            NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                        nodeType = stationNodes[3];
                        // nodeType keeps its unquoted form for the comparisons below, while
                        // nodeTypeSql carries doubled quotes into the SQL text.
                        string nodeTypeSql = StrQuoteReplace(nodeType);
                        profNm = stationNodes[4];
                        profNm = Program.ReplaceExtraChar(profNm);
                        // The column list starts with the five key columns and gains one column
                        // per variable, named by varName. Each short name must therefore exist as
                        // a column of HecrasOutput.
                        strvalues = "River,Reach,RS,Struc,Profile";
                        if (nodeType == "")
                        {
                            strvalues2 = "'" + riverNm + "','"
                                + reachNm + "'," + nodeNm
                                + ",'" + nodeTypeSql + "','" + profNm + "'";
                        }
                        else
                        {
                            // strvalues3 is rebuilt here for every structure record before its
                            // values are appended, so nothing carries over from an earlier record.
                            strvalues2 = "'" + riverNm + "','"
                                + reachNm + "'," + nodeNm
                                + ",'" + nodeTypeSql + "-UP','" + profNm + "'";
                            strvalues3 = "'" + riverNm + "','"
                            + reachNm + "'," + nodeNm
                            + ",'" + nodeTypeSql + "-DN','" + profNm + "'";
                        }
                        foreach (ParClass pr1 in value)
                        {

                            varName = pr1.varName;
                            valueAtUpNode = pr1.valUp;
                            valueAtDnNode = pr1.valDn;
                            
                            // Column names and values are appended in the same loop, so the nth
                            // name always pairs with the nth value.
                            strvalues = strvalues + "," + varName;
                            // Written with the invariant culture, so the SQL values keep a '.'
                            // decimal point under a comma-decimal culture too.
                            strvalues2 = strvalues2 + "," + valueAtUpNode.ToString(CultureInfo.InvariantCulture);
                            // For a plain node this is always -9999, and this string is not
                            // written for plain nodes.
                            strvalues3 = strvalues3 + "," + valueAtDnNode.ToString(CultureInfo.InvariantCulture);

                        }
                        if (nodeType == "")
                        {
                            strSqlValues = "INSERT INTO HecrasOutput ("
                                + strvalues + ") VALUES ("
                                + strvalues2 + ")";
                            conn.Execute(strSqlValues, out RA, 0);
                        }
                        else
                        {
                            strSqlValues = "INSERT INTO HecrasOutput ("
                                + strvalues + ") VALUES ("
                                + strvalues2 + ")";
                            strSqlValues2 = "INSERT INTO HecrasOutput ("
                                + strvalues + ") VALUES ("
                                + strvalues3 + ")";
                            conn.Execute(strSqlValues, out RA, 0);
                            conn.Execute(strSqlValues2, out RA, 0);
                        }
                    }

                    // The results are held in memory, so the controller can be released before the
                    // database work. Releasing until the count reaches zero drops every runtime
                    // reference this process holds.
                    outputPar.Clear();
                    outputPar = null;
                    //Release RAS object
                    if (Marshal.IsComObject(RASObject)) while (Marshal.ReleaseComObject(RASObject) > 0) { }
                    RASObject = null;
                    //-----------------------------------
                    for (int i = 1; i <= dataGridView.Rows.Count; i++)
                    {
                        strsql = "Alter Table [waterelevation] Add [Prof" + i.ToString()
                            + "] single";
                        conn.Execute(strsql, out RA, 0);
                    }
                    // Seeds waterelevation with one row per HecrasOutput row of the first grid
                    // profile, with that profile's ws_elev in prof1. Later profiles only update
                    // these rows, never insert new ones.
                    strsql = "INSERT INTO [waterelevation] "
                        + "([River],[Reach],[rs],[struc],[lengthchnl],[minchel],"
                        + "[culvwsout],[culvinveldn],[culvwsin],[culvinvelup],[culvq],"
                        + "[culvweir],[prof1]) "
                        + "Select [River],[Reach],[RS],[Struc],"
                        + "[length_chnl],[min_ch_el],[culv_ws_outlet],"
                        + "[culv_inv_el_dn],[culv_ws_inlet],[culv_inv_el_up],"
                        + "[q_culv_group],[q_weir],[ws_elev] From hecrasOutput "
                        + "Where [profile]='" + StrQuoteReplace(dataGridView[0, 0].Value.ToString()) + "' ORDER BY id";
                    conn.Execute(strsql, out RA, 0);


                    ADODB.Recordset rsOutput = new ADODB.RecordsetClass();
                    // Starts at row 1 because row 0 already filled prof1. Grid row i writes column
                    // Prof(i+1), so row index 2 fills Prof3.
                    for (int i = 1; i < dataGridView.Rows.Count; i++)
                    {
                        strsql = "Select * From hecrasOutput "
                            + "Where [profile]='" + StrQuoteReplace(dataGridView[0, i].Value.ToString()) + "' ORDER BY ID";
                        rsOutput.Open(strsql, conn, ADODB.CursorTypeEnum.adOpenDynamic,
                            ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                        if (!rsOutput.EOF && !rsOutput.BOF)
                        {
                            rsOutput.MoveFirst();
                            while (!rsOutput.EOF)
                            {
                                // A null struc is matched with Is Null, because an equality test
                                // against Null is never true in SQL. Structure rows match on their
                                // stored text, such as "Bridge-UP".
                                if (Convert.IsDBNull(rsOutput.Fields["struc"].Value) )
                                    {
                                    // An UPDATE that matches no row changes nothing. A node absent
                                    // from the first profile's rows therefore gets no value for
                                    // later profiles.
                                    strsql = "Update [waterelevation] Set [Prof" + (i + 1).ToString()
                                        + "] = "
                                        + Convert.ToString(rsOutput.Fields["ws_elev"].Value, CultureInfo.InvariantCulture)
                                        + " Where [river] = '" + StrQuoteReplace(Convert.ToString(rsOutput.Fields["river"].Value))
                                        + "' And [reach] = '" + StrQuoteReplace(Convert.ToString(rsOutput.Fields["reach"].Value))
                                        + "' And [rs] = " + Convert.ToString(rsOutput.Fields["rs"].Value, CultureInfo.InvariantCulture)
                                        + " And [struc] is Null";
                                }
                                else
                                {
                                    strsql = "Update [waterelevation] Set [Prof" + (i + 1).ToString()
                                       + "] = "
                                       + Convert.ToString(rsOutput.Fields["ws_elev"].Value, CultureInfo.InvariantCulture)
                                       + " Where [river] = '" + StrQuoteReplace(Convert.ToString(rsOutput.Fields["river"].Value))
                                       + "' And [reach] = '" + StrQuoteReplace(Convert.ToString(rsOutput.Fields["reach"].Value))
                                       + "' And [rs] = " + Convert.ToString(rsOutput.Fields["rs"].Value, CultureInfo.InvariantCulture)
                                       + " And [struc] = '" + StrQuoteReplace(Convert.ToString(rsOutput.Fields["struc"].Value))
                                       + "'";
                                }
                                conn.Execute(strsql, out RA, 0);
                                rsOutput.MoveNext();
                            }
                        }
                        rsOutput.Close();
                    }

                    // Copies each culvert's shape onto the waterelevation rows with the same
                    // river, reach, station and struc text.
                    strsql = "Select * From culvert "
                        + "Where [culvertshape] is not Null";
                    rsOutput.Open(strsql, conn, ADODB.CursorTypeEnum.adOpenDynamic,
                        ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                    if (!rsOutput.EOF && !rsOutput.BOF)
                    {
                        rsOutput.MoveFirst();
                        while (!rsOutput.EOF)
                        {
                            strsql = "Update [waterelevation] Set [culvertshape] = '"
                                + StrQuoteReplace(Convert.ToString(rsOutput.Fields["culvertshape"].Value))
                                + "' Where [river] = '" + StrQuoteReplace(Convert.ToString(rsOutput.Fields["river"].Value))
                                + "' And [reach] = '" + StrQuoteReplace(Convert.ToString(rsOutput.Fields["reach"].Value))
                                + "' And [rs] = " + Convert.ToString(rsOutput.Fields["rs"].Value, CultureInfo.InvariantCulture)
                                + " And [struc] = '" + StrQuoteReplace(Convert.ToString(rsOutput.Fields["struc"].Value))
                                + "'";
                            conn.Execute(strsql, out RA, 0);
                           rsOutput.MoveNext();
                        }
                    }
                    rsOutput.Close();
                    //-----------------Master table------------------------
                    strsql = "INSERT INTO [master] ([River],[Reach],[rs],"
                        + "[struc],[wselev],[culvwsout],[culvinveldn],[culvwsin],"
                        + "[culvinvelup],[lengthchnl],[minchel],[culvq],[qweir],"
                        + "[profile],[egel]) "
                        + "Select [River],[Reach],[RS],"
                        + "[Struc],[ws_elev],[culv_ws_outlet],[culv_inv_el_dn],"
                        + "[culv_ws_inlet],[culv_inv_el_up],[length_chnl],[min_ch_el],[q_culv_group],[q_weir],"
                        + "[profile],[eg_elev] "
                        + "From hecrasOutput "
                        + " ORDER BY ID";
                    conn.Execute(strsql, out RA, 0);
                    string prof;
                    // Profile numbers follow grid order from 1, so grid row 0 gives profNo 1. A
                    // null cell becomes "" and matches only an empty profile name; the cast throws
                    // if the cell holds a non-string value.
                    for (int i = 0; i < dataGridView.Rows.Count; i++)
                    {
                        prof = (string)dataGridView[0, i].Value;
                        strsql = "Update [master] Set profNo = " + (i + 1).ToString() + " Where profile = '" + StrQuoteReplace(prof ?? "") + "'";
                        conn.Execute(strsql, out RA, 0);
                    }
                    //----------------------------------------------------
                    //Node name
                    if (nodeNameList.Count > 0)
                    {
                        foreach (nodeNameClass a in nodeNameList)
                        {
                            strsql = "Update [master] Set [nodename] = '" + StrQuoteReplace(a.nodeName ?? "")
                            + "' Where [river] = '" + StrQuoteReplace(a.river ?? "") + "' And [reach] = '" + StrQuoteReplace(a.reach ?? "") + "' And [rs] = " + a.station.ToString(CultureInfo.InvariantCulture);
                            conn.Execute(strsql, out RA, 0);
                        }
                    }
                    //Close the database
                    conn.Close();
                    rs = null;
                    conn = null;
                }
                //Else no profile
                else
                {
                    // No profiles: nothing was collected, so the method only releases the
                    // controller, closes the connection, tells the user and returns false.
                    outputPar.Clear();
                    outputPar = null;
                    //Release RAS object
                    if (Marshal.IsComObject(RASObject)) while (Marshal.ReleaseComObject(RASObject) > 0) { }
                    conn.Close();
                    RASObject = null;
                    rs = null;
                    conn = null;
                    Program.ShowMessage("Cannot find any profile...");
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                // Closes the connection (if it was opened) and releases the COM controller on any
                // failure.
                if (RASObject != null && Marshal.IsComObject(RASObject)) while (Marshal.ReleaseComObject(RASObject) > 0) { }
                try { conn.Close(); } catch (Exception) { }
                rs = null;
                conn = null;
                Program.ShowErrorMessage(exc, "readHecRasOutput");
                return false;
            }
        }


        /// <summary>
        /// Doubles each single quote so the text can sit inside a '...' SQL literal; for example
        /// "Mill's Creek" becomes "Mill''s Creek". A null argument throws, which is why several
        /// callers above pass ?? "".
        /// </summary>
        public static string StrQuoteReplace(string strVal)
        {
            return strVal.Replace("'", "''");
        }
    }
}
