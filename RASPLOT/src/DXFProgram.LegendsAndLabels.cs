/*
 * Writes the legend box, the cross-section hexagon symbol and the profile and landmark text labels
 * of a DXF plot panel as entities into an open StreamWriter. Every point goes through
 * dxf_convertCoordinates_1 or dxf_convertCoordinates_2 and is then read back from the shared X1/Y1
 * or X2/Y2, so each read has to follow its own conversion call with no other conversion in
 * between. The legend takes its row labels and colors from Program.frequencyList and checks
 * Program.profileNameList to find which levels have data. It then calls CreateHexagonLegend for
 * the section symbol. Any exception goes to Program.ShowErrorMessage, and the method returns
 * false.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RASPLOT
{
    /// <summary>
    /// DXF output maker
    /// </summary>
    public partial class DXFProgram
    {
        /// <summary>
        /// Draws the legend in the bottom-right corner of the panel. Every position is an offset
        /// from (panelXmax, panelYmin), scaled by locHScale horizontally and locVScale vertically.
        /// It returns true only when the hexagon symbol was also written. If the hexagon fails or
        /// an exception occurs, it returns false, and whatever was already written stays in the
        /// stream.
        /// </summary>
        public static bool CreateLegend_old(StreamWriter sw, float panelXmin, float panelXmax, float panelYmin, float panelYmax, float hScale, float vScale, float locHScale, float locVScale, int panelNo)
        {
            // The numeric suffixes pair with levels as follows: 2 is 0.2%, 10 is 1%, 50 is 2%, 25
            // is 4% and 20 is 10%-annual-chance. The labels start empty and the colors start at
            // defaults, so a level missing from frequencyList still gets a row, with an empty
            // label and the default color.
            string frequency2 = "";
            string frequency10 = "";
            string frequency50 = "";
            string frequency25 = "";
            string frequency20 = "";
            int color2 = 3;
            int color10 = 1;
            int color50 = 5;
            int color25 = 4;
            int color20 = 6;
            string lineScale = "0.4";

            // Each flag starts true and becomes false once any profile name refers to that level.
            // A flag that is still true adds "*" to the row label and turns on the "* DATA NOT
            // AVAILABLE" footnote.
            bool nullFreq2 = true;
            bool nullFreq10 = true;
            bool nullFreq25 = true;
            bool nullFreq20 = true;
            bool nullFreq50 = true;

            try
            {
                // Matching is an exact string comparison on Frequency. Entries with any other
                // string are ignored. If a level appears twice, the later entry's text and color
                // win, and the flag is cleared if either entry is in use.
                for (int k = 0; k < Program.frequencyList.Count; k++)
                {
                    switch (Program.frequencyList[k].Frequency)
                    {
                        case "0.2%-annual-chance":
                            frequency2 = Convert.ToString(Program.frequencyList[k].FrequencyText);
                            // Color must parse as an integer. If it doesn't, Convert.ToInt32
                            // throws, the outer catch reports the error, and no legend is drawn.
                            color2 = Convert.ToInt32(Program.frequencyList[k].Color);
                            string linetype2 = Program.frequencyList[k].Linetype;
                            // The loop scans the whole profile list even after a match. The flag
                            // only goes from true to false, so the result is the same as stopping
                            // at the first match.
                            for (int nuN2 = 0; nuN2 < Program.profileNameList.Count; nuN2++)
                            {
                                if (Program.profileNameList[nuN2].frequency == Program.frequencyList[k].Frequency)
                                {
                                    nullFreq2 = false;
                                }
                            }
                            break;
                        case "1%-annual-chance":
                            frequency10 = Convert.ToString(Program.frequencyList[k].FrequencyText);
                            color10 = Convert.ToInt32(Program.frequencyList[k].Color);
                            string linetype10 = Program.frequencyList[k].Linetype;
                            for (int nuN10 = 0; nuN10 < Program.profileNameList.Count; nuN10++)
                            {
                                if (Program.profileNameList[nuN10].frequency == Program.frequencyList[k].Frequency)
                                {
                                    nullFreq10 = false;
                                }
                            }
                            break;
                        case "2%-annual-chance":
                            frequency50 = Convert.ToString(Program.frequencyList[k].FrequencyText);
                            color50 = Convert.ToInt32(Program.frequencyList[k].Color);
                            string linetype50 = Program.frequencyList[k].Linetype;
                            for (int nuN50 = 0; nuN50 < Program.profileNameList.Count; nuN50++)
                            {
                                if (Program.profileNameList[nuN50].frequency == Program.frequencyList[k].Frequency)
                                {
                                    nullFreq50 = false;
                                }
                            }
                            break;
                        case "4%-annual-chance":
                            frequency25 = Convert.ToString(Program.frequencyList[k].FrequencyText);
                            color25 = Convert.ToInt32(Program.frequencyList[k].Color);
                            string linetype25 = Program.frequencyList[k].Linetype;
                            for (int nuN25 = 0; nuN25 < Program.profileNameList.Count; nuN25++)
                            {
                                if (Program.profileNameList[nuN25].frequency == Program.frequencyList[k].Frequency)
                                {
                                    nullFreq25 = false;
                                }
                            }
                            break;
                        case "10%-annual-chance":
                            frequency20 = Convert.ToString(Program.frequencyList[k].FrequencyText);
                            color20 = Convert.ToInt32(Program.frequencyList[k].Color);
                            string linetype20 = Program.frequencyList[k].Linetype;
                            for (int nuN20 = 0; nuN20 < Program.profileNameList.Count; nuN20++)
                            {
                                if (Program.profileNameList[nuN20].frequency == Program.frequencyList[k].Frequency)
                                {
                                    nullFreq20 = false;
                                }
                            }
                            break;
                    }
                }

                //legend box
                int color = 0;
                float angle = 0;
                string boxLayer = "LEGEND_BOX";
                int boxColor = 0;
                float th = Convert.ToSingle(0.2 * locHScale);
                List<xyClass> polyline = new List<xyClass>();
                xyClass xy;
                // Box corners: with panelXmax = 30, panelYmin = 0 and both scales = 1, the
                // rectangle spans x 27.05 to 29.95 and y 0.05 to 1.95. The fifth point repeats the
                // first, so the polyline closes.
                xy.x = Convert.ToSingle((panelXmax - 2.95 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.95 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 2.95 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 0.05 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 0.05 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 0.05 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 0.05 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.95 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 2.95 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.95 * locVScale));
                polyline.Add(xy);
                // The points are converted and read back from X1/Y1. xyClass is assigned field by
                // field without new, so it is a struct, and the changed copy has to be written
                // back into polyline[i].
                for (int i = 0; i < polyline.Count; i++)
                {
                    xy = polyline[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1.0f);
                    xy.x = X1;
                    xy.y = Y1;
                    polyline[i] = xy;
                }
                // This width of 0.8 stays in force for the box and the first three level rows,
                // until the 4% row changes it.
                lineScale = "0.8";
                dxf_line(sw, polyline, boxLayer, boxColor, lineScale, "");

                // The title text is 0.11·locHScale high. It spans from 2.95 to 1.45 units left of
                // the panel edge, at 1.75 units above the bottom.
                th = Convert.ToSingle(0.11 * locHScale);
                float tx1 = Convert.ToSingle((panelXmax - 2.95 * locHScale));
                float tx2 = Convert.ToSingle((panelXmax - 1.45 * locHScale));
                float ty = Convert.ToSingle((panelYmin + 1.75 * locVScale));
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                // Both text anchors use Y2, so the title sits on one horizontal baseline set by
                // the second conversion.
                dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, "LEGEND", th.ToString(), "0", "0", "1");

                string blockName_WSE;
                //FREQUENCY TEXT1
                blockName_WSE = "WS500";
                // Layout of every level row: a sample line from 2.8 to 1.7 units left of the edge,
                // then the label from 1.58 to 0.2 units left. The rows sit at y = 1.65, 1.45,
                // 1.25, 1.05 and 0.85, which is 0.2 apart, top to bottom.
                int rowColor = color2;
                // The text height 0.095·locHScale set here is reused by every later row, the rock
                // block and the cross-section text. Only the footnote changes it.
                th = Convert.ToSingle(0.095 * locHScale);
                tx1 = Convert.ToSingle((panelXmax - 1.58 * locHScale));
                tx2 = Convert.ToSingle((panelXmax - 0.2 * locHScale));
                // The label sits slightly below its sample line. For this row it is 0.08/2 = 0.04
                // units below 1.65, so at 1.61. The other rows subtract 0.1/2 = 0.05.
                ty = Convert.ToSingle(panelYmin + 1.65 * locVScale - 0.08 * locVScale / 2);
                polyline = new List<xyClass>();
                xy.x = Convert.ToSingle((panelXmax - 2.8 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.65 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 1.7 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.65 * locVScale));
                polyline.Add(xy);
                for (int i = 0; i < polyline.Count; i++)
                {
                    xy = polyline[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1.0f);
                    xy.x = X1;
                    xy.y = Y1;
                    polyline[i] = xy;
                }
                // Each water-surface line is drawn in its level's color, on the layer named in
                // blockName_WSE.
                dxf_line(sw, polyline, blockName_WSE, rowColor, lineScale, "");
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                // When no profile uses this level, an asterisk is added to the label. The asterisk
                // points to the footnote written at the end.
                if (!nullFreq2)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency2, th.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency2 + "*", th.ToString(), "0", "0", "0");
                }

                //FREQUENCY TEXT10
                blockName_WSE = "WS100";
                rowColor = color10;
                tx1 = Convert.ToSingle((panelXmax - 1.58 * locHScale));
                tx2 = Convert.ToSingle((panelXmax - 0.2 * locHScale));
                // With locVScale = 1 the 1% row line is at 1.45 and its label at 1.40.
                ty = Convert.ToSingle(panelYmin + 1.45 * locVScale - 0.1 * locVScale / 2);
                polyline = new List<xyClass>();
                xy.x = Convert.ToSingle((panelXmax - 2.8 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.45 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 1.7 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.45 * locVScale));
                polyline.Add(xy);
                for (int i = 0; i < polyline.Count; i++)
                {
                    xy = polyline[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1.0f);
                    xy.x = X1;
                    xy.y = Y1;
                    polyline[i] = xy;
                }
                dxf_line(sw, polyline, blockName_WSE, rowColor, lineScale, "");
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                if (!nullFreq10)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency10, th.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency10 + "*", th.ToString(), "0", "0", "0");
                }

                //FREQUENCY TEXT50
                blockName_WSE = "WS50";
                rowColor = color50;
                tx1 = Convert.ToSingle((panelXmax - 1.58 * locHScale));
                tx2 = Convert.ToSingle((panelXmax - 0.2 * locHScale));
                // The 2% row: line at 1.25 and label at 1.20 for locVScale = 1.
                ty = Convert.ToSingle(panelYmin + 1.25 * locVScale - 0.1 * locVScale / 2);

                polyline = new List<xyClass>();
                xy.x = Convert.ToSingle((panelXmax - 2.8 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.25 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 1.7 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.25 * locVScale));
                polyline.Add(xy);
                for (int i = 0; i < polyline.Count; i++)
                {
                    xy = polyline[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1.0f);
                    xy.x = X1;
                    xy.y = Y1;
                    polyline[i] = xy;
                }
                dxf_line(sw, polyline, blockName_WSE, rowColor, lineScale, "");
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                if (!nullFreq50)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency50, th.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency50 + "*", th.ToString(), "0", "0", "0");
                }

                //FREQUENCY TEXT25
                blockName_WSE = "WS25";
                rowColor = color25;
                tx1 = Convert.ToSingle((panelXmax - 1.58 * locHScale));
                tx2 = Convert.ToSingle((panelXmax - 0.2 * locHScale));
                // The 4% row: line at 1.05 and label at 1.00 for locVScale = 1.
                ty = Convert.ToSingle(panelYmin + 1.05 * locVScale - 0.1 * locVScale / 2);
                polyline = new List<xyClass>();
                xy.x = Convert.ToSingle((panelXmax - 2.8 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.05 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 1.7 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 1.05 * locVScale));
                polyline.Add(xy);
                for (int i = 0; i < polyline.Count; i++)
                {
                    xy = polyline[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1.0f);
                    xy.x = X1;
                    xy.y = Y1;
                    polyline[i] = xy;
                }
                // From here on the lines are drawn at 0.3 width. That covers the 4% row, the 10%
                // row and the stream bed row.
                lineScale = "0.3";
                dxf_line(sw, polyline, blockName_WSE, rowColor, lineScale, "");
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                if (!nullFreq25)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency25, th.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency25 + "*", th.ToString(), "0", "0", "0");
                }

                //FREQUENCY TEXT20
                blockName_WSE = "WS10";
                rowColor = color20;
                tx1 = Convert.ToSingle((panelXmax - 1.58 * locHScale));
                tx2 = Convert.ToSingle((panelXmax - 0.2 * locHScale));
                // The 10% row: line at 0.85 and label at 0.80 for locVScale = 1.
                ty = Convert.ToSingle(panelYmin + 0.85 * locVScale - 0.1 * locVScale / 2);

                polyline = new List<xyClass>();
                xy.x = Convert.ToSingle((panelXmax - 2.8 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 0.85 * locVScale));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 1.7 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 0.85 * locVScale));
                polyline.Add(xy);
                for (int i = 0; i < polyline.Count; i++)
                {
                    xy = polyline[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1.0f);
                    xy.x = X1;
                    xy.y = Y1;
                    polyline[i] = xy;
                }
                dxf_line(sw, polyline, blockName_WSE, rowColor, lineScale, "");
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                if (!nullFreq20)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency20, th.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, frequency20 + "*", th.ToString(), "0", "0", "0");
                }

                //FREQUENCY stream
                blockName_WSE = "STREAM";
                // The stream bed row uses fixed color 1 and not a frequency color. rowColor keeps
                // this value for the rock block insert below.
                rowColor = 1;
                tx1 = Convert.ToSingle((panelXmax - 1.58 * locHScale));
                tx2 = Convert.ToSingle((panelXmax - 0.2 * locHScale));
                // In the stream bed row the line is raised 0.05 above y = 0.6, to 0.65, while the
                // label is lowered 0.05, to 0.55. The gap is wider than in the level rows.
                ty = Convert.ToSingle(panelYmin + 0.6 * locVScale - 0.1 * locVScale / 2);
                polyline = new List<xyClass>();
                xy.x = Convert.ToSingle((panelXmax - 2.8 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 0.6 * locVScale + 0.1 * locVScale / 2));
                polyline.Add(xy);
                xy.x = Convert.ToSingle((panelXmax - 1.7 * locHScale));
                xy.y = Convert.ToSingle((panelYmin + 0.6 * locVScale + 0.1 * locVScale / 2));
                polyline.Add(xy);
                for (int i = 0; i < polyline.Count; i++)
                {
                    xy = polyline[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1.0f);
                    xy.x = X1;
                    xy.y = Y1;
                    polyline[i] = xy;
                }

                dxf_line(sw, polyline, blockName_WSE, rowColor, lineScale, "");
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, "STREAM BED", th.ToString(), "0", "0", "0");

                //FREQENCY  ROCK
                blockName_WSE = "ROCK";
                // The rock block is placed from 2.55 to 0.6 units left of the edge at y = 0.649,
                // just under the 0.65 stream bed line. Both converted points are passed to
                // dxf_insertSection.
                tx1 = Convert.ToSingle((panelXmax - 2.55 * locHScale));
                tx2 = Convert.ToSingle((panelXmax - 0.6 * locHScale));
                ty = Convert.ToSingle(panelYmin + 0.649 * locVScale);
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                // Here color is the integer 0 passed as a string. rowColor still holds the 1 set
                // for the stream bed row.
                dxf_insertSection(sw, 7, blockName_WSE, color.ToString(), th, rowColor, 0, 0, angle, blockName_WSE, X1, Y1, 0, X2, Y2, 0, "", 0);

                //SECTION LOCATION
                blockName_WSE = "XSEC";
                rowColor = 6;
                tx1 = Convert.ToSingle((panelXmax - 1.58 * locHScale));
                tx2 = Convert.ToSingle((panelXmax - 0.2 * locHScale));
                // The cross-section label sits at 0.35 − 0.1 = 0.25 units above the panel bottom.
                ty = Convert.ToSingle(panelYmin + 0.35 * locVScale - 0.1 * locVScale);

                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, "CROSS SECTION LOCATION", th.ToString(), "0", "0", "0");
                // The hexagon centre is 2.25 units left of the edge, at the same height as the
                // label. Only X1/Y1 is converted, and CreateHexagonLegend receives coordinates
                // that are already converted.
                tx1 = Convert.ToSingle((panelXmax - 2.25 * locHScale));

                ty = Convert.ToSingle(panelYmin + 0.35 * locVScale - 0.1 * locVScale);
                dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                // The hexagon's result decides what the method returns. The footnote is written
                // only when the hexagon succeeded.
                if (CreateHexagonLegend(sw, X1, Y1))
                {

                    // The non-short-circuit | evaluates every flag. The footnote appears if at
                    // least one level row got an asterisk. It uses a smaller 0.06·locHScale height
                    // at y = 0.1.
                    if (nullFreq2 | nullFreq10 | nullFreq25 | nullFreq20 | nullFreq50)
                    {
                        th = Convert.ToSingle(0.06 * locHScale);
                        tx1 = Convert.ToSingle((panelXmax - 1.58 * locHScale));
                        tx2 = Convert.ToSingle((panelXmax - 0.2 * locHScale));
                        ty = Convert.ToSingle(panelYmin + 0.2 * locVScale - 0.1 * locVScale);
                        dxf_convertCoordinates_1(locHScale, locVScale, tx1, ty, 1.0f);
                        dxf_convertCoordinates_2(locHScale, locVScale, tx2, ty, 1.0f);
                        dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, "* DATA NOT AVAILABLE", th.ToString(), "0", "0", "0");
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                // The exception is reported with the label "createLegend", and false is returned.
                // Lines and text already written stay in the stream.
                Program.ShowErrorMessage(ex, "createLegend");
                return false;
            }
        }

        /// <summary>
        /// Draws the cross-section symbol centred on (x1, y1). The hexagon has one vertex pointing
        /// up and a short stem rising from that vertex, all as one polyline on layer LEGEND_XSEC.
        /// It returns false only if an exception is thrown.
        /// </summary>
        public static bool CreateHexagonLegend(StreamWriter sw, float x1, float y1)
        {
            try
            {

                string layerName = "LEGEND_XSEC";
                int color = 0;
                // This method has no hScale parameter, so it reads the class member hScale. The
                // symbol size follows that value and not the scales the caller was given.
                float length = Convert.ToSingle(0.1 * hScale);
                // These are the horizontal and vertical offsets of the side vertices. With hScale
                // = 10, length = 1, cos30 ≈ 0.866 and sin30 = 0.5. The vertices then lie at (x1,
                // y1±1) and (x1±0.866, y1±0.5).
                float cos30 = Convert.ToSingle(Math.Cos(30 * (Math.PI / 180)) * length);
                float sin30 = Convert.ToSingle(Math.Sin(30 * (Math.PI / 180)) * length);
                xyClass xy;
                List<xyClass> polyline = new List<xyClass>();
                // The path starts at the top vertex, goes counter-clockwise through the left,
                // bottom and right vertices, and returns to the top. This closes the hexagon
                // without a separate close flag.
                xy.x = x1;
                xy.y = y1 + length;
                polyline.Add(xy);
                xy.x = x1 - cos30;
                xy.y = y1 + sin30;
                polyline.Add(xy);
                xy.x = x1 - cos30;
                xy.y = y1 - sin30;
                polyline.Add(xy);
                xy.x = x1;
                xy.y = y1 - length;
                polyline.Add(xy);
                xy.x = x1 + cos30;
                xy.y = y1 - sin30;
                polyline.Add(xy);
                xy.x = x1 + cos30;
                xy.y = y1 + sin30;
                polyline.Add(xy);
                xy.x = x1;
                xy.y = y1 + length;
                polyline.Add(xy);
                // The last point carries the pen 0.03·hScale above the top vertex. This draws the
                // stem in the same polyline, so the polyline holds eight points.
                xy.x = x1;
                xy.y = Convert.ToSingle(y1 + length + 0.03 * hScale);
                polyline.Add(xy);
                // Color 0 and width "1" are fixed for the symbol, whatever the row colors are.
                dxf_line(sw, polyline, layerName, color, "1", "");
                return true;
            }
            catch (Exception ex)
            {
                // The error is reported with the label "createHexgonLegend", and the method
                // returns false so that CreateLegend_old skips its footnote.
                Program.ShowErrorMessage(ex, "createHexgonLegend");
                return false;
            }
        }

        /// <summary>
        /// Same shape as CreateHexagonLegend, but with a radius of 0.15·hScale and a 0.05·hScale
        /// tail.
        /// </summary>
        public static bool CreateHexagonLegend_old(StreamWriter sw, float x1, float y1)
        {
            try
            {
                // The string and integer are passed to dxf_line in the same positions as layerName
                // and color in CreateHexagonLegend.
                string blockName = "LEGEND_XSEC";
                int layer = 0;
                // With hScale = 10 the radius is 1.5, and the side vertices sit about 1.299 units
                // across from the centre and 0.75 units up or down.
                float length = Convert.ToSingle(0.15 * hScale);
                float cos30 = Convert.ToSingle(Math.Cos((double)(30 * (Math.PI / 180))) * length);
                float sin30 = Convert.ToSingle(Math.Sin((double)(30 * (Math.PI / 180))) * length);
                xyClass xy;
                List<xyClass> polyline = new List<xyClass>();
                xy.x = x1;
                xy.y = y1 + length;
                polyline.Add(xy);
                xy.x = x1 - cos30;
                xy.y = y1 + sin30;
                polyline.Add(xy);
                xy.x = x1 - cos30;
                xy.y = y1 - sin30;
                polyline.Add(xy);
                xy.x = x1;
                xy.y = y1 - length;
                polyline.Add(xy);
                xy.x = x1 + cos30;
                xy.y = y1 - sin30;
                polyline.Add(xy);
                xy.x = x1 + cos30;
                xy.y = y1 + sin30;
                polyline.Add(xy);
                xy.x = x1;
                xy.y = y1 + length;
                polyline.Add(xy);
                xy.x = x1;
                // The stem ends 0.05·hScale above the top vertex, which is 0.5 units for hScale =
                // 10.
                xy.y = Convert.ToSingle(y1 + length + 0.05 * hScale);
                polyline.Add(xy);
                dxf_line(sw, polyline, blockName, layer, "1", "");

                return true;
            }
            catch (Exception ex)
            {
                // The error is reported under the same label as CreateHexagonLegend, so the
                // message does not tell the two apart.
                Program.ShowErrorMessage(ex, "createHexgonLegend");
                return false;
            }

        }

        /// <summary>
        /// Writes two kinds of labels for the stations that fall inside [xMin, xMax]. Profile rows
        /// get vertical text with a leader line. Landmarks get horizontal or vertical text, placed
        /// by their own coordinates. Both use the caller's hScale, vScale and locVScale. It returns
        /// false at the end of the loops and also from the catch block.
        /// </summary>
        public static bool CreateTextLabel(StreamWriter sw, float panelXmin, float panelXmax, float panelYmin, float panelYmax, float xMin, float xMax, float hScale, float vScale, float locHScale, float locVScale, int panelNo, List<profileClass> profileDataList, List<landmarkClass> landmarkDataList)
        {
            try
            {
                float chain = 0;
                string text1 = "";
                // The text height is 0.12·hScale, taken from the parameter. It is used for profile
                // and landmark labels alike.
                float th = Convert.ToSingle(0.12 * hScale);

                foreach (profileClass row in profileDataList)
                {
                    chain = row.cumDist;
                    // Only rows that have a label and no structure entry qualify. A null struc
                    // would throw in Trim and end labelling through the catch block. Labels made
                    // only of spaces pass this check but are dropped after trimming.
                    if (row.labelText != "" && row.struc.Trim() == "")
                    {
                        text1 = row.labelText.Trim();
                        // The range check includes both ends, so a station exactly at xMin or xMax
                        // is labelled.
                        if (xMin <= chain && xMax >= chain)
                        {
                            if (text1 != "")
                            {
                                // The leader runs from 7 to 8 units above the panel bottom at the
                                // station's chainage. With panelYmin = 0 and locVScale = 1, that
                                // is y = 7 to y = 8 before conversion.
                                dxf_convertCoordinates_1(locHScale, locVScale, chain, Convert.ToSingle(panelYmin + (locVScale * 7)), 1.0f);
                                dxf_convertCoordinates_2(locHScale, locVScale, chain, Convert.ToSingle(panelYmin + (locVScale * 8)), 1.0f);

                                List<xyClass> polyline = new List<xyClass>();
                                xyClass xy;
                                xy.x = X1;
                                xy.y = Y1;
                                polyline.Add(xy);
                                xy.x = X2;
                                xy.y = Y2;
                                polyline.Add(xy);

                                // The text is shifted 0.05·hScale to the left of the leader. It is
                                // anchored between the leader's midpoint and its bottom, and
                                // rotated 90 degrees so it reads along the leader.
                                float tx1 = Convert.ToSingle(X1 - 0.05 * hScale);
                                float tx2 = Convert.ToSingle(X2 - 0.05 * hScale);
                                float ty1 = Y1;
                                float ty2 = Convert.ToSingle(Y1 + ((Y2 - Y1) / 2));

                                dxf_textAlignmentForLabel(sw, tx2, ty2, tx1, ty1, text1, th.ToString(), "90", "1", "0");

                                // The leader segment is drawn after the text, on layer "text" with
                                // color 0.
                                polyline = new List<xyClass>();
                                xy.x = X1;
                                xy.y = Y1;
                                polyline.Add(xy);
                                xy.x = X2;
                                xy.y = Y2;
                                polyline.Add(xy);
                                dxf_line(sw, polyline, "text", 0, "1", "");
                            }
                        }
                    }
                }

                // These values are overwritten from each landmark before use. The defaults only
                // matter for the declarations.
                float x = -9999;
                float y = -9999;
                string text = "";
                string orientation = "H";
                string adj = "C";
                bool underline = false;

                foreach (landmarkClass row in landmarkDataList)
                {
                    x = row.x;
                    y = row.y;
                    text = row.text;
                    orientation = row.orientation;

                    adj = row.adjusted;

                    underline = row.underline;

                    // A horizontal landmark whose underline flag is false gets the %%u text
                    // control code as a prefix. Vertical ones instead get a leader line below.
                    if (underline == false)
                    {
                        if (orientation == "H")
                        {
                            text = "%%u" + text;
                        }
                    }
                    // Only x is checked against the panel range. A landmark inside it is drawn at
                    // its y, whatever the panel height.
                    if (xMin <= x && xMax >= x)
                    {
                        dxf_convertCoordinates_1(locHScale, locVScale, x, y, 1.0f);
                        dxf_convertCoordinates_2(locHScale, locVScale, x, y, 1.0f);

                        // Horizontal text is lifted 0.02·vScale, and vertical text is moved
                        // 0.02·hScale to the left. Both ends are converted from the same point, so
                        // X1/Y1 and X2/Y2 match.
                        if (orientation == "H")
                        {
                            dxf_convertCoordinates_1(locHScale, locVScale, x, Convert.ToSingle((y + (0.02 * vScale))), 1.0f);
                            dxf_convertCoordinates_2(locHScale, locVScale, x, Convert.ToSingle((y + (0.02 * vScale))), 1.0f);
                        }
                        else
                        {
                            dxf_convertCoordinates_1(locHScale, locVScale, Convert.ToSingle((x - (0.02 * hScale))), y, 1.0f);
                            dxf_convertCoordinates_2(locHScale, locVScale, Convert.ToSingle((x - (0.02 * hScale))), y, 1.0f);
                        }
                        // For vertical text, adj T, M and B map to alignment codes 0, 1 and 2. adj
                        // is not trimmed here, so a padded value or any other letter writes no
                        // text at all.
                        if (orientation == "V")
                        {
                            if (adj == "T")
                            {
                                dxf_textAlignmentForLabel(sw, X1, Y1, X2, Y2, text, th.ToString(), "90", "0", "0");
                            }
                            else if (adj == "M")
                            {
                                dxf_textAlignmentForLabel(sw, X1, Y1, X2, Y2, text, th.ToString(), "90", "1", "0");
                            }
                            if (adj == "B")
                            {
                                dxf_textAlignmentForLabel(sw, X1, Y1, X2, Y2, text, th.ToString(), "90", "2", "0");
                            }
                        }
                        else
                        {
                            // For horizontal text, adj is trimmed and L, C and R map to codes 0, 1
                            // and 2. Any other value writes no text.
                            adj = adj.Trim();
                            if (adj == "L")
                            {
                                dxf_textAlignmentH(sw, X1, Y1, X2, Y2, text, th.ToString(), "0", "0", "0");
                            }
                            else if (adj == "C")
                            {
                                dxf_textAlignmentH(sw, X1, Y1, X2, Y2, text, th.ToString(), "0", "1", "0");
                            }
                            else if (adj == "R")
                            {
                                dxf_textAlignmentH(sw, X1, Y1, X2, Y2, text, th.ToString(), "0", "2", "0");
                            }
                        }
                        // Every landmark that is not horizontal and not underlined gets a leader
                        // from its point up one locVScale, for example from y to y + 1 when
                        // locVScale = 1. The leader is on layer "text" with color 0.
                        if (underline == false && orientation != "H")
                        {
                            dxf_convertCoordinates_1(locHScale, locVScale, x, y, 1.0f);
                            dxf_convertCoordinates_2(locHScale, locVScale, x, (y + locVScale), 1.0f);

                            List<xyClass> polyline = new List<xyClass>();
                            xyClass xy;
                            xy.x = X1;
                            xy.y = Y1;
                            polyline.Add(xy);
                            xy.x = X2;
                            xy.y = Y2;
                            polyline.Add(xy);
                            dxf_line(sw, polyline, "text", 0, "1", "");

                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // The error is reported with the label "createTextLabel". Labels written before
                // the failure stay in the stream.
                Program.ShowErrorMessage(ex, "createTextLabel");
                return false;
            }
        }
    }
}
