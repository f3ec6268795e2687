/*
 * Rewrites derived columns in a Jet database at dbPath by running a fixed series of passes over
 * one ADO connection. The passes must run in this order because each one reads what an earlier one
 * wrote. First, bank stations are filled in for structure rows and center stations and chord
 * elevations are derived. Those values and culvert geometry are then copied into waterelevation,
 * and channel lengths are split around culverts, inline structures and multiple openings. Culvert
 * flow types are set in master, and cumulative distances are summed last. Several passes walk
 * waterelevation in ID order and step to neighbouring rows, so each structure's -UP and -DN rows
 * are expected to sit between plain cross-section rows; any exception closes the connection, is
 * reported through Program.ShowErrorMessage and returns false.
 */
using System;
using ADODB;

namespace RASPLOT
{
    public static partial class ExtractHecRasProgram
    {
        /// <summary>
        /// Prepares a value for embedding between single quotes in the SQL built below by doubling
        /// each single quote, so a'b becomes a''b. A null value yields an empty string instead of
        /// throwing.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns true only after every pass has completed and the connection is closed. Each
        /// UpdateBatch and Execute writes immediately, so a failure part way through leaves earlier
        /// passes written and later ones not run.
        /// </summary>
        public static bool PostDataProcess(string dbPath)
        {
            string connectionString;
            // Selects the Jet 4.0 OLE DB provider. The path is the only other attribute, and Open
            // below passes empty user and password strings.
            connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
            // Receives the affected-record count from each Connection.Execute call; the interop
            // signature requires the out parameter.
            object rows;

            // Created before the try so the catch block can still reach it and attempt a Close.
            ADODB.Connection DBConn = new ADODB.Connection();

            try
            {
                DBConn.Open(connectionString, "", "", 0);

                Program.multiOpenClass multiOptemp;
                string sql;
                // Each table gets one Recordset, which is reused for many successive queries.
                // Every Open must be matched by a Close before the same object opens again, which
                // is why each inner lookup closes its recordset whether or not a row matched.
                Recordset bankRs = new Recordset();
                Recordset master_rs = new Recordset();
                Recordset culvertRs = new Recordset();
                Recordset roadRs = new Recordset();
                Recordset multOpenRs = new Recordset();
                Recordset waterRs = new Recordset();
                Recordset pipeArchRs = new Recordset();


                string river;
                string reach;
                // -9999 is the "not set" marker throughout. Stations, chords and areas are
                // compared against it to decide whether a value has been found, and database
                // columns holding -9999 are treated the same way.
                float rs = -9999;
                float leftStation = -9999;
                float rightStation = -9999;
                string struc = "";
                float centerStation = -9999;
                float curStation;
                float curLo;
                float curHi;
                // State for the road-profile walk: preStation and preHi are the point just before
                // the current one. preChordStation and preChordTemp are the last point whose lo
                // was not -9999.
                float preStation = -9999;
                float preHi = -9999;
                float preChordStation = -9999;
                float preChordTemp = -9999;
                // In the first pass this holds the previous bank row's struc, which lets a plain
                // section see that it directly follows a -DN row. The multiple-opening pass later
                // reuses it for waterelevation struc values.
                string curStructure = "";
                float curHighChord;
                float curlowChord;
                float curHighChordMin;
                // Counts road points in the chord pass and holds the upstream distance in the
                // length pass.
                float UpDist = 0;
                float culvLength;
                float totalLength;
                float culvertChart = 0;
                float weirFlow;
                float culvQ;
                float highEnergy;
                float depthBlocked;
                float elevCulvert;
                float elevCulvertOut;
                float height;
                float topWidth;
                float sumArea;
                float topElev;
                float t;
                float r;
                float preRise;
                float curLength;
                string upOrDown;
                string culvertShape;
                string culvertType;
                int numBarrels;
                // Counts pipe-arch table rows and also drives the two-row loop in the length pass.
                int i = 0;
                float BottomLi = 0;
                float BottomLiMin = 0;
                float chordTemp = -9999;
                float pa_curCenterStation;
                float pa_curArea;
                float pa_PreArea = -9999;
                float deckWidth;
                float averageLength;
                float distUp;
                float distDn;
                float bankCenterStation;
                float minDistance;
                float cumulative;
                string curRiver;
                string curReach;
                float curRs;

                float topElevDn;


                // First pass, in ID order, where a structure's rows sit between the plain sections
                // around it. A -UP row copies any -9999 station from the last plain section seen,
                // and the plain section after a -DN row copies its stations back into that row.
                // With adLockBatchOptimistic, edits reach the table only when UpdateBatch is
                // called.
                sql = "Select * From [bank] Order By [id]";
                bankRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                // BOF or EOF right after Open means the query returned no rows, so the loop and
                // its MoveFirst are skipped; the same guard precedes every loop below.
                if (!(bankRs.BOF == true || bankRs.EOF == true))
                {
                    bankRs.MoveFirst();
                    while (!(bankRs.EOF == true))
                    {
                        // These are unboxing casts. A Null value, or a number stored as anything
                        // other than Single, throws InvalidCastException and ends the method
                        // through the catch.
                        river = (string)bankRs.Fields["river"].Value;
                        reach = (string)bankRs.Fields["reach"].Value;
                        rs = (float)bankRs.Fields["rs"].Value;
                        if (Convert.IsDBNull(bankRs.Fields["struc"].Value))
                        {
                            struc = "";
                        }
                        else
                        {
                            struc = (string)bankRs.Fields["struc"].Value;
                        }

                        // A plain cross section: its stations stay in leftStation and rightStation
                        // for any -UP row that follows.
                        if (struc == "")
                        {
                            leftStation = (float)bankRs.Fields["leftstation"].Value;
                            rightStation = (float)bankRs.Fields["rightstation"].Value;

                            // curStructure still holds the previous row's struc. Example: row 5 is
                            // Culvert-DN with leftstation -9999 and row 6 is plain with stations
                            // 100 and 180. While on row 6 the cursor steps back and row 5 receives
                            // 100 and 180, and stations that were not -9999 are kept.
                            if (curStructure.IndexOf("-DN") >= 0)
                            {
                                bankRs.MovePrevious();
                                if ((float)bankRs.Fields["leftstation"].Value == -9999)
                                    bankRs.Fields["leftstation"].Value = leftStation;

                                if ((float)bankRs.Fields["rightstation"].Value == -9999)
                                    bankRs.Fields["rightstation"].Value = rightStation;

                                // UpdateBatch writes the edit made on the previous row. MoveNext
                                // then returns the cursor to the current row, so the MoveNext at
                                // the end of the loop advances normally instead of revisiting it.
                                bankRs.UpdateBatch(AffectEnum.adAffectAll);
                                bankRs.MoveNext();
                            }
                        }
                        else if (struc.IndexOf("-UP") >= 0)
                        {
                            // leftStation and rightStation still hold the last plain section's
                            // values. Before any plain row has been seen they are -9999, so the
                            // write leaves the row as it was.
                            if ((float)bankRs.Fields["leftstation"].Value == -9999)
                                bankRs.Fields["leftstation"].Value = leftStation;

                            if ((float)bankRs.Fields["rightstation"].Value == -9999)
                                bankRs.Fields["rightstation"].Value = rightStation;

                            bankRs.UpdateBatch(AffectEnum.adAffectAll);


                        }

                        // Remembered so the next row can tell whether it directly follows a -DN
                        // row.
                        curStructure = struc;

                        bankRs.MoveNext();

                    }
                }
                bankRs.Close();


                // Update bank
                sql = "Update [bank] Set [centerstation] = ([rightstation] + [leftstation]) / 2";
                // Runs after the fill above, so structure rows get the midpoint of their borrowed
                // stations. Example: 100 and 180 give 140, while a row still at -9999 on both
                // sides gets -9999 and keeps the marker.
                DBConn.Execute(sql, out rows, 0);

                // Second pass, for structure rows other than Lid. It resolves which opening a
                // multiple-opening row refers to and picks the station at which chords are read.
                // It then reads high and low chord elevations from that structure's road profile
                // and stores them on the bank row.
                sql = "Select * From [bank] Where [struc] is not Null And [struc] <> 'Lid'";

                bankRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!(bankRs.BOF == true || bankRs.EOF == true))
                {

                    bankRs.MoveFirst();
                    while (!(bankRs.EOF == true))
                    {
                        // Convert.ToString turns a Null river or reach into an empty string
                        // instead of throwing, but Convert.ToSingle still throws on a Null
                        // station.
                        river = Convert.ToString(bankRs.Fields["river"].Value);
                        reach = Convert.ToString(bankRs.Fields["reach"].Value);
                        rs = (float)bankRs.Fields["rs"].Value;
                        leftStation = Convert.ToSingle(bankRs.Fields["leftstation"].Value);
                        rightStation = Convert.ToSingle(bankRs.Fields["rightstation"].Value);
                        struc = Convert.ToString(bankRs.Fields["struc"].Value);
                        centerStation = (float)bankRs.Fields["centerstation"].Value;
                        curHighChord = -9999;
                        curlowChord = -9999;
                        // Stays empty unless an opening is matched. Because later tests look for
                        // Bridge or Culvert inside it, an unmatched MultiOpen row is handled as
                        // neither.
                        string multOptype = "";

                        // Finds the opening at this section whose upstream stagnation limits
                        // contain the bank center. Example: with centerStation 140, an opening
                        // with limits 120 and 160 whose opentype contains bridge in any case turns
                        // multOptype into Bridge-UP and records it in Program.multiOpenList.
                        if (struc.IndexOf("MultiOpen-UP") >= 0)
                        {
                            float rightstagnup = -9999;
                            // Openings are read in ID order, so when two ranges contain the center
                            // the one with the lower ID wins.
                            sql = "Select * From multiopen Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " Order By ID";
                            multOpenRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                            if (!(multOpenRs.BOF == true || multOpenRs.EOF == true))
                            {
                                multOpenRs.MoveFirst();
                                while (!(multOpenRs.EOF == true))
                                {
                                    // An opening with either limit Null is skipped rather than
                                    // treated as unbounded.
                                    if (!Convert.IsDBNull(multOpenRs.Fields["leftstagnup"].Value) && !Convert.IsDBNull(multOpenRs.Fields["rightstagnup"].Value))
                                    {
                                        float leftstagnup = Convert.ToSingle(multOpenRs.Fields["leftstagnup"].Value);
                                        rightstagnup = Convert.ToSingle(multOpenRs.Fields["rightstagnup"].Value);
                                        multOptype = (string)multOpenRs.Fields["opentype"].Value;

                                        // Both limits are inclusive, so a center lying exactly on
                                        // a limit matches.
                                        if (leftstagnup <= centerStation && rightstagnup >= centerStation)
                                        {
                                            // Bridge is tested first, and once multOptype becomes
                                            // Bridge-UP the Culvert test on it can no longer
                                            // match, so an opentype naming both is treated as a
                                            // bridge. An opentype naming neither keeps its raw
                                            // text, which then matches neither later test.
                                            if (multOptype.ToUpper().IndexOf("BRIDGE") >= 0)
                                            {
                                                multOptype = "Bridge-UP";

                                                // Each entry pairs rs and the original struc with
                                                // the resolved type, and it is not added again when
                                                // an equal entry is already in the list.
                                                multiOptemp = default(Program.multiOpenClass);
                                                multiOptemp.rs = rs;
                                                multiOptemp.structure = struc;
                                                multiOptemp.structureNew = multOptype;
                                                if (!Program.multiOpenList.Contains(multiOptemp))
                                                    Program.multiOpenList.Add(multiOptemp);
                                            }

                                            if (multOptype.ToUpper().IndexOf("CULVERT") >= 0)
                                            {
                                                multOptype = "Culvert-UP";
                                                multiOptemp = default(Program.multiOpenClass);
                                                multiOptemp.rs = rs;
                                                multiOptemp.structure = struc;
                                                multiOptemp.structureNew = multOptype;
                                                if (!Program.multiOpenList.Contains(multiOptemp))
                                                    Program.multiOpenList.Add(multiOptemp);
                                            }

                                            // Leaves the loop at the first match without MoveNext;
                                            // the recordset is closed right after.
                                            break;

                                        }

                                    }

                                    multOpenRs.MoveNext();
                                }
                            }
                            multOpenRs.Close();
                        }

                        // Same search for the downstream row, using the downstream stagnation
                        // limits and producing Bridge-DN or Culvert-DN.
                        if (struc.IndexOf("MultiOpen-DN") >= 0)
                        {
                            float rightstagndn = -9999;
                            sql = "Select * From multiopen Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " Order By ID";
                            multOpenRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                            if (!(multOpenRs.BOF == true || multOpenRs.EOF == true))
                            {

                                multOpenRs.MoveFirst();
                                while (!(multOpenRs.EOF == true))
                                {
                                    if (!Convert.IsDBNull(multOpenRs.Fields["leftstagndn"].Value) && !Convert.IsDBNull(multOpenRs.Fields["rightstagndn"].Value))
                                    {
                                        float leftstagndn = Convert.ToSingle(multOpenRs.Fields["leftstagndn"].Value);
                                        rightstagndn = Convert.ToSingle(multOpenRs.Fields["rightstagndn"].Value);
                                        multOptype = (string)multOpenRs.Fields["opentype"].Value;
                                        if (leftstagndn <= centerStation && rightstagndn >= centerStation)
                                        {
                                            if (multOptype.ToUpper().IndexOf("BRIDGE") >= 0)
                                            {
                                                multOptype = "Bridge-DN";

                                                multiOptemp = default(Program.multiOpenClass);
                                                multiOptemp.rs = rs;
                                                multiOptemp.structure = struc;
                                                multiOptemp.structureNew = multOptype;
                                                if (!Program.multiOpenList.Contains(multiOptemp))
                                                    Program.multiOpenList.Add(multiOptemp);
                                            }

                                            if (multOptype.ToUpper().IndexOf("CULVERT") >= 0)
                                            {
                                                multOptype = "Culvert-DN";
                                                multiOptemp = default(Program.multiOpenClass);
                                                multiOptemp.rs = rs;
                                                multiOptemp.structure = struc;
                                                multiOptemp.structureNew = multOptype;
                                                if (!Program.multiOpenList.Contains(multiOptemp))
                                                    Program.multiOpenList.Add(multiOptemp);
                                            }

                                            break;

                                        }

                                    }

                                    multOpenRs.MoveNext();
                                }
                            }
                            multOpenRs.Close();
                        }


                        // For culverts, including a multiple opening resolved to a culvert, chords
                        // are read at centerlinestation from the first matching culvert row
                        // instead of the bank midpoint. Bridges keep the midpoint, and so does a
                        // culvert with no culvert row.
                        if (!(struc.IndexOf("Bridge") >= 0 || (struc.IndexOf("MultiOpen") >= 0 && multOptype.IndexOf("Bridge") >= 0)))
                        {
                            if (struc.IndexOf("Culvert") >= 0 || (struc.IndexOf("MultiOpen") >= 0 && multOptype.IndexOf("Culvert") >= 0))
                            {
                                sql = "Select * From culvert Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " And [struc] = '" + SqlText(struc) + "'";
                                culvertRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                                if (!(culvertRs.BOF == true || culvertRs.EOF == true))
                                {
                                    culvertRs.MoveFirst();

                                    centerStation = (float)culvertRs.Fields["centerlinestation"].Value;
                                }
                                culvertRs.Close();
                            }
                        }



                        // Selects this structure's road profile. With an empty struc it selects
                        // profile rows whose struc is Null.
                        if (struc != "")
                            sql = "Select * From road Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " And [struc] = '" + SqlText(struc) + "'";
                        else
                            sql = "Select * From road Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " And [struc] is Null";


                        // 99999 starts the running minimum of lo, so the first real lo replaces
                        // it. If it is still 99999 after the loop, no point had a usable lo and no
                        // low-chord fallback is written.
                        curHighChord = -9999;
                        curlowChord = -9999;
                        curHighChordMin = 99999;
                        roadRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                        if (!(roadRs.BOF == true || roadRs.EOF == true))
                        {
                            preStation = -9999;
                            UpDist = 0;
                            curHighChordMin = 99999;

                            roadRs.MoveFirst();
                            while (!(roadRs.EOF == true))
                            {
                                // Here UpDist only counts points, so UpDist > 1 means preStation
                                // and preHi come from an earlier point of this same profile.
                                UpDist += 1;
                                curStation = (float)(roadRs.Fields["station"].Value);
                                curLo = (float)(roadRs.Fields["lo"].Value);
                                curHi = (float)(roadRs.Fields["hi"].Value);

                                // The minimum lo over all points, used as the low chord when no
                                // interpolated value is found.
                                if (curLo != -9999 && curLo <= curHighChordMin)
                                    curHighChordMin = curLo;

                                // For bridges both chords are interpolated at centerStation, but
                                // for culverts only the high chord is. The == -9999 guards keep
                                // only the first segment that brackets centerStation. Example:
                                // points at 100 and 200 bracket a center of 140, so Interpolate
                                // gets stations 100 and 200, their hi values and 140.
                                if (struc.IndexOf("Inline") < 0)
                                {
                                    if (struc.IndexOf("Bridge") >= 0 || (struc.IndexOf("MultiOpen") >= 0 && multOptype.IndexOf("Bridge") >= 0))
                                    {
                                        if (UpDist > 1 && centerStation >= preStation && centerStation <= curStation && curHighChord == -9999)
                                            curHighChord = Interpolate(preStation, curStation, preHi, curHi, centerStation);

                                        // The low chord uses the last point with a real lo, not
                                        // necessarily the previous point, so points whose lo is
                                        // -9999 are passed over. The preChordTemp check stops any
                                        // interpolation before a real lo has been seen.
                                        if (preChordTemp != -9999 && curLo != -9999 && centerStation >= preChordStation && centerStation <= curStation && curlowChord == -9999)
                                            curlowChord = Interpolate(preChordStation, curStation, preChordTemp, curLo, centerStation);

                                    }
                                    else if (struc.IndexOf("Culvert") >= 0 || (struc.IndexOf("MultiOpen") >= 0 && multOptype.IndexOf("Culvert") >= 0))
                                    {
                                        if (UpDist > 1 && centerStation >= preStation && centerStation <= curStation && curHighChord == -9999)
                                            curHighChord = Interpolate(preStation, curStation, preHi, curHi, centerStation);
                                    }

                                    // Previous-point values advance on every point, but the chord
                                    // pair advances only on points with a real lo.
                                    preStation = curStation;
                                    preHi = curHi;
                                    if (curLo != -9999)
                                    {
                                        preChordStation = curStation;
                                        preChordTemp = curLo;

                                    }
                                }
                                else
                                {
                                    // special case for Inline
                                    if (UpDist > 1 && centerStation >= preStation && centerStation <= curStation && curHighChord == -9999)
                                        curHighChord = Interpolate(preStation, curStation, preHi, curHi, centerStation);

                                    // Inline structures interpolate only the high chord; their lo
                                    // values still feed curHighChordMin above.
                                    preStation = curStation;
                                    preHi = curHi;
                                }

                                roadRs.MoveNext();
                            }
                        }
                        roadRs.Close();

                        // Ordinary structures have their values written here. MultiOpen rows take
                        // the else branch, which writes only what the max-value fallback queries
                        // find.
                        if (struc != "")
                        {
                            if (struc != "MultiOpen-UP" && struc != "MultiOpen-DN")
                            {
                                // The high chord is written even when it is still -9999, so a
                                // center that no segment brackets stores the marker.
                                bankRs.Fields["highchordelevation"].Value = curHighChord;

                                // Low chord preference is the interpolated value, then the profile
                                // minimum of lo. If neither exists, the column is left as it was.
                                if (curlowChord == -9999)
                                {
                                    if (curHighChordMin != 99999)
                                        bankRs.Fields["lowchordelevation"].Value = curHighChordMin;

                                }
                                else
                                    bankRs.Fields["lowchordelevation"].Value = curlowChord;

                                bankRs.UpdateBatch(AffectEnum.adAffectAll);

                            }
                            else
                            {
                                // No bracketing segment was found, so the fallback is the highest
                                // non-zero hi among road rows at this section whose struc ends in
                                // the same -UP or -DN suffix. Grouping includes struc, so when
                                // several structures match, the first group returned is used.
                                if (curHighChord == -9999)
                                {
                                    if (struc.ToUpper().IndexOf("-UP") != -1)
                                        sql = "Select max(hi) as hiMax From road Where river='" + SqlText(river) + "' And reach='" + SqlText(reach) + "' And rs = " + rs.ToString() + " And struc Like '%-UP' And (hi Is Not Null And hi <> 0) Group By river, reach, rs, struc";
                                    else
                                        sql = "Select max(hi) as hiMax From road Where river='" + SqlText(river) + "' And reach='" + SqlText(reach) + "' And rs = " + rs.ToString() + " And struc Like '%-DN' And (hi Is Not Null And hi <> 0) Group By river, reach, rs, struc";

                                    roadRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                                    if (!(roadRs.BOF == true || roadRs.EOF == true))
                                    {
                                        roadRs.MoveFirst();
                                        curHighChord = Convert.ToSingle(roadRs.Fields["hiMax"].Value);
                                        bankRs.Fields["highchordelevation"].Value = curHighChord;
                                        bankRs.UpdateBatch(AffectEnum.adAffectAll);
                                    }
                                    roadRs.Close();
                                }

                                // Low-chord fallback: the highest positive lo among road rows on
                                // the same side whose hi equals curHighChord, with the float
                                // inserted as text and matched by equality. If the high chord is
                                // still -9999, only rows with hi -9999 can match.
                                if (curlowChord == -9999)
                                {
                                    if (struc.ToUpper().IndexOf("-UP") != -1)
                                        sql = "Select max(lo) as loMax From [road] Where river='" + SqlText(river) + "' And reach='" + SqlText(reach) + "' And rs = " + rs.ToString() + " And struc Like '%-UP' And (lo Is Not Null And lo > 0) And (hi = " + curHighChord.ToString() + ") Group By river, reach, rs, struc";
                                    else
                                        sql = "Select max(lo) as loMax From [road] Where river='" + SqlText(river) + "' And reach='" + SqlText(reach) + "' And rs = " + rs.ToString() + " And struc Like '%-DN' And (lo Is Not Null And lo > 0) And (hi = " + curHighChord.ToString() + ") Group By river, reach, rs, struc";
                                    roadRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                                    if (!(roadRs.BOF == true || roadRs.EOF == true))
                                    {
                                        roadRs.MoveFirst();
                                        curlowChord = Convert.ToSingle(roadRs.Fields["loMax"].Value);
                                        bankRs.Fields["lowchordelevation"].Value = curlowChord;
                                        bankRs.UpdateBatch(AffectEnum.adAffectAll);
                                    }
                                    roadRs.Close();
                                }

                            }
                        }

                        bankRs.MoveNext();



                    }
                }
                bankRs.Close();

                // Update low chord using Culvert Rise + Culvert Stream Elevation
                sql = "Select bank.[river],bank.[reach],bank.[rs],bank.[struc],culvert.[Rise],Culvert.[StreamElevation] FROM bank";
                // The LEFT JOIN keeps every structure row. Rows without a matching culvert come
                // back with Null rise and stream elevation and are skipped below.
                sql += " LEFT JOIN Culvert ON bank.[river]=culvert.[river] AND bank.[reach]=culvert.[reach] AND bank.[rs]=culvert.[rs] AND bank.[struc]=culvert.[struc] WHERE bank.[struc] is not Null";
                bankRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!(bankRs.BOF == true || bankRs.EOF == true))
                {
                    while (!(bankRs.EOF == true))
                    {
                        if (!Convert.IsDBNull(bankRs.Fields["rise"].Value) && !Convert.IsDBNull(bankRs.Fields["streamelevation"].Value))
                        {
                            // Replaces whatever low chord the road pass stored for any structure
                            // row that has a culvert. Example: rise 6 and streamelevation 100 give
                            // 106. Several culvert rows under one key are applied in turn, so the
                            // last one read stands.
                            chordTemp = Convert.ToSingle(bankRs.Fields["rise"].Value) + Convert.ToSingle(bankRs.Fields["streamelevation"].Value);
                            // Updates by river, reach, rs and struc, so every bank row sharing
                            // that key receives the value.
                            sql = "Update [Bank] Set [lowchordelevation] = " + chordTemp.ToString() + " Where [river] = '" + SqlText(Convert.ToString(bankRs.Fields["river"].Value)) + "' And [reach] = '" + SqlText(Convert.ToString(bankRs.Fields["reach"].Value)) + "' And [rs] = " + bankRs.Fields["rs"].Value?.ToString() + " And [struc] = '" + SqlText(Convert.ToString(bankRs.Fields["struc"].Value)) + "'";
                            DBConn.Execute(sql, out rows, 0);
                        }
                        bankRs.MoveNext();
                    }
                }
                bankRs.Close();


