/*
 * Lets the user choose or create an Appendix L FIRM database and a list of RASPLOT databases, then
 * copies the RASPLOT data into the FIRM tables. button2_Click fills textBoxInFile with a fresh
 * copy of the template database, buttonAdd_Click appends checked RASPLOT paths to listBoxRasplot,
 * and buttonExport_Click runs ExportDatabase only when both are present. ExportDatabase empties
 * seven L_ tables, then walks the listed databases in list order, reading hecrasinfo, workheader,
 * profiles, working joined with floodway, landmark and panel, and appending rows to the matching
 * L_ tables. The counters for cross-section ids, label ids and start ids are not reset between
 * databases, so rows from later databases continue the numbering of earlier ones. The remaining
 * handlers open table viewers, set tooltips, remove list entries and open the help page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
namespace RASPLOT
{
    public partial class FormExportToFirm : Form
    {
        /// <summary>
        /// One ToolTip serves all three hover handlers, each of which sets the text for its own
        /// button; it lives as long as the form and is disposed in FormExportToFirm_FormClosed.
        /// </summary>
        ToolTip mToolTip = new ToolTip();
        public FormExportToFirm()
        {
            InitializeComponent();
            
        }


        /// <summary>
        /// Runs once when the form loads, before the user can add any database.
        /// </summary>
        private void FormExportToFirm_Load(object sender, EventArgs e)
        {
            // The ListBoxItemDragger is built around the list box and no reference to it is kept
            // here. The item order matters later: ExportDatabase walks the items from index 0
            // upward, so the order of the list sets the order in which cross-section and label ids
            // are handed out.
            new ListBoxItemDragger(listBoxRasplot);
            listBoxRasplot.Items.Clear();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Picks the FIRM target through a save dialog and always leaves a freshly copied template
        /// behind the chosen path. A new path gets a copy of Program.sysDbPathAppendixL; an
        /// existing file must pass Program.CheckDatabase with "APPENDEXL" and is then deleted and
        /// replaced by a new template copy, so none of its old rows survive. A file that fails the
        /// check is left alone and a message is shown.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // The box is cleared first, so after this handler it holds a path only when one of the
            // copy branches below succeeded; a cancelled dialog or a rejected file leaves it
            // empty, which buttonExport_Click and buttonView_Click then treat as missing.
            textBoxInFile.Text = "";
            SaveFileDialog dlg = new SaveFileDialog();
            // CheckFileExists off allows a name that does not exist yet, which is the normal case
            // for a new target; OverwritePrompt asks the user before an existing file is chosen,
            // since that file will be replaced.
            dlg.CheckFileExists = false;
            dlg.OverwritePrompt = true;
            dlg.AutoUpgradeEnabled = false;
            dlg.Filter = "Appendix-L Database (*.mdb) | *.mdb";
            dlg.ShowDialog();
            // The ShowDialog result is not examined; an empty FileName is what marks a cancelled
            // dialog here.
            if (dlg.FileName != "")
            {
                // A path with no file behind it just receives a copy of the template, with no
                // schema check needed.
                if (File.Exists(dlg.FileName) == false)
                {
                    File.Copy(Program.sysDbPathAppendixL, dlg.FileName);
                    textBoxInFile.Text = dlg.FileName;
                }
                else
                {
                    if (Program.CheckDatabase(dlg.FileName, "APPENDEXL"))
                    {
                        // The existing file is deleted first because File.Copy without the
                        // overwrite argument throws when the destination already exists.
                        File.Delete(dlg.FileName);
                        File.Copy(Program.sysDbPathAppendixL, dlg.FileName);
                        textBoxInFile.Text = dlg.FileName;
                    }
                    else
                    {
                        Program.ShowMessage("The database selected does not use the correct Appendix L FIRM database schema.\nPlease refer to the RASPLOT User Guide for more information.");
                    }
                }
            }
        }

        /// <summary>
        /// Adds one RASPLOT database path to the export list after Program.CheckDatabase accepts it
        /// with "RASPLOT". Nothing prevents the same path from being added twice, and each entry is
        /// exported in turn, which would write its rows twice.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.AutoUpgradeEnabled = false;
            dlg.Filter = "RASPLOT Database (*.mdb) | *.mdb";
            dlg.ShowDialog();
            // An empty FileName means the dialog was cancelled, and the list stays unchanged.
            if (dlg.FileName != "")
            {
                if (Program.CheckDatabase(dlg.FileName, "RASPLOT"))
                {
                    listBoxRasplot.Items.Add(dlg.FileName);                 
                }
                else
                {
                    Program.ShowMessage("This is not RASPLOT database.");
                }
            }
        }

        /// <summary>
        /// One row of the profiles table as read by ExportDatabase. profileNo is the 1-based
        /// position in ID order, and the position of the struct in profilesList is what pairs it
        /// with the PROF column of the same number. domainCode is the event code derived from
        /// frequency, and backwaterElev stays a string that is parsed with Convert.ToSingle
        /// wherever it is compared, so a non-empty value that is not a number raises during export.
        /// </summary>
        public struct profileClass
        {
            public string profileName;
            public string frequency;
            public string backwaterElev;
            public string domainCode;
            public int profileNo;
        }

        /// <summary>
        /// Performs the whole export and reports success as a bool; any exception is handed to
        /// Program.ShowErrorMessage and turns into false. The FIRM connection and its seven target
        /// recordsets stay open for the whole run, while connectionR and rsinfo1 are reopened for
        /// every listed database and every source table, so each Open of rsinfo1 depends on the
        /// Close after its loop. Each target row is written by AddNew, field assignments and an
        /// immediate UpdateBatch.
        /// </summary>
        private bool ExportDatabase()
        {
            string sqlString = "";
            // Both kinds of database are opened through the Jet 4.0 OLE DB provider, with the file
            // path appended directly to the connection string.
            string firmConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + textBoxInFile.Text;
            
            string rasplotConnectionString = "";
            object recordsAffected;
            // startID counts the listed databases that have a stream distance label; it is
            // declared outside the database loop, so the ids run 1, 2, 3 across the whole export,
            // not per database.
            int startID = 0;
            try
            {
                //Output SQL values
                ADODB.Connection connection = new ADODB.Connection();              
                // connectionR is a single object reused for every RASPLOT file; it is opened at
                // the top of each loop pass and closed at its end.
                ADODB.Connection connectionR = new ADODB.Connection();

                ADODB.Recordset rsinfo1 = new ADODB.Recordset();
                ADODB.Recordset rsxs2 = new ADODB.Recordset();
                ADODB.Recordset rsxselev3 = new ADODB.Recordset();
                ADODB.Recordset rsxsstruct4 = new ADODB.Recordset();
                ADODB.Recordset rslabel5 = new ADODB.Recordset();
                ADODB.Recordset rsbackwater6 = new ADODB.Recordset();
                ADODB.Recordset rsstart7 = new ADODB.Recordset();
                ADODB.Recordset rspanel8 = new ADODB.Recordset();

                // The seven target tables are emptied right after the connection opens, so each
                // export replaces all earlier L_ data instead of adding to it.
                connection.Open(firmConnectionString, "", "", 0);

                ////Appendix L Delete
                connection.Execute("Delete * From L_XS", out recordsAffected, 0);
                connection.Execute("Delete * From L_XS_Elev", out recordsAffected, 0);
                connection.Execute("Delete * From L_XS_Struct", out recordsAffected, 0);
                connection.Execute("Delete * From L_Profil_Label", out recordsAffected, 0);                                
                connection.Execute("Delete * From  L_Profil_Bkwtr_El", out recordsAffected, 0);        
                connection.Execute("Delete * From  L_Stn_Start", out recordsAffected, 0);
                connection.Execute("Delete * From  L_Profil_Panel", out recordsAffected, 0);

                // Each target table is opened as a dynamic, batch-optimistic recordset used only
                // for appending; the deletes have already run, so these start with no rows.
                rsxs2.Open("Select * From L_XS", connection, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                rsxselev3.Open("Select * From L_XS_Elev", connection, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                rsxsstruct4.Open("Select * From L_XS_Struct", connection, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                rslabel5.Open("Select * From L_Profil_Label", connection, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                rsbackwater6.Open("Select * From L_Profil_Bkwtr_El", connection, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                rsstart7.Open("Select * From L_Stn_Start", connection, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                rspanel8.Open("Select * From L_Profil_Panel", connection, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                

                // iDB is the cross-section counter shared by L_XS, L_XS_Elev and L_XS_Struct, and
                // iLabelSeq numbers landmark rows. Neither is reset per database, so with two
                // databases of 10 and 5 working rows the second gets xs_ln_id 11 to 15.
                long iDB = 0;
                long iLabelSeq = 0;
                // Databases are processed one at a time in list order; every table read below
                // comes from the database of the current pass.
                for (int k = 0; k < listBoxRasplot.Items.Count; k++)
                {
                    rasplotConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + listBoxRasplot.Items[k].ToString();
                    // The connection must be closed again at the end of this pass before the next
                    // pass can reopen it on another file.
                    connectionR.Open(rasplotConnectionString, "", "", 0);
                    string strProject = "";
                    //Get project
                    string strPlan = "";
                    //Get Plan number
                    string strFlow = "";
                    //Get flow number
                    string strModelID = "";
                    //Get Model ID
                    sqlString = "Select * From hecrasinfo";
                    rsinfo1.Open(sqlString, connectionR, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                    // BOF and EOF both true means the recordset has no rows; the loop is then
                    // skipped and the strings keep their empty starting values.
                    if (!(rsinfo1.BOF & rsinfo1.EOF))
                    {
                        rsinfo1.MoveFirst();
                        // When hecrasinfo holds several rows, every non-null value overwrites the
                        // one before, so the last row that has a value wins for each field.
                        while (!rsinfo1.EOF)
                        {
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["project"].Value))
                            {
                                strProject = (string)rsinfo1.Fields["project"].Value;
                            }
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["planFile"].Value))
                            {
                                strPlan = (string)rsinfo1.Fields["planFile"].Value;
                            }
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["flowFile"].Value))
                            {
                                strFlow = (string)rsinfo1.Fields["flowFile"].Value;
                            }
                            rsinfo1.MoveNext();
                        }
                    }
                    rsinfo1.Close();
                    //Strip off last part of pathname
                    strProject= GetLastPartOfString(strProject);
                    // Only the file name after the last backslash is kept, for example a planFile
                    // of C:\Models\run.p01 becomes run.p01.
                    strPlan = GetLastPartOfString(strPlan);
                    strFlow = GetLastPartOfString(strFlow);
                    //Just get plan number
                    if (strPlan.Length > 5)
                    {
                        // Names longer than five characters are cut to their last three, so
                        // run.p01 (7 characters) becomes p01; a five-character name such as a.p01
                        // is kept whole, and an empty name stays empty.
                        strPlan=strPlan.Substring(strPlan.Length - 3, 3);
                    }
                    if (strFlow.Length > 5)
                    {
                        strFlow=strFlow.Substring(strFlow.Length - 3, 3);
                    }
                    // This becomes the base of model_id for every cross-section of the database,
                    // for example proj.prj, p01, f02, and the station is appended to it later.
                    strModelID = strProject + ", " + strPlan + ", " + strFlow;

                    ////******Workheader table
                    string strStreamName = "";
                    //Get Steam Name
                    string strUnits = "";
                    //Get Unit...
                    string strUnits2 = "";
                    string strVDatumCode = "";
                    //Get vertical datum code...
                    string strVDatum = "";
                    //Get vertical Datum
                    string areaUnit = "";
                    string velocityUnit = "1020";
                    //In feet
                    string strStreamLabel = "";
                    // Read the same way as hecrasinfo: for each field, the last row with a
                    // non-null value wins, and missing fields stay empty.
                    sqlString = "Select * From workheader";
                    rsinfo1.Open(sqlString, connectionR, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                    if (!(rsinfo1.BOF & rsinfo1.EOF))
                    {
                        rsinfo1.MoveFirst();
                        while (!rsinfo1.EOF)
                        {
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["streamName"].Value))
                            {
                                strStreamName = (string)rsinfo1.Fields["streamName"].Value;
                            }
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["unit"].Value))
                            {
                                strUnits = (string)rsinfo1.Fields["unit"].Value;
                            }
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["verticalDatum"].Value))
                            {
                                strVDatum = (string)rsinfo1.Fields["verticalDatum"].Value;
                            }
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["StreamDistanceLabel"].Value))
                            {
                                strStreamLabel = (string)rsinfo1.Fields["StreamDistanceLabel"].Value;
                            }
                            rsinfo1.MoveNext();
                        }
                    }
                    rsinfo1.Close();
                    // Maps the unit name to the len_unit written on every target row of this
                    // database. The match uses the upper-cased text, while an unlisted unit is
                    // passed through in its original case. areaUnit is set only for FEET,
                    // KILOMETERS and METERS and stays empty for every other unit.
                    switch (strUnits.ToUpper())
                    {
                        case "CENTIMETERS":
                            strUnits2 = "CM";
                            break;
                        case "FEET":
                            strUnits2 = "FT";
                            areaUnit = "1020";
                            break;
                        case "INCHES":
                            strUnits2 = "IN";
                            break;
                        case "KILOMETERS":
                            strUnits2 = "KM";
                            areaUnit = "1060";
                            break;
                        case "METERS":
                            strUnits2 = "M";
                            areaUnit = "1030";
                            break;
                        case "MILES":
                            strUnits2 = "MI";
                            break;
                        case "MILLIMETERS":
                            strUnits2 = "MM";
                            break;
                        case "U.S. SURVEY FEET":
                            strUnits2 = "USFT";
                            break;
                        case "NP":
                            strUnits2 = "NP";
                            break;
                        default:
                            strUnits2 = strUnits;
                            break;
                    }
                    // An unlisted datum leaves strVDatumCode empty, and v_datum is then written empty
                    // everywhere.
                    switch (strVDatum.ToUpper())
                    {
                        case "MSL":
                            strVDatumCode = "MSL";
                            break;
                        case "NAVD88":
                            strVDatumCode = "NAVD88";
                            break;
                        case "NGVD29":
                            strVDatumCode = "NGVD29";
                            break;
                        case "TIDAL":
                        case "LOCAL TIDAL DATUM":
                            strVDatumCode = "TIDAL";
                            break;
                        case "MLLW":
                            strVDatumCode = "MLLW";
                            break;
                        case "MLW":
                            strVDatumCode = "MLW";
                            break;
                        case "NP":
                            strVDatumCode = "NP";
                            break;
                    }
                    // A stream distance label adds one L_Stn_Start row for this database. startID
                    // then ties every L_XS row of the same database to it; without a label those
                    // rows get no start_id.
                    if (strStreamLabel != "")
                    {
                        startID++;
                        rsstart7.AddNew(Type.Missing, Type.Missing);
                        rsstart7.Fields["start_id"].Value = startID;
                        rsstart7.Fields["start_desc"].Value = strStreamLabel; 

                        rsstart7.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                    }

                    // profilesList is rebuilt for each database and is indexed by PROF column
                    // position in the cross-section loop below.
                    List<profileClass> profilesList = new List<profileClass>();
                    profileClass profile1;
                    string strProfileName = "";
                    string strFrequency = "";
                    string strBackwaterElev = "";
                    int profileCount = 0;
                    string strDomainCode = "";
                    ////Read Profiles
                    sqlString = "Select * From profiles Order By ID";
                    // Profiles are read in ID order and numbered 1, 2, 3 by profileCount; that
                    // order has to line up with the PROF columns of working, because the
                    // cross-section loop finds a profile by column position.
                    rsinfo1.Open(sqlString, connectionR, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                    if (!(rsinfo1.BOF & rsinfo1.EOF))
                    {
                        rsinfo1.MoveFirst();
                        while (!rsinfo1.EOF)
                        {
                            profileCount++;
                            // Resetting the three strings per row keeps a null field from
                            // inheriting the value of the previous profile.
                            strProfileName = "";
                            strFrequency = "";
                            strBackwaterElev = "";
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["profileName"].Value))
                            {
                                strProfileName = (string)rsinfo1.Fields["profileName"].Value;
                            }
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["frequency"].Value))
                            {
                                strFrequency = (string)rsinfo1.Fields["frequency"].Value;
                            }
                            if (!System.Convert.IsDBNull(rsinfo1.Fields["backwaterElev"].Value))
                            {
                                strBackwaterElev = (string)rsinfo1.Fields["backwaterElev"].Value;
                            }
                            // Known frequency texts map to fixed event codes, for example
                            // 0.2%-annual-chance becomes 0_2pct. The match is exact and
                            // case-sensitive, so any other text, including an empty frequency, is
                            // kept as the code; an empty code later stops that profile from
                            // producing L_XS_Elev rows.
                            strDomainCode = strFrequency;
                            switch (strFrequency)
                            {
                                case "100%-annual-chance":                                                                                                                                    
                                    strDomainCode = "100pct";                                
                                    break;
                                case "50%-annual-chance":                                
                                    strDomainCode = "50pct";                                
                                    break;
                                case "20%-annual-chance":                                
                                    strDomainCode = "20pct";                                
                                    break;
                                case "10%-annual-chance":                                
                                    strDomainCode = "10pct";                                
                                    break;
                                case "4%-annual-chance":                                
                                    strDomainCode = "04pct";                                
                                    break;
                                case "2%-annual-chance":                                
                                    strDomainCode = "02pct";                                
                                    break;
                                case "1%+-annual-chance":                                
                                    strDomainCode = "01plus";                               
                                    break;
                                case "1%-annual-chance":                                
                                    strDomainCode = "01pct";                                
                                    break;
                                case "0.2%-annual-chance":                                
                                    strDomainCode = "0_2pct";                                
                                    break;
                                case "1%-annual-chance-future-condition":                                
                                    strDomainCode = "01pctfut";                                
                                    break;
                                default:                                
                                    strDomainCode = strFrequency;                               
                                    break;
                            }
                            profile1 = new profileClass();
                            profile1.profileName = strProfileName;
                            profile1.frequency = strFrequency;
                            profile1.backwaterElev = strBackwaterElev;
                            profile1.domainCode = strDomainCode;
                            profile1.profileNo = profileCount;
                            profilesList.Add(profile1);
                            rsinfo1.MoveNext();
                        }
                    }
                    rsinfo1.Close();

                    ////For L_XS from working
                    string strModelID_DB = "";
                    // -9999 marks a value that has not been read; most floats below are written to
                    // the target only when they differ from it.
                    float staOut = -9999;
                    string strStructUpDown = "";
                    string strStructType = "";
                    float elevMainCh = -9999;
                    float minChanElev = -9999;
                    string labelLetter = "";
                    string labelText = "";
                    float lowChord = -9999;
                    float highChord = -9999;

                    string strStructType2 = "";
                    // profileWSEL100 takes the main-channel elevation of the 01pct profile for the
                    // current cross-section and feeds wsel_reg in L_XS.
                    float profileWSEL100 = -9999;
                    
                    // Each working row is one cross-section, joined to floodway on river, reach
                    // and rs. The left join keeps cross-sections with no floodway row; their
                    // floodway fields come back null and are then skipped. Ordering by working.ID
                    // sets the order in which xs_ln_id is handed out.
                    sqlString = "SELECT [working].*, [floodway].[wselev],[floodway].[width],[floodway].[area],[floodway].[velocity],[floodway].[regulatory],[floodway].[elev_without_fw],[floodway].[elev_with_fw],[floodway].[elev_diff],[leftStaEff],[rightStaEff] From [working] Left Join [floodway] ON ([floodway].[river] = [working].[river]) AND ([floodway].[reach] = [working].[reach]) AND ([floodway].[rs] = [working].[rs]) ORDER BY [working].[ID]";
                    rsinfo1.Open(sqlString, connectionR, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);                    

                    if (!(rsinfo1.BOF & rsinfo1.EOF))
                    {
                        int profileColumnCount = 0;
                        // Counts every field whose upper-cased name contains PROF, and the loop
                        // below reads PROF1 up to that count by number. When no such column
                        // exists, no row of working is exported for this database.
                        for (int i = 0; i < rsinfo1.Fields.Count; i++)
                        {                            
                            if(rsinfo1.Fields[i].Name.ToUpper().IndexOf("PROF") != -1)                            
                            {
                                profileColumnCount++;
                            }                            
                        }
                        // With rows but no PROF column, the whole block is skipped, so this
                        // database contributes no L_XS, L_XS_Elev or L_XS_Struct rows.
                        if (profileColumnCount > 0)
                        {
                            rsinfo1.MoveFirst();
                            while(!rsinfo1.EOF)
                            {
                                // iDB is advanced once per working row, before any insert, so the
                                // L_XS, L_XS_Elev and L_XS_Struct rows of one cross-section all
                                // share the same xs_ln_id.
                                iDB++;
                                ////For L_XS
                                staOut = Convert.ToSingle(rsinfo1.Fields["cumDist"].Value);
                                // For example a station of 1250.5 gives a model_id of proj.prj,
                                // p01, f02, 1250.5.
                                strModelID_DB = strModelID + ", " + staOut.ToString();
                                minChanElev = Convert.ToSingle(rsinfo1.Fields["minChEl"].Value);
                                ////For L_XS_Struct
                                if(!Convert.IsDBNull(rsinfo1.Fields["struc"].Value))
                                {
                                    // A structure name may end in -UP or -DN to give the face; UP
                                    // is tested last, so a name containing both ends up as UP. The
                                    // test is on upper case but Replace is case-sensitive, so
                                    // Bridge-UP gives face UP and type Bridge, which the switch
                                    // maps to 1001, while only upper-case suffixes are stripped
                                    // from the name.
                                    strStructType = (string)rsinfo1.Fields["struc"].Value;
                                    strStructUpDown = "";
                                    if (strStructType.ToUpper().IndexOf("-DN") != -1)
                                    {
                                        strStructUpDown = "DN";
                                    }
                                    if (strStructType.ToUpper().IndexOf("-UP") != -1)
                                    {
                                        strStructUpDown = "UP";
                                    }
                                    strStructType=strStructType.Replace ("-UP","").Replace ("-DN","");
                                    // Known structure names map to the codes written to
                                    // struct_typ; any other name is written exactly as it stands.
                                    switch (strStructType.ToUpper())
                                    {
                                        case "BRIDGE":
                                            strStructType2 = "1001";
                                            break;
                                        case "CULVERT":
                                            strStructType2 = "1007";
                                            break;
                                        case "DAM":
                                            strStructType2 = "1010";
                                            break;
                                        case "LEVEE":
                                            strStructType2 = "1021";
                                            break;
                                        case "WEIR":
                                        case "INLINEWEIR":
                                            strStructType2 = "1030";
                                            break;
                                        default:
                                            strStructType2 = strStructType;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Without a structure both strings are cleared, so the
                                    // cross-section takes the plain L_XS branch further down.
                                    strStructType = "";
                                    strStructType2 = "";
                                }

                                ////For L_Profil_Label
                                if (!Convert.IsDBNull(rsinfo1.Fields["labelletter"].Value))
                                {
                                    labelLetter = (string)rsinfo1.Fields["labelletter"].Value;
                                }
                                else
                                {
                                    labelLetter = "";
                                }
                                if (!Convert.IsDBNull(rsinfo1.Fields["labelText"].Value))
                                {
                                    labelText = (string)rsinfo1.Fields["labelText"].Value;
                                }
                                else
                                {
                                    labelText = "";
                                }
                                // lowChord and highChord fall back to -9999 when null, which keeps
                                // them out of L_XS_Struct; the label letter and text likewise fall
                                // back to empty for each row, so nothing carries over from the
                                // previous cross-section.
                                if (!Convert.IsDBNull(rsinfo1.Fields["lowChord"].Value))
                                {
                                    lowChord = Convert.ToSingle(rsinfo1.Fields["lowChord"].Value);
                                }
                                else
                                {
                                    lowChord = -9999;
                                }
                                if (!Convert.IsDBNull(rsinfo1.Fields["highChord"].Value))
                                {
                                    highChord = Convert.ToSingle(rsinfo1.Fields["highChord"].Value);
                                }
                                else
                                {
                                    highChord = -9999;
                                }
                                ////For L_Profil_BKwtr_El     profile elev is ignored. Only backwater elevation is used
                                strStructType = strStructType.Trim();
                                // These trims make a structure name or label made only of spaces
                                // count as empty in the tests below.
                                labelLetter = labelLetter.Trim();
                                labelText = labelText.Trim();
                                // Reset for every cross-section; they are filled again only if a
                                // PROF column maps to the 01pct profile. Otherwise wsel_reg is
                                // written as -9999 and no backwater comparison is made for L_XS.
                                profileWSEL100 = -9999;
                                strBackwaterElev = "";
                                // The i-th PROF column (PROF1, PROF2, …) is paired with the i-th
                                // row of profiles read in ID order. The two sequences must line
                                // up, and the columns must be numbered from 1 with no gaps up to
                                // profileColumnCount.
                                for (int i = 0; i < profileColumnCount; i++)
                                {
                                    // A null PROF value writes no L_XS_Elev row for that profile
                                    // at this cross-section.
                                    if (!Convert.IsDBNull(rsinfo1.Fields["PROF"+Convert.ToString(i+1)].Value))
                                    {
                                        elevMainCh = Convert.ToSingle(rsinfo1.Fields["PROF" + Convert.ToString(i+1)].Value);                                        
                                        
                                        // With no profiles read, the code is empty and the check
                                        // below adds no row.
                                        if (profileCount > 0)
                                        {
                                            strDomainCode = profilesList[i].domainCode;
                                        }
                                        else
                                        {
                                            strDomainCode = "";
                                        }
                                        // One L_XS_Elev row is added per non-null PROF column with
                                        // a non-empty event code; its xs_ln_id links it to the
                                        // L_XS row of the same cross-section. The wsel set here
                                        // may be replaced below by the backwater comparison.
                                        if (strDomainCode != "")
                                        {
                                            rsxselev3.AddNew(Type.Missing, Type.Missing);
                                            rsxselev3.Fields["xs_ln_id"].Value = Convert.ToString(iDB);
                                            rsxselev3.Fields["event_typ"].Value = strDomainCode;
                                            rsxselev3.Fields["wsel"].Value = elevMainCh;
                                                // Only the 01pct profile carries floodway data and
                                                // the regulatory elevation: its elevation and
                                                // backwater are kept in profileWSEL100 and
                                                // strBackwaterElev for the L_XS row, and the joined
                                                // floodway values are copied to this row when
                                                // present.
                                                if (strDomainCode == "01pct")
                                                {
                                                    //For floodway data, exists only in 100 year flood
                                                    profileWSEL100 = elevMainCh;
                                                    strBackwaterElev = profilesList[i].backwaterElev;
                                                    float fw_width = -9999;                                                        
                                                    float xs_area = -9999;                                                        
                                                    float wselev = -9999;
                                                    float velocity = -9999;                                                        
                                                    float withwayElev = -9999;                                                        
                                                    float withoutWayElev = -9999;                                                    
                                                    float incElev = -9999;                                                    
                                                    float neWidth_l = -9999;                                                    
                                                    float neWidth_r = -9999;                                                    
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["width"].Value))
                                                    {
                                                        fw_width = Convert.ToSingle(rsinfo1.Fields["width"].Value);
                                                    }
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["area"].Value))
                                                    {
                                                        xs_area = Convert.ToSingle(rsinfo1.Fields["area"].Value);
                                                    }                                                    
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["velocity"].Value))
                                                    {
                                                        velocity = Convert.ToSingle(rsinfo1.Fields["velocity"].Value);
                                                    }
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["wselev"].Value))
                                                    {
                                                        wselev = Convert.ToSingle(rsinfo1.Fields["wselev"].Value);
                                                    }
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["elev_with_fw"].Value))
                                                    {
                                                        withwayElev = Convert.ToSingle(rsinfo1.Fields["elev_with_fw"].Value);
                                                    }
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["elev_without_fw"].Value))
                                                    {
                                                        withoutWayElev = Convert.ToSingle(rsinfo1.Fields["elev_without_fw"].Value);
                                                    }
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["elev_diff"].Value))
                                                    {
                                                        incElev = Convert.ToSingle(rsinfo1.Fields["elev_diff"].Value);
                                                    }                                                    
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["leftStaEff"].Value))
                                                    {
                                                        neWidth_l = Convert.ToSingle(rsinfo1.Fields["leftStaEff"].Value);
                                                    }
                                                    if (!Convert.IsDBNull(rsinfo1.Fields["rightStaEff"].Value))
                                                    {
                                                        neWidth_r = Convert.ToSingle(rsinfo1.Fields["rightStaEff"].Value);
                                                    }
                                                    // Each floodway value is written only when it was
                                                    // read, so a missing value leaves its column
                                                    // untouched instead of storing -9999.
                                                    if (fw_width != -9999)
                                                    {
                                                        rsxselev3.Fields["fw_width"].Value = fw_width;
                                                    }
                                                    // area_unit and vel_unit are written on every 01pct
                                                    // row, even when area or velocity is missing;
                                                    // area_unit is empty for units other than feet,
                                                    // kilometers and meters.
                                                    rsxselev3.Fields["area_unit"].Value = areaUnit;
                                                    if (xs_area != -9999)
                                                    {
                                                        rsxselev3.Fields["xs_area"].Value = xs_area;                                                    
                                                    }                                                                                                        
                                                    if (velocity != -9999)
                                                    {
                                                        rsxselev3.Fields["velocity"].Value = velocity;
                                                    }
                                                    rsxselev3.Fields["vel_unit"].Value = velocityUnit;
                                                    if (withwayElev != -9999)
                                                    {
                                                        rsxselev3.Fields["wsel_fldwy"].Value = withwayElev;                                                    
                                                    }
                                                    if (withoutWayElev != -9999)
                                                    {
                                                        rsxselev3.Fields["wsel_wofwy"].Value = withoutWayElev;                                                    
                                                    }
                                                    if (incElev != -9999)
                                                    {
                                                        rsxselev3.Fields["wsel_incrs"].Value = incElev;                                                    
                                                    }                                                    
                                                    if (neWidth_l != -9999)
                                                    {
                                                        rsxselev3.Fields["ne_width_l"].Value = neWidth_l;                                                    
                                                    }
                                                    if (neWidth_r != -9999)
                                                    {
                                                        rsxselev3.Fields["ne_width_r"].Value = neWidth_r;
                                                    }
                                            }

                                            // The written wsel is the higher of the computed
                                            // elevation and the profile's backwater elevation, and
                                            // calc_wo_bw records which was used: 101.2 against a
                                            // backwater of 102.0 writes 102.0 with F, 103.0 writes
                                            // 103.0 with T, a tie takes the backwater with F, and
                                            // no backwater writes the computed value with T.
                                            if (profilesList[i].backwaterElev == "")
                                            {
                                                rsxselev3.Fields["wsel"].Value = elevMainCh;
                                                rsxselev3.Fields["calc_wo_bw"].Value = "T";
                                            }
                                            else
                                            {
                                                if (elevMainCh <= Convert.ToSingle(profilesList[i].backwaterElev))
                                                {
                                                    rsxselev3.Fields["wsel"].Value = Convert.ToSingle(profilesList[i].backwaterElev);
                                                    rsxselev3.Fields["calc_wo_bw"].Value = "F";
                                                }
                                                else
                                                {
                                                    rsxselev3.Fields["wsel"].Value = elevMainCh;
                                                    rsxselev3.Fields["calc_wo_bw"].Value = "T";
                                                }
                                            }
                                            // levee_tf is always F on these rows, while len_unit
                                            // and v_datum come from this database's workheader
                                            // mapping.
                                            rsxselev3.Fields["levee_tf"].Value = "F";
                                            rsxselev3.Fields["len_unit"].Value = strUnits2;    
                                            rsxselev3.Fields["v_datum"].Value = strVDatumCode;                                    
                                            // xs_elev_id is copied from the new row's objectid
                                            // before UpdateBatch stores the row.
                                            rsxselev3.Fields["xs_elev_id"].Value = rsxselev3.Fields["objectid"].Value;
                                            rsxselev3.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                                        }
                                    }
                                }
                                ////
                                if (strStructType == "")
                                {
                                    // Both branches add the same L_XS row; a cross-section with a
                                    // structure additionally gets an L_XS_Struct row carrying the
                                    // same xs_ln_id.
                                    rsxs2.AddNew(Type.Missing, Type.Missing);
                                    rsxs2.Fields["xs_ln_id"].Value = Convert.ToString(iDB);
                                    // seq and xs_ln_id both take iDB, so seq follows working.ID
                                    // order across all exported databases.
                                    rsxs2.Fields["seq"].Value = Convert.ToString(iDB);
                                    rsxs2.Fields["wtr_nm"].Value = strStreamName;
                                    rsxs2.Fields["stream_stn"].Value = staOut;
                                    // The line type depends only on whether the cross-section has
                                    // a label letter.
                                    if (labelLetter != "")
                                    {
                                        rsxs2.Fields["xs_ltr"].Value = labelLetter;                                        
                                        rsxs2.Fields["xs_ln_typ"].Value = "1010";
                                    }
                                    else
                                    {
                                        rsxs2.Fields["xs_ln_typ"].Value = "1020";
                                    }
                                    // wsel_reg follows the same rule as wsel above, using the
                                    // 01pct elevation: the backwater value wins when it is at
                                    // least as high, so 100.4 against 101.0 writes 101.0, and
                                    // 102.3 against 101.0 writes 102.3.
                                    if (strBackwaterElev == "")
                                    {
                                        rsxs2.Fields["wsel_reg"].Value = profileWSEL100;
                                    }
                                    else
                                    {
                                        if (profileWSEL100 <= Convert.ToSingle(strBackwaterElev))
                                        {
                                            rsxs2.Fields["wsel_reg"].Value = Convert.ToSingle(strBackwaterElev);
                                        }
                                        else
                                        {
                                            rsxs2.Fields["wsel_reg"].Value = profileWSEL100;
                                        }
                                    }
                                    rsxs2.Fields["strmbed_el"].Value = minChanElev;
                                    rsxs2.Fields["model_id"].Value = strModelID_DB;
                                    rsxs2.Fields["len_unit"].Value = strUnits2;
                                    rsxs2.Fields["v_datum"].Value = strVDatumCode;
                                    if (labelText != "")
                                    {
                                        rsxs2.Fields["profxs_txt"].Value = labelText;
                                    }
                                    // start_id points to the L_Stn_Start row added for this
                                    // database, and is left unset when the database had no stream
                                    // distance label.
                                    if(strStreamLabel!="")
                                    {
                                        rsxs2.Fields["start_id"].Value = startID;
                                    }

                                    rsxs2.UpdateBatch(ADODB.AffectEnum.adAffectAll);                                    
                                }
                                else
                                {
                                    rsxs2.AddNew(Type.Missing, Type.Missing);
                                    rsxs2.Fields["xs_ln_id"].Value = Convert.ToString(iDB);
                                    rsxs2.Fields["seq"].Value = Convert.ToString(iDB);
                                    rsxs2.Fields["wtr_nm"].Value = strStreamName;
                                    rsxs2.Fields["stream_stn"].Value = staOut;
                                    if (labelLetter != "")
                                    {
                                        rsxs2.Fields["xs_ltr"].Value = labelLetter;
                                        rsxs2.Fields["xs_ln_typ"].Value = "1010";
                                    }
                                    else
                                    {
                                        rsxs2.Fields["xs_ln_typ"].Value = "1020";
                                    }
                                    if (strBackwaterElev == "")
                                    {
                                        rsxs2.Fields["wsel_reg"].Value = profileWSEL100;
                                    }
                                    else
                                    {
                                        if (profileWSEL100 <= Convert.ToSingle(strBackwaterElev))
                                        {
                                            rsxs2.Fields["wsel_reg"].Value = Convert.ToSingle(strBackwaterElev);
                                        }
                                        else
                                        {
                                            rsxs2.Fields["wsel_reg"].Value = profileWSEL100;
                                        }
                                    }
                                    rsxs2.Fields["strmbed_el"].Value = minChanElev;
                                    rsxs2.Fields["model_id"].Value = strModelID_DB;
                                    rsxs2.Fields["len_unit"].Value = strUnits2;
                                    rsxs2.Fields["v_datum"].Value = strVDatumCode;                                    
                                    if (labelText != "")
                                    {
                                        rsxs2.Fields["profxs_txt"].Value = labelText;
                                    }
                                    if (strStreamLabel != "")
                                    {
                                        rsxs2.Fields["start_id"].Value = startID;
                                    }
                                    rsxs2.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                                    ////
                                    rsxsstruct4.AddNew(Type.Missing, Type.Missing);
                                    // xs_str_id takes the new row's objectid. The chord elevations
                                    // are written only when the working row had them, and
                                    // struc_face is empty when the structure name had no -UP or
                                    // -DN suffix.
                                    rsxsstruct4.Fields["xs_str_id"].Value = rsxsstruct4.Fields["objectid"].Value;
                                    rsxsstruct4.Fields["xs_ln_id"].Value = Convert.ToString(iDB);
                                    rsxsstruct4.Fields["wtr_nm"].Value = strStreamName;
                                    rsxsstruct4.Fields["str_stn"].Value = staOut;
                                    rsxsstruct4.Fields["strmbed_el"].Value = minChanElev;
                                    rsxsstruct4.Fields["struct_typ"].Value = strStructType2;
                                    rsxsstruct4.Fields["struc_face"].Value = strStructUpDown;
                                    if (lowChord != -9999)
                                    {
                                        rsxsstruct4.Fields["lo_chrd_el"].Value = lowChord;
                                    }
                                    if (highChord != -9999)
                                    {
                                        rsxsstruct4.Fields["hi_chrd_el"].Value = highChord;
                                    }
                                    rsxsstruct4.Fields["len_unit"].Value = strUnits2;
                                    rsxsstruct4.Fields["v_datum"].Value = strVDatumCode;

                                    rsxsstruct4.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                                }
                                rsinfo1.MoveNext();
                            }
                        }
                    }
                    rsinfo1.Close();                    
                    staOut = -9999;
                    float landmarkElev = -9999;
                    string m_txt = "";
                    string m_orient = "";
                    string m_adjust = "";
                    string m_underline = "";
                    // Landmarks become profile labels; each is checked on its own and written or
                    // skipped.
                    sqlString = "Select * from landmark";
                    rsinfo1.Open(sqlString, connectionR, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);                    
                    if (!(rsinfo1.BOF & rsinfo1.EOF))
                    {
                        rsinfo1.MoveFirst();
                        while (!rsinfo1.EOF)
                        {
                            // iLabelSeq advances for every landmark row, written or not, and
                            // across databases, so proflbl_id can skip numbers where a row is
                            // dropped.
                            iLabelSeq++;
                            // Reset for every row so a null field does not reuse the previous
                            // landmark's value.
                            staOut = -9999;
                            landmarkElev = -9999;
                            m_txt = "";
                            m_orient = "";
                            m_adjust = "";
                            m_underline = "";
                            ////For L_profil_Label
                            if (!Convert.IsDBNull(rsinfo1.Fields["cumulativeDistance"].Value))
                            {
                                staOut = Convert.ToSingle(rsinfo1.Fields["cumulativeDistance"].Value);
                            }
                            if (!Convert.IsDBNull(rsinfo1.Fields["elevation"].Value))
                            {
                                 landmarkElev= Convert.ToSingle(rsinfo1.Fields["elevation"].Value);
                            }
                            if (!Convert.IsDBNull(rsinfo1.Fields["text"].Value))
                            {
                                m_txt = Convert.ToString(rsinfo1.Fields["text"].Value);
                            }
                            if (!Convert.IsDBNull(rsinfo1.Fields["orientation"].Value))
                            {
                                m_orient = Convert.ToString(rsinfo1.Fields["orientation"].Value);
                            }
                            if (!Convert.IsDBNull(rsinfo1.Fields["adjusted"].Value))
                            {
                                m_adjust = Convert.ToString(rsinfo1.Fields["adjusted"].Value);
                            }
                            if (!Convert.IsDBNull(rsinfo1.Fields["underline"].Value))
                            {
                                m_underline = Convert.ToString(rsinfo1.Fields["underline"].Value);
                            }
                            // A label is written only when it has a station, an elevation and
                            // text; missing any of them drops the row.
                            if (staOut != -9999 && landmarkElev != -9999 && m_txt != "")
                            {
                                
                                    rslabel5.AddNew(Type.Missing, Type.Missing);
                                    rslabel5.Fields["proflbl_id"].Value = iLabelSeq.ToString();
                                    rslabel5.Fields["wtr_nm"].Value = strStreamName;
                                    rslabel5.Fields["stream_stn"].Value = staOut;
                                    rslabel5.Fields["elev"].Value = landmarkElev;
                                    rslabel5.Fields["descr"].Value = m_txt;
                                    rslabel5.Fields["orient"].Value = m_orient;
                                    // Single-letter adjust codes are expanded in either case, for
                                    // example l becomes LEFT; an empty or unknown code becomes
                                    // CENTER.
                                    switch (m_adjust.ToUpper())
                                    {
                                        case "L":
                                            m_adjust = "LEFT";
                                            break;
                                        case "R":
                                            m_adjust = "RIGHT";
                                            break;
                                        case "C":
                                            m_adjust = "CENTER";
                                            break;
                                        case "T":
                                            m_adjust = "TOP";
                                            break;
                                        case "M":
                                            m_adjust = "MEDIUM";
                                            break;
                                        case "B":
                                            m_adjust = "BOTTOM";
                                            break;
                                        default:
                                            m_adjust = "CENTER";
                                            break;
                                    }
                                    rslabel5.Fields["adjusted"].Value = m_adjust;
                                    // Only T, in either case, gives T; every other value,
                                    // including empty, gives F.
                                    if (m_underline.ToUpper() == "T")
                                    {
                                        m_underline = "T";
                                    }
                                    else if (m_underline.ToUpper() == "F")
                                    {
                                        m_underline = "F";
                                    }
                                    else
                                    {
                                        m_underline = "F";
                                    }
                                    rslabel5.Fields["underline"].Value = m_underline;
                                    rslabel5.Fields["len_unit"].Value = strUnits2;
                                    rslabel5.Fields["v_datum"].Value = strVDatumCode;
                                    rslabel5.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                                
                            }
                            rsinfo1.MoveNext();
                        }
                    }
                    rsinfo1.Close();
                    ////For Profil_BKwtr_El, specified profiles are not defined
                    if (profilesList.Count > 0)
                    {
                        // One L_Profil_Bkwtr_El row per profile that has a backwater elevation,
                        // carrying that profile's event code; profiles without one add nothing.
                        for (int i = 0; i < profilesList.Count; i++)
                        {
                            profile1 = profilesList[i];
                            // The string is parsed with Convert.ToSingle, so a non-numeric
                            // backwater value raises and ends the export through the catch.
                            if (profile1.backwaterElev != "")
                            {
                                rsbackwater6.AddNew(Type.Missing, Type.Missing);
                                rsbackwater6.Fields["prof_bw_id"].Value = rsbackwater6.Fields["objectid"].Value;
                                rsbackwater6.Fields["wtr_nm"].Value = strStreamName;
                                rsbackwater6.Fields["event_typ"].Value = profile1.domainCode;
                                rsbackwater6.Fields["bkwtr_wsel"].Value = Convert.ToSingle(profile1.backwaterElev);
                                rsbackwater6.Fields["len_unit"].Value = strUnits2;
                                rsbackwater6.Fields["v_datum"].Value = strVDatumCode;

                                rsbackwater6.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                            }
                        }
                    }

                    // Every panel row is copied one to one into L_Profil_Panel without null
                    // checks; the stream name, unit and datum come from this database's
                    // workheader.
                    sqlString = "Select * from panel";
                    rsinfo1.Open(sqlString, connectionR, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                    
                    if (!(rsinfo1.BOF & rsinfo1.EOF))
                    {
                        rsinfo1.MoveFirst();
                        while (!rsinfo1.EOF)
                        {
                            rspanel8.AddNew(Type.Missing, Type.Missing);
                            rspanel8.Fields["wtr_nm"].Value = strStreamName;                            
                            // The panel value is written both as it was read and as text into
                            // fis_pan_no.
                            rspanel8.Fields["panel_no"].Value = rsinfo1.Fields["panel"].Value;
                            rspanel8.Fields["fis_pan_no"].Value = Convert.ToString(rsinfo1.Fields["panel"].Value);
                            rspanel8.Fields["start_stn"].Value = rsinfo1.Fields["startingStation"].Value;
                            rspanel8.Fields["end_stn"].Value = rsinfo1.Fields["endingStation"].Value;
                            rspanel8.Fields["start_elev"].Value = rsinfo1.Fields["startingElevation"].Value;
                            rspanel8.Fields["end_elev"].Value = rsinfo1.Fields["endingElevation"].Value;
                            rspanel8.Fields["origin_x"].Value = rsinfo1.Fields["orginX"].Value;
                            rspanel8.Fields["origin_y"].Value = rsinfo1.Fields["orginY"].Value;
                            rspanel8.Fields["h_scale"].Value = rsinfo1.Fields["hscale"].Value;
                            rspanel8.Fields["v_scale"].Value = rsinfo1.Fields["vscale"].Value;
                            rspanel8.Fields["len_unit"].Value = strUnits2;
                            rspanel8.Fields["v_datum"].Value = strVDatumCode;
                            rspanel8.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                            
                            rsinfo1.MoveNext();
                        }
                    }
                    rsinfo1.Close();

                        // Closing here lets the next pass of the loop reopen the same connection
                        // object on the next listed file.
                        connectionR.Close();
                }

                // The target recordsets and the FIRM connection are closed only after every listed
                // database has been processed; each row was already stored by its own UpdateBatch.
                rsxs2.Close();
                rsxselev3.Close();
                rsxsstruct4.Close();
                rslabel5.Close();
                rsbackwater6.Close();
                rsstart7.Close();
                rspanel8.Close();
                connection.Close();
                return true;
            }
            catch (Exception ex)
            {
                Program.ShowErrorMessage(ex, "exportDatabase");
                return false;
            }            
        }
        /// <summary>
        /// Returns the text after the last backslash, or the whole string when there is none:
        /// C:\a\b.p02 gives b.p02, plain.p01 stays plain.p01, an empty string stays empty, and a
        /// path ending in a backslash gives an empty result.
        /// </summary>
        private string GetLastPartOfString(string inStr)
        {
            inStr = inStr.Replace ("\\","|"); //The final \ will be screened by |, which is not allowed as a file name.
            string output = inStr;
            string[] parts = inStr.Split(new char[] { '|' });
            if (parts.Length > 1)
            {
                output = parts[parts.Length - 1];
            }
            return output;
        }

        private void listBoxRasplot_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens a FormRasplotTable on the selected RASPLOT path with the arguments "RASPLOT" and
        /// false; nothing happens when no item is selected.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {            
            if (listBoxRasplot.SelectedIndex >= 0)
            {
                FormRasplotTable f = new FormRasplotTable(listBoxRasplot.Items[listBoxRasplot.SelectedIndex].ToString(), "RASPLOT", false);
                f.Show();
            }
        }

        /// <summary>
        /// Removes the selected path from the export list and clears the selection afterward; with
        /// nothing selected the list stays unchanged.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            if (listBoxRasplot.SelectedIndex >= 0)
            {
                listBoxRasplot.Items.RemoveAt(listBoxRasplot.SelectedIndex);
                listBoxRasplot.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Each hover handler sets the shared tooltip's text for its own button; repeating it on
        /// later hovers only sets the same text again.
        /// </summary>
        private void button4_MouseHover(object sender, EventArgs e)
        {
            mToolTip.SetToolTip(this.button4, "Open RASPLOT Database");
        }

        /// <summary>
        /// The shared tooltip is created with the form and disposed here when the form closes.
        /// </summary>
        private void FormExportToFirm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.mToolTip.Dispose();
        }

        private void buttonAdd_MouseHover(object sender, EventArgs e)
        {
            mToolTip.SetToolTip(this.buttonAdd, "Add RASPLOT Database");
        }

        private void button1_MouseHover(object sender, EventArgs e)
        {
            mToolTip.SetToolTip(this.button1, "Remove RASPLOT Database");
        }

        /// <summary>
        /// Runs the export only when a FIRM path and at least one RASPLOT path are present.
        /// ExportDatabase shows its own error details when it fails, and this handler then adds the
        /// Unsuccessful message.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (textBoxInFile.Text != "" && listBoxRasplot.Items.Count > 0)
            {
                if (ExportDatabase())
                {
                    Program.ShowMessage("Finished.");
                }
                else
                {
                    Program.ShowMessage("Unsuccessful.");
                }
            }
            else
            {
                Program.ShowMessage("Please fill required fields...");
            }
        }

        /// <summary>
        /// Opens the chosen FIRM database in a FormRasplotTable with the arguments "APPENDEX-L
        /// Database" and true; the box is filled only by button2_Click, so a target must have been
        /// created or accepted there first.
        /// </summary>
        private void buttonView_Click(object sender, EventArgs e)
        {
            if (textBoxInFile.Text != "" )
            {
                FormRasplotTable f = new FormRasplotTable(textBoxInFile.Text, "APPENDEX-L Database", true);
                f.Show();
            }
            else
            {
                Program.ShowMessage("Please fill required fields...");
            }
        }

        /// <summary>
        /// Opens the item under the pointer, not the selected one; IndexFromPoint returns NoMatches
        /// for a double-click below the last item, and any exception while opening the viewer is
        /// caught and ignored.
        /// </summary>
        private void listBoxRasplot_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                int index = this.listBoxRasplot.IndexFromPoint(e.Location);
                if (index != System.Windows.Forms.ListBox.NoMatches)
                {
                    FormRasplotTable f = new FormRasplotTable(listBoxRasplot.Items[index].ToString(), "RASPLOT", false);
                    f.Show();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the help file through FormOpenWebFile with the topic argument "72"; the designer
        /// turns on HelpButton, which raises this event.
        /// </summary>
        private void FormExportToFirm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            FormOpenWebFile f = new FormOpenWebFile(Program.sysHelpFile, "72");
            f.Show();
        }

    }
}
