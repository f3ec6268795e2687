/*
 * Holds shared settings for extracting HEC-RAS results and rewrites an archive Access database
 * from the current HEC-RAS project details and a profile grid. Each public static field is also
 * exposed through a property that reads and writes that same field. SetProfiles opens a Jet OLEDB
 * connection, clears the profiles and hecrasInfo tables, inserts one hecrasInfo row, and then
 * inserts one profiles row per grid row. Every text value is passed through SqlText before it is
 * concatenated into the SQL.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ADODB;

namespace RASPLOT
{
    public static partial class ExtractHecRasProgram
    {
        public static int _roundingDecimal;

        public static ArrayList _profileList;

        public static ArrayList _profileStatus;

        public static string _profileNA;

        public static string _profileFW;

        /// <summary>
        /// The property and the public field share one storage location, so a write through either
        /// is seen by both.
        /// </summary>
        public static int roundingDecimal
        {
            get { return _roundingDecimal; }
            set { _roundingDecimal = value; }
        }

        public static ArrayList profileList
        {
            get { return _profileList; }
            set { _profileList = value; }
        }

        public static ArrayList profileStatus
        {
            get { return _profileStatus; }
            set { _profileStatus = value; }
        }

        public static string profileNA
        {
            get { return _profileNA; }
            set { _profileNA = value; }
        }

        public static string profileFW
        {
            get { return _profileFW; }
            set { _profileFW = value; }
        }

        /// <summary>
        ///     Sets profile info in archived database results file.
        /// </summary>
        /// <param name="dbPath">The db path.</param>
        /// <param name="dataGridView">The datagridview object.</param>
        /// <param name="hecrasInfoData">The hec ras information data.</param>
        /// <returns>
        ///     <c>true</c>
        ///     if [is successful],
        ///     <c>false</c>
        ///     otherwise.
        /// </returns>
        public static bool SetProfiles(string dbPath, DataGridView dataGridView,
            hecrasInfoClass hecrasInfoData)
        {
            var connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
            // The Missing value is only a placeholder, since each Execute call overwrites it
            // through the out parameter.
            object recordsAffected = System.Reflection.Missing.Value;
            var sql = "";
            var conn = new ConnectionClass();

            try
            {
                conn.Open(connectionString, "", "", 0);
                // Both tables are emptied first, so afterwards the archive holds only this call's
                // rows. No transaction is used, so if a later insert throws, the tables stay
                // cleared.
                conn.Execute("Delete * From profiles", out recordsAffected, 0);
                conn.Execute("Delete * From hecrasInfo", out recordsAffected, 0);

                // put hec ras related information into archive database
                sql = "INSERT INTO hecrasInfo (project, title, version, planFile, planTitle, geometryFile, "
                           + "geometryTitle, flowFile, flowTitle, description, unit) "
                           + "VALUES ('" + SqlText(hecrasInfoData.project) + "','" + SqlText(hecrasInfoData.title) + "','"
                           + SqlText(hecrasInfoData.version) + "','" + SqlText(hecrasInfoData.planFile) + "','"
                           + SqlText(hecrasInfoData.planTitle) + "','" + SqlText(hecrasInfoData.geometryFile) + "','" + SqlText(hecrasInfoData.geometryTitle) + "','" + SqlText(hecrasInfoData.flowFile) + "','"
                           + SqlText(hecrasInfoData.flowTitle) + "','" + SqlText(hecrasInfoData.description) + "','" + SqlText(hecrasInfoData.unit)
                           + "')";
                conn.Execute(sql, out recordsAffected, 0);

                // put profile related information into archive database
                if (dataGridView.RowCount > 0)
                {
                    var profileName = "";
                    var frequency = "";
                    for (var i = 0; i < dataGridView.RowCount; i++)
                    {
                        // A null cell in column 0 throws here; the catch block then returns false
                        // after any rows already inserted.
                        profileName = dataGridView[0, i].Value.ToString();

                        frequency = "";
                        // A null or empty frequency cell is stored as an empty string, so that row
                        // gets frequency ''.
                        if (dataGridView[1, i].Value != null && dataGridView[1, i].Value.ToString() != "")
                        {
                            frequency = dataGridView[1, i].Value.ToString();
                        }
                        sql = "INSERT INTO profiles (profileName, frequency) " +
                                   "VALUES ('" + SqlText(profileName) + "','" + SqlText(frequency) + "')";
                        conn.Execute(sql, out recordsAffected, 0);
                    }
                }

                conn.Close();

                return true;
            }
            catch (Exception e)
            {
                // The connection is closed (if it was opened) and the reference dropped.
                try { conn.Close(); } catch (Exception) { }
                conn = null;
                Program.ShowErrorMessage(e, "setprofiles");
                return false;
            }
        }

        private static string SqlText(object value)
        {
            // Convert.ToString turns a null value into an empty string, and each single quote is
            // doubled so that it stays inside the SQL literal. For example, it's becomes it''s.
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
