/*
 * Reads a plotting project from an Access database through ADODB and writes it out as a DXF
 * drawing. CreateDXFFile opens one Jet connection and reads four tables in turn. The workheader
 * table supplies labels, scales and units. The working table supplies per-station profile
 * elevations and structure chord points. The landmark table supplies text annotations, and the
 * panel table supplies the sheet windows. These rows become in-memory lists, and header values go
 * into fields the partial class shares with its drawing helpers, such as hScale, vScale, xMin,
 * xMinOs and the X1..Y2 corners. Only after the connection closes is the DXF file created: the
 * template comes first, then a chain of Create* helpers draws each panel, and the section and file
 * terminators come last.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ADODB;

namespace RASPLOT
{
    public partial class DXFProgram
    {
        public const Double pi = 3.14159265358979;

        /// <summary>
        /// Returns true once the whole DXF has been written. Each early exit shows a message and
        /// returns false: no PROF columns, no working rows, no panels, or a locked output file. Any
        /// exception, such as a directly cast column holding null or an unexpected type, goes to
        /// ShowErrorMessage and also yields false.
        /// </summary>
        public static Boolean CreateDXFFile(String dbPath, String dxfFile)
        {
            // Uses the Jet 4.0 OLE DB provider, so dbPath must name an Access database that this
            // provider can open.
            String connectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;

            String sqlStr = "Select * From [workheader]";
            Int32 i;

            // Defaults apply when the header row is missing or a column is null. The unit string
            // later decides hScalePrint.
            String unit = "Feet";
            Single titleHeight=0,subtitleHeight=0;

            // Starting panel number from the header. With no header value it stays 0, so the first
            // panel is numbered 0 (see panelNo below).
            Int32 currentPanelNo = 0;

            panelClass panelClassV;
            profileClass profileClassV;
            xyClass xyClassV;

            // These assignments set the shared class fields to placeholder text at every call. A
            // header row with null columns therefore leaves these placeholders and not values from
            // an earlier export.
            verticalDatumStr = "NAVD";
            List<panelClass> panelList = new List<panelClass>();
            streamDistLabel = "streamDistLabel";
            countyName = "countyName";
            stateName = "stateName";
            communityName = "communityName";
            streamName = "streamName";

            List<profileClass> profileClassList = new List<profileClass>();
            List<Single> profileElevationList;

            List<strucClass> strucClassList = new List<strucClass>();
            strucClass strucClassV;

            List<xyClass> strucXyList;

            // -9999999 means "not read yet" for these working values. The chord fields are later
            // reset to -9999, which is the sentinel the structure completeness test compares
            // against.
            Single xx = -9999999.0f;
            Single yy = -9999999.0f;
            Single zz = -9999999.0f;
            String structure = "";

            Single lowChordAtLeftBank = -9999999.0f;
            Single highChordAtLeftBank = -9999999.0f;
            Single lowChordAtRightBank = -9999999.0f;
            Single highChordAtRightBank = -9999999.0f;
            Single droppoint = -9999999.0f;
            Single uppoint = -9999999.0f;
            String strucLabelText="";
            String strucLabelLetter="";
            String strucText = "";
            //
            // open Access database
            ///
            ADODB.Connection adoConn = new ADODB.Connection();

            
            try
            {
                // The connection opens with empty user and password and option 0. This one
                // connection serves all four recordsets and is closed before the DXF file is
                // touched.
                adoConn.Open(connectionString, "", "", 0);
                ADODB.Recordset adoHeaderRs = new ADODB.Recordset();
                adoHeaderRs.Open(sqlStr, adoConn, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);

                // read community name, county name, state name, stream name
                if (!adoHeaderRs.EOF && !adoHeaderRs.BOF)
                {
                    // Only the first workheader row is read; any further rows are ignored.
                    adoHeaderRs.MoveFirst();
                    if (!System.Convert.IsDBNull(adoHeaderRs.Fields["StreamDistanceLabel"].Value))
                        streamDistLabel = (String)adoHeaderRs.Fields["StreamDistanceLabel"].Value;
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["CountyName"].Value))
                        countyName = (String)adoHeaderRs.Fields["CountyName"].Value;
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["StateName"].Value))
                        stateName = (String)adoHeaderRs.Fields["StateName"].Value;
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["CommunityName"].Value))
                        communityName = (String)adoHeaderRs.Fields["CommunityName"].Value;
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["StreamName"].Value))
                        streamName = (String)adoHeaderRs.Fields["StreamName"].Value;
                    // The scales go through Convert.ToSingle and not a cast, so any numeric column
                    // type works here. The string fields above are cast and must really hold text.
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["HorizontalScale"].Value))
                        hScale = Convert.ToSingle(adoHeaderRs.Fields["HorizontalScale"].Value);
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["VerticalScale"].Value))
                        vScale = Convert.ToSingle(adoHeaderRs.Fields["VerticalScale"].Value);
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["unit"].Value))
                        unit = (String)adoHeaderRs.Fields["unit"].Value;
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["startpanelno"].Value))
                        currentPanelNo = Convert.ToInt32(adoHeaderRs.Fields["startpanelno"].Value);
                    if (!Convert.IsDBNull(adoHeaderRs.Fields["verticalDatum"].Value))
                        verticalDatumStr = Convert.ToString(adoHeaderRs.Fields["verticalDatum"].Value);

                    // Builds the axis caption. For example, a stored label " Miles" becomes
                    // "STREAM DISTANCE IN MILES" after ToUpper and Trim.
                    streamDistLabel = "STREAM DISTANCE IN "+streamDistLabel.ToUpper().Trim();
                    // lineScale and panelWidth are set only inside this branch. With an empty
                    // workheader they keep whatever the shared fields already hold.
                    lineScale = hScale;
                    // Panel width grows linearly with hScale. For example, pageHeight 17 and
                    // hScale 100 give (17-5)*100 = 1200.
                    panelWidth = (pageHeight - 5)*hScale;

                    hScalePrint = 1;
                    // Matches the unit name without regard to case. Feet and meters give 1,
                    // hundred feet 100, thousand feet and kilometers 1000, and miles 5280. Any
                    // other name keeps the default 1 set just above.
                    switch (unit.ToUpper())
                    {
                        case "FEET":
                            hScalePrint = 1;
                            break;
                        case "HUNDRED FEET":
                            hScalePrint = 100;
                            break;
                        case "THOUSAND FEET":
                            hScalePrint = 1000;
                            break;
                        case "METERS":
                            hScalePrint = 1;
                            break;
                        case "KILOMETERS":
                            hScalePrint = 1000;
                            break;
                        case "MILES":
                            hScalePrint = 5280;
                            break;
                    }
                }

                // This is an exact, case-sensitive match. Only "NAVD88" sets verticalDatum to 1;
                // the default "NAVD" and any other text give 0.
                if (verticalDatumStr == "NAVD88")
                    verticalDatum = 1;
                else
                    verticalDatum = 0;

                adoHeaderRs.Close();

                Int32 profNumber = 0;

                #region Access working recordset -> Lists
                //======================================================
                // get number of profile fields
                //======================================================
                sqlStr = "Select * From [working]" + " Order By ID";
                // Rows come ordered by ID. The profile polylines and the backwater interpolation
                // below treat consecutive rows as neighbouring stations.
                ADODB.Recordset adoWorkingRs = new ADODB.Recordset();
                adoWorkingRs.Open(sqlStr, adoConn, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);

                // Counts columns whose name contains PROF in any case. The reading loop then asks
                // for Prof1..ProfN by name, so the matching columns must be exactly those,
                // numbered from 1 without gaps.
                for (i = 0; i < adoWorkingRs.Fields.Count; i++)
                    if (adoWorkingRs.Fields[i].Name.ToUpper().IndexOf("PROF") >= 0)
                        profNumber++;
                if (profNumber <= 0)
                {
                    // This exit and the next one close the recordset and the connection before
                    // returning false.
                    adoWorkingRs.Close();
                    adoConn.Close();
                    Program.ShowMessage("Cannot find any profile(PROF) fields.");
                    return false;
                }

                //======================================================
                // Get profile data from Access
                //======================================================
                if (adoWorkingRs.EOF || adoWorkingRs.BOF)
                {
                    adoWorkingRs.Close();
                    adoConn.Close();
                    Program.ShowMessage("Cannot find any records.");
                    return false;
                }


                if (!adoWorkingRs.EOF && !adoWorkingRs.BOF)
                {
                    adoWorkingRs.MoveFirst();

                    while (!adoWorkingRs.EOF)
                    {
                        // cumdist and minchel are cast straight to Single, so they must be
                        // non-null single-precision columns. Anything else throws into the catch.
                        xx = (Single)adoWorkingRs.Fields["cumdist"].Value;
                        yy = (Single)adoWorkingRs.Fields["minchel"].Value;
                        // These are reset for each row, so text from the previous row never
                        // carries over when this row's column is null.
                        structure = "";
                        strucLabelText = "";
                        strucLabelLetter = "";

                        if (!Convert.IsDBNull(adoWorkingRs.Fields["struc"].Value))
                            structure = (String)adoWorkingRs.Fields["struc"].Value;
                        if (!Convert.IsDBNull(adoWorkingRs.Fields["labeltext"].Value))
                            strucLabelText = (String)adoWorkingRs.Fields["labeltext"].Value;
                        if (!Convert.IsDBNull(adoWorkingRs.Fields["labelletter"].Value))
                            strucLabelLetter = (String)adoWorkingRs.Fields["labelletter"].Value;


                        // A struc value containing -DN (in any case) starts a structure. It
                        // records the drop point and the label text and clears all four chords to
                        // the -9999 sentinel. A later row containing -UP completes it.
                        if (structure.ToUpper().IndexOf("-DN") >= 0)
                        {
                            droppoint = xx;
                            strucText = strucLabelText;
                            lowChordAtLeftBank = -9999.0f;
                            highChordAtLeftBank = -9999.0f;
                            lowChordAtRightBank = -9999.0f;
                            highChordAtRightBank = -9999.0f;
                            // Chords are taken only when lowchord and highchord are both present.
                            // Otherwise the left side stays -9999 and the completeness test never
                            // passes.
                            if (!Convert.IsDBNull(adoWorkingRs.Fields["lowchord"].Value)
                                && !Convert.IsDBNull(adoWorkingRs.Fields["highchord"].Value))
                            {
                                lowChordAtLeftBank = (Single)adoWorkingRs.Fields["lowchord"].Value;
                                highChordAtLeftBank = (Single)adoWorkingRs.Fields["highchord"].Value;
                            }
                        }
                        else if (structure.ToUpper().IndexOf("-UP") >= 0)
                        {
                            // The -UP row supplies the up point and the right-bank chords. A
                            // structure is emitted only if the preceding -DN row also set both of
                            // its chords.
                            uppoint = xx;
                            if (!Convert.IsDBNull(adoWorkingRs.Fields["lowchord"].Value)
                                && !Convert.IsDBNull(adoWorkingRs.Fields["highchord"].Value))
                            {
                                lowChordAtRightBank = (Single)adoWorkingRs.Fields["lowchord"].Value;
                                highChordAtRightBank = (Single)adoWorkingRs.Fields["highchord"].Value;
                            }
                            // if the addtion of the structure is complete
                            if (lowChordAtLeftBank != -9999.0f && highChordAtLeftBank != -9999.0f &&
                                lowChordAtRightBank != -9999.0f && highChordAtRightBank != -9999.0f)
                            {
                                // Builds four vertices in a fixed order: low then high at the drop
                                // point, then low then high at the up point.
                                strucXyList = new List<xyClass>();

                                xyClassV = new xyClass();
                                xyClassV.x = droppoint;
                                xyClassV.y = lowChordAtLeftBank;
                                strucXyList.Add(xyClassV);

                                xyClassV = new xyClass();
                                xyClassV.x = droppoint;
                                xyClassV.y = highChordAtLeftBank;
                                strucXyList.Add(xyClassV);

                                xyClassV = new xyClass();
                                xyClassV.x = uppoint;
                                xyClassV.y = lowChordAtRightBank;
                                strucXyList.Add(xyClassV);

                                xyClassV = new xyClass();
                                xyClassV.x = uppoint;
                                xyClassV.y = highChordAtRightBank;
                                strucXyList.Add(xyClassV);

                                strucClassV = new strucClass();
                                // Cuts the last three characters, which removes a trailing -UP
                                // tag. For example, "BRIDGE1-UP" gives "BRIDGE1". Any value
                                // reaching this line contains -UP, so it has at least three
                                // characters.
                                strucClassV.strucType = structure.Substring(0,structure.Length-3);
                                strucClassV.vertexList = strucXyList;
                                // The location is the midpoint of the two stations. For example,
                                // drop point 1000 and up point 1040 give 1020.
                                strucClassV.strucLocation = (uppoint + droppoint) / 2;
                                // The label text comes from the -DN row, not from this row.
                                strucClassV.strucText = strucText;

                                strucClassList.Add(strucClassV);
                            }

                        }

                        // The struc and chord handling above has already run even for a row that
                        // this check then drops.
                        Boolean allValuesAreGood = true;
                        profileElevationList = new List<float>();
                        for (int j = 0; j < profNumber; j++)
                        {
                            // A null becomes -9999. A stored value of -9999 is treated the same
                            // way.
                            zz = Convert.IsDBNull(adoWorkingRs.Fields["Prof" + (j + 1).ToString()].Value) ? -9999.0f : Convert.ToSingle(adoWorkingRs.Fields["Prof" + (j + 1).ToString()].Value);
                            // A row with -9999 or no value in any profile is dropped entirely. This keeps
                            // every profileElevList at exactly profNumber entries, so index i
                            // means the same profile in every row.
                            if (zz != -9999.0f)
                            {
                                profileElevationList.Add(zz);
                            }
                            else
                                allValuesAreGood = false;
                        }

                        if (allValuesAreGood)
                        {
                            profileClassV = new profileClass();
                            profileClassV.cumDist = xx;
                            profileClassV.minChElev = yy;
                            profileClassV.labelText = strucLabelText;
                            profileClassV.labelLetter = strucLabelLetter;
                            profileClassV.struc = structure;
                            profileClassV.profileElevList = profileElevationList;
                            // profileClassList keeps the working-table order. The backwater code
                            // indexes it both by row and by profile position.
                            profileClassList.Add(profileClassV);
                        }
                        adoWorkingRs.MoveNext();
                    }
                }
                adoWorkingRs.Close();
                #endregion

                #region work on backwater text
                //========================================================
                // work on backwater texts
                //========================================================
                Boolean draw100yrNowsStarts = false;
                // Holds the largest station where a profile meets its backwater elevation. It
                // stays -9999 when no crossing is found, and the check after this region tests for
                // that.
                Single backwaterX2 = -9999;
                String backwaterText = "";
                // Holds one List<xyClass> per profile, in profile order. CreateProfiles receives
                // these as plain objects.
                List<Object> backWaterObjList = new List<Object>();
                // Backwater handling runs only when the PROF column count equals the length of
                // Program.profileNameList. Name i is then paired with column Prof(i+1). Otherwise
                // every profile is drawn as its raw polyline.
                if(profNumber == Program.profileNameList.Count)
                {
                    // Set when any listed profile has the 1%-annual-chance frequency. In that case
                    // only that profile may supply backwaterText and backwaterX2.
                    Boolean only100yrProf = false;
                    for (i = 0; i < Program.profileNameList.Count; i++)
                    {
                        if (Program.profileNameList[i].frequency.ToUpper() == "1%-ANNUAL-CHANCE")
                        {
                            only100yrProf = true;
                            break;
                        }
                    }
                    // Adds exactly one polyline per listed profile, so index i of backWaterObjList
                    // matches profile i.
                    for (i = 0; i < Program.profileNameList.Count; i++)
                    {
                        List<xyClass> backwaterXy = new List<xyClass>();
                        // A blank backwaterElev means the profile is drawn unchanged. A non-blank
                        // one is parsed by Convert.ToSingle under the current culture, and a parse
                        // failure ends the export in the catch.
                        if (Program.profileNameList[i].backwaterElev.Trim() != "")
                        {
                            Single backwaterElev = Convert.ToSingle(Program.profileNameList[i].backwaterElev);
                            // When several profiles qualify, the last one in list order sets
                            // backwaterText.
                            if (Program.profileNameList[i].backwaterText != "")
                            {
                                if (only100yrProf)
                                {
                                    if (Program.profileNameList[i].frequency.ToUpper() == "1%-ANNUAL-CHANCE")
                                        backwaterText = Program.profileNameList[i].backwaterText;
                                }
                                else
                                {
                                    backwaterText = Program.profileNameList[i].backwaterText;
                                }

                            }
                            // Reads the profile's elevations at the first and last kept rows.
                            // profileClassList must hold at least one row here, or indexing throws
                            // into the catch.
                            Single lb = profileClassList[0].profileElevList[i];
                            Single rb = profileClassList[profileClassList.Count - 1].profileElevList[i];
                            // The flag is reset for each profile, so each profile gets at most one
                            // interpolated crossing.
                            draw100yrNowsStarts=true;
                            // The backwater elevation must lie strictly between the first and last
                            // elevations. The line then runs flat at backwaterElev until the
                            // profile first rises above it, and after that follows the profile.
                            // Row 0 is below the backwater, so it always takes the first branch
                            // and j-1 below is never negative.
                            if (backwaterElev > lb && backwaterElev < rb)
                            {
                                for (int j = 0; j < profileClassList.Count; j++)
                                {
                                    xx = profileClassList[j].cumDist;
                                    yy = profileClassList[j].profileElevList[i];
                                    if (backwaterElev >= yy)
                                    {
                                        xyClassV = new xyClass();
                                        xyClassV.x = xx; xyClassV.y = backwaterElev;
                                        backwaterXy.Add(xyClassV);
                                    }
                                    else if (draw100yrNowsStarts)
                                    {
                                        // Interpolates linearly between rows j-1 and j; the
                                        // denominator is positive because row j-1 was at or below
                                        // the backwater. For example, stations 100 and 200 with
                                        // elevations 12 and 16 and a backwater of 14 give 100 +
                                        // 100*(14-12)/(16-12) = 150. The points (150,14) and then
                                        // (200,16) are added.
                                        xx = profileClassList[j - 1].cumDist + (profileClassList[j].cumDist - profileClassList[j - 1].cumDist) * (backwaterElev - profileClassList[j - 1].profileElevList[i]) / (profileClassList[j].profileElevList[i] - profileClassList[j - 1].profileElevList[i]);

                                        xyClassV = new xyClass();
                                        xyClassV.x = xx; xyClassV.y = backwaterElev;
                                        backwaterXy.Add(xyClassV);
                                        // Keeps the largest crossing across all profiles, limited
                                        // to the 1% profile when one exists.
                                        if (xx >= backwaterX2)
                                        {
                                            if (only100yrProf)
                                            {
                                                if (Program.profileNameList[i].frequency.ToUpper() == "1%-ANNUAL-CHANCE")
                                                    backwaterX2 = xx;
                                            }
                                            else
                                                backwaterX2 = xx;
                                        }

                                        xyClassV = new xyClass();
                                        xyClassV.x = profileClassList[j].cumDist; xyClassV.y = profileClassList[j].profileElevList[i];
                                        backwaterXy.Add(xyClassV);

                                        // Once the crossing is found, later rows are copied from
                                        // the profile even if it dips below the backwater again.
                                        draw100yrNowsStarts = false;
                                    }
                                    else
                                    {
                                        xyClassV = new xyClass();
                                        xyClassV.x = xx; xyClassV.y = yy;
                                        backwaterXy.Add(xyClassV);
                                    }
                                }//for j
                            }//if
                            else
                            {
                                // The backwater lies outside the profile's end elevations, so the
                                // profile is copied unchanged.
                                for (int j = 0; j < profileClassList.Count; j++)
                                {
                                    xx = profileClassList[j].cumDist;
                                    yy = profileClassList[j].profileElevList[i];

                                    xyClassV = new xyClass();
                                    xyClassV.x = xx; xyClassV.y = yy;
                                    backwaterXy.Add(xyClassV);
                                }
                            }
                        }
                        else
                        {
                            // No backwater elevation is set, so this is the plain profile
                            // polyline.
                            for (int j = 0; j < profileClassList.Count; j++)
                            {
                                xx = profileClassList[j].cumDist;
                                yy = profileClassList[j].profileElevList[i];

                                xyClassV = new xyClass();
                                xyClassV.x = xx; xyClassV.y = yy;
                                backwaterXy.Add(xyClassV);
                            }
                        }

                        backWaterObjList.Add(backwaterXy);
                    }//for

                }//profNumber == Program.profileNameList.Count
                else
                {
                    // The counts differ, so no names are paired with columns and every PROF column
                    // becomes its raw polyline.
                    for (int j = 0; j < profNumber; j++)
                    {
                        List<xyClass> backwaterXy = new List<xyClass>();
                        for (int k = 0; k < profileClassList.Count; k++)
                        {
                            xx = profileClassList[k].cumDist;
                            yy = profileClassList[k].profileElevList[j];

                            xyClassV = new xyClass();
                            xyClassV.x = xx; xyClassV.y = yy;
                            backwaterXy.Add(xyClassV);
                        }
                        backWaterObjList.Add(backwaterXy);
                    }
                }
                // Any recorded crossing turns the flag on for the panel loop, which uses it only
                // for the first panel row.
                if (backwaterX2 != (-9999))
                    draw100yrNowsStarts = true;
                #endregion

                #region  landmark
                //========================================================
                // landmark list
                //========================================================
                float locHScale, locVScale;
                // Per-panel scales start from the header values. A panel row's HScale or VScale
                // overwrites them. They are not reset between rows, so a panel with null scales
                // inherits the previous panel's values.
                locHScale = hScale;
                locVScale = vScale;
                // Title text height is one twenty-fifth of hScale, for example 4 for hScale 100.
                // subtitleHeight stays 0.
                titleHeight = hScale/25;
                Single cumDist = -9999, elevation = -9999;
                String text = "";
                String landmarkOrientation = "H", adjusted1 = "C", underline1 = "N";
                List<landmarkClass> landmarkClassList = new List<landmarkClass>();
                sqlStr = "Select * From [landmark]" + " Order By [ID]";
                ADODB.Recordset adoLandmarkRs = new ADODB.Recordset();
                adoLandmarkRs.Open(sqlStr, adoConn, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                if (!adoLandmarkRs.EOF && !adoLandmarkRs.BOF)
                {
                    adoLandmarkRs.MoveFirst();

                    while (!adoLandmarkRs.EOF)
                    {
                        // Defaults for each row are orientation H, adjusted C and underline N.
                        // Distance and elevation use -9999 as "missing".
                        cumDist = -9999;
                        elevation = -9999;
                        text = "";
                        landmarkOrientation = "H";
                        adjusted1 = "C";
                        underline1 = "N";

                        // cumulativeDistance and elevation are cast to float, so when present they
                        // must be single-precision columns.
                        if (!Convert.IsDBNull(adoLandmarkRs.Fields["cumulativeDistance"].Value))
                            cumDist = (float)adoLandmarkRs.Fields["cumulativeDistance"].Value;
                        if (!Convert.IsDBNull(adoLandmarkRs.Fields["elevation"].Value))
                            elevation = (float)adoLandmarkRs.Fields["elevation"].Value;
                        if (!Convert.IsDBNull(adoLandmarkRs.Fields["text"].Value))
                            text = (String)adoLandmarkRs.Fields["text"].Value;
                        if (!Convert.IsDBNull(adoLandmarkRs.Fields["orientation"].Value))
                            landmarkOrientation = (String)adoLandmarkRs.Fields["orientation"].Value;
                        if (!Convert.IsDBNull(adoLandmarkRs.Fields["adjusted"].Value))
                            adjusted1 = (String)adoLandmarkRs.Fields["adjusted"].Value;
                        if (!Convert.IsDBNull(adoLandmarkRs.Fields["underline"].Value))
                            underline1 = (String)adoLandmarkRs.Fields["underline"].Value;

                        // A landmark is kept only with a distance, an elevation and non-empty
                        // text. A stored value of exactly -9999 counts as missing.
                        if (cumDist != -9999 && elevation != -9999 && text != "")
                        {
                            landmarkClass landmarkClassV = new landmarkClass();
                            landmarkClassV.x = cumDist;
                            landmarkClassV.y = elevation;
                            landmarkClassV.text = text;

                            landmarkClassV.orientation = landmarkOrientation;
                            landmarkClassV.adjusted = adjusted1;
                            if (underline1 == "Y")
                                landmarkClassV.underline = false;
                            else
                                landmarkClassV.underline = true;

                            landmarkClassList.Add(landmarkClassV);

                        }
                        adoLandmarkRs.MoveNext();
                    }
                }
                adoLandmarkRs.Close();
                #endregion

                #region panel data
                //====================================================
                // get the panel data
                //====================================================
                backwaterClass backwater = new backwaterClass();
                backwater.x1 = -9999;
                backwater.x2 = -9999;
                backwater.y = -9999;

                sqlStr = "Select * From [panel]" + " Order By [ID]";
                ADODB.Recordset adoPanelRs = new ADODB.Recordset();
                adoPanelRs.Open(sqlStr, adoConn, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, 0);
                float originX = 0, originX1 = 0, originY = 0, originY1 = 0;
                Int32 j1 = 0;
                String panelBox = "";
                if (!adoPanelRs.EOF && !adoPanelRs.BOF)
                {
                    int j0;
                    int j2;
                    float j3;

                    j0 = 0;
                    j2 = 0;
                    j3 = 0;
                    adoPanelRs.MoveFirst();
                    while (!adoPanelRs.EOF)
                    {
                        // j0 and j1 both count panel rows from 1. j1 survives the loop and is the
                        // panel count tested after it.
                        j0 = j0 + 1;
                        j1 = j1 + 1;
                        // Sets j2 = (j0-1) mod 5, and j3 below is (j0-1) div 5, multiplied by 1.5
                        // when non-zero. Together they place panels in a grid five across. For
                        // example, the 7th row gives j2 = 1 and j3 = 1.5.
                        j2 = j0 - 1-(j0-1)/5*5;
                        // The integer division happens before assignment to the float, so j3 holds
                        // a whole number before the 1.5 factor.
                        j3 = (j0 - 1) / 5;
                        if(j3!=0)
                            j3=(Single)(j3*1.5);
                        // These are reset for each row, so a null column never reuses the previous
                        // panel's origin or station range.
                        originX = 0;
                        originX1 = 0;
                        originY = 0;
                        originY1 = 0;
                        xMin = 0;
                        xMax = 0;
                        yMin = 0;
                        yMax = 0;

                        if (!Convert.IsDBNull(adoPanelRs.Fields["OrginX"].Value))
                            originX = (float)adoPanelRs.Fields["OrginX"].Value;
                        // The panel's right and top edges sit 13 horizontal and 9 vertical scale
                        // units beyond its origin.
                        if (!Convert.IsDBNull(adoPanelRs.Fields["OrginX"].Value))
                            originX1 = (float)adoPanelRs.Fields["OrginX"].Value + 13 * hScale;
                        if (!Convert.IsDBNull(adoPanelRs.Fields["OrginY"].Value))
                            originY = (float)adoPanelRs.Fields["OrginY"].Value;
                        if (!Convert.IsDBNull(adoPanelRs.Fields["OrginY"].Value))
                            originY1 = (float)adoPanelRs.Fields["OrginY"].Value + 9 * vScale;

                        if (!Convert.IsDBNull(adoPanelRs.Fields["StartingStation"].Value))
                            xMin = (float)adoPanelRs.Fields["StartingStation"].Value;
                        if (!Convert.IsDBNull(adoPanelRs.Fields["EndingStation"].Value))
                            xMax = (float)adoPanelRs.Fields["EndingStation"].Value;
                        if (!Convert.IsDBNull(adoPanelRs.Fields["StartingElevation"].Value))
                            yMin = (float)adoPanelRs.Fields["StartingElevation"].Value;
                        if (!Convert.IsDBNull(adoPanelRs.Fields["EndingElevation"].Value))
                            yMax = (float)adoPanelRs.Fields["EndingElevation"].Value;
                        if (!Convert.IsDBNull(adoPanelRs.Fields["HScale"].Value))
                            locHScale = Convert.ToSingle(adoPanelRs.Fields["HScale"].Value);
                        if (!Convert.IsDBNull(adoPanelRs.Fields["VScale"].Value))
                            locVScale = Convert.ToSingle(adoPanelRs.Fields["VScale"].Value);

                        // remedy error when ch is less than 0 
                        if (xMin <= originX)
                            xMin = originX;
                        // Clamps the station range to the panel window. For example, origin 0 and
                        // hScale 100 give originX1 = 1300, so an EndingStation of 1500 becomes
                        // 1300.
                        if (xMax >= originX1)
                            xMax = originX1;

                        // Sheet offsets: each column step moves hScale*(pageHeight+2) and each row
                        // step moves 1.5*hScale*(pageWidth+2).
                        xMinOs = j2 * hScale * (pageHeight + 2);
                        yMinOs = j3 * hScale * (pageWidth + 2);

                        // Passes corners that enlarge the window by one scale unit to the left and
                        // below, by two to the right and by one above. The box then takes X1, Y1,
                        // X2 and Y2 as these calls leave them.
                        dxf_convertCoordinates_1(locHScale, locVScale, originX - hScale, originY - vScale, 1);
                        dxf_convertCoordinates_2(locHScale, locVScale, originX1 - hScale + 3 * hScale, originY1 - vScale + 2 * vScale, 1);
                        boxClass boxV = new boxClass();
                        boxV.x1 = X1;
                        boxV.y1 = Y1;
                        boxV.x2 = X2;
                        boxV.y2 = Y2;
                        // All panel boxes are passed to the template as "x1,y1,x2,y2" entries
                        // separated by semicolons, with a dot decimal as the editor reads them.
                        if (panelBox == "")
                        {
                            panelBox = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2},{3}", X1, Y1, X2, Y2);
                        }
                        else
                        {
                            panelBox = panelBox + ";" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2},{3}", X1, Y1, X2, Y2);
                        }


                        panelClassV = new panelClass();
                        // Numbers panels consecutively from startpanelno. For example,
                        // startpanelno 3 numbers the first row 3 and the second row 4.
                        panelClassV.panelNo = j1 + (currentPanelNo - 1);
                        panelClassV.xMin = xMin;
                        panelClassV.xMax = xMax;
                        panelClassV.yMin = yMin;
                        panelClassV.yMax = yMax;
                        panelClassV.panelXmin = originX;
                        panelClassV.panelXmax = originX1;
                        panelClassV.panelYmin = originY;
                        panelClassV.panelYmax = originY1;
                        panelClassV.xMinOs = xMinOs;
                        panelClassV.yMinOs = yMinOs;
                        panelClassV.box = boxV;
                        panelClassV.locHScale = locHScale;
                        panelClassV.locVScale = locVScale;
                        // Everything a panel needs is stored here, because the next row overwrites
                        // the shared fields. The drawing loop restores them from this list.
                        panelList.Add(panelClassV);

                        boxV = new boxClass();
                        if (draw100yrNowsStarts && j0 == 1)
                        {
                            dxf_convertCoordinates_1(locHScale, locVScale, originX, originY - vScale, 1);
                            dxf_convertCoordinates_2(locHScale, locVScale, backwaterX2, (Single)(originY1 - 0.35 * vScale), 1);
                            backwater.x1 = X1; backwater.x2 = backwaterX2; backwater.y = Y2;
                            backwater.text = backwaterText;
                        }
                        
                        adoPanelRs.MoveNext();
                    }
                }
                adoPanelRs.Close();
                // The connection closes before any file work, so the database is no longer held
                // open while the DXF is written.
                adoConn.Close();
                #endregion

                // j1 counts the panel rows read. With none there is nothing to draw, and no file
                // is created or deleted.
                if (j1 == 0)
                {
                    Program.ShowMessage("Please go to the Paneling/Plotting window to create panel(s).");
                    return false;
                }

                #region dxf file making start
                // An existing file is deleted only when ExtractHecRasProgram.IsFileLocked reports
                // it as not locked. A locked file aborts the export before anything is written.
                if (File.Exists(dxfFile))
                {
                    if (!ExtractHecRasProgram.IsFileLocked(new FileInfo(dxfFile)))
                    {
                        File.Delete(dxfFile);
                    }
                    else
                    {
                        Program.ShowMessage("The file is locked at the location of \n" + dxfFile);
                        return false;
                    }
                }
                // FileMode.CreateNew throws if a file exists at this path again; that exception
                // goes to the catch.
                FileStream fs = new FileStream(dxfFile, FileMode.CreateNew, FileAccess.Write);
                StreamWriter s1 = new StreamWriter(fs);

                //======================================================
                // create template================================================
                //======================================================
                dxf_template(s1, lineScale.ToString(System.Globalization.CultureInfo.InvariantCulture), titleHeight.ToString(System.Globalization.CultureInfo.InvariantCulture), subtitleHeight.ToString(System.Globalization.CultureInfo.InvariantCulture), hScale.ToString(System.Globalization.CultureInfo.InvariantCulture), panelBox);

                //======================================================
                // create one or more panels, legends, x-sections and so on
                //======================================================
                for (int k0 = 0; k0 < panelList.Count; k0++)
                {
                    // Restores the panel's stored values into the locals and the shared fields
                    // that the Create* helpers read. X1..Y2, xMinOs and yMinOs must be in place
                    // before CreatePanel runs.
                    panelClassV = panelList[k0];
                    currentPanelNo = panelClassV.panelNo;
                    originX = panelClassV.panelXmin;
                    originX1 = panelClassV.panelXmax;
                    originY = panelClassV.panelYmin;
                    originY1 = panelClassV.panelYmax;

                    xMin = panelClassV.xMin;
                    xMax = panelClassV.xMax;
                    yMin = panelClassV.yMin;
                    yMax = panelClassV.yMax;

                    xMinOs = panelClassV.xMinOs;
                    yMinOs = panelClassV.yMinOs;
                    X1 = panelClassV.box.x1;
                    Y1 = panelClassV.box.y1;
                    X2 = panelClassV.box.x2;
                    Y2 = panelClassV.box.y2;
                    locHScale = panelClassV.locHScale;
                    locVScale = panelClassV.locVScale;

                    // The helpers run as a chain of nested ifs, each running only if the previous
                    // one returned true. A false stops the rest of this panel's drawing, but the
                    // loop still moves on to the next panel and the file still ends normally.
                    if (CreatePanel(s1, originX, originX1, originY, originY1, hScale, vScale, locHScale, locVScale, currentPanelNo, backwaterX2, backwaterText))
                    if (CreateLegend(s1, originX, originX1, originY, originY1, hScale, vScale, locHScale, locVScale, currentPanelNo))
                    if (CreateProfiles(s1, hScale, vScale, locHScale, locVScale, currentPanelNo, profileClassList, backWaterObjList))
                    if (CreateCrossSection(s1, originX, originX1, originY, originY1, xMin, xMax, hScale, vScale, locHScale, locVScale, currentPanelNo, profileClassList))
                    if (CreateStructure(s1, originX, originX1, originY, originY1, xMin, xMax, hScale, vScale, locHScale, locVScale, currentPanelNo, strucClassList))
                    CreateTextLabel(s1, originX, originX1, originY, originY1, xMin, xMax, hScale, vScale, locHScale, locVScale, currentPanelNo, profileClassList, landmarkClassList);

                }//for k0
                // Group code 0 with ENDSEC closes the section left open by the writing above, and
                // group code 0 with EOF ends the DXF file.
                s1.WriteLine("  0");
                s1.WriteLine("ENDSEC");
                s1.WriteLine("  0");
                s1.WriteLine("EOF");
                // Closing the writer flushes its buffer into fs before fs itself is closed.
                s1.Close();
                fs.Close();
                s1.Dispose();
                fs.Dispose();
                return true;
                #endregion dxf file making end
            }
            catch (Exception caught)
            {
                // Any failure in the steps above, from a missing column to an unwritable file,
                // lands here and returns false.
                Program.ShowErrorMessage(caught,"createDXF");
                return false;
            }
        }// createDXFFile
    }//DXFProgram

}//namespace
