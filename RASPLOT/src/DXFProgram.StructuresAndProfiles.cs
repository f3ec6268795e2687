/*
 * Writes the structure symbols, cross-section markers and profile lines of a long-section plot as
 * DXF text to a StreamWriter. Each Create method walks its list and keeps only items whose
 * distance falls between xMin and xMax. It turns distance and elevation into drawing coordinates
 * with dxf_convertCoordinates_1 and _2, then reads the results from the shared X1, Y1, X2 and Y2
 * members, so each converted point must be used before the next conversion call. It then emits
 * entities through dxf_line, dxf_insertSection, the text helpers or the two hatch writers here.
 * Culvert, dam and weir outlines are not written directly but appended to Program.hatchList. Each
 * Create method catches any exception, reports it through Program.ShowErrorMessage and returns
 * false, and anything already written stays in the stream.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;

namespace RASPLOT
{
    public partial class DXFProgram
    {
        /// <summary>
        /// For each structure, draws a label with a leader when strucLocation is inside [xMin,
        /// xMax]. It then draws a symbol chosen by strucType compared without case: BRIDGE,
        /// CULVERT/DAM/INLINEWEIR, INLINE or LID. Structures of any other type get only their
        /// label.
        /// </summary>
        public static bool CreateStructure(StreamWriter sw, float panelXmin, float panelXmax,
            float panelYmin, float panelYmax, float xMin, float xMax, float hScale, float vScale,
            float locHScale, float locVScale, int panelNo, List<strucClass> strucDataList)
        {
            try
            {
                // layer, color, style and angle are shared by all branches of the loop; every
                // branch that uses layer or color sets them itself first.
                string layer = "STRUCTURE";
                int color = 0;
                string style = "0";
                float textHeight = 0;
                float angle = 0;
                int numStrucHatch = 0;
                // Labels are 0.12 of hScale tall; with hScale 100 that is 12 units.
                textHeight = (float)(0.12 * hScale);

                // RAS structure names
                foreach (strucClass strucdata in strucDataList)
                {
                    // An empty strucText skips only the label, not the symbol below, and the range
                    // test includes both ends.
                    if (strucdata.strucText != "" && (xMin <= strucdata.strucLocation && xMax >= strucdata.strucLocation))
                    {
                        // The leader is a vertical two-point line at strucLocation, from 7 to 8
                        // times locVScale above panelYmin before conversion, written in colour 0
                        // on the XSECTEXTLINE layer.
                        dxf_convertCoordinates_1(locHScale, locVScale, strucdata.strucLocation, panelYmin + locVScale * 7.0f, 1.0f);
                        dxf_convertCoordinates_2(locHScale, locVScale, strucdata.strucLocation, panelYmin + locVScale * 8.0f, 1.0f);
                        List<xyClass> xyLine = new List<xyClass>();
                        xyClass xy = new xyClass();
                        xy.x = X1;
                        xy.y = Y1;
                        xyLine.Add(xy);
                        xy.x = X2;
                        xy.y = Y2;
                        xyLine.Add(xy);
                        layer = "XSECTEXTLINE";
                        color = 0;
                        dxf_line(sw, xyLine, layer, color, "1", "");

                        // The text is placed 0.05 * hScale left of the leader in drawing units,
                        // and its second point drops to the leader's midpoint: with Y1 700 and Y2
                        // 800 it becomes 750. It is written with a rotation of 90.
                        X1 = (float)(X1 - 0.05 * hScale);
                        X2 = (float)(X2 - 0.05 * hScale);
                        Y2 = Y1 + (Y2 - Y1) / 2.0f;
                        dxf_textAlignment(sw, X2, Y2, X1, Y1, strucdata.strucText, textHeight.ToString(), "90", "1", "0");
                    }

                    // A BRIDGE reads vertices 0 and 1 and is drawn only when vertex 0's x is in
                    // the window; vertex 1 may lie outside it.
                    if (strucdata.strucType.ToUpper() == "BRIDGE")
                    {
                        layer = "BRIDGE";
                        color = 1;
                        if (xMin <= strucdata.vertexList[0].x && xMax >= strucdata.vertexList[0].x)
                        {
                            // Both points share one x: strucLocation plus half the span from
                            // vertex 0 to vertex 1, plus the shared offsetH times hScale. With
                            // strucLocation 500, vertex x values 490 and 530 and offsetH 0, that x
                            // is 520. The first point takes vertex 0's elevation and the second
                            // takes vertex 1's.
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.strucLocation + (strucdata.vertexList[1].x - strucdata.vertexList[0].x) / 2.0f + offsetH * hScale,
                                strucdata.vertexList[0].y, 1.0f);
                            dxf_convertCoordinates_2(locHScale, locVScale, strucdata.strucLocation + (strucdata.vertexList[1].x - strucdata.vertexList[0].x) / 2.0f + offsetH * hScale,
                                strucdata.vertexList[1].y, 1.0f);
                            // Three inserts follow in colour 1: "0" at the first point, "BAR" at
                            // the first point, then "BAR" at the second point, each with the
                            // second point as its second position.
                            dxf_insertSection(sw, 3, layer, style, textHeight, color, 0.0f, 0.0f, angle,
                                "0", X1, Y1, 0.0f, X2, Y2, 0.0f, "", 0);
                            dxf_insertSection(sw, 7, layer, style, textHeight, color, 0.0f, 0.0f, angle,
                                "BAR", X1, Y1, 0.0f, X2, Y2, 0.0f, "", 0);
                            dxf_insertSection(sw, 7, layer, style, textHeight, color, 0.0f, 0.0f, angle,
                                "BAR", X2, Y2, 0.0f, X2, Y2, 0.0f, "", 0);
                        }
                    }
                    // These three types share one shape built from four vertices. It is drawn only
                    // when vertex 0 is at or after xMin and vertex 2 at or before xMax, so a
                    // structure cut by either window edge is left out entirely.
                    if (strucdata.strucType.ToUpper() == "CULVERT" ||
                        strucdata.strucType.ToUpper() == "DAM" ||
                        strucdata.strucType.ToUpper() == "INLINEWEIR")
                    {
                        float[] tmpX = new float[5];
                        float[] tmpY = new float[5];
                        // The layer is the upper-cased type name, so each of the three types goes
                        // on its own layer.
                        layer = strucdata.strucType.ToUpper();
                        color = 252;
                        if (xMin <= strucdata.vertexList[0].x && xMax >= strucdata.vertexList[2].x)
                        {
                            // Vertices are converted in the order 0, 1, 3, 2 and then 0 again, so
                            // the fifth point repeats the first and closes the ring; only X1 and
                            // Y1 are read after each call.
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[0].x + offsetH * hScale, strucdata.vertexList[0].y, 1.0f);
                            tmpX[0] = X1;
                            tmpY[0] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[1].x + offsetH * hScale, strucdata.vertexList[1].y, 1.0f);
                            tmpX[1] = X1;
                            tmpY[1] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[3].x + offsetH * hScale, strucdata.vertexList[3].y, 1.0f);
                            tmpX[2] = X1;
                            tmpY[2] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[2].x + offsetH * hScale, strucdata.vertexList[2].y, 1.0f);
                            tmpX[3] = X1;
                            tmpY[3] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[0].x + offsetH * hScale, strucdata.vertexList[0].y, 1.0f);
                            tmpX[4] = X1;
                            tmpY[4] = Y1;

                            // The counter is local and starts at zero on each call, so numbering
                            // restarts every time CreateStructure runs.
                            numStrucHatch = numStrucHatch + 1;

                            // Unlike INLINE and LID, this outline is not written now: the point
                            // arrays and their layer are appended to the shared Program.hatchList.
                            Program.xyArrayClass xyarray = new Program.xyArrayClass();
                            xyarray.layer = layer;
                            xyarray.x = tmpX;
                            xyarray.y = tmpY;
                            Program.hatchList.Add(xyarray);
                        }
                    }

                    // INLINE, unlike INLINEWEIR above, is written at once on the INLINEWEIR layer
                    // in colour 7, with vertices in stored order 0 to 3 and no repeated closing
                    // point.
                    if (strucdata.strucType.ToUpper() == "INLINE")
                    {
                        float[] tmpX = new float[4];
                        float[] tmpY = new float[4];
                        layer = "INLINEWEIR";
                        color = 7;
                        if (xMin <= strucdata.vertexList[0].x && xMax >= strucdata.vertexList[2].x)
                        {
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[0].x + offsetH * hScale, strucdata.vertexList[0].y, 1.0f);
                            tmpX[0] = X1;
                            tmpY[0] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[1].x + offsetH * hScale, strucdata.vertexList[1].y, 1.0f);
                            tmpX[1] = X1;
                            tmpY[1] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[2].x + offsetH * hScale, strucdata.vertexList[2].y, 1.0f);
                            tmpX[2] = X1;
                            tmpY[2] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[3].x + offsetH * hScale, strucdata.vertexList[3].y, 1.0f);
                            tmpX[3] = X1;
                            tmpY[3] = Y1;

                            numStrucHatch = numStrucHatch + 1;
                            dxf_polylineHatch(sw, layer, tmpX, tmpY, color, numStrucHatch);
                        }
                    }

                    // LID takes the same path as INLINE, with the same window test on vertices 0
                    // and 2, but on its own layer in colour 252.
                    if (strucdata.strucType.ToUpper() == "LID")
                    {
                        float[] tmpX = new float[4];
                        float[] tmpY = new float[4];
                        layer = "LID";
                        color = 252;
                        if (xMin <= strucdata.vertexList[0].x && xMax >= strucdata.vertexList[2].x)
                        {
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[0].x + offsetH * hScale, strucdata.vertexList[0].y, 1.0f);
                            tmpX[0] = X1;
                            tmpY[0] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[1].x + offsetH * hScale, strucdata.vertexList[1].y, 1.0f);
                            tmpX[1] = X1;
                            tmpY[1] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[2].x + offsetH * hScale, strucdata.vertexList[2].y, 1.0f);
                            tmpX[2] = X1;
                            tmpY[2] = Y1;
                            dxf_convertCoordinates_1(locHScale, locVScale, strucdata.vertexList[3].x + offsetH * hScale, strucdata.vertexList[3].y, 1.0f);
                            tmpX[3] = X1;
                            tmpY[3] = Y1;

                            numStrucHatch = numStrucHatch + 1;
                            dxf_polylineHatch(sw, layer, tmpX, tmpY, color, numStrucHatch);
                        }
                    }
                }
                // True means every structure was processed without an exception, not that any
                // entity was written.
                return true;
            }
            catch (Exception ex)
            {
                // A null strucType or a vertexList with too few points ends the whole loop here;
                // entities already written stay in the stream.
                Program.ShowErrorMessage(ex, "createStructure");
                return false;
            }
        }

        /// <summary>
        /// Writes a lightweight polyline with all the points in tmpX and tmpY, then a patterned
        /// hatch on the same layer and colour. The hatch boundary takes every point and always
        /// declares 4 edges.
        /// </summary>
        public static void dxf_polylineHatch(StreamWriter sw, string layer, float[] tmpX, float[] tmpY, int color, int numStrucHatch)
        {
            //This is to draw the polyline

            sw.WriteLine(" 0"); //Start of polyline
            // Group code 0 with LWPOLYLINE opens a lightweight polyline; DXF text puts each group
            // code and its value on alternating lines.
            sw.WriteLine("LWPOLYLINE");
            sw.WriteLine("100"); //Subclass marker
            sw.WriteLine("AcDbEntity");
            sw.WriteLine(" 8"); //layer of polyline
            sw.WriteLine(layer);
            sw.WriteLine(" 62"); //Colour of polyline
            sw.WriteLine(color.ToString());
            sw.WriteLine("100"); //Subclass marker
            sw.WriteLine("AcDb2dPolyline");

            // Create the vertices of the polyline
            for (int ctr1 = 0; ctr1 < tmpX.Length; ctr1++)
            {
                // numStrucHatch is an int passed by value, so this increment changes only the
                // local copy and never the caller's counter.
                numStrucHatch++;
                sw.WriteLine(" 10");
                // Invariant culture keeps the decimal point a dot in any Windows locale. The zero
                // placeholder writes a coordinate of exactly 0 as "0", not as an empty value.
                sw.WriteLine(tmpX[ctr1].ToString("0.####", CultureInfo.InvariantCulture));
                sw.WriteLine(" 20");
                sw.WriteLine(tmpY[ctr1].ToString("0.####", CultureInfo.InvariantCulture));
            }

            //This is to draw the polyline Hatch
            sw.WriteLine("0");
            // A second entity follows straight away; the hatch repeats the layer and colour so it
            // matches the outline.
            sw.WriteLine("HATCH");
            sw.WriteLine("100"); //Subclass marker
            sw.WriteLine("AcDbEntity");
            sw.WriteLine("8"); //layer of polyline
            sw.WriteLine(layer);
            sw.WriteLine("6"); //Line Type
            sw.WriteLine("Continuous");
            sw.WriteLine("62"); //Colour of hatch
            sw.WriteLine(color.ToString());
            sw.WriteLine("100"); //Subclass marker
            sw.WriteLine("AcDbHatch");
            // The elevation point is the origin and the extrusion is (0, 0, 1), so the hatch lies
            // flat in the drawing plane.
            sw.WriteLine("10"); //X-coordinate of the elevation point on OCS
            sw.WriteLine("0");
            sw.WriteLine("20"); //Y-coordinate of the elevation point on OCS
            sw.WriteLine("0");
            sw.WriteLine("30"); //Z-coordinate of the elevation point on OCS
            sw.WriteLine("0");
            sw.WriteLine("210");//X - coordinate of the extrusion direction
            sw.WriteLine("0");
            sw.WriteLine("220");//Y - coordinate of the extrusion direction
            sw.WriteLine("0");
            sw.WriteLine("230");//Z - coordinate of the extrusion direction
            sw.WriteLine("1");
            sw.WriteLine("2");//Hatch Pattern
            // The pattern name is the same for every call; dxf_polylineHatchForXs uses SOLID
            // instead.
            sw.WriteLine("JIS_LC_8");
            sw.WriteLine("70");//Solid hatch fill flag
            sw.WriteLine("1");
            sw.WriteLine("71"); //Associativity flag
            sw.WriteLine("1");
            sw.WriteLine("91"); //Number of boundary
            sw.WriteLine("1");

            //This is boundary definition
            sw.WriteLine("92"); //Boundary path type flag
            // Path type 2 marks a polyline boundary, so the points that follow are read as
            // polyline vertices rather than separate edges.
            sw.WriteLine("2");
            sw.WriteLine("72"); //Has bulge flag
            sw.WriteLine("0");
            sw.WriteLine("73");  //Is closed flag
            sw.WriteLine("1");
            sw.WriteLine("93"); //Number of edges in this boundary path
            // The count is 4 whatever the array length; the shown callers in CreateStructure pass
            // four-point arrays from the INLINE and LID branches.
            sw.WriteLine("4");    //Rectangle edges=4

            // An associative boundary list for processing assoc hatches
            //BEGIN LOOP
            //For each vertex...
            for (int ctr2 = 0; ctr2 < tmpX.Length; ctr2++)
            {
                // Boundary points go out in the same order as the outline above, so the fill and
                // the outline coincide.
                sw.WriteLine(" 10");
                sw.WriteLine(tmpX[ctr2].ToString("0.####", CultureInfo.InvariantCulture));
                sw.WriteLine(" 20");
                sw.WriteLine(tmpY[ctr2].ToString("0.####", CultureInfo.InvariantCulture));
            }
            //END LOOP

            //Extended Data XDATA to draw xyz coordinates in 3D view
            sw.WriteLine("1001");    //Application name: VD_TEMPENT stands for VectorDraw temporary entity
            // The extended data ends the hatch: 1001 names the owning application and 1000 gives a
            // string value for it.
            sw.WriteLine("VD_TEMPHATCH");
            sw.WriteLine("1000");   //String value entry
            sw.WriteLine("VD_TEMPHATCH");
        }

        /// <summary>
        /// Writes xyDataList as a lightweight polyline in the given colour, then a SOLID hatch over
        /// the same points on the same layer. The hatch colour is 255 whatever color is passed.
        /// dxf_hexagon and dxf_hexagon_left call it with their seven-point closed hexagon.
        /// </summary>
        public static void dxf_polylineHatchForXs(StreamWriter sw, string layer, List<xyClass> xyDataList, int color)
        {
            //This is to draw the polyline

            sw.WriteLine(" 0"); //Start of polyline
            sw.WriteLine("LWPOLYLINE");
            sw.WriteLine("100"); //Subclass marker
            sw.WriteLine("AcDbEntity");
            sw.WriteLine(" 8"); //layer of polyline
            sw.WriteLine(layer);
            sw.WriteLine(" 62"); //Colour of polyline
            sw.WriteLine(color.ToString());
            sw.WriteLine("100"); //Subclass marker
            sw.WriteLine("AcDb2dPolyline");

            // Create the vertices of the polyline
            foreach (xyClass xydata in xyDataList)
            {
                sw.WriteLine(" 10");
                sw.WriteLine(xydata.x.ToString("0.####", CultureInfo.InvariantCulture));
                sw.WriteLine(" 20");
                sw.WriteLine(xydata.y.ToString("0.####", CultureInfo.InvariantCulture));
            }

            //This is to draw the polyline Hatch
            sw.WriteLine("0");
            sw.WriteLine("HATCH");
            sw.WriteLine("100"); //Subclass marker
            sw.WriteLine("AcDbEntity");
            sw.WriteLine("8"); //layer of polyline
            sw.WriteLine(layer);
            sw.WriteLine("6"); //Line Type
            sw.WriteLine("Continuous");
            sw.WriteLine("62"); //Colour of hatch
            sw.WriteLine("255");
            sw.WriteLine("100"); //Subclass marker
            sw.WriteLine("AcDbHatch");
            sw.WriteLine("10"); //X-coordinate of the elevation point on OCS
            sw.WriteLine("0");
            sw.WriteLine("20"); //Y-coordinate of the elevation point on OCS
            sw.WriteLine("0");
            sw.WriteLine("30"); //Z-coordinate of the elevation point on OCS
            sw.WriteLine("0");
            sw.WriteLine("210");//X - coordinate of the extrusion direction
            sw.WriteLine("0");
            sw.WriteLine("220");//Y - coordinate of the extrusion direction
            sw.WriteLine("0");
            sw.WriteLine("230");//Z - coordinate of the extrusion direction
            sw.WriteLine("1");
            sw.WriteLine("2");//Hatch Pattern, Solid
            sw.WriteLine("SOLID");
            sw.WriteLine("70");//Solid hatch fill flag
            sw.WriteLine("1");
            sw.WriteLine("71"); //Associativity flag
            sw.WriteLine("1");
            sw.WriteLine("91"); //Number of boundary
            sw.WriteLine("1");

            //This is boundary definition
            sw.WriteLine("92"); //Boundary path type flag
            sw.WriteLine("2");
            sw.WriteLine("72"); //Has bulge flag
            sw.WriteLine("0");
            sw.WriteLine("73");  //Is closed flag
            sw.WriteLine("1");
            sw.WriteLine("93"); //Number of edges in this boundary path
            // The edge count is fixed at 6, the sides of the hexagons passed in by the shown
            // callers.
            sw.WriteLine("6");

            // An associative boundary list for processing assoc hatches
            //BEGIN LOOP
            //For each vertex...
            foreach (xyClass xydata in xyDataList)
            {
                sw.WriteLine(" 10");
                sw.WriteLine(xydata.x.ToString("0.####", CultureInfo.InvariantCulture));
                sw.WriteLine(" 20");
                sw.WriteLine(xydata.y.ToString("0.####", CultureInfo.InvariantCulture));
            }

            //END LOOP

            //Close the boundary rectangle area
            sw.WriteLine(" 10");      //1st edge start X (point #1)
            // The first point is written again after the loop to close the boundary; an empty
            // xyDataList throws at this index, after the polyline text is already written.
            sw.WriteLine(xyDataList[0].x.ToString("0.####", CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");      //1st edge start Y
            sw.WriteLine(xyDataList[0].y.ToString("0.####", CultureInfo.InvariantCulture));

            // No source boundary objects are linked, so only the points written above define the
            // hatch.
            sw.WriteLine("97");      // Number of source boundary objects
            sw.WriteLine("0");

            //This is hatch pattern definition
            sw.WriteLine("75");      //Hatch Style
            sw.WriteLine("0");
            sw.WriteLine("76");      //Hatch Pattern Type
            sw.WriteLine("1");
            sw.WriteLine("98");      //Number of hatch pattern data lines
            sw.WriteLine("1");

            //Hatch Pattern Data--SOLID
            sw.WriteLine("10");      //Base point X-coordinate
            sw.WriteLine("0");
            sw.WriteLine("20");      //Base point Y-coordinate
            sw.WriteLine("0");
        }

        /// <summary>
        /// Draws a hexagon marker and a label for each profile that has a labelLetter and whose
        /// cumDist is within [xMin, xMax]. Markers within yOffset of either panel edge are shifted
        /// inward and get a leader back to their true distance. Markers close to the previous
        /// labelled distance are stacked upward.
        /// </summary>
        public static bool CreateCrossSection(StreamWriter sw, float panelXmin, float panelXmax,
           float panelYmin, float panelYmax, float xMin, float xMax, float hScale, float vScale,
           float locHScale, float locVScale, int panelNo, List<profileClass> profileDataList)
        {
            try
            {
                //write x-section markers and labels
                float distance = 0;
                float previousDistance = 0;
                string letter;
                int strLength = 0;
                float fontSize = 0;
                // yOffset, 0.1 * hScale, is both the sideways shift for edge markers and the base
                // text height; with hScale 100 it is 10.
                float yOffset = (float)(0.1 * hScale);
                float yValue = 0;
                int ctr = 0;
                int ctr2 = 0;
                float newx;
                float newy;

                foreach (profileClass profilename in profileDataList)
                {
                    // ctr counts every profile, labelled or not, so only the first profile in the
                    // list skips the stacking test.
                    ctr++;
                    if (profilename.labelLetter != "")   //Cross-section Coordination Points
                    {
                        // distance changes only for labelled profiles, even those outside the
                        // window, so previousDistance always holds the last labelled distance.
                        distance = profilename.cumDist;
                        letter = profilename.labelLetter;
                        strLength = letter.Length;
                        if (distance >= xMin && distance <= xMax)
                        {
                            // Longer labels get smaller text: up to 4 characters keep 1.0, and 5
                            // to 10 step down from 0.8 to 0.4. A label over 10 characters keeps
                            // the previous label's factor, or 0 if none came before. Only
                            // horizontal text on mid-panel markers uses the factor.
                            if (strLength <= 4) fontSize = 1.0f;
                            if (strLength == 5) fontSize = 0.8f;
                            if (strLength == 6) fontSize = 0.7f;
                            if (strLength == 7) fontSize = 0.6f;
                            if (strLength == 8) fontSize = 0.5f;
                            if (strLength == 9) fontSize = 0.45f;
                            if (strLength == 10) fontSize = 0.4f;

                            // The threshold lies 3 * locHScale plus yOffset before the panel's
                            // right end, taken from the shared panelWidth; markers past it sit 2 *
                            // locVScale higher. With panelYmin 0 and locVScale 10, yValue is 3.5
                            // or 23.5.
                            if (distance < (panelXmin + panelWidth - 3 * locHScale - yOffset)) //For the first 3 panels
                            {
                                yValue = (float)(panelYmin + 0.35 * locVScale);
                            }
                            else //For the last panel
                            {
                                yValue = (float)(panelYmin + locVScale * 0.35 + locVScale * 2.0f);
                            }

                            // Each label within 0.3 * hScale of the previous labelled distance
                            // climbs one more 0.35 * locVScale step. With hScale 100, labels at
                            // 1000, 1020 and 1035 sit 0, 1 and 2 steps up. A wider gap resets the
                            // count to 0.
                            if (ctr > 1)
                            {
                                if (distance - previousDistance <= 0.3 * hScale)
                                {
                                    ctr2++;
                                    yValue = (float)(yValue + ctr2 * (0.35 * locVScale));
                                }
                                else ctr2 = 0;
                            }

                            // A marker within yOffset of panelXmin is centred yOffset + 0.05 *
                            // hScale to the right of its distance and drawn by dxf_hexagon_left on
                            // XSEC_LEFT. Its leader runs to the point at the true distance,
                            // converted into X2 and Y2.
                            if ((distance - yOffset - panelXmin) < 0)
                            {
                                newx = (float)(distance + yOffset + 0.05 * hScale);
                                newy = yValue;
                                dxf_convertCoordinates_1(locHScale, locVScale, newx, newy, 1.0f);
                                dxf_convertCoordinates_2(locHScale, locVScale, distance, yValue, 1.0f);
                                dxf_hexagon_left(sw, X1, Y1, X2, Y2, "XSEC_LEFT", 0, hScale, vScale);
                                // Orientation 0 puts horizontal text at the hexagon centre with
                                // height yOffset. Otherwise the text is turned 90 and starts 3.8 *
                                // yOffset above the centre. Edge markers never scale the height by
                                // fontSize.
                                if (xsecTextOrientation == 0)
                                    dxf_textAlignmentForXs(sw, X1, Y1, X1, Y1, letter, yOffset.ToString(), "0", "1", "2", "1");
                                else
                                    dxf_textAlignment_2ForXs(sw, X1, (float)(Y1 + 3.8 * yOffset), X1, (float)(Y1 + 3.8 * yOffset), letter, yOffset.ToString(), "90", "1", "2", "1");

                            }
                            else if ((distance + yOffset - panelXmax) > 0)
                            {
                                // The right-edge case mirrors the left one, moving the centre left
                                // by the same amount, and still uses dxf_hexagon_left and the
                                // XSEC_LEFT layer.
                                newx = (float)(distance - yOffset - 0.05 * hScale);
                                newy = yValue;
                                dxf_convertCoordinates_1(locHScale, locVScale, newx, newy, 1.0f);
                                dxf_convertCoordinates_2(locHScale, locVScale, distance, yValue, 1.0f);
                                dxf_hexagon_left(sw, X1, Y1, X2, Y2, "XSEC_LEFT", 0, hScale, vScale);

                                if (xsecTextOrientation == 0)
                                    dxf_textAlignmentForXs(sw, X1, Y1, X1, Y1, letter, yOffset.ToString(), "0", "1", "2", "1");
                                else
                                    dxf_textAlignment_2ForXs(sw, X1, (float)(Y1 + 3.8 * yOffset), X1, (float)(Y1 + 3.8 * yOffset), letter, yOffset.ToString(), "90", "1", "2", "1");
                            }
                            else
                            {
                                // Inside the panel the marker sits on its true distance and only
                                // the first conversion runs; dxf_hexagon does not read the X2 and
                                // Y2 it is given.
                                dxf_convertCoordinates_1(locHScale, locVScale, distance, yValue, 1.0f);
                                dxf_hexagon(sw, X1, Y1, X2, Y2, "XSEC", 0, hScale, vScale);
                                // Mid-panel horizontal text uses yOffset * fontSize as its height.
                                // The turned form starts 2.5 * yOffset above the centre, with its
                                // second point at 3.8 * yOffset.
                                if (xsecTextOrientation == 0)
                                    dxf_textAlignmentForXs(sw, X1, Y1, X1, Y1, letter, (yOffset * fontSize).ToString(), "0", "1", "2", "1");
                                else
                                    dxf_textAlignment_2ForXs(sw, X1, (float)(Y1 + 2.5 * yOffset), X1, (float)(Y1 + 3.8 * yOffset), letter, yOffset.ToString(), "90", "1", "2", "1");
                            }
                        }
                    }
                    // Stored on every pass, so unlabelled profiles carry the last labelled
                    // distance forward to the next comparison.
                    previousDistance = distance;

                }
                return true;
            }
            catch (Exception ex)
            {
                // The hexagon and text helpers run inside this try, so their exceptions also end
                // the method here with false.
                Program.ShowErrorMessage(ex, "createCrosssection");
                return false;
            }
        }

        /// <summary>
        /// Draws a pointed-top hexagon of radius 0.15 * hScale centred on (x1, y1) and fills it
        /// through dxf_polylineHatchForXs. It then writes the outline and a three-step leader
        /// ending at x2 as one line.
        /// </summary>
        public static void dxf_hexagon_left(StreamWriter sw, float x1, float y1, float x2, float y2,
            string layer, int color, float hScale, float vScale)
        {
            xyClass xy = new xyClass();
            List<xyClass> xyLine = new List<xyClass>();
            List<xyClass> xyHex = new List<xyClass>();

            float radius = (float)(0.15 * hScale);
            // 0.5235987755982984 radians is 30 degrees, so x is about 0.866 of the radius and y
            // exactly half. With hScale 100 the radius is 15, x about 12.99 and y 7.5.
            float x = (float)(Math.Cos(0.5235987755982984) * radius);
            float y = (float)(Math.Sin(0.5235987755982984) * radius);

            // The seven points run from the top vertex counter-clockwise through the left, bottom
            // and right vertices and back to the top, so the ring is closed.
            xy.x = x1;
            xy.y = y1 + radius;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1 - x;
            xy.y = y1 + y;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1 - x;
            xy.y = y1 - y;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1;
            xy.y = y1 - radius;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1 + x;
            xy.y = y1 - y;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1 + x;
            xy.y = y1 + y;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1;
            xy.y = y1 + radius;
            xyLine.Add(xy);
            xyHex.Add(xy);

            // The leader rises 0.05 * hScale from the top vertex, then runs to x2 while climbing
            // another y, then rises 0.05 * hScale more. With hScale 100 and y1 0, its points are
            // (x1, 20), (x2, 27.5) and (x2, 32.5).
            xy.x = x1;
            xy.y = (float)(y1 + radius + 0.05 * hScale);
            xyLine.Add(xy);

            xy.x = x2;
            xy.y = (float)(y1 + radius + 0.05 * hScale + y);
            xyLine.Add(xy);

            xy.x = x2;
            xy.y = (float)(y1 + radius + 0.1 * hScale + y);
            xyLine.Add(xy);

            // The fill goes first in colour 0, so the outline and leader, in the caller's colour,
            // are written after it.
            dxf_polylineHatchForXs(sw, layer, xyHex, 0);
            dxf_line(sw, xyLine, layer, color, "1", "");
        }
        /// <summary>
        /// This is the same hexagon as dxf_hexagon_left, but its leader is a single short stub of
        /// 0.05 * hScale straight up. x2 and y2 are not used.
        /// </summary>
        public static void dxf_hexagon(StreamWriter sw, float x1, float y1, float x2, float y2,
            string layer, int color, float hScale, float vScale)
        {
            // Radius and the 30-degree offsets match dxf_hexagon_left, so mid-panel and edge
            // markers are the same size.
            float radius = (float)(0.15 * hScale);
            float x = (float)(Math.Cos(0.5235987755982984) * radius);
            float y = (float)(Math.Sin(0.5235987755982984) * radius);

            xyClass xy = new xyClass();

            List<xyClass> xyLine = new List<xyClass>();
            List<xyClass> xyHex = new List<xyClass>();
            // This builds the same closed seven-point ring as the left variant; only xyLine gets
            // the extra point above the top vertex.
            xy.x = x1;
            xy.y = y1 + radius;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1 - x;
            xy.y = y1 + y;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1 - x;
            xy.y = y1 - y;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1;
            xy.y = y1 - radius;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1 + x;
            xy.y = y1 - y;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1 + x;
            xy.y = y1 + y;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1;
            xy.y = y1 + radius;
            xyLine.Add(xy);
            xyHex.Add(xy);

            xy.x = x1;
            xy.y = (float)(y1 + radius + 0.05 * hScale);
            xyLine.Add(xy);

            // The fill goes first in colour 0, then the outline and stub in the caller's colour.
            dxf_polylineHatchForXs(sw, layer, xyHex, 0);
            dxf_line(sw, xyLine, layer, color, "1", "");
        }
        /// <summary>
        /// Draws the line through each profile's cumDist and minChElev, clipped to the xMin to xMax
        /// window, and places ROCK symbols on it. It then draws one more line per
        /// Program.profileNameList entry that has a frequency. xMin and xMax here are class
        /// members, not parameters, so they must be set before this call.
        /// </summary>
        public static bool CreateProfiles(StreamWriter sw, float hScale, float vScale,
            float locHScale, float locVScale, int panelNo, List<profileClass> profileDataList, List<object> profileDataXYList)
        {
            try
            {
                profileClass profileNameList1, profileNameList2;
                float cumDist1, cumDist2, cumChElev1, cumChElev2;
                bool boolWrite = false;
                List<xyClass> xyLine = new List<xyClass>();
                xyClass xy = new xyClass();
                int color;
                string layer;
                int ctr;

                bool startRead = false;
                bool endRead = false;
                layer = "STREAM";
                color = 1;
                startRead = false;
                endRead = false;

                // Consecutive pairs are clipped with cumDist expected to rise along the list. With
                // xMin 100, xMax 200 and distances 50, 150 and 250, the first pair is cut at 100
                // and keeps 150. The second pair's start moves to 200 and its end is dropped,
                // giving points at 100, 150 and 200.
                for (ctr = 1; ctr < profileDataList.Count; ctr++)
                {
                    profileNameList1 = profileDataList[ctr - 1];
                    profileNameList2 = profileDataList[ctr];

                    cumDist1 = profileNameList1.cumDist;
                    cumChElev1 = profileNameList1.minChElev;
                    cumDist2 = profileNameList2.cumDist;
                    cumChElev2 = profileNameList2.minChElev;
                    boolWrite = false;

                    if (cumDist1 < xMin && cumDist2 < xMin)
                    {
                        boolWrite = false;
                    }
                    else if ((cumDist1 <= xMin) && cumDist2 >= xMin)
                    {
                        // A pair that crosses xMin starts at xMin instead, with its elevation from
                        // dxf_interpolate, and startRead marks that the line has begun.
                        cumChElev1 = dxf_interpolate(cumDist1, cumDist2, cumChElev1, cumChElev2, xMin);
                        cumDist1 = xMin;
                        boolWrite = true;
                        startRead = true;
                    }
                    else if ((cumDist1 <= xMax) && (cumDist2 >= xMax))
                    {
                        // For a pair crossing xMax, the start point is moved to xMax; the end
                        // point is kept only if it is inside the window, which here means equal to
                        // xMax.
                        cumChElev1 = dxf_interpolate(cumDist1, cumDist2, cumChElev1, cumChElev2, xMax);
                        cumDist1 = xMax;
                        boolWrite = true;
                        endRead = true;
                    }
                    else
                    {
                        // Neither window edge lies between this pair's ends. With distances 50,
                        // 250 and 300, the first pair took the xMin branch, so the 250 to 300 pair
                        // gives the end at xMax from those two points. A pair beyond xMax without
                        // that pending state stops the loop.
                        if (cumDist2 > xMax)
                        {
                            if (endRead == false && startRead == true)
                            {
                                cumChElev1 = dxf_interpolate(cumDist1, cumDist2, cumChElev1, cumChElev2, xMax);
                                cumDist1 = xMax;
                                boolWrite = true;
                                endRead = true;
                            }
                            else
                            {
                                boolWrite = false;
                                break;
                            }
                        }
                        else
                        {
                            boolWrite = true;
                        }
                    }

                    if (boolWrite == true)
                    {
                        // The start is converted and added unless Contains finds an equal point
                        // already in the list, so a start matching the previous end appears once.
                        dxf_convertCoordinates_1(locHScale, locVScale, cumDist1, cumChElev1, 1.0f);
                        xy.x = X1;
                        xy.y = Y1;
                        if (!xyLine.Contains(xy))
                            xyLine.Add(xy);

                        // The end is added only inside the window, so an end beyond xMax never
                        // joins the line.
                        if (cumDist2 >= xMin && cumDist2 <= xMax)
                        {
                            dxf_convertCoordinates_2(locHScale, locVScale, cumDist2, cumChElev2, 1.0f);
                            xy.x = X2;
                            xy.y = Y2;
                            if (!xyLine.Contains(xy))
                                xyLine.Add(xy);
                        }
                    }
                }
                // The line is written on STREAM in colour 1 even if no pair fell in the window.
                dxf_line(sw, xyLine, layer, color, "1", "");

                float rockStartPt = 0;
                bool rockDrawn = false;
                string style = "0";
                float textHeight = 0;
                float rockAngle = 0;

                // ROCK symbols sit on segments of the converted line, so the 0.6 * hScale and 0.5
                // * hScale lengths are measured in drawing units.
                if (xyLine.Count > 0)
                {
                    // The first search takes, from the start, the first segment at least 0.6 *
                    // hScale long whose start is at least 0.6 * hScale past the line's first
                    // point. With hScale 100 and points at x 0, 40, 120 and 300, it picks 120 to
                    // 300 and records 120 in rockStartPt.
                    for (int ctr1 = 1; ctr1 < xyLine.Count; ctr1++)
                    {
                        xy = xyLine[0];
                        xyClass xy1 = xyLine[ctr1 - 1];
                        xyClass xy2 = xyLine[ctr1];

                        if (((xy2.x - xy1.x) / hScale >= 0.6) && ((xy1.x - xy.x) / hScale >= 0.6))
                        {
                            rockStartPt = xy1.x;
                            rockAngle = dxf_degreeFromRadians(dxf_radiansFrom2pts(xy1.x, xy1.y, xy2.x, xy2.y));
                            X1 = xy1.x;
                            Y1 = xy1.y;
                            X2 = xy2.x;
                            Y2 = xy2.y;
                            // The symbol is inserted at the segment's angle in degrees with color
                            // still 1; X1 to Y2 are set to the segment's end points first.
                            dxf_insertSection(sw, 7, "ROCK", style, textHeight, color, 0.0f, 0.0f, rockAngle,
                                "ROCK", X1, Y1, 0.0f, X2, Y2, 0.0f, "", 0);
                            rockDrawn = true;
                            break;
                        }
                    }
                    // The second search always runs, backwards from the end, for a segment at
                    // least 0.6 * hScale long whose start is that far before the last point and
                    // differs from rockStartPt. In the example it rejects 120 to 300 and picks 40
                    // to 120. It stops at index 2, so the first segment is never tried here.
                    for (int ctr2 = xyLine.Count - 1; ctr2 > 1; ctr2--)
                    {
                        xy = xyLine[xyLine.Count - 1];
                        xyClass xy1 = xyLine[ctr2 - 1];
                        xyClass xy2 = xyLine[ctr2];

                        if (((xy2.x - xy1.x) / hScale >= 0.6) && ((xy.x - xy1.x) / hScale >= 0.6) && (rockStartPt != xy1.x))
                        {
                            rockAngle = dxf_degreeFromRadians(dxf_radiansFrom2pts(xy1.x, xy1.y, xy2.x, xy2.y));
                            X1 = xy1.x;
                            Y1 = xy1.y;
                            X2 = xy2.x;
                            Y2 = xy2.y;

                            dxf_insertSection(sw, 7, "ROCK", style, textHeight, color, 0.0f, 0.0f, rockAngle,
                                "ROCK", X1, Y1, 0.0f, X2, Y2, 0.0f, "", 0);
                            rockDrawn = true;
                            break;
                        }
                    }

                    // When neither search placed a symbol, the first segment at least 0.6 * hScale
                    // long is taken, nearest the start first.
                    if (rockDrawn == false)
                    {
                        for (int ctr3 = 1; ctr3 < xyLine.Count; ctr3++)
                        {
                            xyClass xy1 = xyLine[ctr3 - 1];
                            xyClass xy2 = xyLine[ctr3];

                            if (((xy2.x - xy1.x) / hScale >= 0.6))
                            {
                                rockAngle = dxf_degreeFromRadians(dxf_radiansFrom2pts(xy1.x, xy1.y, xy2.x, xy2.y));
                                X1 = xy1.x;
                                Y1 = xy1.y;
                                X2 = xy2.x;
                                Y2 = xy2.y;
                                dxf_insertSection(sw, 7, "ROCK", style, textHeight, color, 0.0f, 0.0f, rockAngle,
                                    "ROCK", X1, Y1, 0.0f, X2, Y2, 0.0f, "", 0);
                                rockDrawn = true;
                                break;
                            }
                        }
                    }

                    // The last resort looks for two consecutive segments spanning at least 0.5 *
                    // hScale whose slopes, in degrees via Math.Atan, differ by 2.5 or less. The
                    // symbol goes on the first of the two. The division is floating point, so a
                    // zero run gives an infinite or NaN ratio rather than an exception, and a NaN
                    // angle fails the test.
                    if (rockDrawn == false)
                    {
                        if (xyLine.Count >= 3)
                        {
                            for (int ctr4 = 2; ctr4 < xyLine.Count; ctr4++)
                            {
                                xyClass xy1 = xyLine[ctr4 - 2];
                                xyClass xy2 = xyLine[ctr4];

                                if ((xy2.x - xy1.x) / hScale >= 0.5)
                                {
                                    float degree1 = (float)(Math.Atan((xyLine[ctr4 - 1].y - xyLine[ctr4 - 2].y) / (xyLine[ctr4 - 1].x - xyLine[ctr4 - 2].x)) * 180 / 3.1415926535);
                                    float degree2 = (float)(Math.Atan((xyLine[ctr4].y - xyLine[ctr4 - 1].y) / (xyLine[ctr4].x - xyLine[ctr4 - 1].x)) * 180 / 3.1415926535);

                                    if (Math.Abs(degree1 - degree2) <= 2.5)
                                    {
                                        rockAngle = dxf_degreeFromRadians(dxf_radiansFrom2pts(xyLine[ctr4 - 2].x,
                                                xyLine[ctr4 - 2].y, xyLine[ctr4 - 1].x, xyLine[ctr4 - 1].y));
                                        X1 = xyLine[ctr4 - 2].x;
                                        Y1 = xyLine[ctr4 - 2].y;
                                        X2 = xyLine[ctr4 - 1].x;
                                        Y2 = xyLine[ctr4 - 1].y;
                                        dxf_insertSection(sw, 7, "ROCK", style, textHeight, color, 0.0f, 0.0f, rockAngle,
                                            "ROCK", X1, Y1, 0.0f, X2, Y2, 0.0f, "", 0);
                                        rockDrawn = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Each entry with a non-empty frequency adds a line on its layerName, coloured by
                // layerColor, or 1 when that is empty. A non-numeric layerColor makes
                // Convert.ToInt32 throw, which ends the method through the outer catch.
                for (int ctr5 = 0; ctr5 < Program.profileNameList.Count; ctr5++)  //For each frequency
                {
                    ProfileNameClass profileName = Program.profileNameList[ctr5];
                    if (profileName.frequency != "")
                    {
                        layer = profileName.layerName;
                        if (profileName.layerColor != "")
                            color = Convert.ToInt32(profileName.layerColor);
                        else
                            color = 1;
                        // This loop only writes matching frequencies and colours to the console;
                        // color is not changed.
                        for (int ctr1 = 0; ctr1 < Program.frequencyList.Count; ctr1++)
                        {
                            if (Program.frequencyList[ctr1].Frequency == profileName.frequency)
                            {
                                Console.WriteLine($"{profileName.frequency}, {color}, {Program.frequencyList[ctr1].Color}");
                            }
                        }

                        // An item that is null or not a List<xyClass> yields null through as. The
                        // method then returns false at once, skipping any later entries, and lines
                        // already written stay in the stream.
                        List<xyClass> profileData = profileDataXYList[profileName.profileNo] as List<xyClass>;
                        xyLine = new List<xyClass>();
                        startRead = false;
                        endRead = false;
                        if (profileData == null)
                        {
                            Console.WriteLine("No data");
                            return false;
                        }
                        else
                        {
                            try
                            {
                                // This repeats the first clipping walk with two differences. A
                                // pair crossing xMax moves its end to xMax and sets endRead, so
                                // the next pass breaks. Both ends of each kept pair are added.
                                // With xMin 100, xMax 200 and points at 150 and 250, the line ends
                                // at 200.
                                for (ctr = 1; ctr < profileData.Count; ctr++)
                                {
                                    if (endRead)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        xyClass profileDataList1 = profileData[ctr - 1];
                                        xyClass profileDataList2 = profileData[ctr];

                                        cumDist1 = profileDataList1.x;
                                        cumDist2 = profileDataList2.x;
                                        cumChElev1 = profileDataList1.y;
                                        cumChElev2 = profileDataList2.y;
                                        boolWrite = false;

                                        if (cumDist2 < xMin && cumDist1 < xMin)
                                        {
                                            boolWrite = false;
                                        }
                                        else if ((cumDist1 <= xMin) && cumDist2 >= xMin)
                                        {
                                            cumChElev1 = dxf_interpolate(cumDist1, cumDist2, cumChElev1, cumChElev2, xMin);
                                            cumDist1 = xMin;
                                            boolWrite = true;
                                            startRead = true;
                                        }
                                        else if ((cumDist1 <= xMax) && (cumDist2 >= xMax))
                                        {
                                            cumChElev2 = dxf_interpolate(cumDist1, cumDist2, cumChElev1, cumChElev2, xMax);
                                            cumDist2 = xMax;
                                            boolWrite = true;
                                            endRead = true;
                                        }
                                        else
                                        {
                                            if (cumDist2 > xMax)
                                            {
                                                // Only a line begun at xMin and not yet ended gets
                                                // here; its end is computed at xMax from this pair.
                                                if (endRead == false && startRead == true)
                                                {
                                                    cumChElev2 = dxf_interpolate(cumDist1, cumDist2, cumChElev1, cumChElev2, xMax);
                                                    cumDist2 = xMax;
                                                    boolWrite = true;
                                                    endRead = true;
                                                }
                                                else
                                                {
                                                    boolWrite = false;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                boolWrite = true;
                                            }
                                        }

                                        if (boolWrite == true)
                                        {
                                            dxf_convertCoordinates_1(locHScale, locVScale, cumDist1, cumChElev1, 1.0f);
                                            xy.x = X1;
                                            xy.y = Y1;
                                            if (!xyLine.Contains(xy))
                                                xyLine.Add(xy);

                                            dxf_convertCoordinates_2(locHScale, locVScale, cumDist2, cumChElev2, 1.0f);
                                            xy.x = X2;
                                            xy.y = Y2;
                                            if (!xyLine.Contains(xy))
                                                xyLine.Add(xy);
                                        }
                                    }
                                }

                                // The fourth dxf_line argument, "1" for the other lines, becomes
                                // 0.8 for WS500, WS100 and WS50 and 0.3 for WS25 and WS10, matched
                                // without case; any other layer keeps "1".
                                string newLt = "1";
                                switch ((layer).ToUpper())
                                {
                                    case "WS500":
                                        newLt = "0.8";
                                        break;
                                    case "WS100":
                                        newLt = "0.8";
                                        break;
                                    case "WS50":
                                        newLt = "0.8";
                                        break;
                                    case "WS25":
                                        newLt = "0.3";
                                        break;
                                    case "WS10":
                                        newLt = "0.3";
                                        break;
                                }
                                dxf_line(sw, xyLine, layer, color, newLt, "");
                            }
                            catch (NullReferenceException)
                            {
                                // A NullReferenceException from the walk or from dxf_line, such as
                                // a null point in profileData, returns false here without the
                                // outer error message.
                                Console.WriteLine("No data in List");
                                return false;
                            }
                        }
                    }
                }
                // True once every entry with a frequency had data; an empty profileNameList also
                // returns true.
                return true;
            }
            catch (Exception ex)
            {
                // Index errors, such as a profileNo beyond profileDataXYList, and colour
                // conversion errors end up here.
                Program.ShowErrorMessage(ex, "createProfiles");
                return false;
            }
        }
    }
}
