/*
 * Pulls floodway results for one chosen profile out of a HEC-RAS project into the floodway table
 * of an Access database opened through Jet OLEDB, using the HEC-RAS COM controller.
 * ReadHecRasOutput_Floodway backs up the .prj file and rewrites its Current Plan line. It then
 * walks every river, reach and node twice: once to size the progress bar and once to read fifteen
 * output variables per profile into OutputClass and ParClass objects, which it later turns into
 * INSERT statements. SQL passes then fill Regulatory, width, elevation and station columns for the
 * chosen profile from the other profiles' rows, delete everything but that profile's cross-section
 * rows, and restore the project file from the backup. The other helpers test file locks and folder
 * access, double SQL quotes, round floats and replace characters a path cannot hold with spaces.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using ADODB;
using System.Collections.Generic;
using System.Globalization;

namespace RASPLOT
{
    public static partial class ExtractHecRasProgram
    {

        public static int curUnit = 1;

        /// <summary>
        /// ReadHecRasOutput_Floodway declares a local nProfiles that hides this field, so the
        /// profile count it reads from HEC-RAS goes to the local and this field keeps its value.
        /// </summary>
        public static int nProfiles = 0;

        public static List<nodeNameClass> nodeNameList = new List<nodeNameClass>();

        /// <summary>
        /// Returns true when the file cannot be opened read/write with no sharing, that is when
        /// Open throws an IOException. Because FileNotFoundException derives from IOException, a
        /// missing file also returns true. Other exceptions, such as UnauthorizedAccessException,
        /// propagate to the caller.
        /// </summary>
        public static bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                // The stream is opened only to test access, so it is closed at once. On the locked
                // path the stream is still null and nothing is closed.
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
        /// <summary>
        /// A null, empty or nonexistent path gives false without reading access control. Otherwise
        /// the result turns true as soon as the folder's rule list, with explicit and inherited
        /// rules together, holds any Allow rule. The rule's rights and identity are not compared.
        /// </summary>
        public static bool HasFolderWritePermission(string destDir)
        {
            if (string.IsNullOrEmpty(destDir) || !Directory.Exists(destDir)) return false;
            bool rslt = false;
            try
            {
                DirectorySecurity security = Directory.GetAccessControl(destDir);
                AuthorizationRuleCollection collection =
                    security.GetAccessRules(true, true, typeof(NTAccount));
                foreach (FileSystemAccessRule rule in collection)
                {
                    if (rule.AccessControlType == AccessControlType.Allow)
                    {
                        rslt = true;
                        break;
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                rslt = false;
                // Access errors are shown to the user through Program.ShowErrorMessage, and the
                // method returns false.
                Program.ShowErrorMessage(e, "HasFolderWritePermission");
            }
            catch (PlatformNotSupportedException)
            {
                // No access-control lists here (Mono on Linux): the folder passes when a file can be made in it.
                string probe = Path.Combine(destDir, Path.GetRandomFileName());
                // The random file name keeps the probe from overwriting an existing file. A
                // failure to create the probe or to delete it gives false.
                try { File.Create(probe).Close(); File.Delete(probe); rslt = true; } catch (Exception) { rslt = false; }
            }
            catch (Exception ue)
            {
                // Any other error is shown as well and also counts as no permission.
                rslt = false;
                Program.ShowErrorMessage(ue, "HasFolderWritePermission");
            }
            return rslt;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted Jet SQL literal; for
            // example, Joe's Creek becomes Joe''s Creek. Null gives an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Expects hecRasFile to end in a four-character extension such as .prj and planFile to be
        /// at least three characters long. The database must have a floodway table whose columns
        /// match the varArr names plus River, Reach, RS, Struc, Profile, Regulatory, width, area,
        /// elev_diff, velocity, elev_with_fw and elev_without_fw. floodwayProfile is compared, only
        /// quote-escaped, with stored Profile values, which went through Program.ReplaceExtraChar.
        /// Any exception is shown and gives false.
        /// </summary>
        public static bool ReadHecRasOutput_Floodway(string dbPath, string hecRasFile, string planFile, ProgressBar progressBar, string floodwayProfile)
        {
            try
            {

                // Takes the last three characters of the plan file name; for example, Proj.p03
                // gives p03. A name shorter than three characters throws, and the method returns
                // false.
                string curPlan = planFile.Substring(planFile.Length - 3, 3);
                string line = "";
                // Drops the last four characters, so C:\Runs\Proj.prj becomes
                // C:\Runs\Proj_backup.prj.
                string backupPrjFileName = hecRasFile.Substring(0, hecRasFile.Length - 4) + "_backup.prj";
                backupPrjFileName = ExtractHecRasProgram.CleanString(backupPrjFileName);
                hecRasFile = ExtractHecRasProgram.CleanString(hecRasFile);

                // An older backup is removed first, because File.Copy without overwrite throws
                // when the target already exists.
                if (System.IO.File.Exists(backupPrjFileName)) System.IO.File.Delete(backupPrjFileName);

                System.IO.File.Copy(hecRasFile, backupPrjFileName);
                // The project file is deleted after the copy so that the writer below rebuilds it
                // line by line from the backup.
                if (System.IO.File.Exists(hecRasFile)) System.IO.File.Delete(hecRasFile);

                System.IO.StreamWriter sWriter = new System.IO.StreamWriter(hecRasFile);
                System.IO.StreamReader sReader = new System.IO.StreamReader(backupPrjFileName);

                // Every line that contains Current Plan= anywhere is replaced whole, so HEC-RAS
                // opens the project on the requested plan. All other lines are copied unchanged.
                while ((line = sReader.ReadLine()) != null)
                {
                    if (line.IndexOf("Current Plan=") >= 0)
                    {
                        sWriter.WriteLine("Current Plan=" + curPlan);
                    }
                    else
                    {
                        sWriter.WriteLine(line);
                    }
                }

                // The writer must be closed so that the rewritten text is flushed to disk before
                // Project_Open reads the file.
                sReader.Close();
                sWriter.Close();
                sReader.Dispose();
                sWriter.Dispose();

                // These are parallel lists: idArr[p] is the HEC-RAS variable id read for column
                // varArr[p]. The names go straight into the INSERT field list, so each must be a
                // floodway column, and the list order sets the column order in every statement.
                System.Collections.ArrayList varArr = new System.Collections.ArrayList();
                System.Collections.ArrayList idArr = new System.Collections.ArrayList();

                idArr.Add(2); varArr.Add("wsElev");
                idArr.Add(158); varArr.Add("chStaL");
                idArr.Add(159); varArr.Add("chStaR");
                idArr.Add(38); varArr.Add("leftStaEff");
                idArr.Add(39); varArr.Add("rightStaEff");
                idArr.Add(29); varArr.Add("topWidthAct");
                idArr.Add(9); varArr.Add("qTotal");
                idArr.Add(32); varArr.Add("areaVal");
                idArr.Add(23); varArr.Add("velTotal");
                idArr.Add(148); varArr.Add("profDeltaWs");
                idArr.Add(141); varArr.Add("centerStaDistL");
                idArr.Add(161); varArr.Add("centerSta");
                idArr.Add(142); varArr.Add("centerStaDistR");
                idArr.Add(139); varArr.Add("encroachStaL");
                idArr.Add(140); varArr.Add("encroachStaR");

                // Output at or above this value is treated as missing and stored as -9999, the
                // same marker used when a read fails.
                float misVal = 1000000;

                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
                object records;
                Connection connection = new Connection();
                connection.Open(connectionString, "", "", 0);
                // The table is emptied first, so after a run it holds only this project's results.
                connection.Execute("Delete * From floodway", out records, 0);
                System.Collections.ArrayList outputObjs = new System.Collections.ArrayList();
                System.Collections.ArrayList arr = new System.Collections.ArrayList();
                ParClass parObj = new ParClass();
                OutputClass outputObj = new OutputClass();
                int i = 0, j = 0, k = 0, m = 0, p = 0, varId;
                string varName = "", structId;
                float upVal, downVal;

                i = 0;
                RAS41.HECRASController hecHandle = new RAS41.HECRASController();
                hecHandle.Project_Open(hecRasFile);

                int nProfiles = 0;
                Array profileNames = null;
                int nRivers = 0;
                Array riverNames = null;
                // These fill the local nProfiles and the 1-based name arrays used by both node
                // passes.
                hecHandle.Output_GetProfiles(ref nProfiles, ref profileNames);
                hecHandle.Geometry_GetRivers(ref nRivers, ref riverNames);

                Array reachNames = null, rs = null, nodeType = null;

                string riverName = "";
                int nReaches = -9999;
                string reachName = "";
                int nNodes = -9999;
                string nodeValue = "";

                string ffProf = "";

                //Read River Names
                int upMode = 1, downMode = 2, totalNodes = 0;
                // This first pass only counts nodes across all reaches, so the progress bar's
                // range is known before the slow output reads. The controller's arrays are read
                // from index 1, and i and j are passed by ref because the controller methods take
                // them that way.
                if (nProfiles > 0)
                {

                    for (i = 1; i <= nRivers; i++)
                    {
                        riverName = riverNames.GetValue(i).ToString().Trim();
                        nReaches = 0;
                        reachNames = null;
                        hecHandle.Geometry_GetReaches(ref i, ref nReaches, ref reachNames);

                        //Read Reach Names 
                        for (j = 1; j <= nReaches; j++)
                        {
                            reachName = reachNames.GetValue(j).ToString().Trim();
                            nNodes = 0;
                            rs = null;
                            nodeType = null;
                            hecHandle.Geometry_GetNodes(ref i, ref j, ref nNodes, ref rs, ref nodeType);
                            totalNodes += nNodes;
                        }
                    }
                }

                // With at least one node, the bar runs from 1 to totalNodes and PerformStep
                // advances it once per node. With no nodes, Step 0 keeps it still.
                if (totalNodes >= 1)
                {
                    progressBar.Minimum = 1;
                    progressBar.Maximum = totalNodes;
                    progressBar.Step = 1;
                    progressBar.Value = 1;
                }
                else
                {
                    progressBar.Minimum = 0;
                    progressBar.Maximum = totalNodes;
                    progressBar.Step = 0;
                    progressBar.Value = 0;
                }


                // This second pass repeats the same walk and reads the values for every node and
                // every profile.
                if (nProfiles > 0)
                {

                    for (i = 1; i <= nRivers; i++)
                    {
                        riverName = riverNames.GetValue(i).ToString().Trim();
                        nReaches = 0;
                        reachNames = null;
                        hecHandle.Geometry_GetReaches(ref i, ref nReaches, ref reachNames);

                        //Read Reach Names 
                        for (j = 1; j <= nReaches; j++)
                        {
                            reachName = reachNames.GetValue(j).ToString().Trim();
                            nNodes = 0;
                            rs = null;
                            nodeType = null;
                            hecHandle.Geometry_GetNodes(ref i, ref j, ref nNodes, ref rs, ref nodeType);

                            for (k = 1; k <= nNodes; k++)
                            {
                                progressBar.PerformStep();
                                // This is the river station text of node k. It may carry a '*',
                                // which is stripped before insert.
                                nodeValue = rs.GetValue(k).ToString().Trim();
                                structId = nodeType.GetValue(k).ToString();
                                // Four type codes are renamed. Any other code, including an empty
                                // one, is kept as it is, and only an empty code is treated below
                                // as a plain cross section.
                                switch (structId.ToUpper().Trim())
                                {
                                    case "BR": // bridges
                                        structId = "Bridge";
                                        break;
                                    case "CULV": //culverts
                                        structId = "Culvert";
                                        break;
                                    case "IS": //inline weirs
                                        structId = "InlineWeir";
                                        break;
                                    case "MO": //multiple openings
                                        structId = "MultiOpen";
                                        break;
                                    default:
                                        break;

                                }

                                //Read Profiles
                                for (m = 1; m <= nProfiles; m++)
                                {
                                    ffProf = profileNames.GetValue(m).ToString();
                                    // A fresh list per profile holds one ParClass per variable, in
                                    // idArr order.
                                    arr = new System.Collections.ArrayList();

                                    //Read Hec-Ras Variables 
                                    for (p = 0; p < idArr.Count; p++)
                                    {
                                        varId = Convert.ToInt32(idArr[p]);
                                        varName = Convert.ToString(varArr[p]);

                                        // -9999 marks a value that was not read. downVal keeps it
                                        // for cross sections, and a failed controller call leaves
                                        // either value at it.
                                        upVal = -9999;
                                        downVal = -9999;
                                        // Cross sections are read once, with upMode. Structures
                                        // are read on both sides, behind with upMode and ahead
                                        // with downMode, each call guarded on its own so that a
                                        // failing side does not lose the other.
                                        if (structId == "")
                                        {

                                            try
                                            {
                                                upVal = hecHandle.Output_NodeOutput(ref i, ref j, ref k, ref upMode, ref m, ref varId);
                                                if (upVal >= misVal) upVal = -9999;
                                            }
                                            catch
                                            {
                                            }

                                        }
                                        else
                                        {
                                            try//behind
                                            {
                                                upVal = hecHandle.Output_NodeOutput(ref i, ref j, ref k, ref upMode, ref m, ref varId);
                                            }
                                            catch
                                            {
                                            }

                                            try//ahead
                                            {
                                                downVal = hecHandle.Output_NodeOutput(ref i, ref j, ref k, ref downMode, ref m, ref varId);
                                            }
                                            catch
                                            {
                                            }
                                            if (upVal >= misVal) upVal = -9999;
                                            if (downVal >= misVal) downVal = -9999;

                                        }

                                        parObj = new ParClass();
                                        parObj.varName = varName;
                                        parObj.valUp = upVal;
                                        parObj.valDn = downVal;
                                        arr.Add(parObj);
                                    }

                                    outputObj = new OutputClass();
                                    // Packs the node key into one ';'-joined string, which the
                                    // insert pass splits back into five fields. This relies on no
                                    // river, reach, station or profile name containing ';'.
                                    outputObj.RS = (riverName + ";" + reachName + ";" + nodeValue + ";" + structId + ";" + ffProf);
                                    outputObj.Val = arr;
                                    outputObjs.Add(outputObj);
                                }
                            }
                        }
                    }

                    string fldNames = "";
                    string valStr = "";
                    string valStr2 = "";
                    string sqlstr = "";
                    string sqlstr2 = "";
                    string profileSql = EscapeSql(floodwayProfile);
                    // The insert pass runs only after all controller reads are done, one INSERT
                    // per cross section and two per structure.
                    foreach (OutputClass outputObj2 in outputObjs)
                    {
                        string rsStr = outputObj2.RS;
                        System.Collections.ArrayList varObjArr = outputObj2.Val;
                        string[] RS = rsStr.Split(';');
                        riverName = RS[0];
                        riverName = Program.ReplaceExtraChar(riverName);
                        reachName = RS[1];
                        reachName = Program.ReplaceExtraChar(reachName);
                        // RS is inserted without quotes, so it must be numeric once '*' is
                        // removed; for example, 1250.5* becomes 1250.5.
                        nodeValue = RS[2].Replace("*", "");
                        structId = RS[3];
                        ffProf = RS[4];
                        ffProf = Program.ReplaceExtraChar(ffProf);

                        fldNames = "River,Reach,RS,Struc,Profile";
                        // A structure gives two rows: Struc ending in -UP carries the upstream
                        // values and Struc ending in -DN the downstream values. A cross section
                        // gives one row of upstream values.
                        if (structId == "")
                        {
                            valStr = "'" + EscapeSql(riverName) + "','" + EscapeSql(reachName) + "'," + nodeValue + ",'" + EscapeSql(structId) + "','" + EscapeSql(ffProf) + "'";
                        }
                        else
                        {
                            valStr = "'" + EscapeSql(riverName) + "','" + EscapeSql(reachName) + "'," + nodeValue + ",'" + EscapeSql(structId) + "-UP','" + EscapeSql(ffProf) + "'";
                            valStr2 = "'" + EscapeSql(riverName) + "','" + EscapeSql(reachName) + "'," + nodeValue + ",'" + EscapeSql(structId) + "-DN','" + EscapeSql(ffProf) + "'";
                        }

                        foreach (ParClass parObj2 in varObjArr)
                        {
                            varName = parObj2.varName;
                            upVal = parObj2.valUp;
                            downVal = parObj2.valDn;

                            fldNames = fldNames + "," + varName;
                            // The invariant culture keeps '.' as the decimal separator. Under a
                            // locale that uses commas, 101.25 would otherwise be written as 101,25
                            // and split into two SQL values.
                            valStr = valStr + "," + upVal.ToString(CultureInfo.InvariantCulture);
                            valStr2 = valStr2 + "," + downVal.ToString(CultureInfo.InvariantCulture);
                        }
                        if (structId == "")
                        {
                            sqlstr = "INSERT INTO floodway (" + fldNames + ") VALUES (" + valStr + ")";
                            connection.Execute(sqlstr, out records, 0);
                        }
                        else
                        {
                            sqlstr = "INSERT INTO floodway (" + fldNames + ") VALUES (" + valStr + ")";
                            sqlstr2 = "INSERT INTO floodway (" + fldNames + ") VALUES (" + valStr2 + ")";
                            connection.Execute(sqlstr, out records, 0);
                            connection.Execute(sqlstr2, out records, 0);
                        }
                    }

                    outputObjs.Clear();
                    outputObjs = null;
                    // ReleaseComObject is repeated until the reference count reaches zero, so the
                    // controller is let go before the SQL passes and before the project file is
                    // restored.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(hecHandle)) do
                    {
                    } while (System.Runtime.InteropServices.Marshal.ReleaseComObject(hecHandle) > 0);

                    hecHandle = null;

                    //'2.update regulatory
                    sqlstr = "";
                    // Step 2: for each row of another profile, Regulatory on the chosen profile's
                    // row at the same river, reach and station is set to that row's wsElev. The
                    // match ignores Struc, so -UP and -DN rows both take the value, and with
                    // several other profiles the last row visited wins.
                    sqlstr = "Select * From [floodway]  Where [profile] <> '" + profileSql + "'";
                    Recordset rs2 = new Recordset();
                    rs2.Open(sqlstr, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                    // An empty recordset has both EOF and BOF true, so the loop is skipped.
                    if (!rs2.EOF && !rs2.BOF)
                    {
                        rs2.MoveFirst();
                        while (!rs2.EOF)
                        {
                            sqlstr = "UPDATE [floodway] SET [Regulatory]=" + Convert.ToString(rs2.Fields["wsElev"].Value, CultureInfo.InvariantCulture) + " Where [river]='" + EscapeSql(Convert.ToString(rs2.Fields["river"].Value)) + "' AND [reach]='" + EscapeSql(Convert.ToString(rs2.Fields["reach"].Value)) + "' AND [rs]=" + Convert.ToString(rs2.Fields["rs"].Value, CultureInfo.InvariantCulture) + " AND [profile]='" + profileSql + "'";
                            connection.Execute(sqlstr, out records, 0);
                            rs2.MoveNext();
                        }
                    }
                    rs2.Close();

                    //'3. update width
                    sqlstr = "UPDATE [floodway] SET [width]= [chstar]-[chstal] Where [leftstaeff] >= [chstal] AND [rightstaeff] <= [chstar] AND [struc] = '' And [profile]='" + profileSql + "'";
                    // The four width updates sort the chosen profile's cross sections by whether
                    // each effective station lies inside the channel banks. For example, with
                    // chStaL 100, chStaR 200, leftStaEff 120, rightStaEff 250 and topWidthAct 130,
                    // only this second case matches and width is 120-100+130 = 150. With both
                    // stations inside the banks, the first case gives the channel width, 100.
                    connection.Execute(sqlstr, out records, 0);
                    sqlstr = "UPDATE [floodway] SET [width]= [leftstaeff]-[chstal]+[topwidthact] Where [leftstaeff] >= [chstal] AND [rightstaeff] > [chstar] AND [struc] = '' And  [profile]='" + profileSql + "'";
                    connection.Execute(sqlstr, out records, 0);
                    sqlstr = "UPDATE [floodway] SET [width]=[chStaR]-[rightStaEff]+[topWidthAct] Where [leftstaeff] < [chstal] AND [rightstaeff] <= [chstar] AND [struc] = '' And  [profile]='" + profileSql + "'";
                    connection.Execute(sqlstr, out records, 0);
                    sqlstr = "UPDATE [floodway] SET [width]=[topWidthAct] Where [leftstaeff] < [chstal] AND [rightstaeff] > [chstar] AND [struc] = '' And  [profile]='" + profileSql + "'";
                    // With both effective stations outside the banks, the width is the active top
                    // width itself.
                    connection.Execute(sqlstr, out records, 0);

                    //'4. Add other variables
                    sqlstr = "UPDATE [floodway] SET [area]= [areaval], [elev_diff] = [WsElev] - [regulatory], [velocity] = [veltotal], [elev_with_fw] = [WsElev], [elev_without_fw] = [regulatory] Where [struc] = '' And [profile]='" + profileSql + "'";
                    // This step needs Regulatory from step 2. For example, WsElev 101.3 and
                    // regulatory 101.0 give elev_with_fw 101.3, elev_without_fw 101.0 and
                    // elev_diff 0.3.
                    connection.Execute(sqlstr, out records, 0);


                    //'5. update left/right station
                    sqlstr = "Select * From [floodway] Where [struc] = '' And [profile] <> '" + profileSql + "'";
                    // Step 5 replaces the chosen profile's effective stations with those of
                    // another profile's cross section at the same node. It runs after the width
                    // updates, so those used the chosen profile's own stations.
                    rs2 = new Recordset();
                    rs2.Open(sqlstr, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                    if (!rs2.EOF && !rs2.BOF)
                    {
                        rs2.MoveFirst();
                        while (!rs2.EOF)
                        {
                            sqlstr = "UPDATE [floodway] SET [leftStaEff]=" + Convert.ToString(rs2.Fields["leftStaEff"].Value, CultureInfo.InvariantCulture) + ", [rightStaEff]=" + Convert.ToString(rs2.Fields["rightStaEff"].Value, CultureInfo.InvariantCulture) + " Where [river]='" + EscapeSql(Convert.ToString(rs2.Fields["river"].Value)) + "' AND [reach]='" + EscapeSql(Convert.ToString(rs2.Fields["reach"].Value)) + "' AND [rs]=" + Convert.ToString(rs2.Fields["rs"].Value, CultureInfo.InvariantCulture) + " AND [struc]='' AND [profile]='" + profileSql + "'";
                            connection.Execute(sqlstr, out records, 0);
                            rs2.MoveNext();
                        }
                    }
                    rs2.Close();

                    //'6.delete other profiles
                    sqlstr = "DELETE * From [floodway] Where [profile] <> '" + profileSql + "'";
                    // After this delete, only the chosen profile's rows remain.
                    connection.Execute(sqlstr, out records, 0);

                    //' delete structures
                    sqlstr = "DELETE * From [floodway] Where [struc] <> ''";
                    // Structure rows go too, leaving only the chosen profile's cross-section rows.
                    connection.Execute(sqlstr, out records, 0);

                    connection.Close();
                    connection = null;
                }
                else
                {
                    // With no profiles, nothing is read or inserted. The controller and connection
                    // are still released, and the method returns true after the message.
                    outputObjs.Clear();
                    outputObjs = null;
                    if (System.Runtime.InteropServices.Marshal.IsComObject(hecHandle)) do
                    {
                    } while (System.Runtime.InteropServices.Marshal.ReleaseComObject(hecHandle) > 0);

                    hecHandle = null;

                    connection.Close();
                    connection = null;


                    Program.ShowMessage("Cannot find any profile...");
                }

                // The rewritten project file is replaced by the backup, which returns the .prj to
                // its content from before the Current Plan change. An exception anywhere earlier
                // skips this step and leaves the _backup.prj beside the rewritten file.
                if (System.IO.File.Exists(hecRasFile))
                {
                    hecRasFile = ExtractHecRasProgram.CleanString(hecRasFile);
                    System.IO.File.Delete(hecRasFile);
                }

                backupPrjFileName = ExtractHecRasProgram.CleanString(backupPrjFileName);
                hecRasFile = ExtractHecRasProgram.CleanString(hecRasFile);
                System.IO.File.Copy(backupPrjFileName, hecRasFile);
                System.IO.File.Delete(backupPrjFileName);

            }
            catch (Exception ex)
            {
                // Errors from file work, the controller or SQL all end here, and the restore above
                // does not run.
                Program.ShowErrorMessage(ex, "readHecRasOutput_floodway");
                return false;
            }

            // Returns true unless an exception has been reported through ShowErrorMessage.
            return true;

        }

        /// <summary>
        /// Rounds to roundingDecimal places through the double overload of Math.Round, which rounds
        /// midpoints to even: with 0 places, 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        private static float Round(float inNum)
        {
            return (float)(Math.Round(inNum, roundingDecimal));
        }

        /// <summary>
        /// The output is always the same length as the input, because each character is either kept
        /// or turned into a space: only characters no path may hold become spaces. Null stays null.
        /// </summary>
        public static string CleanString(string pathString)
        {
            if (pathString == null) return null;
            string cleanedPath = "";
            // Builds the result one character at a time. On Windows, where control characters are
            // invalid in paths, a tab becomes a space, so "a<tab>b" gives "a b" and keeps its
            // length of 3.
            for (int i = 0; i < pathString.Length; i++) cleanedPath = cleanedPath + CleanChar(pathString[i]).ToString();
            return cleanedPath;
        }
        /// <summary>
        /// ASCII digits, ASCII letters, the listed symbols and any other character valid in a path
        /// (comma, tilde, apostrophe, brackets, accented letters) are kept.
        /// </summary>
        private static char CleanChar(char aChar)
        {
            //Allow ANYTHING from the normal english aplhabet, 
            for (int i = 48; i < 58; i++)
                if (aChar == i)
                    return (char)i;

            // This loop keeps upper-case letters by codes 65 to 90. The loop above keeps digits by
            // codes 48 to 57, and the loop below keeps lower-case letters by codes 97 to 122.
            for (int i = 65; i < 91; i++)
                if (aChar == i)
                    return (char)i;

            for (int i = 97; i < 123; i++)
                if (aChar == i)
                    return (char)i;

            //Allow path seps and a few special characters
            switch (aChar)
            {
                // These symbols return here before the invalid-path check is reached, so each is
                // kept whatever that check would report.
                case '/':
                    return '/';
                case '.':
                    return '.';
                case '-':
                    return '-';
                case '_':
                    return '_';
                case ' ':
                    return ' ';
                case '!':
                    return '!';
                case '@':
                    return '@';
                case '#':
                    return '#';
                case '$':
                    return '$';
                case '^':
                    return '^';
                case '(':
                    return '(';
                case ')':
                    return ')';
                case '%':
                    return '%';
                case '&':
                    return '&';
                case '*':
                    return '*';
                case '+':
                    return '+';
                case '=':
                    return '=';
                case ':':
                    return ':';
                case '\\':
                    return '\\';
            }

            //Keep any other character a path may hold
            if (Array.IndexOf(Path.GetInvalidPathChars(), aChar) < 0)
                return aChar;

            //Strip any other character out
            return ' ';
        }




    }
}
