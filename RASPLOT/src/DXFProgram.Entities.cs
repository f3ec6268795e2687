/*
 * Writes drawing entities as DXF text, in which every item is a group-code line followed by a
 * value line, to a caller-supplied StreamWriter. It also converts plotting coordinates and formats
 * station numbers. The entity writers emit self-contained entities: old-style POLYLINE with VERTEX
 * and SEQEND, LWPOLYLINE, optionally followed by a solid HATCH of the same outline, TEXT, LINE and
 * INSERT. dxf_insertSection instead emits single pieces that callers must put together in the
 * right order, such as a POLYLINE header that needs a later SEQEND, or ENDSEC plus EOF as the very
 * last write. The two coordinate converters do not return a point: they read the class's shared
 * hScale, vScale, xMin, yMin, xMinOs and yMinOs, and they store their result in the shared X1/Y1
 * and X2/Y2. dxf_convertCoordinates_2 can also move the X1/Y1 point, so it belongs after
 * dxf_convertCoordinates_1.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

namespace RASPLOT
{
    public partial class DXFProgram
    {
        //-----------------------------------------------------------------------------
        public static string dxf_numberToStation(float number, int decimalNo)
        {
            // Builds a station string in two parts: the whole part gets zero padding relative to
            // 10^decimalNo, and the fraction and the sign are added at the shared end label.
            string newText = "";
            float decimalPart = 0, newNumber;
            // The input first goes through dxf_convertDecimalNumber with 2. The fraction is split
            // off the result, so newNumber holds only the whole part, e.g. 1250.25 gives a
            // fraction of 0.25 and a newNumber of 1250.
            float newNumber1 = dxf_convertDecimalNumber(number, 2);
            float fraction = (float)(newNumber1 - Math.Truncate(newNumber1));
            fraction = dxf_convertDecimalNumber(fraction, 2);
            newNumber = newNumber1 - fraction;
            string fractionText = "";
            // A zero fraction adds nothing. Otherwise the fraction's absolute value is appended as
            // its own ToString text, because the sign is handled once from newNumber1 at the end.
            if (fraction == 0)
                fractionText = "";
            else
            {
                fractionText = Math.Abs(fraction).ToString().Trim();
            }
            // Values from 0 to below 10^decimalNo get a leading zero, e.g. 50 becomes "050".
            if (newNumber >= 0 && newNumber < Math.Pow(10, decimalNo))
                newText = "0" + newNumber.ToString();
            else if (newNumber >= Math.Pow(10, decimalNo))
            {
                // decimalPart is the remainder below 10^decimalNo, e.g. 1250 % 1000 = 250 for
                // decimalNo 3. It is zero for exact multiples.
                decimalPart = (float)(newNumber % Math.Pow(10, decimalNo));
                // Pads a remainder that is one digit short: with decimalNo 3, 1050 has remainder
                // 50, and 3 - 2 = 1, so the text is "1" + "0" + "50" = "1050".
                if (decimalPart != 0)
                    if (decimalNo - (newNumber % Math.Pow(10, decimalNo)).ToString().Trim().Length == 1)
                    {
                        newText = ((int)(newNumber / Math.Pow(10, decimalNo))).ToString().Trim() + "0" + (newNumber % Math.Pow(10, decimalNo)).ToString().Trim();
                        goto end;
                    }
                // Pads a remainder that is two digits short: 1005 has remainder 5, and 3 - 1 = 2,
                // so the text is "1" + "00" + "5".
                if (decimalPart != 0)
                    if (decimalNo - (newNumber % Math.Pow(10, decimalNo)).ToString().Trim().Length == 2)
                    {
                        newText = ((int)(newNumber / Math.Pow(10, decimalNo))).ToString().Trim() + "00" + (newNumber % Math.Pow(10, decimalNo)).ToString().Trim();
                        goto end;
                    }
                // A full-width remainder is joined as it is (1250 gives "1" + "250"). A zero
                // remainder gets "000" when decimalNo is 3 and "00" for any other decimalNo, e.g.
                // 300 with decimalNo 2 gives "3" + "00".
                if (decimalPart != 0)
                    newText = ((int)(newNumber / Math.Pow(10, decimalNo))).ToString().Trim() + (newNumber % Math.Pow(10, decimalNo)).ToString().Trim();
                else if (decimalNo == 3)
                    newText = ((int)(newNumber / Math.Pow(10, decimalNo))).ToString().Trim() + "000";
                else
                    newText = ((int)(newNumber / Math.Pow(10, decimalNo))).ToString().Trim() + "00";
            }
            else if (newNumber < 0 && newNumber > -1 * Math.Pow(10, decimalNo))
                newText = "0" + Math.Abs(newNumber).ToString().Trim();
            else if (newNumber <= -1 * Math.Pow(10, decimalNo))
            {
                // Negative values at or below -10^decimalNo are written as absolute values; the
                // sign is added once at the end.
                decimalPart = (float)(newNumber % Math.Pow(10, decimalNo));
                // Both parts are written without sign: -1250 gives "1" + "250", and the "-" added
                // at the end makes "-1250".
                if (decimalPart != 0)
                    newText = Math.Abs((int)(newNumber / Math.Pow(10, decimalNo))).ToString().Trim() + Math.Abs(newNumber % Math.Pow(10, decimalNo)).ToString().Trim();
                else if (decimalNo == 3)
                    newText = Math.Abs((int)(newNumber / Math.Pow(10, decimalNo))).ToString().Trim() + "000";
                else
                    newText = Math.Abs((int)(newNumber / Math.Pow(10, decimalNo))).ToString().Trim() + "00";
            }
        // Both goto jumps land here, so the padded forms still get the fraction and sign steps.
        end:
            if (fractionText != "")
                newText = newText + fractionText;
            // The sign comes from newNumber1, not newNumber, so a value whose whole part is zero
            // but which is below zero still gets a leading minus.
            if (newNumber1 < 0)
                newText = "-" + newText;
            return newText;
        }
        //---------------------------------------------------------------------------
        public static bool dxf_line(StreamWriter sw, List<xyClass> xyDataList, string layer, int color, string lineScale, string penWidth)
        {
            // Writes an old-style POLYLINE: a header, one VERTEX entity per point, then SEQEND. An
            // empty list writes nothing and still returns true.
            if (xyDataList.Count > 0)
            {
                sw.WriteLine("  0");
                sw.WriteLine("POLYLINE");
                sw.WriteLine("  8");
                sw.WriteLine(layer);
                // Group 66 set to 1 tells readers that VERTEX entities follow, up to a SEQEND.
                sw.WriteLine(" 66");
                sw.WriteLine("  1");
                sw.WriteLine(" 62");
                sw.WriteLine(color.ToString());
                sw.WriteLine(" 48");
                sw.WriteLine(lineScale);
                // Width group 43 is written only when penWidth is non-empty.
                if (penWidth != "")
                {
                    sw.WriteLine(" 43");
                    sw.WriteLine(penWidth);
                }
                // In DXF, polyline flag 128 asks for the linetype pattern to run continuously
                // around the vertices.
                sw.WriteLine(" 70");
                sw.WriteLine(" 128");

                // The "###########.0000" format always gives four decimals and drops a leading
                // zero, e.g. 0.5 becomes ".5000" and -0.25 becomes "-.2500". Z is always written
                // as 0.
                foreach (xyClass xyData in xyDataList)
                {
                    sw.WriteLine("  0");
                    sw.WriteLine("VERTEX");
                    sw.WriteLine("  8");
                    sw.WriteLine(layer);
                    sw.WriteLine(" 10");
                    sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine(" 20");
                    sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine(" 30");
                    sw.WriteLine("  0");
                }
                // The last point is written a second time as an extra VERTEX, so an n-point list
                // produces n+1 vertices. The Count check above guarantees that index Count-1
                // exists.
                sw.WriteLine("  0");
                sw.WriteLine("VERTEX");
                sw.WriteLine("  8");
                sw.WriteLine(layer);
                sw.WriteLine(" 10");
                sw.WriteLine(xyDataList[xyDataList.Count - 1].x.ToString("###########.0000", CultureInfo.InvariantCulture));
                sw.WriteLine(" 20");
                sw.WriteLine(xyDataList[xyDataList.Count - 1].y.ToString("###########.0000", CultureInfo.InvariantCulture));
                sw.WriteLine(" 30");
                sw.WriteLine("  0");
                // SEQEND ends the vertex sequence that group 66 opened. It carries the same layer.
                sw.WriteLine("  0");
                sw.WriteLine("SEQEND");
                sw.WriteLine("  8");
                sw.WriteLine(layer);
            }
            return true;
        }
        //-----------------------------------------------------------------------------
        public static bool dxf_polyline(StreamWriter sw, List<xyClass> xyDataList, string layer, int color, string lineScale, string hatchType, string penWidth)
        {
            // Writes a lightweight LWPOLYLINE, whose vertices sit inline as 10/20 pairs with no
            // VERTEX entities. When hatchType is set, it also writes a HATCH filling the same
            // outline.
            sw.WriteLine(" 0");
            sw.WriteLine("LWPOLYLINE");
            sw.WriteLine("100");
            sw.WriteLine("AcDbEntity");
            sw.WriteLine(" 8");
            sw.WriteLine(layer);
            sw.WriteLine(" 62");
            sw.WriteLine(color.ToString());
            sw.WriteLine("100");
            sw.WriteLine("AcDb2dPolyline");
            // The vertex-count group 90 is written as the fixed value 5 whatever the list length.
            // Group 43 is the constant width, taken from penWidth as given, and group 38 is the
            // elevation, 0.
            sw.WriteLine("  90");
            sw.WriteLine("5");
            sw.WriteLine("  43");
            sw.WriteLine(penWidth);
            sw.WriteLine("  38");
            sw.WriteLine("0");
            // Points are written in list order. A non-empty hatchType also appends the first point
            // below, which closes the outline.
            foreach (xyClass xyData in xyDataList)
            {
                sw.WriteLine("  10");
                sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                sw.WriteLine("  20");
                sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
            }

            // The hatch path reads xyDataList[0], so the list must hold at least one point here,
            // or an ArgumentOutOfRangeException is thrown.
            if (hatchType != "")
            {
                sw.WriteLine("  10");
                sw.WriteLine(xyDataList[0].x.ToString("###########.0000", CultureInfo.InvariantCulture));
                sw.WriteLine("  20");
                sw.WriteLine(xyDataList[0].y.ToString("###########.0000", CultureInfo.InvariantCulture));
                // The HATCH entity starts here, on the same layer and color, with linetype
                // Continuous.
                sw.WriteLine("  0");
                sw.WriteLine("HATCH");
                sw.WriteLine("  100");
                sw.WriteLine("AcDbEntity");
                sw.WriteLine("  8");
                sw.WriteLine(layer);
                sw.WriteLine("  6");
                sw.WriteLine("Continuous");
                sw.WriteLine("  62");
                sw.WriteLine(color.ToString());
                sw.WriteLine("  100");
                sw.WriteLine("AcDbHatch");
                // The elevation point is 0,0,0 and the extrusion direction (210/220/230) is 0,0,1,
                // which is the plain XY plane.
                sw.WriteLine("  10");
                sw.WriteLine("0");
                sw.WriteLine("  20");
                sw.WriteLine("0");
                sw.WriteLine("  30");
                sw.WriteLine("0");
                sw.WriteLine("  210");
                sw.WriteLine("0");
                sw.WriteLine("  220");
                sw.WriteLine("0");
                sw.WriteLine("  230");
                sw.WriteLine("1");
                // hatchType is the pattern name. 70=1 is the solid-fill flag, 71=1 makes it
                // associative, 91=1 means one boundary path, 92=2 marks a polyline path, 72=0
                // means no bulges, 73=1 means closed, and 93 gives the vertex count as a fixed 3.
                sw.WriteLine("  2");
                sw.WriteLine(hatchType);
                sw.WriteLine("  70");
                sw.WriteLine("1");
                sw.WriteLine("  71");
                sw.WriteLine("1");
                sw.WriteLine("  91");
                sw.WriteLine("1");
                sw.WriteLine("  92");
                sw.WriteLine("2");
                sw.WriteLine("  72");
                sw.WriteLine("0");
                sw.WriteLine("  73");
                sw.WriteLine("1");
                sw.WriteLine("  93");
                sw.WriteLine("3");

                int i;
                // The boundary takes every point but the last, e.g. a 5-point list writes indices
                // 0 to 3. A one-point list writes no boundary vertices.
                for (i = 0; i < xyDataList.Count - 1; i++)
                {
                    xyClass xyData = xyDataList[i];
                    sw.WriteLine("  10");
                    sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine("  20");
                    sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
                }
                sw.WriteLine("  99");
                sw.WriteLine("1");
                // 75=0 sets the hatch style, 76=1 marks a predefined pattern type, and 98=1 means
                // a single seed point, written as 0,0.
                sw.WriteLine("  75");
                sw.WriteLine("0");
                sw.WriteLine("  76");
                sw.WriteLine("1");
                sw.WriteLine("  98");
                sw.WriteLine("1");
                sw.WriteLine("  10");
                sw.WriteLine("0");
                sw.WriteLine("  20");
                sw.WriteLine("0");
                // Group 1001 opens extended data under the application name VD_TEMPHATCH, and 1000
                // adds a string value to it.
                sw.WriteLine("  1001");
                sw.WriteLine("VD_TEMPHATCH");
                sw.WriteLine("  1000");
                sw.WriteLine("VD_TEMPHATCH");
            }
            return true;
        }
        //-----------------------------------------------------------------------------
        public static bool dxf_backwater(StreamWriter sw, string layer, int color, string lineScale, string hatchType, string penWidth, List<xyClass> xyDataList1, List<xyClass> xyDataList2, List<xyClass> xyDataList3, string backwaterText, List<xyClass> verticalLineList, float textHeight, int placement)
        {
            // Always draws the outline from xyDataList1 with penWidth. placement then picks which
            // side shapes are added: 0 adds both, 1 adds xyDataList2 with the first vertical
            // segment, and 2 adds xyDataList3 with the second segment. Any other value adds
            // neither side.
            sw.WriteLine(" 0");
            sw.WriteLine("LWPOLYLINE");
            sw.WriteLine("100");
            sw.WriteLine("AcDbEntity");
            sw.WriteLine(" 8");
            sw.WriteLine(layer);
            sw.WriteLine(" 62");
            sw.WriteLine(color.ToString());
            sw.WriteLine("100");
            sw.WriteLine("AcDb2dPolyline");
            sw.WriteLine("  90");
            sw.WriteLine("5");
            sw.WriteLine("  43");
            sw.WriteLine(penWidth);
            sw.WriteLine("  38");
            sw.WriteLine("0");
            foreach (xyClass xyData in xyDataList1)
            {
                sw.WriteLine("  10");
                sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                sw.WriteLine("  20");
                sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
            }
            // The xyDataList2 outline has width 1. Its optional hatch uses the same layout as in
            // dxf_polyline.
            if (placement == 0 || placement == 1)
            {
                sw.WriteLine(" 0");
                sw.WriteLine("LWPOLYLINE");
                sw.WriteLine("100");
                sw.WriteLine("AcDbEntity");
                sw.WriteLine(" 8");
                sw.WriteLine(layer);
                sw.WriteLine(" 62");
                sw.WriteLine(color.ToString());
                sw.WriteLine("100");
                sw.WriteLine("AcDb2dPolyline");
                sw.WriteLine("  90");
                sw.WriteLine("5");
                sw.WriteLine("  43");
                sw.WriteLine("1");
                sw.WriteLine("  38");
                sw.WriteLine("0");
                foreach (xyClass xyData in xyDataList2)
                {
                    sw.WriteLine("  10");
                    sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine("  20");
                    sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
                }

                // When hatching, xyDataList2 must be non-empty, because its first point closes the
                // outline.
                if (hatchType != "")
                {
                    sw.WriteLine("  10");
                    sw.WriteLine(xyDataList2[0].x.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine("  20");
                    sw.WriteLine(xyDataList2[0].y.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine("  0");
                    sw.WriteLine("HATCH");
                    sw.WriteLine("  100");
                    sw.WriteLine("AcDbEntity");
                    sw.WriteLine("  8");
                    sw.WriteLine(layer);
                    sw.WriteLine("  6");
                    sw.WriteLine("Continuous");
                    sw.WriteLine("  62");
                    sw.WriteLine(color.ToString());
                    sw.WriteLine("  100");
                    sw.WriteLine("AcDbHatch");
                    sw.WriteLine("  10");
                    sw.WriteLine("0");
                    sw.WriteLine("  20");
                    sw.WriteLine("0");
                    sw.WriteLine("  30");
                    sw.WriteLine("0");
                    sw.WriteLine("  210");
                    sw.WriteLine("0");
                    sw.WriteLine("  220");
                    sw.WriteLine("0");
                    sw.WriteLine("  230");
                    sw.WriteLine("1");
                    sw.WriteLine("  2");
                    sw.WriteLine(hatchType);
                    sw.WriteLine("  70");
                    sw.WriteLine("1");
                    sw.WriteLine("  71");
                    sw.WriteLine("1");
                    sw.WriteLine("  91");
                    sw.WriteLine("1");
                    sw.WriteLine("  92");
                    sw.WriteLine("2");
                    sw.WriteLine("  72");
                    sw.WriteLine("0");
                    sw.WriteLine("  73");
                    sw.WriteLine("1");
                    sw.WriteLine("  93");
                    sw.WriteLine("3");

                    int i;
                    for (i = 0; i < xyDataList2.Count - 1; i++)
                    {
                        xyClass xyData = xyDataList2[i];
                        sw.WriteLine("  10");
                        sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                        sw.WriteLine("  20");
                        sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
                    }
                    sw.WriteLine("  99");
                    sw.WriteLine("1");
                    sw.WriteLine("  75");
                    sw.WriteLine("0");
                    sw.WriteLine("  76");
                    sw.WriteLine("1");
                    sw.WriteLine("  98");
                    sw.WriteLine("1");
                    sw.WriteLine("  10");
                    sw.WriteLine("0");
                    sw.WriteLine("  20");
                    sw.WriteLine("0");
                    sw.WriteLine("  1001");
                    sw.WriteLine("VD_TEMPHATCH");
                    sw.WriteLine("  1000");
                    sw.WriteLine("VD_TEMPHATCH");
                }
            }


            // The xyDataList3 outline has width 0 and an optional hatch. Hatching needs
            // xyDataList3 to have at least one point.
            if (placement == 0 || placement == 2)
            {
                sw.WriteLine(" 0");
                sw.WriteLine("LWPOLYLINE");
                sw.WriteLine("100");
                sw.WriteLine("AcDbEntity");
                sw.WriteLine(" 8");
                sw.WriteLine(layer);
                sw.WriteLine(" 62");
                sw.WriteLine(color.ToString());
                sw.WriteLine("100");
                sw.WriteLine("AcDb2dPolyline");
                sw.WriteLine("  90");
                sw.WriteLine("5");
                sw.WriteLine("  43");
                sw.WriteLine("0");
                sw.WriteLine("  38");
                sw.WriteLine("0");
                foreach (xyClass xyData in xyDataList3)
                {
                    sw.WriteLine("  10");
                    sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine("  20");
                    sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
                }

                if (hatchType != "")
                {
                    sw.WriteLine("  10");
                    sw.WriteLine(xyDataList3[0].x.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine("  20");
                    sw.WriteLine(xyDataList3[0].y.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine("  0");
                    sw.WriteLine("HATCH");
                    sw.WriteLine("  100");
                    sw.WriteLine("AcDbEntity");
                    sw.WriteLine("  8");
                    sw.WriteLine(layer);
                    sw.WriteLine("  6");
                    sw.WriteLine("Continuous");
                    sw.WriteLine("  62");
                    sw.WriteLine(color.ToString());
                    sw.WriteLine("  100");
                    sw.WriteLine("AcDbHatch");
                    sw.WriteLine("  10");
                    sw.WriteLine("0");
                    sw.WriteLine("  20");
                    sw.WriteLine("0");
                    sw.WriteLine("  30");
                    sw.WriteLine("0");
                    sw.WriteLine("  210");
                    sw.WriteLine("0");
                    sw.WriteLine("  220");
                    sw.WriteLine("0");
                    sw.WriteLine("  230");
                    sw.WriteLine("1");
                    sw.WriteLine("  2");
                    sw.WriteLine(hatchType);
                    sw.WriteLine("  70");
                    sw.WriteLine("1");
                    sw.WriteLine("  71");
                    sw.WriteLine("1");
                    sw.WriteLine("  91");
                    sw.WriteLine("1");
                    sw.WriteLine("  92");
                    sw.WriteLine("2");
                    sw.WriteLine("  72");
                    sw.WriteLine("0");
                    sw.WriteLine("  73");
                    sw.WriteLine("1");
                    sw.WriteLine("  93");
                    sw.WriteLine("3");

                    int i;
                    for (i = 0; i < xyDataList3.Count - 1; i++)
                    {
                        xyClass xyData = xyDataList3[i];
                        sw.WriteLine("  10");
                        sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                        sw.WriteLine("  20");
                        sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
                    }
                    sw.WriteLine("  99");
                    sw.WriteLine("1");
                    sw.WriteLine("  75");
                    sw.WriteLine("0");
                    sw.WriteLine("  76");
                    sw.WriteLine("1");
                    sw.WriteLine("  98");
                    sw.WriteLine("1");
                    sw.WriteLine("  10");
                    sw.WriteLine("0");
                    sw.WriteLine("  20");
                    sw.WriteLine("0");
                    sw.WriteLine("  1001");
                    sw.WriteLine("VD_TEMPHATCH");
                    sw.WriteLine("  1000");
                    sw.WriteLine("VD_TEMPHATCH");
                }
            }

            // verticalLineList is split by position: its first two points form one width-2
            // polyline, and its third point onward form the other. With four points, indices 0 and
            // 1 go to side 1 and indices 2 and 3 go to side 2.
            int pointCount = 0;
            if (placement == 0 || placement == 1)
            {
                sw.WriteLine(" 0");
                sw.WriteLine("LWPOLYLINE");
                sw.WriteLine("100");
                sw.WriteLine("AcDbEntity");
                sw.WriteLine(" 8");
                sw.WriteLine(layer);
                sw.WriteLine(" 62");
                sw.WriteLine(color.ToString());
                sw.WriteLine("100");
                sw.WriteLine("AcDb2dPolyline");
                sw.WriteLine("  90");
                sw.WriteLine("5");
                sw.WriteLine("  43");
                sw.WriteLine("2");
                sw.WriteLine("  38");
                sw.WriteLine("0");
                pointCount = 0;
                // pointCount counts every item visited. The loop walks the whole list even though
                // only the first two points are written.
                foreach (xyClass xyData in verticalLineList)
                {
                    pointCount += 1;
                    if (pointCount <= 2)
                    {
                        sw.WriteLine("  10");
                        sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                        sw.WriteLine("  20");
                        sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
                    }
                }
            }
            if (placement == 0 || placement == 2)
            {
                sw.WriteLine(" 0");
                sw.WriteLine("LWPOLYLINE");
                sw.WriteLine("100");
                sw.WriteLine("AcDbEntity");
                sw.WriteLine(" 8");
                sw.WriteLine(layer);
                sw.WriteLine(" 62");
                sw.WriteLine(color.ToString());
                sw.WriteLine("100");
                sw.WriteLine("AcDb2dPolyline");
                sw.WriteLine("  90");
                sw.WriteLine("5");
                sw.WriteLine("  43");
                sw.WriteLine("2");
                sw.WriteLine("  38");
                sw.WriteLine("0");
                // pointCount is reset so that this pass can pick out the third point onward.
                pointCount = 0;
                foreach (xyClass xyData in verticalLineList)
                {
                    pointCount += 1;
                    if (pointCount >= 3)
                    {
                        sw.WriteLine("  10");
                        sw.WriteLine(xyData.x.ToString("###########.0000", CultureInfo.InvariantCulture));
                        sw.WriteLine("  20");
                        sw.WriteLine(xyData.y.ToString("###########.0000", CultureInfo.InvariantCulture));
                    }
                }
            }

            // The label is anchored at the first point of xyDataList1, with its second point at
            // the same y and at x midway between the first two points: x values 100 and 300 give
            // 200. xyDataList1 therefore needs at least two points whenever backwaterText is
            // non-empty.
            if (backwaterText != "")
                dxf_textAlignmentLegend(sw, xyDataList1[0].x, xyDataList1[0].y, xyDataList1[0].x + (xyDataList1[1].x - xyDataList1[0].x) / 2, xyDataList1[0].y, backwaterText, textHeight.ToString(), "0", "0", "1");

            return true;
        }
        //---------------------------------------------------------------------------
        public static bool dxf_insertSection(StreamWriter sw, int type, string layer, string style, float textHeight, int color,
                    float textSlantAngle, float size, float textAngle, string symbol, float X1, float Y1, float Z1, float X2, float Y2, float Z2, string label, int rightSide)
        {
            // The block scale defaults to the shared hScale, and a positive size replaces it. The
            // switch compares type's string form, so -2 matches the "-2" case. A type with no case
            // writes nothing, and the method always returns true.
            string blockScale;
            blockScale = hScale.ToString(CultureInfo.InvariantCulture);
            if (size > 0)
                blockScale = size.ToString(CultureInfo.InvariantCulture);

            switch (type.ToString())
            {
                // Type 0 closes the current section and ends the file, so no further writes may
                // follow it.
                case "0":
                    sw.WriteLine("  0");
                    sw.WriteLine("ENDSEC");
                    sw.WriteLine("  0");
                    sw.WriteLine("EOF");
                    break;
                case "2":
                    // Type 2 writes a TEXT entity at X1,Y1. Heights and angles use invariant
                    // culture, so 2.5 is always written as "2.5".
                    dxf_basic(sw, "TEXT", layer, "", X1, Y1);
                    sw.WriteLine(" 40");
                    sw.WriteLine(textHeight.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine("  1");
                    sw.WriteLine(label);
                    if (textAngle != 0)
                    {
                        sw.WriteLine(" 50");
                        sw.WriteLine(textAngle.ToString(CultureInfo.InvariantCulture));
                    }
                    // The color group is written as 0, which DXF reads as BYBLOCK.
                    sw.WriteLine(" 62");
                    sw.WriteLine("0");
                    if (textSlantAngle != 0)
                    {
                        sw.WriteLine(" 51");
                        sw.WriteLine(textSlantAngle.ToString(CultureInfo.InvariantCulture));
                    }
                    // When rightSide is 1, group 72=2 right-justifies the text. DXF positions
                    // justified text by the alignment point in 11/21, which is set to the same
                    // X1,Y1.
                    if (rightSide != 1)
                        break;
                    sw.WriteLine(" 72");
                    sw.WriteLine("  2");
                    sw.WriteLine(" 11");
                    sw.WriteLine(X1.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine(" 21");
                    sw.WriteLine(Y1.ToString("###########.0000", CultureInfo.InvariantCulture));
                    break;
                // Type -2 writes only the justification and alignment groups with no entity
                // header, so it adds to whatever entity the caller wrote just before.
                case "-2":
                    sw.WriteLine(" 72");
                    sw.WriteLine("  2");
                    sw.WriteLine(" 11");
                    sw.WriteLine(X1.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine(" 21");
                    sw.WriteLine(Y1.ToString("###########.0000", CultureInfo.InvariantCulture));
                    break;
                case "3":
                    // Type 3 writes a LINE from X1,Y1 to X2,Y2. The end Z (group 31) is written
                    // only when it is non-zero.
                    dxf_basic(sw, "LINE", layer, "", X1, Y1);
                    sw.WriteLine(" 11");
                    sw.WriteLine(X2.ToString("###########.0000", CultureInfo.InvariantCulture));
                    sw.WriteLine(" 21");
                    sw.WriteLine(Y2.ToString("###########.0000", CultureInfo.InvariantCulture));
                    if (Z2 != 0)
                    {
                        sw.WriteLine(" 31");
                        sw.WriteLine(Z2.ToString("###########.0000", CultureInfo.InvariantCulture));
                    }
                    sw.WriteLine(" 62");
                    sw.WriteLine(color.ToString());
                    break;
                // Type 4 writes only a POLYLINE header with the vertices-follow flag. The caller
                // must write the VERTEX entities and then type 6, the SEQEND, to close it.
                case "4":
                    sw.WriteLine("  0");
                    sw.WriteLine("POLYLINE");
                    sw.WriteLine("  8");
                    sw.WriteLine(layer);
                    sw.WriteLine(" 66");
                    sw.WriteLine("  1");
                    break;
                case "6":
                    sw.WriteLine("  0");
                    sw.WriteLine("SEQEND");
                    sw.WriteLine("  8");
                    sw.WriteLine(layer);
                    break;
                // Type 7 inserts the block named by symbol at X1,Y1 with blockScale on X, Y and Z,
                // which keeps the block's proportions. Rotation group 50 comes from textAngle when
                // it is non-zero.
                case "7":
                    dxf_basic(sw, "INSERT", layer, symbol, X1, Y1);
                    sw.WriteLine(" 62");
                    sw.WriteLine(color.ToString());
                    sw.WriteLine(" 41");
                    sw.WriteLine(blockScale);
                    sw.WriteLine(" 42");
                    sw.WriteLine(blockScale);
                    sw.WriteLine(" 43");
                    sw.WriteLine(blockScale);
                    if (textAngle != 0)
                    {
                        sw.WriteLine(" 50");
                        sw.WriteLine(textAngle.ToString(CultureInfo.InvariantCulture));
                    }
                    break;
            }
            return true;
        }
        //---------------------------------------------------------------------------
        public static void dxf_basic(StreamWriter sw, string cmd,
                        string layer, string symbol, float X1, float Y1)
        {
            // Writes the header every entity shares: type, layer, an optional block name (group 2,
            // used for INSERT) and the insertion point. Callers append the entity's other groups
            // right after it.
            sw.WriteLine("  0");
            sw.WriteLine(cmd);
            sw.WriteLine("  8");
            sw.WriteLine(layer);
            if (symbol != "")
            {
                sw.WriteLine("  2");
                sw.WriteLine(symbol);
            }
            sw.WriteLine(" 10");
            sw.WriteLine(X1.ToString("###########.0000", CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(Y1.ToString("###########.0000", CultureInfo.InvariantCulture));
        }
        //---------------------------------------------------------------------------
        public static bool dxf_convertCoordinates_1(float locHScale, float locVScale, float xOld, float yOld, float HV)
        {
            // Works on a single point and stores the result in the shared X1/Y1, not in a return
            // value. The return value only reports whether the try block finished.
            float newX = 0, newY = 0, xRatio = 0, yRatio = 0;


            newX = xOld;
            newY = yOld;
            try
            {
                // Both local scales must be positive for the ratios to be set. Otherwise the
                // ratios stay 0 and the unratioed formulas below are used.
                if (locHScale > 0 && locVScale > 0)
                {
                    xRatio = hScale / locHScale;
                    yRatio = vScale / locVScale;
                }
                // HV > 0 shifts and scales the point. Any other HV leaves xOld/yOld as they are,
                // though the offsets are still added.
                if (HV > 0)
                {
                    if (xRatio > 0)
                        newX = (xOld - xMin) * xRatio;
                    else
                        newX = xOld - xMin;

                    // Y is stretched by hScale/vScale and raised by 100. For example, with hScale
                    // 100, vScale 10, no local scales, yOld 105 and yMin 100, the result is 5 × 10
                    // + 100 = 150. With local scales 200 and 20, yRatio is 0.5, so the result is
                    // 125.
                    if (yRatio > 0)
                        newY = (yOld - yMin) * (hScale / vScale) * yRatio + 100;
                    else
                        newY = (yOld - yMin) * (hScale / vScale) + 100;
                }

                // The xMinOs/yMinOs offsets are added in every successful path.
                newX = newX + xMinOs;
                newY = newY + yMinOs;

                X1 = newX;
                Y1 = newY;

                return true;
            }
            catch
            {
                // On an exception, the point is stored without offsets and false is returned.
                // Float division by zero gives Infinity or NaN rather than throwing, so a zero
                // vScale does not reach this block.
                X1 = newX;
                Y1 = newY;
                return false;
            }

        }
        //---------------------------------------------------------------------------
        public static bool dxf_convertCoordinates_2(float locHScale, float locVScale, float xOld, float yOld, float HV)
        {
            // Uses the same transform as dxf_convertCoordinates_1, but stores its result in X2/Y2.
            // It adds an unratioed mode for HV -9 and a nudge of the first point for HV ±11/±12.
            float newX = 0, newY = 0, xRatio = 0, yRatio = 0;


            newX = xOld;
            newY = yOld;
            try
            {
                if (locHScale > 0 && locVScale > 0)
                {
                    xRatio = hScale / locHScale;
                    yRatio = vScale / locVScale;
                }
                if (HV > 0)
                {
                    if (xRatio > 0)
                        newX = (xOld - xMin) * xRatio;
                    else
                        newX = xOld - xMin;

                    if (yRatio > 0)
                        newY = (yOld - yMin) * (hScale / vScale) * yRatio + 100;
                    else
                        newY = (yOld - yMin) * (hScale / vScale) + 100;
                }
                else if (HV == -9)
                {
                    // HV -9 only shifts the point by xMin/yMin and stretches y by hScale/vScale,
                    // without the +100 and without local ratios. For example, with hScale 100 and
                    // vScale 10, yOld - yMin = 5 gives 50.
                    newX = xOld - xMin;
                    newY = (yOld - yMin) * (hScale / vScale);
                }

                // |HV| of 11 or 12 moves the first point already stored in X1/Y1 10 units left,
                // and down by 0.2 or 0.05 times hScale (20 or 5 when hScale is 100). This is why
                // dxf_convertCoordinates_1 must run first. HV -11 and -12 fall outside HV > 0, so
                // the second point itself passes through unscaled.
                if (Math.Abs(HV) == 11)
                {
                    X1 = X1 - 10;
                    Y1 = (float)(Y1 - 0.2 * hScale);
                }
                else if (Math.Abs(HV) == 12)
                {
                    X1 = X1 - 10;
                    Y1 = (float)(Y1 - 0.05 * hScale);
                }

                newX = newX + xMinOs;
                newY = newY + yMinOs;

                // The second converted point, with offsets added, is left in the shared X2/Y2 for
                // later writes.
                X2 = newX;
                Y2 = newY;

                return true;
            }
            catch
            {
                X2 = newX;
                Y2 = newY;
                return false;
            }

        }
        //---------------------------------------------------------------------------
    }
}
