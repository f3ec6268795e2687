/*
 * Holds process-wide static state and a set of static helpers for a WinForms program that works
 * with Jet .mdb databases through ADODB. Main starts the main form. CreateBlankRasplotDatabase
 * copies the template database at sysDbPath to a user path, and MakeUserDatabase then drops a
 * fixed set of tables from that copy. AddProfilesToRasplotDatabase and ConvertOldRasplotDatabase
 * add numbered Prof columns to the copy's working table, and the converter also moves rows across
 * from a database that uses spaced names. Most helpers catch their own exceptions, show them
 * through ShowErrorMessage and return false or "". CheckDatabase has no catch, so its exceptions
 * reach the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ADODB;
using Microsoft.Win32;
using System.IO;
using System.Data.OleDb;
using System.Reflection;

namespace RASPLOT
{
    /// <summary>
    /// The static fields and lists below are global state that every form shares for the life of
    /// the process, and nothing here locks them.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// No code here sets this; it stays null until some caller assigns it.
        /// </summary>
        public static programSettingsClass programSettingsData;
        /// <summary>
        /// The backing fields are public as well as the properties, so writing either the field or
        /// its property changes the same value.
        /// </summary>
        public static ArrayList _profileList;
        public static string _lowestFrequency;
        public static string _highestFrequency;
        public static string _onlyOneFrequency;
        public static string _userDataPath;

        /// <summary>
        /// The getter returns the stored ArrayList reference itself, so changes a caller makes to
        /// the returned list show up in what every other caller reads.
        /// </summary>
        public static ArrayList profileList
        {
            get { return _profileList; }
            set { _profileList = value; }
        }
        public static string lowestFrequency
        {
            get { return _lowestFrequency; }
            set { _lowestFrequency = value; }
        }
        public static string highestFrequency
        {
            get { return _highestFrequency; }
            set { _highestFrequency = value; }
        }
        public static string onlyOneFrequency
        {
            get { return _onlyOneFrequency; }
            set { _onlyOneFrequency = value; }
        }
        public static string userDataPath
        {
            get { return _userDataPath; }
            set { _userDataPath = value; }
        }

        /// <summary>
        /// ConvertOldRasplotDatabase builds these from rows of the old backwater table, and only
        /// rows that have both a profile and an elevation are kept.
        /// </summary>
        public struct backwaterClass
        {
            public string profile;
            public float elev;
            public string text;
        }
        /// <summary>
        /// No code in this class fills or reads multiOpenList, the list that holds these.
        /// </summary>
        public struct multiOpenClass
        {
            public float rs;
            public string structure;
            public string structureNew;
        }
        /// <summary>
        /// A river and reach pair, as held in streamList.
        /// </summary>
        public struct streamClass
        {
            public string river;
            public string reach;
        }
        /// <summary>
        /// A struct, so an element of a List&lt;tableClass&gt; is a copy, and a change to it counts
        /// only after it is written back into the list. tableStatus marks a table found in the
        /// schema. fieldStatus is set only by CheckDatabaseForOldRasplot.
        /// </summary>
        public struct tableClass
        {
            public string tableName;
            public bool tableStatus;
            public bool fieldStatus;
        }
        /// <summary>
        /// Parallel x and y coordinate arrays tagged with a layer name, as held in hatchList.
        /// Nothing here checks that the two arrays have the same length.
        /// </summary>
        public struct xyArrayClass
        {
            public string layer;
            public float[] x;
            public float[] y;
        }
        /// <summary>
        /// Entries are separated by ';' and each one has five '|'-separated fields. The first field
        /// uses the same spelling as the names GetFrequency returns.
        /// </summary>
        public static string frequencyDefaultOld = "100%-annual-chance|100% ANNUAL CHANCE FLOOD|WS1|2|HIDDEN;50%-annual-chance|50% ANNUAL CHANCE FLOOD|WS2|2|HIDDEN;20%-annual-chance|20% ANNUAL CHANCE FLOOD|WS5|2|HIDDEN;10%-annual-chance|10% ANNUAL CHANCE FLOOD|WS10|6|HIDDEN;4%-annual-chance|4% ANNUAL CHANCE FLOOD|WS25|4|DASHDOT0;2%-annual-chance|2% ANNUAL CHANCE FLOOD|WS50|5|CENTER2;1%-annual-chance|1% ANNUAL CHANCE FLOOD|WS100|1|PHANTOM2;0.2%-annual-chance|0.2% ANNUAL CHANCE FLOOD|WS500|3|SOLID;1%-annual-chance-future-condition|1% ANNUAL CHANCE FUTURE CONDITION|WS1fut|3|SOLID";
        /// <summary>
        /// Differs from frequencyDefaultOld in the fourth field of the 10% entry and in one extra
        /// trailing 1%+ entry. GetFrequency never returns that extra entry's name.
        /// </summary>
        public static string frequencyDefault = "100%-annual-chance|100% ANNUAL CHANCE FLOOD|WS1|2|HIDDEN;50%-annual-chance|50% ANNUAL CHANCE FLOOD|WS2|2|HIDDEN;20%-annual-chance|20% ANNUAL CHANCE FLOOD|WS5|2|HIDDEN;10%-annual-chance|10% ANNUAL CHANCE FLOOD|WS10|5|HIDDEN;4%-annual-chance|4% ANNUAL CHANCE FLOOD|WS25|4|DASHDOT0;2%-annual-chance|2% ANNUAL CHANCE FLOOD|WS50|5|CENTER2;1%-annual-chance|1% ANNUAL CHANCE FLOOD|WS100|1|PHANTOM2;0.2%-annual-chance|0.2% ANNUAL CHANCE FLOOD|WS500|3|SOLID;1%-annual-chance-future-condition|1% ANNUAL CHANCE FUTURE CONDITION|WS1fut|3|SOLID;1%+-annual-chance|1%+ ANNUAL CHANCE FLOOD|WS1PLUS|1|DIVIDE";
        /// <summary>
        /// All of these paths hang off the directory of the running assembly, and they are computed
        /// once when the class is first used. Moving the template files away from the executable
        /// breaks CreateBlankRasplotDatabase.
        /// </summary>
        public static string sysDbPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\rasplot.mdb";
        public static string sysDbPathAppendixL = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\FIRM_DB_SCHEMA.mdb";
        public static string sysReportPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\report";
        /// <summary>
        /// Holds just the executable's directory, with no file name appended.
        /// </summary>
        public static string sysCadCommandLine = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        public static string sysHelpFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\help\\RASPLOT_User_Guide.pdf";
        public static bool useNodeNameStatus = true;

        /// <summary>
        /// MatchFrequency reads frequencyList. These lists start empty and are filled by code
        /// outside this class.
        /// </summary>
        public static List<frequencyClass> frequencyList = new List<frequencyClass>();
        public static List<ProfileNameClass> profileNameList = new List<ProfileNameClass>();

        public static List<connectionStreamClass> connectionList = new List<connectionStreamClass>();
        public static ArrayList junctionArrayList = new ArrayList();
        public static List<streamClass> streamList = new List<streamClass>();
        public static List<multiOpenClass> multiOpenList = new List<multiOpenClass>();

        public static List<xyArrayClass> hatchList = new List<xyArrayClass>();

        /// <summary>
        /// Default page size as plain numbers; this class does not use them.
        /// </summary>
        public static float pageWidth = 18;
        public static float pageHeight = 11;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before the first window is created, or
            // SetCompatibleTextRenderingDefault throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks on the message loop until FormMain closes, and then the process ends.
            Application.Run(new FormMain());
        }

        /// <summary>
        /// Always leaves a fresh copy of the template at dbPath, with the stream tables already
        /// dropped. Returns false, after showing a message, when the target is locked, the copy
        /// fails or the table drop fails.
        /// </summary>
        public static bool CreateBlankRasplotDatabase(string dbPath)
        {
            try
            {
                string destination = dbPath;
                // File.Copy without the overwrite flag throws when the destination exists, which
                // is why an existing file is deleted first.
                if (!File.Exists(destination))
                {
                    File.Copy(sysDbPath, destination);
                }
                else
                {
                    FileInfo tFileInfo = new FileInfo(destination);
                    // Only when IsFileLocked reports false is the existing file replaced.
                    // Otherwise the user's file is left untouched.
                    bool bLocked = ExtractHecRasProgram.IsFileLocked(tFileInfo);
                    if (!bLocked)
                    {
                        File.Delete(destination);
                        File.Copy(sysDbPath, destination);
                    }
                    else
                    {
                        ShowMessage("The file is locked at the location of \n" +
                                destination);
                        return false;
                    }
                }
                //----------------------------------------------
                // Remove all stream related table
                //----------------------------------------------
                if (!MakeUserDatabase(destination))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Reached if the copy, the delete or the lock check throws. The destination may
                // then be missing or be a partial copy.
                ShowErrorMessage(ex, "createBlankRasplotDatabase");
                return false;
            }

        }

        /// <summary>
        /// Trims first and then strips ' * % ( ) and double quotes. Whitespace that the stripped
        /// characters had kept inside the string therefore survives: "(x )" trims to itself and
        /// becomes "x ". A null input throws.
        /// </summary>
        public static string ReplaceExtraChar(string inStr)
        {
            return inStr.Trim().Replace("'", "").Replace("*", "").Replace("%", "").Replace("(", "").Replace(")", "").Replace("\"", "");
        }

        /// <summary>
        /// Adds single-precision columns named Prof1 through ProfN to the working table. For
        /// example, numProfiles 3 adds Prof1, Prof2 and Prof3. A count of zero or less adds none
        /// and still returns true.
        /// </summary>
        public static bool AddProfilesToRasplotDatabase(string dbPath, int numProfiles)
        {
            try
            {
                string cnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
                string sqlString = "";
                object recordsAffected;
                ADODB.Connection cn = new ADODB.Connection();
                cn.Open(cnString, "", "", 0);

                // Each Alter Table runs on its own with no transaction. If one fails, for example
                // because the column already exists, the columns added before it stay and the
                // method returns false.
                for (int i = 1; i <= numProfiles; i++)
                {
                    sqlString = "Alter Table [working] Add [Prof" + i.ToString() + "] single";
                    cn.Execute(sqlString, out recordsAffected, 0);
                }

                cn.Close();

                return true;
            }
            catch (Exception ex)
            {
                ShowErrorMessage(ex, "addProfilesToRasplotDatabase");
                return false;
            }
        }

        /// <summary>
        /// Writes a string value only under a key that already exists below HKEY_CURRENT_USER. It
        /// returns false and creates nothing when the key is missing.
        /// </summary>
        public static bool SaveRegistryValue(string subKey, string fieldName, string fieldValue)
        {
            try
            {
                string keyName = "HKEY_CURRENT_USER" + "\\" + subKey;

                // The key is opened read-only and used only as an existence test.
                // Registry.SetValue below does the write through the full key name.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey);
                if (key == null)
                    return false;
                key.Close();

                Registry.SetValue(keyName,
                                    fieldName,
                                    fieldValue);
                return true;

            }
            catch (Exception ex)
            {
                ShowErrorMessage(ex, "saveRegistryValue");
                return false;
            }
        }

        /// <summary>
        /// Returns "" when the key is missing, when the read fails, or when the value is absent,
        /// because Convert.ToString of a null object gives an empty string.
        /// </summary>
        public static string getRegistryValue(string subKey, string fieldName)
        {
            try
            {
                string keyName = "HKEY_CURRENT_USER" + "\\" + subKey;

                RegistryKey Key = Registry.CurrentUser.OpenSubKey(subKey);

                if (Key == null)
                    return "";

                string value = Convert.ToString(Key.GetValue(fieldName));
                Key.Close();
                return value;
            }
            catch (Exception ex)
            {
                ShowErrorMessage(ex, "getRegistryMaxLocksPerFile");
                return "";
            }
        }

        /// <summary>
        /// Returns true only when every table on the list for the given type appears in the
        /// database schema. Extra tables are ignored. Any type other than "RASPLOT" checks the four
        /// l_ tables. Open and schema errors are not caught here.
        /// </summary>
        public static bool CheckDatabase(string dbPath, string databaseType)
        {

            bool allTablesFound = true;

            //  Open connection to the database 
            string cString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
            string tName = "";

            ADODB.Connection connection = null;
            ADODB.Recordset rs = null;
            List<tableClass> tableList = new List<tableClass>();
            tableClass tClass;
            if (databaseType == "RASPLOT")
            {
                // Database table checking
                tClass = new tableClass();
                tClass.tableName = "working";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                tClass = new tableClass();
                tClass.tableName = "floodway";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                tClass = new tableClass();
                tClass.tableName = "landmark";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                tClass = new tableClass();
                tClass.tableName = "workheader";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                tClass = new tableClass();
                tClass.tableName = "profiles";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                tClass = new tableClass();
                tClass.tableName = "panel";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                tClass = new tableClass();
                tClass.tableName = "hecrasinfo";
                tClass.tableStatus = false;
                tableList.Add(tClass);
            }
            else
            {
                tClass = new tableClass();

                // l_xs_elev
                tClass = new tableClass();
                tClass.tableName = "l_xs_elev";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                // l_xs_struct
                tClass = new tableClass();
                tClass.tableName = "l_xs_struct";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                // l_profil_label
                tClass = new tableClass();
                tClass.tableName = "l_profil_label";
                tClass.tableStatus = false;
                tableList.Add(tClass);
                // l_profil_bkwtr_el
                tClass = new tableClass();
                tClass.tableName = "l_profil_bkwtr_el";
                tClass.tableStatus = false;
                tableList.Add(tClass);
            }
            connection = new ADODB.Connection();
            connection.Open(cString, "", "", 0);
            // The tables schema rowset has one row per table or view, with its name in the
            // TABLE_NAME column.
            rs = connection.OpenSchema(ADODB.SchemaEnum.adSchemaTables, Missing.Value, Missing.Value);
            // EOF and BOF both false means the rowset has at least one row. An empty schema leaves
            // every entry unfound, so the method returns false.
            if (!rs.EOF && !rs.BOF)
            {
                rs.MoveFirst();
                while (!rs.EOF)
                {
                    tName = (string)rs.Fields["TABLE_NAME"].Value;
                    for (int i = 0; i < tableList.Count; i++)
                    {
                        tClass = tableList[i];
                        // Names are compared case-insensitively, so "WORKING" in the file matches
                        // "working" in the list.
                        if (tClass.tableName.ToUpper() == tName.ToUpper())
                        {
                            tClass.tableStatus = true;
                            // The struct copy has to be stored back into the list, or the found
                            // flag would be lost.
                            tableList[i] = tClass;
                            break;
                        }
                    }
                    rs.MoveNext();
                }
            }
            rs.Close();
            connection.Close();

            connection = null;

            //------------------------------------------
            // TABLE & FIELD check
            //------------------------------------------

            for (int i = 0; i < tableList.Count; i++)
            {
                tClass = tableList[i];
                if (tClass.tableStatus == false)
                {
                    allTablesFound = false;
                }
            }

            return allTablesFound;

        }

        /// <summary>
        /// Cuts text to the field's DefinedSize so that assigning it won't overflow the column.
        /// Shorter text is returned unchanged. For example, "ABCDEFG" into a 5-character field
        /// gives "ABCDE".
        /// </summary>
        public static string getTextFitToFieldWidth(string inText, ADODB.Field mField)
        {
            string tText = inText;

            int mLen = mField.DefinedSize;
            // A null inText throws here. Text exactly as long as DefinedSize is kept whole.
            if (inText.Length > mLen)
            {
                tText = inText.Substring(0, mLen);
            }

            return tText;
        }

        /// <summary>
        /// Tests whether dbPath uses the older layout with spaced names. Each listed table that is
        /// found is opened, and any of four spaced column names in it sets fieldStatus. The result
        /// turns false when a checked table is absent or has none of those columns. Errors return
        /// false, which counts as not old.
        /// </summary>
        public static bool CheckDatabaseForOldRasplot(string dbPath)
        {
            bool isOldDatabase = true;
            try
            {
                //-----------------------------------------
                //  Open connection to the database 
                //-----------------------------------------
                string cString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
                string tName = "";
                string sqlString = "";
                bool bStatus = false;

                tableClass mTable;
                ADODB.Connection connection = null;
                ADODB.Recordset rs = null;
                ADODB.Recordset recordset = new ADODB.Recordset();
                List<tableClass> tableList = new List<tableClass>();
                mTable = new tableClass();
                mTable.tableName = "working";
                mTable.tableStatus = false;
                tableList.Add(mTable);
                mTable = new tableClass();
                // The old layout spells this table with a space. The new layout, which
                // CheckDatabase checks, uses "workheader".
                mTable.tableName = "work header";
                mTable.tableStatus = false;
                tableList.Add(mTable);
                mTable = new tableClass();
                mTable.tableName = "panel";
                mTable.tableStatus = false;
                tableList.Add(mTable);
                mTable = new tableClass();
                mTable.tableName = "landmark";
                mTable.tableStatus = false;
                tableList.Add(mTable);
                mTable = new tableClass();
                mTable.tableName = "backwater";
                mTable.tableStatus = false;
                tableList.Add(mTable);

                connection = new ADODB.Connection();
                connection.Open(cString, "", "", 0);

                rs = connection.OpenSchema(ADODB.SchemaEnum.adSchemaTables, Missing.Value, Missing.Value);
                if (!rs.EOF && !rs.BOF)
                {
                    rs.MoveFirst();
                    while (!rs.EOF)
                    {
                        tName = (string)rs.Fields["TABLE_NAME"].Value;
                        for (int m = 0; m < tableList.Count; m++)
                        {
                            mTable = tableList[m];
                            if (mTable.tableName.ToUpper() == tName.ToUpper())
                            {
                                bStatus = false;
                                sqlString = "Select * From [" + tName + "]";
                                // One Recordset object is reused for every matching table. It must
                                // be closed before it is opened again, which the Close below does
                                // inside the same match.
                                recordset.Open(sqlString, connection, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                                for (int c = 0; c < recordset.Fields.Count; c++)
                                {
                                    string c_name = recordset.Fields[c].Name.ToUpper();
                                    // These are the spaced column names the converter reads from
                                    // working, work header, panel and landmark. A compact-named
                                    // database never matches them.
                                    if (c_name == "RIVER STATION" || c_name == "COMMUNITY NAME" ||
                                        c_name == "STARTING STATION" || c_name == "CUMULATIVE DISTANCE")
                                    {
                                        bStatus = true;
                                    }
                                    if (bStatus == true)
                                        break;
                                }
                                recordset.Close();
                                mTable.tableStatus = true;
                                mTable.fieldStatus = bStatus;
                                tableList[m] = mTable;
                                break;
                            }
                        }
                        rs.MoveNext();
                    }
                }
                rs.Close();
                connection.Close();

                for (int m = 0; m < tableList.Count - 1; m++)
                {
                    mTable = tableList[m];
                    // A table that is missing or has none of the marker columns counts against the
                    // old layout.
                    if (mTable.tableStatus == false || mTable.fieldStatus == false)
                    {
                        isOldDatabase = false;
                    }
                }

                connection = null;

                return isOldDatabase;
            }
            catch (Exception ex)
            {
                ShowErrorMessage(ex, "checkDarabaseForOldRasplot");
                return false;
            }
        }

        /// <summary>
        /// Copies the working, work header, panel and landmark tables, plus the profile data, from
        /// a spaced-name database at dbPathOld into a new-layout database at dbPathNew. The new
        /// database must already contain working, workheader, panel, landmark and profiles, because
        /// rows are appended, not tables created. Returns false after a message on any failure, and
        /// rows written before that point stay written.
        /// </summary>
        public static bool ConvertOldRasplotDatabase(string dbPathOld, string dbPathNew)
        {
            string cStringOld = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPathOld;
            string cStringNew = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPathNew;
            string sqlString = "";
            object recordsAffected;
            backwaterClass tClass;
            List<backwaterClass> backwaterList = new List<backwaterClass>();
            ADODB.Connection connectionOld = null;
            ADODB.Recordset recordsetOld = null;
            ADODB.Connection connectionNew = null;
            ADODB.Recordset recordsetNew = null;
            try
            {

                connectionOld = new ADODB.Connection();
                connectionOld.Open(cStringOld, "", "", 0);

                connectionNew = new ADODB.Connection();
                connectionNew.Open(cStringNew, "", "", 0);

                recordsetOld = new ADODB.Recordset();
                recordsetNew = new ADODB.Recordset();

                // Add numDefinedProfile to Working table in NEW database
                //--------------------------------------------------------
                int numDefinedProfile = 0;
                sqlString = "Select * From [working]";
                recordsetOld.Open(sqlString, connectionOld, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                for (int c = 0; c < recordsetOld.Fields.Count; c++)
                {
                    // Counts columns whose upper-cased name contains "PROF " with a space. For
                    // example, "prof 1" and "prof 2" give 2. The copy loop later reads "prof 1"
                    // through "prof N" by exact name, so a gap in the numbering throws and ends in
                    // the catch.
                    if (recordsetOld.Fields[c].Name.ToUpper().IndexOf("PROF ") >= 0)
                        numDefinedProfile += 1;
                }
                recordsetOld.Close();
                if (numDefinedProfile <= 0)
                {
                    connectionNew.Close();
                    connectionOld.Close();
                    ShowMessage("Cannot find any Profile field.");
                    return false;
                }

                // The Prof columns are added before the new working recordset is opened below, so
                // that the recordset includes them.
                for (int i = 1; i <= numDefinedProfile; i++)
                {
                    sqlString = "Alter Table [working] Add [Prof" + i.ToString() + "] single";
                    connectionNew.Execute(sqlString, out recordsAffected, 0);
                }

                //
                // COPY Working and Work Header Tables from OLD to NEW
                //--------------------------------------------------------

                sqlString = "Select * From [working]";
                recordsetNew.Open(sqlString, connectionNew, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);


                // Old rows are read sorted by river station and then structure, and they are
                // appended to the new table in that order.
                sqlString = "Select * From [working] Order By [river station], [structure]";
                recordsetOld.Open(sqlString, connectionOld, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if (!recordsetOld.EOF && !recordsetOld.BOF)
                {
                    recordsetOld.MoveFirst();
                    while (!recordsetOld.EOF)
                    {
                        // Each row is started with AddNew, filled field by field and written with
                        // UpdateBatch before the next old row is read.
                        recordsetNew.AddNew(Type.Missing, Type.Missing);

                        recordsetNew.Fields["river"].Value = recordsetOld.Fields["river"].Value;
                        recordsetNew.Fields["reach"].Value = recordsetOld.Fields["reach"].Value;
                        recordsetNew.Fields["rs"].Value = recordsetOld.Fields["river station"].Value;
                        recordsetNew.Fields["struc"].Value = recordsetOld.Fields["structure"].Value;
                        recordsetNew.Fields["lengthchnl"].Value = recordsetOld.Fields["length chnl"].Value;
                        recordsetNew.Fields["cumdist"].Value = recordsetOld.Fields["cum dist"].Value;
                        recordsetNew.Fields["minchel"].Value = recordsetOld.Fields["min ch el"].Value;
                        recordsetNew.Fields["lowchord"].Value = recordsetOld.Fields["low chord"].Value;
                        recordsetNew.Fields["highchord"].Value = recordsetOld.Fields["high chord"].Value;
                        recordsetNew.Fields["labelletter"].Value = recordsetOld.Fields["label letter"].Value;
                        recordsetNew.Fields["labeltext"].Value = recordsetOld.Fields["label text"].Value;
                        for (int c = 1; c <= numDefinedProfile; c++)
                            recordsetNew.Fields["prof" + c.ToString()].Value = recordsetOld.Fields["prof " + c.ToString()].Value;

                        recordsetNew.UpdateBatch();

                        recordsetOld.MoveNext();
                    }
                }
                recordsetNew.Close();
                recordsetOld.Close();


                sqlString = "Select * From [workheader]";
                recordsetNew.Open(sqlString, connectionNew, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);

                sqlString = "Select * From [work header]";
                recordsetOld.Open(sqlString, connectionOld, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if (!recordsetOld.EOF && !recordsetOld.BOF)
                {
                    recordsetOld.MoveFirst();
                    while (!recordsetOld.EOF)
                    {
                        recordsetNew.AddNew(Type.Missing, Type.Missing);

                        recordsetNew.Fields["communityname"].Value = recordsetOld.Fields["community name"].Value;
                        recordsetNew.Fields["countyname"].Value = recordsetOld.Fields["county name"].Value;
                        recordsetNew.Fields["statename"].Value = recordsetOld.Fields["state name"].Value;
                        recordsetNew.Fields["streamname"].Value = recordsetOld.Fields["stream name"].Value;
                        recordsetNew.Fields["streamdistancelabel"].Value = recordsetOld.Fields["stream distance label"].Value;
                        recordsetNew.Fields["starting"].Value = recordsetOld.Fields["starting"].Value;
                        recordsetNew.Fields["ending"].Value = recordsetOld.Fields["ending"].Value;
                        recordsetNew.Fields["HorizontalScale"].Value = recordsetOld.Fields["Horizontal Scale"].Value;
                        recordsetNew.Fields["VerticalScale"].Value = recordsetOld.Fields["Vertical Scale"].Value;
                        // The unit, start panel number, vertical datum and table name have no old
                        // column, so every converted header row gets these fixed values.
                        recordsetNew.Fields["Unit"].Value = "FEET";

                        recordsetNew.Fields["startpanelNo"].Value = 1;
                        recordsetNew.Fields["verticalDatum"].Value = "NAVG29";
                        recordsetNew.Fields["tableName"].Value = "TABLE 24";

                        recordsetNew.UpdateBatch();

                        recordsetOld.MoveNext();
                    }
                }
                recordsetNew.Close();
                recordsetOld.Close();

                //
                // COPY Panel Table from OLD to NEW
                //--------------------------------------------------------

                sqlString = "Select * From [panel]";
                recordsetNew.Open(sqlString, connectionNew, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);

                sqlString = "Select * From [panel]";
                recordsetOld.Open(sqlString, connectionOld, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if (!recordsetOld.EOF && !recordsetOld.BOF)
                {
                    recordsetOld.MoveFirst();
                    while (!recordsetOld.EOF)
                    {
                        recordsetNew.AddNew(Type.Missing, Type.Missing);

                        recordsetNew.Fields["panel"].Value = recordsetOld.Fields["panel"].Value;
                        recordsetNew.Fields["StartingStation"].Value = recordsetOld.Fields["Starting Station"].Value;
                        recordsetNew.Fields["EndingStation"].Value = recordsetOld.Fields["Ending Station"].Value;
                        recordsetNew.Fields["StartingElevation"].Value = recordsetOld.Fields["Starting Elevation"].Value;
                        recordsetNew.Fields["EndingElevation"].Value = recordsetOld.Fields["Ending Elevation"].Value;
                        recordsetNew.Fields["OrginX"].Value = recordsetOld.Fields["Orgin X"].Value;
                        recordsetNew.Fields["OrginY"].Value = recordsetOld.Fields["Orgin Y"].Value;
                        recordsetNew.Fields["HScale"].Value = recordsetOld.Fields["HScale"].Value;
                        recordsetNew.Fields["VScale"].Value = recordsetOld.Fields["VScale"].Value;

                        recordsetNew.UpdateBatch();

                        recordsetOld.MoveNext();
                    }
                }
                recordsetNew.Close();
                recordsetOld.Close();

                //
                // COPY Landmark Table from OLD to NEW
                //--------------------------------------------------------

                sqlString = "Select * From [landmark]";
                recordsetNew.Open(sqlString, connectionNew, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);

                sqlString = "Select * From [landmark]";
                recordsetOld.Open(sqlString, connectionOld, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
                if (!recordsetOld.EOF && !recordsetOld.BOF)
                {
                    recordsetOld.MoveFirst();
                    while (!recordsetOld.EOF)
                    {
                        recordsetNew.AddNew(Type.Missing, Type.Missing);

                        recordsetNew.Fields["CumulativeDistance"].Value = recordsetOld.Fields["Cumulative Distance"].Value;
                        recordsetNew.Fields["Elevation"].Value = recordsetOld.Fields["Elevation"].Value;
                        recordsetNew.Fields["Text"].Value = recordsetOld.Fields["Text"].Value;
                        recordsetNew.Fields["Orientation"].Value = recordsetOld.Fields["Orientation"].Value;
                        recordsetNew.Fields["adjusted"].Value = recordsetOld.Fields["adjusted"].Value;
                        // Maps the old underline value to a "T"/"F" text flag. Null gives "F", a
                        // value that converts to true gives "T", and anything else gives "F". A
                        // value Convert.ToBoolean cannot read throws and ends the conversion.
                        if (Convert.IsDBNull(recordsetOld.Fields["underline"].Value))
                        {
                            recordsetNew.Fields["underline"].Value = "F";
                        }
                        else if (Convert.ToBoolean(recordsetOld.Fields["underline"].Value))
                        {
                            recordsetNew.Fields["underline"].Value = "T";
                        }
                        else
                        {
                            recordsetNew.Fields["underline"].Value = "F";
                        }

                        recordsetNew.UpdateBatch();


                        recordsetOld.MoveNext();
                    }
                }
                recordsetNew.Close();
                recordsetOld.Close();



                //
                // COPY Backwater Table from OLD to NEW
                //--------------------------------------------------------


                sqlString = "Select * From [backwater]";
                // Backwater rows are only collected in memory here. The new database has no
                // backwater table to copy them into, so they are written later into the profiles
                // rows.
                recordsetOld.Open(sqlString, connectionOld, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);

                if (!recordsetOld.EOF && !recordsetOld.BOF)
                {
                    recordsetOld.MoveFirst();
                    while (!recordsetOld.EOF)
                    {
                        string prof = "";
                        // -9999 marks a missing elevation. A row whose stored elevation really is
                        // -9999 is therefore dropped along with rows that have no value.
                        float elev = -9999;
                        string text = "";

                        if (!Convert.IsDBNull(recordsetOld.Fields["prof"].Value))
                            prof = Convert.ToString(recordsetOld.Fields["prof"].Value);
                        if (!Convert.IsDBNull(recordsetOld.Fields["elev"].Value))
                            elev = Convert.ToSingle(recordsetOld.Fields["elev"].Value);
                        if (!Convert.IsDBNull(recordsetOld.Fields["text"].Value))
                            text = Convert.ToString(recordsetOld.Fields["text"].Value);

                        // Only rows with both a profile name and an elevation are kept.
                        if (prof != "" && elev != -9999)
                        {
                            tClass = new backwaterClass();
                            tClass.profile = prof;
                            tClass.elev = elev;
                            tClass.text = text;

                            backwaterList.Add(tClass);

                        }
                        recordsetOld.MoveNext();
                    }
                }
                recordsetOld.Close();


                //
                // COPY Profile Table from OLD to NEW
                //--------------------------------------------------------

                sqlString = "Select * From [profiles]";
                recordsetNew.Open(sqlString, connectionNew, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);

                // Writes one profiles row per counted profile, named "Profile 1" through "Profile
                // N".
                for (int i = 1; i <= numDefinedProfile; i++)
                {
                    recordsetNew.AddNew(Type.Missing, Type.Missing);
                    recordsetNew.Fields["profileName"].Value = "Profile " + i.ToString();

                    // Backwater values are matched by position, not by the stored prof text, and
                    // only when the kept rows number exactly N. With 3 profiles and 3 kept rows,
                    // row i-1 goes to Profile i. With only 2 kept rows, no profile gets backwater
                    // values.
                    if (backwaterList.Count == numDefinedProfile)
                    {
                        recordsetNew.Fields["backwaterElev"].Value = backwaterList[i - 1].elev;
                        recordsetNew.Fields["backwaterText"].Value = backwaterList[i - 1].text;
                    }

                    recordsetNew.UpdateBatch();
                }
                recordsetNew.Close();


                //---------------------------------------
                connectionNew.Close();
                connectionOld.Close();

                return true;
            }
            catch (Exception ex)
            {
                // Closing a connection also closes its recordsets; one that is not open throws.
                try { connectionNew.Close(); } catch { }
                // If the failure came before a connection was created, its variable is null, and
                // the NullReferenceException from Close is swallowed here too.
                try { connectionOld.Close(); } catch { }
                ShowErrorMessage(ex, "convertOldRasplotDatabase");
                return false;
            }


        }

        /// <summary>
        /// Modal: it blocks the calling thread until the user presses OK.
        /// </summary>
        public static void ShowMessage(string msg)
        {
            MessageBox.Show(msg, "RASPLOT", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowErrorMessage(Exception ex, string msg)
        {
            // The text reads "Error(label): message|stack trace". The label is only the caller's
            // string and is not checked against the real method name.
            MessageBox.Show("Error(" + msg + "): " + ex.Message + "|" + ex.StackTrace, "RASPLOT", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Uses float.TryParse with the current culture and its default number styles. "1e3"
        /// passes, and "" or null returns false without throwing. Whether "1,5" passes depends on
        /// the culture's separators.
        /// </summary>
        public static bool IsNumeric(string stringToTest)
        {
            float a;
            return float.TryParse(stringToTest, out a);
        }

        /// <summary>
        /// Returns true only when a running process has exactly this name, compared
        /// case-sensitively and without ".exe", and its main module's file version string equals
        /// "4.01". A process of the right name with any other version is skipped.
        /// </summary>
        public static bool IsProcessOpen(string name)
        {
            try
            {
                foreach (Process clsProcess in Process.GetProcesses())
                {
                    string processName;
                    try
                    {
                        processName = clsProcess.ProcessName;
                    }
                    catch (InvalidOperationException)
                    {
                        continue; // the process has exited since the list was taken
                    }
                    if (processName == name)
                    {
                        // MainModule can throw for a process this account cannot inspect. That
                        // exception goes to the outer catch, which ends the whole scan with a
                        // message and false.
                        if (clsProcess.MainModule.FileVersionInfo.FileVersion == "4.01")
                        {
                            return true;
                        }

                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                ShowErrorMessage(ex, "IsProcessOpen()");
                return false;
            }
        }
        /// <summary>
        /// Maps a profile label to one of the annual-chance names used as the first field in
        /// frequencyDefault. The label is upper-cased but not trimmed, so "pf 100" gives
        /// "1%-annual-chance", while "100 yr " with a trailing space matches nothing. Unmatched
        /// labels return "". A null label throws.
        /// </summary>
        public static string GetFrequency(string profileName)
        {
            string freqName = "";
            switch (profileName.ToUpper())
            {
                case "WS1":
                case "PF 1":
                case "PF1":
                case "PF 1#":
                case "PF1#":
                case "1":
                case "1 YR":
                case "1YR":
                case "1-YR":
                case "1_YR":
                case "1-YEAR":
                case "1 YEAR":
                case "1 YEAR FLOOD":
                case "1YEAR":
                case "1YEAR FLOOD":
                // Each group accepts the WS, PF and year spellings plus a percent code. For
                // example, "100PCT" maps to the 100% name, while "100" on its own maps to the 1%
                // name.
                case "100PCT":
                    freqName = "100%-annual-chance";
                    break;
                case "WS2":
                case "PF 2":
                case "PF2":
                case "PF 2#":
                case "PF2#":
                case "2":
                case "2 YR":
                case "2YR":
                case "2-YR":
                case "2_YR":
                case "2-YEAR":
                case "2 YEAR":
                case "2 YEAR FLOOD":
                case "2YEAR":
                case "2YEAR FLOOD":
                case "050PCT":
                case "50PCT":
                    freqName = "50%-annual-chance";
                    break;
                case "WS5":
                case "PF 5":
                case "PF5":
                case "PF 5#":
                case "PF5#":
                case "5":
                case "5 YR":
                case "5YR":
                case "5-YR":
                case "5_YR":
                case "5-YEAR":
                case "5 YEAR":
                case "5 YEAR FLOOD":
                case "5YEAR":
                case "5YEAR FLOOD":
                case "020PCT":
                case "20PCT":
                    freqName = "20%-annual-chance";
                    break;
                case "WS10":
                case "PF 10":
                case "PF10":
                case "PF 10#":
                case "PF10#":
                case "10":
                case "10 YR":
                case "10YR":
                case "10-YR":
                case "10_YR":
                case "10-YEAR":
                case "10 YEAR":
                case "10 YEAR FLOOD":
                case "10YEAR":
                case "10YEAR FLOOD":
                case "010PCT":
                case "10PCT":
                    freqName = "10%-annual-chance";
                    break;
                case "WS25":
                case "PF 25":
                case "PF25":
                case "PF 25#":
                case "PF25#":
                case "25":
                case "25 YR":
                case "25YR":
                case "25-YR":
                case "25_YR":
                case "25-YEAR":
                case "25 YEAR":
                case "25 YEAR FLOOD":
                case "25YEAR":
                case "25YEAR FLOOD":
                case "004PCT":
                case "4PCT":
                    freqName = "4%-annual-chance";
                    break;
                case "WS50":
                case "PF 50":
                case "PF50":
                case "PF 50#":
                case "PF50#":
                case "50":
                case "50 YR":
                case "50YR":
                case "50-YR":
                case "50_YR":
                case "50-YEAR":
                case "50 YEAR":
                case "50 YEAR FLOOD":
                case "50YEAR":
                case "50YEAR FLOOD":
                case "002PCT":
                case "2PCT":
                    freqName = "2%-annual-chance";
                    break;
                case "WS100":
                case "PF 100":
                case "PF100":
                case "PF 100#":
                case "PF100#":
                case "100":
                case "100 YR":
                case "100YR":
                case "100-YR":
                case "100_YR":
                case "100-YEAR":
                case "100 YEAR":
                case "100 YEAR FLOOD":
                case "100YEAR":
                case "100YEAR FLOOD":
                case "001PCT":
                case "1PCT":
                    freqName = "1%-annual-chance";
                    break;
                case "WS500":
                case "PF 500":
                case "PF500":
                case "PF 500#":
                case "PF500#":
                case "500":
                case "500 YR":
                case "500YR":
                case "500 YEAR":
                case "500-YR":
                case "500_YR":
                case "500-YEAR":
                case "500 YEAR FLOOD":
                case "500YEAR":
                case "500YEAR FLOOD":
                case "0P2PCT":
                case "P2PCT":
                    freqName = "0.2%-annual-chance";
                    break;
            }
            return freqName;
        }

        /// <summary>
        /// Linear search of frequencyList for an exact, case-sensitive Frequency match. It returns
        /// false when the list is empty or nothing matches.
        /// </summary>
        public static bool MatchFrequency(string frequency)
        {
            bool bStatus = false;
            for (int i = 0; i < frequencyList.Count; i++)
            {
                if (frequencyList[i].Frequency == frequency)
                {
                    bStatus = true;
                    break;
                }
            }
            return bStatus;
        }

        /// <summary>
        /// Drops each table whose upper-cased name is on the list below and keeps all others. Each
        /// Drop Table runs at once with no transaction, so a failure partway leaves the earlier
        /// tables already dropped and returns false.
        /// </summary>
        public static bool MakeUserDatabase(string dbPath)
        {
            try
            {
                string tName = "";
                string sqlString = "";
                string cString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
                object recordsAffected = Missing.Value;
                ADODB.Connection cn = new ADODB.Connection();
                cn.Open(cString, "", "", 0);
                ADODB.Recordset rs = new ADODB.Recordset();
                rs = cn.OpenSchema(ADODB.SchemaEnum.adSchemaTables, Missing.Value, Missing.Value);
                if (!rs.EOF && !rs.BOF)
                {
                    rs.MoveFirst();
                    while (!rs.EOF)
                    {
                        tName = (string)rs.Fields["TABLE_NAME"].Value;
                        // Table names are matched case-insensitively. The drop statement uses the
                        // name exactly as the schema reports it.
                        switch (tName.ToUpper())
                        {
                            case "BACKWATERLINE":
                            case "BACKWATER":
                            case "BANK":
                            case "CULVERT":
                            case "WATERELEVATION":
                            case "CONNECTION":
                            case "CONTROL":
                            case "WEIR":
                            case "JUNCTION":
                            case "GR":
                            case "GRROAD":
                            case "ROAD":
                            case "PIPEARCH":
                            case "INLINEWEIR":
                            case "MULTIOPEN":
                            case "LATERALWEIR":
                            case "MASTER":
                            case "PLAN":
                            case "HECRAS41":
                            case "HECRASOUTPUT":
                                sqlString = "Drop Table [" + tName + "]";
                                cn.Execute(sqlString, out recordsAffected, 0);
                                break;
                            default:
                                break;
                        }
                        rs.MoveNext();
                    }
                }
                rs.Close();
                cn.Close();
                rs = null;
                cn = null;
                return true;
            }
            catch (Exception ex)
            {
                ShowErrorMessage(ex, "makeuserDatabase");
                return false;
            }
        }

        /// <summary>
        /// Creates a fixed two-level folder under the local application data folder if it is
        /// missing, then returns that path. It returns "" if the folder still does not exist, or
        /// shows a message and returns "" if creation throws.
        /// </summary>
        public static string GetUserFolder()
        {
            string erCheckPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\BRAROTRA\\RASPLOT";
            string erStr = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\BRAROTRA\\RASPLOT";

            try
            {
                string mPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (mPath != "")
                {
                    mPath += "\\BRAROTRA";
                    // When the outer folder has just been created, the inner one cannot exist yet.
                    // Both branches end with the inner folder created.
                    if (!Directory.Exists(mPath))
                    {
                        Directory.CreateDirectory(mPath);
                        mPath += "\\RASPLOT";
                        if (!Directory.Exists(mPath))
                        {
                            Directory.CreateDirectory(mPath);
                        }
                    }
                    else
                    {
                        mPath += "\\RASPLOT";
                        if (!Directory.Exists(mPath))
                        {
                            Directory.CreateDirectory(mPath);
                        }
                    }
                    // Checked after creation, so a folder the call could not create gives ""
                    // rather than a path to a missing directory.
                    if (!Directory.Exists(erCheckPath))
                    {
                        erCheckPath = "";
                    }
                }

                return erCheckPath;
            }
            catch
            {
                ShowMessage("Cannot create a folder at (" + erStr + ")");
                return "";
            }
        }

        /// <summary>
        /// Does nothing when inFile does not exist. With an empty pageNum it starts inFile itself.
        /// Otherwise it starts an external reader with /A "page=N=OpenActions" followed by the
        /// quoted sysHelpFile path; for example, pageNum "12" gives page=12. Any failure to start
        /// is silently ignored.
        /// </summary>
        public static void OpenDoc(string inFile, string pageNum)
        {
            if (File.Exists(inFile))
            {
                try
                {
                    if (pageNum == "")
                    {
                        Process process = new Process();
                        process.StartInfo.FileName = inFile;
                        process.Start();
                    }
                    else
                    {
                        Process process = new Process();
                        process.StartInfo.FileName = "acroRd32.exe";
                        process.StartInfo.Arguments = @"/A ""page=" + pageNum + @"=OpenActions"" """ + sysHelpFile + @"""";
                        process.Start();

                    }

                }
                catch
                {
                }

            }
        }
    }
}