                // Culvert/Inline Station
                sql = "Select * From [waterelevation] Where [struc] is not Null And [struc] <> '' And [struc] <> ' '";
                // Third pass: each structure row in waterelevation receives chord elevations from
                // its bank row, and culvert geometry when a culvert row matches. The bank river
                // and reach are trimmed before comparing, while the waterelevation values are used
                // as they are.
                waterRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!(waterRs.BOF == true || waterRs.EOF == true))
                {
                    waterRs.MoveFirst();

                    while (!(waterRs.EOF == true))
                    {
                        river = (string)waterRs.Fields["river"].Value;
                        reach = (string)waterRs.Fields["reach"].Value;
                        rs = (float)waterRs.Fields["rs"].Value;
                        struc = (string)waterRs.Fields["struc"].Value;
                        sql = "Select * From bank Where trim([river]) = '" + SqlText(river) + "' And trim([reach]) = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " And [struc] = '" + SqlText(struc) + "'";
                        bankRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                        if (!(bankRs.BOF == true || bankRs.EOF == true))
                        {
                            bankRs.MoveFirst();
                            // Values are copied as stored, so a Null or -9999 in bank passes
                            // through unchanged.
                            waterRs.Fields["lowchord"].Value = bankRs.Fields["lowchordelevation"].Value;
                            waterRs.Fields["highchord"].Value = bankRs.Fields["highchordelevation"].Value;
                            waterRs.UpdateBatch(AffectEnum.adAffectAll);


                            sql = "Select * From culvert Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " And [struc] = '" + SqlText(struc) + "'";
                            culvertRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                            if (!(culvertRs.BOF == true || culvertRs.EOF == true))
                            {
                                culvertRs.MoveFirst();
                                waterRs.Fields["distup"].Value = culvertRs.Fields["distup"].Value;
                                waterRs.Fields["deckwidth"].Value = culvertRs.Fields["deckwidth"].Value;

                                waterRs.Fields["culvupdist"].Value = culvertRs.Fields["culvupdist"].Value;
                                // culvlength takes the culvert's culvuplength column.
                                waterRs.Fields["culvlength"].Value = culvertRs.Fields["culvuplength"].Value;

                                waterRs.Fields["rise"].Value = culvertRs.Fields["rise"].Value;
                                waterRs.Fields["span"].Value = culvertRs.Fields["span"].Value;
                                // Only Culvert structures get an invert: the stream elevation,
                                // raised by depthblock when that is not Null. Example: 100 plus a
                                // depthblock of 0.5 gives 100.5, stored as culvinvelup on -UP rows
                                // and culvinveldn on -DN rows.
                                if (struc.IndexOf("Culvert") >= 0)
                                {
                                    if (struc.IndexOf("-UP") >= 0)
                                    {
                                        if (!Convert.IsDBNull(culvertRs.Fields["depthblock"].Value))
                                            waterRs.Fields["culvinvelup"].Value = (float)culvertRs.Fields["streamelevation"].Value + (float)culvertRs.Fields["depthblock"].Value;
                                        else
                                            waterRs.Fields["culvinvelup"].Value = (float)culvertRs.Fields["streamelevation"].Value;
                                        // The length pass below sets lengthchnl on this row again.
                                        waterRs.Fields["lengthchnl"].Value = culvertRs.Fields["culvuplength"].Value;

                                    }
                                    else if (struc.IndexOf("-DN") >= 0)
                                    {
                                        if (!Convert.IsDBNull(culvertRs.Fields["depthblock"].Value))
                                            waterRs.Fields["culvinveldn"].Value = (float)culvertRs.Fields["streamelevation"].Value + (float)culvertRs.Fields["depthblock"].Value;
                                        else
                                            waterRs.Fields["culvinveldn"].Value = (float)culvertRs.Fields["streamelevation"].Value;
                                    }
                                }

                                waterRs.UpdateBatch(AffectEnum.adAffectAll);
                            }
                            culvertRs.Close();
                        }

                        // Closed on every row, matched or not, so the next iteration can reopen
                        // it.
                        bankRs.Close();
                        waterRs.MoveNext();
                    }
                }
                waterRs.Close();


