/*
 * Works out the final culvert inlet and outlet water surface levels in an Access database through
 * ADO, in four passes whose order matters because each pass reads columns that an earlier pass
 * wrote. The first pass copies the upstream and downstream chord elevations from bank rows onto
 * the culvert rows of master. The second walks master in ID order and records each culvert run
 * with its section before, its first culvert station and its first plain section after. The third
 * reads the water levels at those neighbouring sections per profile, then chooses and stores an
 * inlet and an outlet level on every row at the culvert station, based on flow type. The fourth
 * copies those levels into the matching profile column of waterelevation and returns true, or it
 * reports the error and returns false.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RASPLOT
{
    public static partial class ExtractHecRasProgram
    {
        public static bool PostDataProcess_Culvert(string dbPath)
        {
            // The Jet 4.0 OLE DB provider opens the Access file at dbPath, and no user name or
            // password is passed to Open.
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
            object value = Missing.Value;
            Connection connection = new ConnectionClass();

            try
            {
                connection.Open(connectionString, "", "", 0);
                string str = "";
                Recordset rsBank = new Recordset();
                Recordset rsMaster = new Recordset();
                Recordset rsWaterElevation = new Recordset();
                string river, reach, struc, bankStruc;
                float rs;
                float highchordup;
                float lowchordup;
                float highchorddn;
                float lowchorddn;
                // Seeds the "previous section" value; -9999 only survives if the very first row in
                // ID order is a culvert, which the rowCount > 1 guard skips.
                float secno1 = -9999;
                string prevStruc = "";
                str = "Select * From [master] Where struc Like 'Culvert%'";
                // With a dynamic cursor and batch optimistic locking, field edits are held in the
                // recordset until UpdateBatch is called, so each pass calls UpdateBatch after
                // every edited row.
                rsMaster.Open(str, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);

                if (!rsMaster.EOF && !rsMaster.BOF)
                {
                    rsMaster.MoveFirst();
                    while (!rsMaster.EOF)
                    {
                        river = (string)rsMaster.Fields["river"].Value;
                        reach = (string)rsMaster.Fields["reach"].Value;
                        rs = (float)rsMaster.Fields["rs"].Value;
                        struc = (string)rsMaster.Fields["struc"].Value;
                        // The four chords are reset for each culvert row, so a row with no
                        // matching -UP or -DN bank record, or with null chord values, is stored
                        // with 0.
                        highchordup = 0.0f;
                        lowchordup = 0.0f;
                        highchorddn = 0.0f;
                        lowchorddn = 0.0f;
                        // Single quotes are doubled so that a name containing an apostrophe stays
                        // inside its Jet string literal, and rs is matched as a number.
                        str = "Select * From bank Where [river] = '" + river.Replace("'", "''") + "' And reach = '" + reach.Replace("'", "''") + "' And [rs] = " + rs.ToString() + " And struc Like 'Culvert%'";
                        rsBank.Open(str, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                        if (!rsBank.EOF && !rsBank.BOF)
                        {
                            rsBank.MoveFirst();
                            while (!rsBank.EOF)
                            {
                                bankStruc = (string)rsBank.Fields["struc"].Value;
                                // A struc that contains "-UP" is tested first, so it never reaches
                                // the -DN branch; if several bank rows share a side, the last one
                                // read sets the value.
                                if (bankStruc.IndexOf("-UP") >= 0)
                                {
                                    if (!Convert.IsDBNull(rsBank.Fields["highchordelevation"].Value))
                                    {
                                        highchordup = (float)rsBank.Fields["highchordelevation"].Value;
                                    }

                                    if (!Convert.IsDBNull(rsBank.Fields["lowchordelevation"].Value))
                                    {
                                        lowchordup = (float)rsBank.Fields["lowchordelevation"].Value;
                                    }
                                }
                                else if (bankStruc.IndexOf("-DN") >= 0)
                                {
                                    if (!Convert.IsDBNull(rsBank.Fields["highchordelevation"].Value))
                                    {
                                        highchorddn = (float)rsBank.Fields["highchordelevation"].Value;
                                    }

                                    if (!Convert.IsDBNull(rsBank.Fields["lowchordelevation"].Value))
                                    {
                                        lowchorddn = (float)rsBank.Fields["lowchordelevation"].Value;
                                    }
                                }

                                rsBank.MoveNext();
                            }
                        }

                        // The bank recordset is closed here so the same object can be reopened for
                        // the next culvert row.
                        rsBank.Close();
                        rsMaster.Fields["highchordup"].Value = highchordup;
                        rsMaster.Fields["lowchordup"].Value = lowchordup;
                        rsMaster.Fields["highchorddn"].Value = highchorddn;
                        rsMaster.Fields["lowchorddn"].Value = lowchorddn;
                        rsMaster.UpdateBatch(AffectEnum.adAffectAll);
                        rsMaster.MoveNext();
                    }
                }

                rsMaster.Close();
                // rowCount counts master rows in pass two; profIndex is the profile index used
                // into the per-profile arrays.
                int rowCount, profIndex;
                // Holds one entry per culvert run, and the third pass loops over these entries.
                List<secnoClass> secnoClassList = new List<secnoClass>();
                secnoClass secnoClass;
                secnoClass = new secnoClass();
                rowCount = 0;
                str = "Select * From [master] Order By [ID]";
                rsMaster.Open(str, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!rsMaster.EOF && !rsMaster.BOF)
                {
                    rsMaster.MoveFirst();
                    while (!rsMaster.EOF)
                    {
                        ++rowCount;
                        river = (string)rsMaster.Fields["river"].Value;
                        reach = (string)rsMaster.Fields["reach"].Value;
                        rs = (float)rsMaster.Fields["rs"].Value;
                        if (!Convert.IsDBNull(rsMaster.Fields["struc"].Value))
                        {
                            struc = (string)rsMaster.Fields["struc"].Value;
                        }
                        else
                        {
                            struc = "";
                        }

                        // The first row is skipped because no previous row exists to compare it
                        // with.
                        if (rowCount > 1)
                        {
                            // A run starts at a culvert row that follows a row with an empty
                            // struc; for example, a row at rs 105 with no struc, culvert rows at
                            // rs 100 and then an empty-struc row at rs 95 give secno3 = 105, secno
                            // = 100 and secno2 = 95. The non-short-circuit & gives the same result
                            // as && here, because both sides are plain comparisons.
                            if (struc.IndexOf("Culvert") >= 0 & prevStruc == "")
                            {
                                secnoClass = new secnoClass();
                                secnoClass.secno3 = secno1;
                                secnoClass.secnoRiver = river;
                                secnoClass.secnoReach = reach;
                                secnoClass.secno = rs;
                            }

                            // A run only closes on an empty-struc row, so a culvert row followed
                            // by some other structure adds no entry.
                            if (prevStruc.IndexOf("Culvert") >= 0 & struc == "")
                            {
                                secnoClass.secno2 = rs;
                                secnoClassList.Add(secnoClass);
                            }
                        }

                        // Both values are updated on every row, so the test on the next row sees
                        // this row's station and struc.
                        secno1 = rs;
                        prevStruc = struc;
                        rsMaster.MoveNext();
                    }
                }

                rsMaster.Close();
                // Sized nProfiles + 1 so that profile numbers 1..nProfiles index the arrays
                // directly and slot 0 stays unused; the same two arrays are reused for every run.
                float[] dnSectionWs = new float[nProfiles + 1];
                float[] upSectionWs = new float[nProfiles + 1];
                float inletWs, outletWs;
                string profColumn;
                foreach (secnoClass secnoClass1 in secnoClassList)
                {
                    // dnSectionWs takes secno2's water levels in profile order. Filling by position
                    // assumes profno runs 1, 2, 3... with no gaps.
                    str = "Select * From [master] Where [river] = '" + secnoClass1.secnoRiver.Replace("'", "''") + "' And [reach] = '" + secnoClass1.secnoReach.Replace("'", "''") + "' And [rs] = " + secnoClass1.secno2.ToString() + " Order By [profno]";
                    rsMaster.Open(str, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                    if (!rsMaster.EOF && !rsMaster.BOF)
                    {
                        profIndex = 0;
                        rsMaster.MoveFirst();
                        while (!rsMaster.EOF)
                        {
                            ++profIndex;
                            dnSectionWs[profIndex] = (float)rsMaster.Fields["wselev"].Value;
                            rsMaster.MoveNext();
                        }
                    }

                    rsMaster.Close();
                    // upSectionWs takes secno3's water levels, filled the same way.
                    str = "Select * From [master] Where [river] = '" + secnoClass1.secnoRiver.Replace("'", "''") + "' And [reach] = '" + secnoClass1.secnoReach.Replace("'", "''") + "' And [rs] = " + secnoClass1.secno3.ToString() + " Order By [profno]";
                    rsMaster.Open(str, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                    if (!rsMaster.EOF && !rsMaster.BOF)
                    {
                        profIndex = 0;
                        rsMaster.MoveFirst();
                        while (!rsMaster.EOF)
                        {
                            ++profIndex;
                            upSectionWs[profIndex] = (float)rsMaster.Fields["wselev"].Value;
                            rsMaster.MoveNext();
                        }
                    }

                    rsMaster.Close();
                    inletWs = 0.0f;
                    outletWs = 0.0f;
                    // Every master row at the culvert station is visited, one per profile, and the
                    // chosen levels are written back to each of them.
                    str = "Select * From [master] Where [river] = '" + secnoClass1.secnoRiver.Replace("'", "''") + "' And [reach] = '" + secnoClass1.secnoReach.Replace("'", "''") + "' And [rs] = " + secnoClass1.secno.ToString() + " Order By [profno]";
                    rsMaster.Open(str, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                    if (!rsMaster.EOF && !rsMaster.BOF)
                    {
                        profIndex = 0;
                        rsMaster.MoveFirst();
                        while (!rsMaster.EOF)
                        {
                            // Here the index comes from profno itself instead of the row position,
                            // so it lines up with the positional fill above only when profno
                            // starts at 1.
                            profIndex = Convert.ToInt32(rsMaster.Fields["profno"].Value);
                            // Defaults before the flow-type branches: outlet from secno2's level,
                            // inlet from secno3's.
                            outletWs = dnSectionWs[profIndex];
                            inletWs = upSectionWs[profIndex];
                            // The double casts only widen float values and do not change which
                            // branch is taken.
                            if (!Convert.IsDBNull(rsMaster.Fields["culvertflowtype"].Value))
                            {
                                if ((string)rsMaster.Fields["culvertflowtype"].Value == "Pressure Flow")
                                {
                                    inletWs = upSectionWs[profIndex];
                                    // Under pressure flow the outlet is culvwsout while that is
                                    // below the downstream low chord, and otherwise the higher of
                                    // the downstream section level and culvwsout; for example,
                                    // with lowchorddn 50, culvwsout 52 and a downstream level 51,
                                    // the outlet is 52.
                                    if ((double)(float)rsMaster.Fields["culvwsout"].Value < (double)(float)rsMaster.Fields["lowchorddn"].Value)
                                    {
                                        outletWs = (float)rsMaster.Fields["culvwsout"].Value;
                                    }
                                    else if ((double)dnSectionWs[profIndex] > (double)(float)rsMaster.Fields["culvwsout"].Value)
                                    {
                                        outletWs = dnSectionWs[profIndex];
                                    }
                                    else
                                    {
                                        outletWs = (float)rsMaster.Fields["culvwsout"].Value;
                                    }
                                }
                                else
                                {
                                    if ((string)rsMaster.Fields["culvertflowtype"].Value == "Weir Flow")
                                    {
                                        // If the downstream high chord is not below the upstream
                                        // one, both ends take the upstream section level.
                                        // Otherwise the outlet is the upstream level shifted by
                                        // the drop in high chord; for example, an upstream level
                                        // of 60, highchordup 58 and highchorddn 57 give 60 - 58 +
                                        // 57 = 59.
                                        if ((double)(float)rsMaster.Fields["highchorddn"].Value >= (double)(float)rsMaster.Fields["highchordup"].Value)
                                        {
                                            inletWs = upSectionWs[profIndex];
                                            outletWs = upSectionWs[profIndex];
                                        }
                                        else
                                        {
                                            outletWs = upSectionWs[profIndex] - (float)rsMaster.Fields["highchordup"].Value;
                                            inletWs = upSectionWs[profIndex];
                                            outletWs = outletWs + (float)rsMaster.Fields["highchorddn"].Value;
                                        }

                                        // The outlet is capped at the upstream section level, so
                                        // the weir rule never puts the outlet above the inlet.
                                        if (outletWs > (double)upSectionWs[profIndex])
                                        {
                                            outletWs = upSectionWs[profIndex];
                                        }
                                    }
                                    else
                                    {
                                        if ((string)rsMaster.Fields["culvertflowtype"].Value == "Low Flow")
                                        {
                                            // Under low flow the outlet is culvwsout when it
                                            // reaches the downstream low chord, and otherwise the
                                            // lower of culvwsout and the downstream section level;
                                            // the inlet always comes from culvwsin.
                                            if ((float)rsMaster.Fields["culvwsout"].Value >= (float)rsMaster.Fields["lowchorddn"].Value)
                                            {
                                                outletWs = (float)rsMaster.Fields["culvwsout"].Value;
                                            }
                                            else if ((double)dnSectionWs[profIndex] < (float)rsMaster.Fields["culvwsout"].Value)
                                            {
                                                outletWs = dnSectionWs[profIndex];
                                            }
                                            else
                                            {
                                                outletWs = (float)rsMaster.Fields["culvwsout"].Value;
                                            }

                                            inletWs = (float)rsMaster.Fields["culvwsin"].Value;
                                        }
                                        else if ((double)upSectionWs[profIndex] >= (float)rsMaster.Fields["highchordup"].Value)
                                        {
                                            if ((float)rsMaster.Fields["highchorddn"].Value >= (float)rsMaster.Fields["highchordup"].Value)
                                            {
                                                inletWs = upSectionWs[profIndex];
                                                outletWs = upSectionWs[profIndex];
                                            }
                                            else
                                            {
                                                outletWs = upSectionWs[profIndex] - (float)rsMaster.Fields["highchordup"].Value;
                                                inletWs = upSectionWs[profIndex];
                                                outletWs += (float)rsMaster.Fields["highchorddn"].Value;
                                            }
                                        }
                                        else if ((double)upSectionWs[profIndex] >= (float)rsMaster.Fields["lowchordup"].Value)
                                        {
                                            // Between the upstream low and high chords, the inlet
                                            // is this row's own wselev and the outlet is the
                                            // higher of the downstream low chord and the
                                            // downstream section level.
                                            inletWs = (float)rsMaster.Fields["wselev"].Value;
                                            if ((float)rsMaster.Fields["lowchorddn"].Value > (double)dnSectionWs[profIndex])
                                            {
                                                outletWs = (float)rsMaster.Fields["lowchorddn"].Value;
                                            }
                                            else
                                            {
                                                outletWs = dnSectionWs[profIndex];
                                            }
                                        }
                                        else
                                        {
                                            inletWs = (float)rsMaster.Fields["wselev"].Value;
                                            if ((float)rsMaster.Fields["lowchorddn"].Value > (double)dnSectionWs[profIndex])
                                            {
                                                // Below the upstream low chord, with the downstream
                                                // section under the low chord, the outlet follows
                                                // the upstream level moved by the invert drop; for
                                                // example, an upstream level of 55 with inverts 50
                                                // up and 49 down gives 54.
                                                outletWs = upSectionWs[profIndex] - (float)rsMaster.Fields["culvinvelup"].Value + (float)rsMaster.Fields["culvinveldn"].Value;
                                            }
                                            else
                                            {
                                                outletWs = dnSectionWs[profIndex];
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A missing flow type is stored as "Pressure Flow", and the
                                // pressure rule is applied, so the saved row shows which rule
                                // produced its levels; UpdateBatch below saves this value along
                                // with the levels.
                                rsMaster.Fields["culvertflowtype"].Value = "Pressure Flow";
                                inletWs = upSectionWs[profIndex];
                                if ((double)(float)rsMaster.Fields["culvwsout"].Value < (double)(float)rsMaster.Fields["lowchorddn"].Value)
                                {
                                    outletWs = (float)rsMaster.Fields["culvwsout"].Value;
                                }
                                else if ((double)dnSectionWs[profIndex] > (double)(float)rsMaster.Fields["culvwsout"].Value)
                                {
                                    outletWs = dnSectionWs[profIndex];
                                }
                                else
                                {
                                    outletWs = (float)rsMaster.Fields["culvwsout"].Value;
                                }
                            }

                            // These two columns are what the fourth pass reads back.
                            rsMaster.Fields["finalculvwsin"].Value = inletWs;
                            rsMaster.Fields["finalculvwsout"].Value = outletWs;
                            rsMaster.UpdateBatch(AffectEnum.adAffectAll);
                            rsMaster.MoveNext();
                        }
                    }
                    rsMaster.Close();

                }
                // rowCount is reused here to count consecutive culvert rows and is reset on every
                // non-culvert row.
                rowCount = 0;
                str = "Select * From [master] Order By [ID]";
                rsMaster.Open(str, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                if (!rsMaster.EOF && !rsMaster.BOF)
                {
                    rsMaster.MoveFirst();
                    while (!rsMaster.EOF)
                    {
                        river = (string)rsMaster.Fields["river"].Value;
                        reach = (string)rsMaster.Fields["reach"].Value;
                        rs = (float)rsMaster.Fields["rs"].Value;
                        if (!Convert.IsDBNull(rsMaster.Fields["struc"].Value))
                        {
                            struc = (string)rsMaster.Fields["struc"].Value;
                        }
                        else
                        {
                            struc = "";
                        }

                        // Only culvert rows are processed; any other row resets the run counter
                        // below.
                        if (struc.IndexOf("Culvert") >= 0)
                        {
                            ++rowCount;
                            inletWs = (float)rsMaster.Fields["finalculvwsin"].Value;
                            outletWs = (float)rsMaster.Fields["finalculvwsout"].Value;
                            // The target column is named after the profile number, so profno 2
                            // writes to prof2.
                            profColumn = "prof" + Convert.ToInt32(rsMaster.Fields["profno"].Value).ToString();
                            // Only the first nProfiles * 2 rows of a consecutive culvert run write
                            // to waterelevation; with 3 profiles, rows 1 to 6 of a run are written
                            // and a seventh is skipped until a non-culvert row resets the count.
                            if (rowCount <= nProfiles * 2)
                            {
                                str = "Select * From [waterelevation] Where [river] = '" + river.Replace("'", "''") + "' And [reach] = '" + reach.Replace("'", "''") + "' And [rs] = " + rs.ToString() + " And [struc] Like 'Culvert%'";
                                rsWaterElevation.Open(str, connection, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
                                if (!rsWaterElevation.EOF && !rsWaterElevation.BOF)
                                {
                                    rsWaterElevation.MoveFirst();
                                    while (!rsWaterElevation.EOF)
                                    {
                                        // The -DN record receives the outlet level and the -UP
                                        // record the inlet level, the latter not from the culvert's
                                        // -DN row; rows with neither marker are flushed unchanged.
                                        if (((string)rsWaterElevation.Fields["struc"].Value).IndexOf("-DN") >= 0)
                                        {
                                            rsWaterElevation.Fields[profColumn].Value = outletWs;
                                        }
                                        else if (((string)rsWaterElevation.Fields["struc"].Value).IndexOf("-UP") >= 0 && struc.IndexOf("-DN") < 0)
                                        {
                                            rsWaterElevation.Fields[profColumn].Value = inletWs;
                                        }

                                        // UpdateBatch runs on every waterelevation row, including
                                        // rows whose fields were not changed.
                                        rsWaterElevation.UpdateBatch(AffectEnum.adAffectAll);
                                        rsWaterElevation.MoveNext();
                                    }
                                }
                                rsWaterElevation.Close();
                            }
                        }
                        else
                        {
                            rowCount = 0;
                        }

                        rsMaster.MoveNext();
                    }
                }

                rsMaster.Close();
                // The connection is closed only after every recordset is closed, and the
                // references are then dropped.
                connection.Close();
                connection = null;
                rsBank = null;
                rsMaster = null;
                rsWaterElevation = null;
                // true tells the caller that all four passes finished.
                return true;
            }
            catch (Exception ex)
            {
                // Closing the connection also closes the recordsets left open by the failing step.
                try { connection.Close(); } catch (Exception) { }
                connection = null;
                // The error is shown tagged with the method name, and false lets the caller know
                // the culvert levels may be only partly written, since earlier rows were already
                // saved by UpdateBatch.
                Program.ShowErrorMessage(ex, "postDataProcess_culvert");
                return false;
            }

        }

    }
}
