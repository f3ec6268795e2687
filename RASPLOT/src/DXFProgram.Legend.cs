/*
 * Writes the legend block of a profile drawing panel to a DXF stream, anchored at the panel's
 * lower-right corner. CreateLegend first reads the shared Program.frequencyList to choose a label
 * and a colour for each of six flood-frequency rows. It checks Program.profileNameList to mark
 * with an asterisk each row whose frequency no profile name carries. It then writes, in order, the
 * box outline, the title, six water-surface rows, a stream bed row, a rock section insert, a
 * cross-section marker with a hexagon and a letter, and a footnote when any row was marked. Each
 * position is built in panel units, converted by dxf_convertCoordinates_1 or _2, and read back
 * from the shared X1, Y1, X2 and Y2 fields, so each conversion must come directly before the code
 * that uses its result.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using ADODB;
namespace RASPLOT
{
    public partial class DXFProgram
    {
        /// <summary>
        /// Returns true once the whole legend is written, and false if the hexagon marker fails or
        /// any step throws; in those cases whatever was already written stays in sw. Only
        /// panelXmax, panelYmin, locHScale and locVScale set positions. Each x is panelXmax minus a
        /// multiple of locHScale, and each y is panelYmin plus a multiple of locVScale.
        /// </summary>
        public static bool CreateLegend(System.IO.StreamWriter sw, float panelXmin, float panelXmax, float panelYmin, float panelYmax, float hScale, float vScale, float locHScale, float locVScale, int panelNo)
        {
            // A label stays empty when frequencyList has no entry for its frequency, so that row
            // prints only the asterisk marker.
            string text1 = "";
            string text2 = "";
            string text3 = "";
            string text4 = "";
            string text5 = "";
            string text6 = "";

            // Fallback colours for the six rows, in the same order as text1 to text6; the switch
            // below replaces each one with the list's Color value when its frequency is found.
            int color1 = 3;
            int color2 = 1;
            int color3 = 1;
            int color4 = 5;
            int color5 = 4;
            int color6 = 6;

            // Line scales are strings and change from row to row; each dxf_line call uses whatever
            // value lineScale holds at that moment.
            string lineScale = "0.4";

            string penWidth = "";
            // Each flag starts true and becomes false once any profile name carries that row's
            // frequency; a flag still true adds "*" to the row label and turns on the footnote.
            bool addWS500PlusEntry = true;
            bool addWS100PlusEntry = true;
            bool addWS100Entry = true;
            bool addWS50Entry = true;
            bool addWS25Entry = true;
            bool addWS10Entry = true;

            try
            {
                // Frequencies are matched by exact string, so entries with any other text are
                // ignored; if the list holds the same frequency twice, the later entry's text and
                // colour win.
                for (int i = 0; i < Program.frequencyList.Count; i++)
                {
                    switch (Program.frequencyList[i].Frequency)
                    {
                        case "0.2%-annual-chance":
                            text1 = Convert.ToString(Program.frequencyList[i].FrequencyText);
                            // If Convert.ToInt32 cannot convert a Color value, it throws into the
                            // catch below; nothing has been written to sw at this point.
                            color1 = Convert.ToInt32(Program.frequencyList[i].Color);
                            string linetype1 = Program.frequencyList[i].Linetype;
                            // The scan does not stop at the first match; one matching profile name
                            // is enough to clear the flag.
                            for (int j = 0; j < Program.profileNameList.Count; j++)
                            {
                                if (Program.profileNameList[j].frequency == Program.frequencyList[i].Frequency)
                                {
                                    addWS500PlusEntry = false;
                                }
                            }
                            break;
                        case "1%+-annual-chance":
                            text2 = Convert.ToString(Program.frequencyList[i].FrequencyText);
                            color2 = Convert.ToInt32(Program.frequencyList[i].Color);
                            string linetype2 = Program.frequencyList[i].Linetype;
                            for (int j = 0; j < Program.profileNameList.Count; j++)
                            {
                                if (Program.profileNameList[j].frequency == Program.frequencyList[i].Frequency)
                                {
                                    addWS100PlusEntry = false;
                                }
                            }
                            break;
                        case "1%-annual-chance":
                            text3 = Convert.ToString(Program.frequencyList[i].FrequencyText);
                            color3 = Convert.ToInt32(Program.frequencyList[i].Color);
                            string linetype3 = Program.frequencyList[i].Linetype;
                            for (int j = 0; j < Program.profileNameList.Count; j++)
                            {
                                if (Program.profileNameList[j].frequency == Program.frequencyList[i].Frequency)
                                {
                                    addWS100Entry = false;
                                }
                            }
                            break;
                        case "2%-annual-chance":
                            text4 = Convert.ToString(Program.frequencyList[i].FrequencyText);
                            color4 = Convert.ToInt32(Program.frequencyList[i].Color);
                            string linetype4 = Program.frequencyList[i].Linetype;
                            for (int j = 0; j < Program.profileNameList.Count; j++)
                            {
                                if (Program.profileNameList[j].frequency == Program.frequencyList[i].Frequency)
                                {
                                    addWS50Entry = false;
                                }
                            }
                            break;
                        case "4%-annual-chance":
                            text5 = Convert.ToString(Program.frequencyList[i].FrequencyText);
                            color5 = Convert.ToInt32(Program.frequencyList[i].Color);
                            string linetype5 = Program.frequencyList[i].Linetype;
                            for (int j = 0; j < Program.profileNameList.Count; j++)
                            {
                                if (Program.profileNameList[j].frequency == Program.frequencyList[i].Frequency)
                                {
                                    addWS25Entry = false;
                                }
                            }
                            break;
                        case "10%-annual-chance":
                            text6 = Convert.ToString(Program.frequencyList[i].FrequencyText);
                            color6 = Convert.ToInt32(Program.frequencyList[i].Color);
                            string linetype6 = Program.frequencyList[i].Linetype;
                            for (int j = 0; j < Program.profileNameList.Count; j++)
                            {
                                if (Program.profileNameList[j].frequency == Program.frequencyList[i].Frequency)
                                {
                                    addWS10Entry = false;
                                }
                            }
                            break;
                    }
                }
                int layerNoIndex = 0;
                float y1Value = 0;
                string layerName = "LEGEND_BOX";
                int color = 0;
                // Text heights are multiples of locHScale, not locVScale, so vertical scaling does
                // not change text size.
                float textHeight1 = (float)(0.2 * locHScale);
                List<xyClass> xyList = new List<xyClass>();
                xyClass xy = new xyClass();
                //create legend box

                xy.x = (float)(panelXmax - 2.95 * locHScale);
                // Five points trace the box and close it by repeating the first corner: x runs
                // from panelXmax-2.95 to -0.05 and y from panelYmin+0.05 to +1.95. With both loc
                // scales at 1, the box is 2.9 by 1.9 units.
                xy.y = (float)(panelYmin + 1.95 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();

                xy.x = (float)(panelXmax - 2.95 * locHScale);
                xy.y = (float)(panelYmin + 0.05 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 0.05 * locHScale);
                xy.y = (float)(panelYmin + 0.05 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 0.05 * locHScale);
                xy.y = (float)(panelYmin + 1.95 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 2.95 * locHScale);
                xy.y = (float)(panelYmin + 1.95 * locVScale);
                xyList.Add(xy);

                // Each point is replaced by its converted value, which is read from X1 and Y1; no
                // other conversion may run between the call and these two reads.
                for (int i = 0; i < xyList.Count; i++)
                {
                    xy = xyList[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1);

                    xy.x = X1;
                    xy.y = Y1;

                    xyList[i] = xy;
                }
                // The box is drawn at line scale 0.8; lineScale is not changed before the WS500
                // row, so that row's line also uses 0.8.
                lineScale = "0.8";
                dxf_line(sw, xyList, layerName, color, lineScale, "");


                textHeight1 = (float)(0.1 * locHScale);

                // The title spans panelXmax-2.95 to -1.45 at 1.8 above panelYmin. The start point
                // is converted into X1/Y1 and the end point into X2/Y2, and the text call uses Y2
                // for both ends.
                float textStartX1 = (float)(panelXmax - 2.95 * locHScale);
                float textEndX1 = (float)(panelXmax - 1.45 * locHScale);
                float textY1 = (float)(panelYmin + 1.8 * locVScale);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);
                dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, "LEGEND", textHeight1.ToString(), "0", "0", "1");//legend title

                layerName = "WS500";
                color = color1;
                // Row text is 0.083 × locHScale high, and that height holds for every later row
                // until it is reset to 0.1 for the letter "A".
                textHeight1 = (float)(0.083 * locHScale);
                textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                // The label baseline sits just below its sample line: 1.7 - 0.01×8/2 = 1.66
                // against a line at 1.69. Later rows use row - 0.1/2, for example 1.5 - 0.05 =
                // 1.45 under a line at 1.49.
                textY1 = (float)(panelYmin + 1.7 * locVScale - 0.01 * 8 * locVScale / 2);

                xyList = new List<xyClass>();
                xy = new xyClass();
                // Each sample line runs from panelXmax-2.8 to -1.7, which is 1.1 loc units long,
                // and its label fills panelXmax-1.62 to -0.2 to the right. The six lines step down
                // by 0.2, from 1.69 to 0.69.
                xy.x = (float)(panelXmax - 2.8 * locHScale);
                xy.y = (float)(panelYmin + 1.69 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 1.7 * locHScale);
                xy.y = (float)(panelYmin + 1.69 * locVScale);
                xyList.Add(xy);

                for (int i = 0; i < xyList.Count; i++)
                {
                    xy = xyList[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1);

                    xy.x = X1;
                    xy.y = Y1;

                    xyList[i] = xy;
                }

                // Row lines pass the empty pen width held in penWidth; layerName selects the
                // layer.
                dxf_line(sw, xyList, layerName, color, lineScale, penWidth);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);

                // The asterisk marks a frequency that no profile name carries, and the footnote
                // written at the end explains it.
                if (addWS500PlusEntry == true)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text1 + "*", textHeight1.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text1, textHeight1.ToString(), "0", "0", "0");
                }


                layerName = "WS1PLUS";
                color = color2;
                // The WS1PLUS line is drawn thinner, at 0.2, and the WS100 row below restores 0.8.
                lineScale = "0.2";

                // Wraps "1%+" in literal double quotes inside the label, so 1%+-annual-chance
                // becomes "1%+"-annual-chance. Only this row's text is changed, and only when it
                // contains that exact substring.
                text2 = text2.Replace("1%+", "\"1%+\"");

                textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                textY1 = (float)(panelYmin + 1.5 * locVScale - 0.1 * locVScale / 2);
                xyList = new List<xyClass>();
                xy = new xyClass();
                xy.x = (float)(panelXmax - 2.8 * locHScale);
                xy.y = (float)(panelYmin + 1.49 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 1.7 * locHScale);
                xy.y = (float)(panelYmin + 1.49 * locVScale);
                xyList.Add(xy);

                for (int i = 0; i < xyList.Count; i++)
                {
                    xy = xyList[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1);

                    xy.x = X1;
                    xy.y = Y1;

                    xyList[i] = xy;
                }

                // Each row writes its line before its label, and the label's conversions come
                // after, so reusing X1/Y1 in the point loop does not disturb the label position.
                dxf_line(sw, xyList, layerName, color, lineScale, penWidth);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);
                if (addWS100PlusEntry == true)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text2 + "*" , textHeight1.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text2, textHeight1.ToString(), "0", "0", "0");
                }


                layerName = "WS100";
                color = color3;
                lineScale = "0.8";

                textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                textY1 = (float)(panelYmin + 1.3 * locVScale - 0.1 * locVScale / 2);

                xyList = new List<xyClass>();
                xy = new xyClass();
                xy.x = (float)(panelXmax - 2.8 * locHScale);
                xy.y = (float)(panelYmin + 1.29 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 1.7 * locHScale);
                xy.y = (float)(panelYmin + 1.29 * locVScale);
                xyList.Add(xy);

                for (int i = 0; i < xyList.Count; i++)
                {
                    xy = xyList[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1);

                    xy.x = X1;
                    xy.y = Y1;

                    xyList[i] = xy;
                }

                dxf_line(sw, xyList, layerName, color, lineScale, penWidth);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);
                if(addWS100Entry == true)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text3+"*", textHeight1.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text3, textHeight1.ToString(), "0", "0", "0");
                }

                layerName = "WS50";
                color = color4;

                textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                textY1 = (float)(panelYmin + 1.1 * locVScale - 0.1 * locVScale / 2);

                xyList = new List<xyClass>();
                xy = new xyClass();
                xy.x = (float)(panelXmax - 2.8 * locHScale);
                xy.y = (float)(panelYmin + 1.09 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 1.7 * locHScale);
                xy.y = (float)(panelYmin + 1.09 * locVScale);
                xyList.Add(xy);

                for (int i = 0; i < xyList.Count; i++)
                {
                    xy = xyList[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1);

                    xy.x = X1;
                    xy.y = Y1;

                    xyList[i] = xy;
                }

                // lineScale is set after the point conversion but before dxf_line, so the WS50
                // line uses 0.3; WS25 then uses 0.1 and WS10 uses 0.4.
                lineScale = "0.3";
                dxf_line(sw, xyList, layerName, color, lineScale, penWidth);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);
                if (addWS50Entry == true)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text4 + "*", textHeight1.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text4, textHeight1.ToString(), "0", "0", "0");
                }

                layerName = "WS25";
                color = color5;
                lineScale = "0.1";

                textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                textY1 = (float)(panelYmin + 0.9 * locVScale - 0.1 * locVScale / 2);

                xyList = new List<xyClass>();
                xy = new xyClass();
                xy.x = (float)(panelXmax - 2.8 * locHScale);
                xy.y = (float)(panelYmin + 0.89 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 1.7 * locHScale);
                xy.y = (float)(panelYmin + 0.89 * locVScale);
                xyList.Add(xy);

                for (int i = 0; i < xyList.Count; i++)
                {
                    xy = xyList[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1);

                    xy.x = X1;
                    xy.y = Y1;

                    xyList[i] = xy;
                }

                dxf_line(sw, xyList, layerName, color, lineScale, penWidth);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);
                if (addWS25Entry == true)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text5 + "*", textHeight1.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text5, textHeight1.ToString(), "0", "0", "0");
                }

                layerName = "WS10";
                color = color6;
                lineScale = "0.4";

                textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                textY1 = (float)(panelYmin + 0.7 * locVScale - 0.1 * locVScale / 2);

                xyList = new List<xyClass>();
                xy = new xyClass();
                xy.x = (float)(panelXmax - 2.8 * locHScale);
                xy.y = (float)(panelYmin + 0.69 * locVScale);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 1.7 * locHScale);
                xy.y = (float)(panelYmin + 0.69 * locVScale);
                xyList.Add(xy);

                for (int i = 0; i < xyList.Count; i++)
                {
                    xy = xyList[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1);

                    xy.x = X1;
                    xy.y = Y1;

                    xyList[i] = xy;
                }

                dxf_line(sw, xyList, layerName, color, lineScale, penWidth);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);
                if (addWS10Entry == true)
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text6 + "*", textHeight1.ToString(), "0", "0", "0");
                }
                else
                {
                    dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, text6, textHeight1.ToString(), "0", "0", "0");
                }

                // The stream bed row always uses colour 1, whatever the frequency list says, and
                // the rock insert below inherits that colour because color is not set again.
                layerName = "STREAM";
                color = 1;

                textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                textY1 = (float)(panelYmin + 0.5 * locVScale - 0.1 * locVScale / 2);

                xyList = new List<xyClass>();
                xy = new xyClass();
                xy.x = (float)(panelXmax - 2.8 * locHScale);
                // The stream bed line sits at 0.45 + 0.1/2 = 0.50 above panelYmin, and its text at
                // 0.5 - 0.05 = 0.45, so the text lies under the line as in the rows above.
                xy.y = (float)(panelYmin + 0.45 * locVScale + 0.1 * locVScale / 2);
                xyList.Add(xy);

                xy = new xyClass();
                xy.x = (float)(panelXmax - 1.7 * locHScale);
                xy.y = (float)(panelYmin + 0.45 * locVScale + 0.1 * locVScale / 2);
                xyList.Add(xy);

                for (int i = 0; i < xyList.Count; i++)
                {
                    xy = xyList[i];
                    dxf_convertCoordinates_1(locHScale, locVScale, xy.x, xy.y, 1);

                    xy.x = X1;
                    xy.y = Y1;

                    xyList[i] = xy;
                }

                // Stream bed takes its line scale from the WS10 row, since lineScale is not reset here.
                dxf_line(sw, xyList, layerName, color, lineScale, "");

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);
                dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, "STREAM BED", textHeight1.ToString(), "0", "0", "0");//stream

                layerName = "ROCK";

                // The rock entry is written through dxf_insertSection, not as a line and a label.
                // Its span is panelXmax-2.55 to -0.6 at 0.5 above panelYmin, and it receives layer
                // index 0, y value 0 and the current row text height.
                textStartX1 = (float)(panelXmax - 2.55 * locHScale);
                textEndX1 = (float)(panelXmax - 0.6 * locHScale);
                textY1 = (float)(panelYmin + 0.5 * locVScale);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);

                dxf_insertSection(sw, 7, layerName, layerNoIndex.ToString(), textHeight1, color, 0, 0, y1Value, layerName, X1, Y1, 0, X2, Y2, 0, "", 0);


                layerName = "XSEC";
                color = 6;
                textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                // The cross-section label sits at 0.3 - 0.1 = 0.2 above panelYmin, in the same
                // label column as the rows.
                textY1 = (float)(panelYmin + 0.3 * locVScale - 0.1 * locVScale);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);

                dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, "CROSS SECTION LOCATION", textHeight1.ToString(), "0", "0", "0");

                textStartX1 = (float)(panelXmax - 2.25 * locHScale);
                // The hexagon is placed at panelXmax-2.25 on the same 0.2 height as its label;
                // only the first converter runs, so its position comes from X1 and Y1.
                textY1 = (float)(panelYmin + 0.3 * locVScale - 0.1 * locVScale);

                dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);

                // If the hexagon cannot be written, the method returns false and writes neither
                // the letter nor the footnote; everything written before it stays in sw.
                bool success = CreateHexagonLegend(sw, X1, Y1);
                if (success == true)
                {
                    textHeight1 = (float)(0.1 * locHScale);
                    textStartX1 = (float)(panelXmax - 2.25 * locHScale);
                    textY1 = (float)(panelYmin + 0.3 * locVScale - 0.1 * locVScale);
                    // Only the first converter runs again, so X2 and Y2 still hold the
                    // cross-section label's end point. The call passes X1 as both x values and Y2
                    // then Y1 as its y values, and its last three arguments differ from every
                    // other text call.
                    dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                    dxf_textAlignmentLegend(sw, X1, Y2, X1, Y1, "A", textHeight1.ToString(), "0", "3", "4");

                    // The footnote is written when at least one of the six rows is marked; when
                    // every frequency appears among the profile names, it is left out.
                    if (addWS100PlusEntry  == true || addWS500PlusEntry == true || addWS100Entry == true || addWS50Entry == true
                    || addWS25Entry == true || addWS10Entry == true)
                    {
                        textHeight1 = (float)(0.06 * locHScale);
                        textStartX1 = (float)(panelXmax - 1.62 * locHScale);
                        textEndX1 = (float)(panelXmax - 0.2 * locHScale);
                        // The footnote baseline is 0.19 - 0.1 = 0.09 above panelYmin, just inside
                        // the box's 0.05 bottom edge. Its text height is 0.06 × locHScale, the
                        // smallest in the legend.
                        textY1 = (float)(panelYmin + 0.19 * locVScale - 0.1 * locVScale);

                        dxf_convertCoordinates_1(locHScale, locVScale, textStartX1, textY1, 1);
                        dxf_convertCoordinates_2(locHScale, locVScale, textEndX1, textY1, 1);
                        dxf_textAlignmentLegend(sw, X1, Y2, X2, Y2, "* DATA NOT AVAILABLE", textHeight1.ToString(), "0", "0", "0");
                    }

                    return true;

                }
                else
                    return false;


            }
            catch (System.Exception ex)
            {
                // Any exception is reported under the name "createLegend" and returned as false;
                // DXF entities already written to sw are not removed.
                Program.ShowErrorMessage(ex, "createLegend");
                return false;
            }
        }


    }
}