                // Update Length
                UpDist = 0;
                // Fourth pass: walks waterelevation in ID order and splits a reach length around
                // each structure. totalLength holds the lengthchnl of the latest plain row, read
                // before that row is overwritten, so it is the full distance across the structure.
                // Each structure pair is consumed by moving the cursor, and the outer MoveNext
                // then lands on the section after it.
                culvLength = 0;
                upOrDown = "";
                totalLength = 0;
                sql = "Select * From [waterelevation] Order By [ID]";
                waterRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!(waterRs.BOF == true || waterRs.EOF == true))
                {
                    waterRs.MoveFirst();

                    while (!(waterRs.EOF == true))
                    {
                        river = (string)waterRs.Fields["river"].Value;
                        reach = (string)waterRs.Fields["reach"].Value;
                        rs = (float)waterRs.Fields["rs"].Value;
                        struc = "";
                        if (!Convert.IsDBNull(waterRs.Fields["struc"].Value))
                            struc = (string)waterRs.Fields["struc"].Value;

                        if (struc.IndexOf("Culvert") >= 0)
                        {
                            if (!Convert.IsDBNull(waterRs.Fields["culvupdist"].Value))
                                UpDist = (float)waterRs.Fields["culvupdist"].Value;
                            else
                                UpDist = 0;

                            // The row before the -UP row is expected to be a plain section, and
                            // its length becomes the distance to the culvert. If the culvert row
                            // is the first row, MovePrevious reaches BOF and the field access
                            // throws.
                            waterRs.MovePrevious();
                            waterRs.Fields["lengthchnl"].Value = UpDist;
                            waterRs.UpdateBatch(AffectEnum.adAffectAll);


                            // The first MoveNext returns to the -UP row and the second reaches the
                            // -DN row. Example: totalLength 500, culvupdist 20 and culvlength 60
                            // give lengths of 20, 60 and 500 - (60 + 20) = 420, which still sum to
                            // 500.
                            for (i = 1; i <= 2; i++)
                            {
                                waterRs.MoveNext();

                                if (!Convert.IsDBNull(waterRs.Fields["culvupdist"].Value))
                                    UpDist = (float)waterRs.Fields["culvupdist"].Value;
                                else
                                    UpDist = 0;

                                if (!Convert.IsDBNull(waterRs.Fields["culvlength"].Value))
                                    culvLength = (float)waterRs.Fields["culvlength"].Value;
                                else
                                    culvLength = 0;

                                // The cast needs a non-null struc on both rows. A row containing
                                // neither -UP nor -DN is written back with no change.
                                upOrDown = (string)waterRs.Fields["struc"].Value;
                                if (upOrDown.IndexOf("-UP") >= 0)
                                {
                                    waterRs.Fields["minchel"].Value = waterRs.Fields["culvinvelup"].Value;
                                    waterRs.Fields["lengthchnl"].Value = waterRs.Fields["culvlength"].Value;
                                }
                                else if (upOrDown.IndexOf("-DN") >= 0)
                                {
                                    waterRs.Fields["minchel"].Value = waterRs.Fields["culvinveldn"].Value;
                                    // Uses the -DN row's own culvupdist and culvlength; a negative
                                    // result is raised to 0 after the multiple-opening pass.
                                    waterRs.Fields["lengthchnl"].Value = totalLength - (culvLength + UpDist);
                                }

                                waterRs.UpdateBatch(AffectEnum.adAffectAll);

                            }
                        }
                        else if (struc.IndexOf("Inline") >= 0)
                        {

                            // Inline structures use distup and deckwidth instead of culvert
                            // lengths. They carry the neighbouring sections' minchel across the
                            // structure as both minchel and lowchord.
                            UpDist = (float)waterRs.Fields["distup"].Value;
                            // The preceding section's minchel is saved in BottomLi before that
                            // row's lengthchnl becomes the distance to the structure.
                            waterRs.MovePrevious();
                            BottomLi = (float)waterRs.Fields["minchel"].Value;
                            waterRs.Fields["lengthchnl"].Value = UpDist;
                            waterRs.UpdateBatch(AffectEnum.adAffectAll);

                            // Back on the structure row, where only a -UP row takes the upstream
                            // bed and the deck width as its length.
                            waterRs.MoveNext();
                            if (struc.IndexOf("-UP") >= 0)
                            {

                                waterRs.Fields["minchel"].Value = BottomLi;
                                waterRs.Fields["lengthchnl"].Value = waterRs.Fields["deckwidth"].Value;
                                waterRs.Fields["lowchord"].Value = BottomLi;
                                waterRs.UpdateBatch(AffectEnum.adAffectAll);
                            }

                            // Two steps forward reach the section after the -DN row, whose minchel
                            // becomes the downstream bed, and one step back returns to the -DN row
                            // to store it. Example: totalLength 300, distup 40 and deckwidth 10
                            // give lengths 40, 10 and 250.
                            waterRs.MoveNext();
                            waterRs.MoveNext();
                            BottomLi = (float)waterRs.Fields["minchel"].Value;
                            waterRs.MovePrevious();

                            waterRs.Fields["lengthchnl"].Value = totalLength - ((float)waterRs.Fields["distup"].Value + (float)waterRs.Fields["deckwidth"].Value);
                            waterRs.Fields["minchel"].Value = BottomLi;
                            waterRs.Fields["lowchord"].Value = BottomLi;
                            waterRs.UpdateBatch(AffectEnum.adAffectAll);

                        }
                        else if (struc == "")
                        {
                            // Plain rows only record the full reach length; the cast throws if
                            // lengthchnl is Null.
                            totalLength = (float)waterRs.Fields["lengthchnl"].Value;
                        }

                        waterRs.MoveNext();

                    }
                }
                waterRs.Close();
                // update culvert flow

                sql = "Select * From [master] Where struc Like 'Culvert%'";
                // Fifth pass: for each Culvert row in master that has a matching culvert row,
                // computes barrel top elevations and flow area and classifies the flow type.
                master_rs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!(master_rs.BOF == true || master_rs.EOF == true))
                {
                    master_rs.MoveFirst();
                    while (!(master_rs.EOF == true))
                    {
                        river = (string)master_rs.Fields["river"].Value;
                        reach = (string)master_rs.Fields["reach"].Value;
                        rs = (float)master_rs.Fields["rs"].Value;
                        struc = (string)master_rs.Fields["struc"].Value;
                        sql = "Select * From culvert Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " And [struc] = '" + SqlText(struc) + "'";
                        culvertRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                        if (!(culvertRs.BOF == true || culvertRs.EOF == true))
                        {
                            // Reset per row, so Null fields count as 0 and nothing carries over
                            // from the previous culvert.
                            weirFlow = 0;
                            culvQ = 0;
                            height = 0;
                            culvertChart = 0;
                            highEnergy = 0;
                            depthBlocked = 0;
                            elevCulvert = 0;
                            elevCulvertOut = 0;
                            BottomLiMin = 0;
                            BottomLi = 0;
                            culvertShape = "";
                            sumArea = 0;
                            topWidth = 0;
                            numBarrels = 0;

                            culvertRs.MoveFirst();

                            if (!Convert.IsDBNull(master_rs.Fields["qweir"].Value))
                                weirFlow = (float)master_rs.Fields["qweir"].Value;
                            if (!Convert.IsDBNull(master_rs.Fields["culvq"].Value))
                                culvQ = (float)master_rs.Fields["culvq"].Value;
                            if (!Convert.IsDBNull(master_rs.Fields["egel"].Value))
                                highEnergy = (float)master_rs.Fields["egel"].Value;
                            if (!Convert.IsDBNull(master_rs.Fields["depthblock"].Value))
                                depthBlocked = (float)master_rs.Fields["depthBlock"].Value;
                            if (!Convert.IsDBNull(master_rs.Fields["culvwsin"].Value))
                                elevCulvert = (float)master_rs.Fields["culvwsin"].Value;
                            if (!Convert.IsDBNull(master_rs.Fields["culvwsout"].Value))
                                elevCulvertOut = (float)master_rs.Fields["culvwsout"].Value;
                            // BottomLi and BottomLiMin hold the upstream and downstream inverts
                            // read from master; the same columns are overwritten below with top
                            // elevations.
                            if (!Convert.IsDBNull(master_rs.Fields["culvinvelup"].Value))
                                BottomLi = (float)master_rs.Fields["culvinvelup"].Value;
                            if (!Convert.IsDBNull(master_rs.Fields["culvinveldn"].Value))
                                BottomLiMin = (float)master_rs.Fields["culvinveldn"].Value;
                            if (!Convert.IsDBNull(culvertRs.Fields["rise"].Value))
                                height = (float)culvertRs.Fields["rise"].Value;
                            if (!Convert.IsDBNull(culvertRs.Fields["span"].Value))
                                topWidth = (float)culvertRs.Fields["span"].Value;
                            if (!Convert.IsDBNull(culvertRs.Fields["culvertshape"].Value))
                                culvertShape = (string)culvertRs.Fields["culvertshape"].Value;
                            if (!Convert.IsDBNull(culvertRs.Fields["culvertchart"].Value))
                                culvertChart = (float)culvertRs.Fields["culvertchart"].Value;
                            if (!Convert.IsDBNull(culvertRs.Fields["numBarrels"].Value))
                                numBarrels = Convert.ToInt32(culvertRs.Fields["numBarrels"].Value);

                            // The top of the opening on each side is the invert plus the blocked
                            // depth plus the rise. Example: invert 100, depthblock 0.5 and rise 6
                            // give 106.5.
                            topElev = BottomLi + depthBlocked + height;
                            topElevDn = BottomLiMin + depthBlocked + height;
                            // Area is computed only for unblocked culverts. Otherwise sumArea
                            // stays 0 and classification falls back to the energy test.
                            if (depthBlocked == 0)
                            {
                                switch (culvertShape)
                                {
                                    case "Circular":
                                        // 3.1416 approximates π. Example: two barrels of rise 4
                                        // give 2 × 3.1416 × 16 / 4, about 25.13.
                                        sumArea = numBarrels * (float)(3.1416 * System.Math.Pow(height, 2)) / 4;
                                        break;
                                    case "Box":
                                        // Charts 16 and 17 leave the area at 0. Other box charts
                                        // use barrels × rise × span, so three 4 by 6 barrels give
                                        // 72.
                                        if (culvertChart == 16 || culvertChart == 17)
                                            break;
                                        else
                                            sumArea = numBarrels * height * topWidth;

                                        break;
                                    // Pipe-arch area comes from the pipeArch lookup table rather
                                    // than a formula, and it is not multiplied by the barrel
                                    // count.
                                    case "Pipe Arch":
                                        preRise = -9999;
                                        pa_PreArea = -9999;
                                        // The rise is scaled into t according to curUnit before
                                        // the lookup; any curUnit other than 1 or 2 is handled
                                        // like 1.
                                        if (curUnit == 1)
                                            t = height * 12;
                                        else
                                        {
                                            if (curUnit == 2)
                                                t = height / 0.0254F;
                                            else
                                                // default is US
                                                t = height * 12;
                                        }


                                        // Rows are taken in the order the provider returns them,
                                        // and the scan below expects rises to increase from row to
                                        // row.
                                        i = 0;
                                        sql = "Select * From pipeArch";
                                        pipeArchRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                                        if (!(pipeArchRs.BOF == true || pipeArchRs.EOF == true))
                                        {
                                            pipeArchRs.MoveFirst();
                                            sumArea = -9999;
                                            while (!(pipeArchRs.EOF == true))
                                            {
                                                i += 1;
                                                r = (float)pipeArchRs.Fields["rise"].Value;
                                                pa_curArea = (float)pipeArchRs.Fields["area"].Value;
                                                // On the first row, a t below its rise selects that
                                                // row's area. The next row then breaks on t <=
                                                // preRise with the same area.
                                                if (i == 1 && t < r)
                                                    sumArea = pa_curArea;

                                                if (preRise != -9999)
                                                {
                                                    // On each later row, t at or below the previous rise
                                                    // takes the previous area, t equal to this rise
                                                    // takes this area, and t in between interpolates
                                                    // linearly. Example: rows (15, 1.1) and (18, 1.6)
                                                    // with t 16.5 give 1.1 + 0.5 / 3 × 1.5 = 1.35.
                                                    if (t <= preRise)
                                                    {
                                                        sumArea = pa_PreArea;
                                                        break;
                                                    }
                                                    else if (t == r)
                                                    {
                                                        sumArea = pa_curArea;
                                                        break;
                                                    }
                                                    else if (t > preRise && t < r)
                                                    {
                                                        sumArea = pa_PreArea + ((pa_curArea - pa_PreArea) / (r - preRise) * (t - preRise));
                                                        break;
                                                    }
                                                }

                                                pipeArchRs.MoveNext();
                                                preRise = r;
                                                pa_PreArea = pa_curArea;
                                            }
                                            // Still -9999 means t exceeded every rise, so the last
                                            // row's area is used. An empty table never sets -9999
                                            // and leaves sumArea at 0.
                                            if (sumArea == -9999)
                                            {
                                                pipeArchRs.MoveLast();
                                                sumArea = (float)pipeArchRs.Fields["area"].Value;
                                            }

                                        }
                                        pipeArchRs.Close();
                                        break;
                                    case "Ellipse":
                                        // Example: one barrel with rise 4 and span 6 gives 3.1416
                                        // × 24 / 4, about 18.85.
                                        sumArea = numBarrels * (float)(3.1416 * height * topWidth) / 4;
                                        break;
                                    case "Semi-Circle":
                                        // Example: one barrel of rise 2 gives 3.1416 × 4 / 2,
                                        // about 6.28.
                                        sumArea = numBarrels * (float)(3.1416 * System.Math.Pow(height, 2)) / 2;
                                        break;
                                    case "Arch":
                                        // Arch shapes, and any shape not listed, leave the area at
                                        // 0, so their classification uses the energy test.
                                        sumArea = 0;
                                        break;
                                    case "Low Arch":
                                        sumArea = 0;
                                        break;
                                    case "High Arch":
                                        sumArea = 0;
                                        break;
                                }
                            }

                            // When curUnit is 2, area, rise and culvert flow are multiplied by
                            // fixed factors before classification; the elevations are not scaled.
                            if (curUnit == 2)
                            {
                                sumArea = sumArea * 10.76391F;
                                height = height * 3.28F;
                                culvQ = culvQ * 35.31F;
                            }


                            culvertType = "";

                            // With no weir flow and no culvert flow the type stays empty, and any
                            // non-zero weir flow makes it Weir Flow.
                            if (weirFlow != 0 || culvQ != 0)
                            {
                                if (weirFlow == 0)
                                {
                                    // The flow is Pressure Flow when the inlet and outlet water
                                    // surfaces both reach their top elevations. Otherwise, with a
                                    // known area, Q / (A × √rise) decides: Q 200, A 25 and rise 4
                                    // give 200 / 50 = 4, which is not above 4, so Low Flow.
                                    // Without an area, energy at least 1.2 rises above the
                                    // upstream invert means pressure. A zero rise gives infinity
                                    // or NaN rather than an exception.
                                    if (elevCulvert >= topElev && elevCulvertOut >= topElevDn)
                                        culvertType = "Pressure Flow";
                                    else if (sumArea != 0)
                                    {
                                        if (culvQ / (sumArea * System.Math.Pow(height, 0.5)) > 4)
                                            culvertType = "Pressure Flow";
                                        else
                                            culvertType = "Low Flow";
                                    }
                                    else if ((highEnergy - BottomLi) / height >= 1.2)
                                        culvertType = "Pressure Flow";
                                    else
                                        culvertType = "Low Flow";
                                }
                                else
                                {
                                    culvertType = "Weir Flow";
                                }


                            }


                            // culvinvelup and culvinveldn now receive the top elevations computed
                            // above, replacing the inverts read at the start of this row.
                            master_rs.Fields["culvertshape"].Value = culvertShape;
                            master_rs.Fields["culvinvelup"].Value = topElev;
                            master_rs.Fields["culvinveldn"].Value = topElevDn;
                            master_rs.Fields["culvertflowtype"].Value = culvertType;
                            master_rs.Fields["culvertchart"].Value = culvertChart;
                            master_rs.Fields["numberofbarrels"].Value = numBarrels;

                            master_rs.UpdateBatch(AffectEnum.adAffectAll);



                        }
                        // Closed whether or not a culvert row matched, so the next master row can
                        // reopen it.
                        culvertRs.Close();

                        master_rs.MoveNext();
                    }
                }
                master_rs.Close();

                // Lid Area Station

                sql = "Select * From bank Where [struc] = 'Lid'";
                // For each Lid bank row, the first culvert row at the same river, reach and rs,
                // whatever its struc, is relabelled Lid and given the bank row's chord elevations.
                // waterRs is reused here for the culvert table.
                bankRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!(bankRs.BOF == true || bankRs.EOF == true))
                {
                    bankRs.MoveFirst();
                    while (!(bankRs.EOF == true))
                    {
                        river = (string)bankRs.Fields["river"].Value;
                        reach = (string)bankRs.Fields["reach"].Value;
                        rs = (float)bankRs.Fields["rs"].Value;
                        struc = (string)bankRs.Fields["struc"].Value;
                        sql = "Select * From culvert Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString();
                        waterRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                        if (!(waterRs.BOF == true || waterRs.EOF == true))
                        {
                            waterRs.MoveFirst();
                            waterRs.Fields["struc"].Value = "Lid";
                            waterRs.Fields["highchord"].Value = bankRs.Fields["highchordelevation"].Value;
                            waterRs.Fields["lowchord"].Value = bankRs.Fields["lowchordelevation"].Value;
                            waterRs.UpdateBatch(AffectEnum.adAffectAll);
                        }
                        waterRs.Close();

                        bankRs.MoveNext();
                    }
                }
                bankRs.Close();

                //dist up & deckwidth for MultiOpen
                deckWidth = -9999;
                // Sixth pass, for each section with multiple openings: finds the culvert row whose
                // centerlinestation is nearest the bank center. It then splits the waterelevation
                // lengths around that section using that culvert's deckwidth and distup.
                averageLength = -9999;
                distUp = -9999;
                distDn = -9999;
                bankCenterStation = -9999;
                curRiver = "";
                curReach = "";
                curRs = -9999;

                sql = "Select Distinct river, reach, RS From multiopen";
                multOpenRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!(multOpenRs.BOF == true || multOpenRs.EOF == true))
                {
                    multOpenRs.MoveFirst();
                    while (!(multOpenRs.EOF == true))
                    {
                        river = (string)multOpenRs.Fields["river"].Value;
                        reach = (string)multOpenRs.Fields["reach"].Value;
                        rs = (float)multOpenRs.Fields["rs"].Value;
                        bankCenterStation = -9999;
                        // The first bank row at this key supplies the center, whatever its struc;
                        // without one, or with a Null center, the section is skipped.
                        sql = "Select * From bank Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString();
                        bankRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                        if (!(bankRs.BOF == true || bankRs.EOF == true))
                        {
                            bankRs.MoveFirst();
                            if (!Convert.IsDBNull(bankRs.Fields["centerstation"].Value))
                                bankCenterStation = (float)bankRs.Fields["centerstation"].Value;
                        }
                        bankRs.Close();


                        if (bankCenterStation != -9999)
                        {
                            sql = "Select * From [culvert] Where [river] = '" + SqlText(river) + "' And [reach] = '" + SqlText(reach) + "' And [rs] = " + rs.ToString() + " And [centerlinestation] is not Null";
                            culvertRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                            if (!(culvertRs.BOF == true || culvertRs.EOF == true))
                            {
                                pa_curCenterStation = -9999;
                                minDistance = 9999;
                                deckWidth = -9999;
                                distDn = -9999;

                                culvertRs.MoveFirst();
                                while (!(culvertRs.EOF == true))
                                {
                                    pa_curCenterStation = (float)culvertRs.Fields["centerlinestation"].Value;
                                    // <= lets a later row at the same distance replace an earlier
                                    // one. A culvert more than 9999 from the center is never
                                    // picked, which leaves deckWidth at -9999. distDn takes the
                                    // culvert's distup.
                                    if (System.Math.Abs(pa_curCenterStation - bankCenterStation) <= minDistance)
                                    {
                                        minDistance = System.Math.Abs(pa_curCenterStation - bankCenterStation);
                                        deckWidth = (float)culvertRs.Fields["deckwidth"].Value;
                                        distDn = (float)culvertRs.Fields["distup"].Value;
                                    }

                                    culvertRs.MoveNext();
                                }

                                // waterelevation is scanned in full for every section, matching on
                                // river, reach and rs by exact equality.
                                sql = "Select * From [waterelevation] Order By [ID]";
                                waterRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                                if (!(waterRs.BOF == true || waterRs.EOF == true))
                                {
                                    waterRs.MoveFirst();
                                    while (!(waterRs.EOF == true))
                                    {
                                        curRiver = (string)waterRs.Fields["river"].Value;
                                        curReach = (string)waterRs.Fields["reach"].Value;
                                        curRs = (float)waterRs.Fields["rs"].Value;
                                        if (!Convert.IsDBNull(waterRs.Fields["struc"].Value))
                                            curStructure = (string)waterRs.Fields["struc"].Value;
                                        else
                                            curStructure = "";

                                        // Expects the ID order plain section, MultiOpen-UP,
                                        // MultiOpen-DN. Example: a plain lengthchnl of 500 with
                                        // deckwidth 30 and distup 70 sets the plain row to 70, the
                                        // -UP row to 30 and the -DN row to 500 - 100 = 400. The
                                        // length pass left MultiOpen rows alone, so the plain row
                                        // still holds the full reach length.
                                        if (river == curRiver && reach == curReach && rs == curRs && curStructure == "MultiOpen-DN")
                                        {
                                            averageLength = (float)waterRs.Fields["lengthchnl"].Value;
                                            waterRs.MovePrevious();
                                            waterRs.Fields["lengthchnl"].Value = deckWidth;
                                            waterRs.UpdateBatch(AffectEnum.adAffectAll);
                                            waterRs.MovePrevious();
                                            // The plain row's length is read before the write
                                            // below replaces it with distDn.
                                            distUp = (float)waterRs.Fields["lengthchnl"].Value - (deckWidth + distDn);
                                            waterRs.Fields["lengthchnl"].Value = distDn;
                                            waterRs.UpdateBatch(AffectEnum.adAffectAll);
                                            // Two steps forward return to the MultiOpen-DN row,
                                            // which takes the remaining distance.
                                            waterRs.MoveNext();
                                            waterRs.MoveNext();
                                            waterRs.Fields["lengthchnl"].Value = distUp;
                                            waterRs.UpdateBatch(AffectEnum.adAffectAll);
                                        }


                                        waterRs.MoveNext();
                                    }
                                }
                                waterRs.Close();

                            }

                            culvertRs.Close();
                        }

                        multOpenRs.MoveNext();
                    }
                }
                multOpenRs.Close();

                // Lengths derived by subtraction, or a -9999 stored from deckWidth, can be
                // negative; they become 0 before the distances are summed.
                sql = "Update [waterelevation] Set [lengthchnl] = 0 Where [lengthchnl] < 0";
                DBConn.Execute(sql, out rows, 0);

                // Cumulate Distance
                sql = "Select * From [waterelevation] Order by [id] DESC";
                // Last pass, in descending ID, so each row's cumdist is its own lengthchnl plus
                // that of every row with a higher ID. Example: lengths 0, 120 and 80, read in that
                // order, give 0, 120 and 200, and Null lengths count as 0.
                waterRs.Open(sql, DBConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!(waterRs.BOF == true || waterRs.EOF == true))
                {
                    cumulative = 0;
                    waterRs.MoveFirst();
                    while (!(waterRs.EOF == true))
                    {
                        if (!Convert.IsDBNull(waterRs.Fields["lengthchnl"].Value))
                            curLength = (float)waterRs.Fields["lengthchnl"].Value;
                        else
                            curLength = 0;

                        waterRs.Fields["cumdist"].Value = cumulative + curLength;
                        waterRs.UpdateBatch(AffectEnum.adAffectAll);
                        cumulative += curLength;
                        waterRs.MoveNext();
                    }
                }
                waterRs.Close();

                // The assignments to null only drop managed references. The COM objects behind
                // them are released when the runtime collects their wrappers.
                DBConn.Close();
                DBConn = null;
                bankRs = null;
                culvertRs = null;
                roadRs = null;
                waterRs = null;
                master_rs = null;
                pipeArchRs = null;
                multOpenRs = null;


                return true;
            }
            catch (Exception ex)
            {
                // Close can itself throw, for example when Open failed, so its exception is
                // discarded and the original error is the one reported.
                try { DBConn.Close(); } catch (Exception) { }
                // The tag names this method in the error report, and the caller only sees false.
                Program.ShowErrorMessage(ex, "postdataprocess");
                return false;
            }
        }
    }

}
