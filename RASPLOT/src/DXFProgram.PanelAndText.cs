/*
 * Writes one plot panel of a flood profile drawing into a DXF text stream, and supplies the small
 * geometry and text helpers used for it. CreatePanel turns panel-space positions into drawing
 * coordinates by calling dxf_convertCoordinates_1 and _2. After each call it reads the class-level
 * X1, Y1, X2 and Y2, then emits a border, elevation and station labels, title columns, a panel
 * number and, when requested, a backwater arrow. The TEXT writers each put out one DXF TEXT entity
 * as group-code and value line pairs; they differ in height scaling, number format, zero handling
 * and an optional colour group. dxf_multiplelineText writes an MTEXT entity instead, and the
 * remaining functions are plain calculations.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RASPLOT

{
    public partial class DXFProgram
    {

        /// <summary>
        /// Thins a polyline for text placement: the first and last points are always kept, and a
        /// middle point is kept only if its y rose by at least locVScale/100 over the point just
        /// before it. An empty list gives an empty list, and a one-point list is returned as that
        /// point.
        /// </summary>
        public static List<xyClass> reduceVertex(List<xyClass> xyDataListOld, float locVScale)
        {
            //This function reduces the # of vertex for text

            try
            {
                List<xyClass> xyDataListNew = new List<xyClass>();
                // previousY is updated on every point, kept or dropped, so a slow rise made of
                // many small steps can lose all its middle points. The -9999 start is never
                // compared, because the first point is added without a test.
                float previousY = -9999;
                float elev = -9999;
                // Example: locVScale 50 gives a threshold of 0.5. For y values 10, 10.2, 10.9,
                // 10.6, 11 the kept points are 10 (first), 10.9 (+0.7) and 11 (last), while 10.2
                // (+0.2) and 10.6 (-0.3) are dropped.
                float val = locVScale / 100;
                int n = 0;
                foreach (xyClass xy in xyDataListOld)
                {
                    n++;
                    elev = xy.y;
                    if (n == 1)
                    {
                        xyDataListNew.Add(xy);
                    }
                    else if (n == xyDataListOld.Count)
                    {
                        xyDataListNew.Add(xy);
                    }
                    else
                    {
                        // Only upward steps can pass this test, so a falling middle point is
                        // always dropped.
                        if (elev - previousY >= val)
                        {
                            xyDataListNew.Add(xy);
                        }
                    }

                    previousY = elev;
                }

                return xyDataListNew;
            }
            catch
            {
                // Any exception, including a null list failing in the foreach, hands back the
                // input list unchanged.
                return xyDataListOld;

            }
        }



		/// <summary>
		/// Converts radians to degrees and wraps the result once into roughly 0 to 360. Example:
		/// -π/2 gives -90, which becomes 270. An input below -2π stays negative after the single
		/// +360, and exactly 360 is returned as 360.
		/// </summary>
		public static float dxf_degreeFromRadians(float rads)
		{
			//This function returns degree from radian
			
			double PI = 3.14159265265;
			float ang = (float)(((rads) * 180F) / PI);
			if (ang < 0)
			{
				ang = ang + 360;
			}
			else if (ang > 360)
			{
				ang = ang - 360;
			}
			
			return ang;
		}
        
		/// <summary>
		/// Returns, in radians, the direction from (x1,y1) to (x2,y2). It takes Math.Atan of dy/dx
		/// in degrees, adjusts it for the quadrant from the signs of dx and dy, and converts back
		/// at the end.
		/// </summary>
		public static float dxf_radiansFrom2pts(float x1, float y1,float x2,float y2)
		{
			//This function returns the radians from 2 points
			
			float dx = 0;
			float dy = 0;
			float ang = 0;
			float temp = 0;
			
			dx = x2 - x1;
			dy = y2 - y1;
			
			// A vertical direction skips the division: downward gives 270°, and upward or two
			// identical points give 90°, before the conversion to radians.
			if (dx == 0) 
			{
				if (dy < 0)
				{
					ang = 270;
				}
				else
				{
					ang = 90;
				}				
			}
			else
			{
				// Math.Atan only covers -90° to 90°, so the branches below shift the value into
				// the quadrant given by the signs of dx and dy.
				temp = (float)(Math.Atan(dy/dx) * 180/3.14159265);
				if (dx > 0 && dy >= 0) 
				{
					ang = temp;
				}
				else if (dx > 0 && dy < 0)
				{
					ang = -1 * (360 - temp);
				}
				else if (dx < 0 && dy >= 0)
				{
					// Example: from (0,0) to (-1,1), temp is -45, so ang is 135°, about 2.356 rad.
					// A point straight left, with dy 0, gives 180°.
					ang = 180 + temp;
				}
				else if (dx < 0 && dy < 0)
				{
					ang = 180 + temp;
				}
				else
				{
					// Reached only when dx or dy is NaN, since every other sign mix matches a
					// branch above. The -9999 is returned as is, not converted to radians.
					return -9999;
				}
			}
			
			// The degree value worked out above is turned back into radians here, so the caller
			// always receives radians except for the -9999 case.
			ang = (float)(ang * 3.14159265/180);
			
			return ang;
		}
		
		
		/// <summary>
		/// Linear interpolation or extrapolation on the line through (x1,y1) and (x2,y2). Note the
		/// argument order: x1, x2, y1, y2. Example: x1=0, x2=10, y1=100, y2=120, x=5 gives a slope
		/// of 2 and a result of 110. x is not clamped, so x=15 gives 130.
		/// </summary>
		public static float dxf_interpolate(float x1, float x2, float y1, float y2, float x)
		{
			//This function returns the interpolated Z value between 2 point(x1,y1) and (x2,y2) using x
			
			float dx = 0;
			float dy = 0;
			float m = 0;
			float interpo = 0;
			
			dx = x2 - x1;
			dy = y2 - y1;
			
			// A zero dx (vertical) or zero dy (flat) line returns y1 and avoids the division.
			if (dy != 0 && dx != 0)
			{
                m = dy / dx;
				interpo = (x - x1) * m;
			}
			else
			{
				interpo = 0;
			}
			
			return y1 + interpo;
		}
		
		
		/// <summary>
		/// Draws the grid frame and all fixed text of one panel into sw. Positions are worked out
		/// in panel units from panelXmin/panelYmin and the scales, converted, then read back from
		/// X1/Y1/X2/Y2. Returns true on success; on any exception it shows the error through
		/// Program.ShowErrorMessage and returns false.
		/// </summary>
		public static bool CreatePanel(StreamWriter sw, float panelXmin,
			float panelXmax, float panelYmin, float panelYmax, 
			float hScale, float vScale, float locHScale, float locVScale, int panelNo, float backwaterX2, string backwaterText)
		{
			//This function creates a grid for panel
			
			try 
			{
				string layerName = "";
				string label = "";
				float textheight = 0;
				int color = 10;
				float code = 0;
				float vAlign = 0;
				float hAlign = 0;
				
				
				string strLayerName = "";
				string style = "";
				int markNum = 0;
			
                float x, y, z;
                float vscaleNew = 0;

                layerName = "GRIDS";

                strLayerName = "BORDER";
                color = 8;
				// The border is written as dxf_insertSection kind 7 on layer GRIDS from the
				// converted lower-left corner. It relies on X2/Y2 already holding values from
				// earlier calls.
				dxf_convertCoordinates_1(locHScale,locVScale,panelXmin,panelYmin,1);
                dxf_insertSection(sw, 7, layerName, label, textheight, color, code, hAlign, vAlign, strLayerName, X1, Y1,
                    0, X2, Y2, 0, style, markNum);

                // When both scales are nonzero and differ, vscaleNew*vScale equals locVScale, so
                // the elevation labels below step by the panel's own vertical scale. Example:
                // vScale 10 and locVScale 20 give vscaleNew 2 and a step of 20.
                if (vScale != locVScale && vScale != 0 && locVScale != 0)
                {
                    //vScale is default value
                    //locVScale is new panel ratio
                    vscaleNew = locVScale / vScale;
                }
                else
                {
                    vscaleNew = 1;
                }

                // Example: hScale 100 gives 14, then 11.2 rounded to 11. This value is passed
                // unscaled to dxf_insertSection for the elevation labels.
                textheight = (float)(0.14 * hScale);
                textheight = Convert.ToSingle(Math.Round(textheight * 0.8, 0));
				
				
				//VERTICAL LABELS
				layerName = "TEXT";

                int num = 0;
                float xx, yy;


                // panelYmax is recomputed from pageWidth here, overriding the argument. The
                // backwater arrow height further down uses this recomputed value.
                panelYmax = panelYmin + locVScale * (pageWidth - 2);
                num = (int)(pageWidth - 2);
                // Writes num+1 elevation labels, one per grid step from panelYmin upward, each
                // placed 0.105 vertical units below its grid value.
                for (int i = 0; i <= num; i++)
                {
                    float yNew = panelYmin + vscaleNew * i * vScale;
                    xx = panelXmin + 5;
                    yy = (float)(yNew - 0.105 * locVScale);
                    dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);

                    // "{0:#,#}" adds thousands separators and drops decimals. Example: 1250.6
                    // prints as "1,251".
                    label = yNew.ToString();
                    if (Program.IsNumeric(label))
                    {
                        label = String.Format("{0:#,#}", Convert.ToSingle(label));
                    }
                    // Shifts the left label 0.1*hScale further left of the converted point and
                    // raises it by half the text height, so it sits beside its grid line.
                    X1 = (float)(X1 - 0.1 * hScale);
                    Y1 = Y1 + textheight / 2;
                    // markNum is set to 1 only for the left-hand label and reset right after, so
                    // the right-hand copy and later insertSection calls get 0.
                    markNum = 1;
                    dxf_insertSection(sw, 2, layerName, style, textheight, color, code, hAlign, vAlign, strLayerName, X1, Y1,
                        0, X2, Y2, 0, label, markNum);
                    markNum = 0;

                    // The right-hand copy is written only from the third grid line up, so the two
                    // lowest lines carry labels on the left side only.
                    if (i > 1)
                    {
                        xx = panelXmin + panelWidth + 5;
                        dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                        X1 = (float)(X1 + 0.02 * hScale);
                        Y1 = Y1 + textheight / 2;
                        dxf_insertSection(sw, 2, layerName, style, textheight, color, code, hAlign, vAlign, strLayerName, X1, Y1,
                            0, X2, Y2, 0, label, markNum);
                    }
				}
				
				
				//HORIZONTAL LABELS
				layerName = "LABEL_X";
				float val1 = 0;

                val1 = panelXmin;
				dxf_convertCoordinates_1(locHScale,locVScale,val1,panelYmin,1);
				dxf_convertCoordinates_2(locHScale,locVScale,val1,panelYmax,1);
				label = dxf_numberToStation(val1,2);
				textheight = (float)(0.14 * hScale);
				// Writes 14 station labels, hScale apart, starting at panelXmin and placed yOffset
				// below the panel plus a further 0.2*hScale.
				for (int i=0; i<=13; i++)
				{
					val1 = panelXmin + i * hScale;
					
					label = val1.ToString();
                    if (val1 < 0)
                        label = val1.ToString();
                    // When hScalePrint is not 5280, the raw x value is divided by it. Example:
                    // hScalePrint 1000 and x 25000 give "25". With 5280 the raw value is kept.
                    if (hScalePrint != 5280)
					    label = ((Convert.ToSingle(label) / hScalePrint).ToString()).Trim();


					if (label == "00")
						label = "0";

                   

                    // "#,#" would print zero as an empty string, so a label of "0" (including one
                    // normalised from "00") is left unformatted.
                    if (label != "0" && Program.IsNumeric(label))
                    {
                        label = String.Format("{0:#,#}", Convert.ToSingle(label));
                    }

					xx = val1;
                    yy = panelYmin - yOffset;
					dxf_convertCoordinates_1(locHScale,locVScale,xx,yy,1);
					xx = val1;
                    yy = panelYmin - yOffset;
					dxf_convertCoordinates_2(locHScale,locVScale,xx,yy,1);
					
                    Y1 = (float)(Y1 - 0.2 * hScale);
                    Y2 = (float)(Y2 - 0.2 * hScale);
				
					dxf_textAlignment(sw, X1, Y1, X2, Y2, label, textheight.ToString(), "0", "1", "0");
					
				}

				
				//LEFTSIDE VERTICAL LABEL
				layerName = "TITLE";
				textheight = (float)(0.12 * hScale);
				// The axis caption is built from verticalDatumStr with "88" and "29" removed, and
				// is drawn rotated 90°.
				if (verticalDatum == 0)
					label = "ELEVATION IN FEET (" + verticalDatumStr.Replace("88","").Replace("29","") + ")";
				else
					label = "ELEVATION IN FEET (" + verticalDatumStr.Replace("88","").Replace("29","") + ")";
						
                // Places the caption half an hScale left of the panel, shifted by half its height.
                // It runs from panelYmin up to 4.5 vertical units; the points are passed swapped
                // because the text is rotated.
                xx = panelXmin - hScale / 2 - textheight / 2;
                yy = panelYmin;
				dxf_convertCoordinates_1(locHScale,locVScale,xx,yy,1);
                yy = panelYmin + 9 *  locVScale / 2;
				dxf_convertCoordinates_2(locHScale,locVScale,xx,yy,1);
				dxf_textAlignment(sw, X2, Y2, X1, Y1, label, textheight.ToString(), "90", "1", "0");




                //BOTTOM TITLE
                textheight = (float)(0.12 * hScale);
                // The stream-distance caption is upper-cased and aligned between the panel's left
                // edge and 6.5 hScale to the right, 0.55 vertical units below the panel.
                label = streamDistLabel.ToUpper();
                xx = panelXmin;
                yy = (float)(panelYmin - 0.55 * locVScale);
                dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                xx = panelXmin + 13 * hScale / 2;
                yy = (float)(panelYmin - 0.55 * locVScale);
                dxf_convertCoordinates_2(locHScale, locVScale, xx, yy, 1);
                dxf_textAlignment(sw, X1, Y1,X2, Y2, label, textheight.ToString(), "0", "1", "0");


                //NOTE
                if (legendExtra == true)
                {
                    // Smaller note text, written only when legendExtra is set, on the same
                    // baseline as the bottom caption.
                    textheight = (float)(0.08 * hScale);
                    label = "* DATA NOT AVAILABLE";
                    X1 = panelXmin;
                    yy = (float)(panelYmin - 0.55 * locVScale);
                    dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                    xx = (float)(panelXmin + 13 * hScale - hScale * 0.5);
                    yy = (float)(panelYmin - 0.55 * locVScale);
                    dxf_convertCoordinates_2(locHScale, locVScale, xx, yy, 1);
                    dxf_textAlignment(sw, X1, Y1, X2, Y2, label, textheight.ToString(), "0", "1", "0");
                }

                //RIGHTSIDE TITLE
                label = "FEDERAL EMERGENCY MANAGEMENT AGENCY";
                // The right-side titles are vertical text columns at 0.75, 1.1 and 1.35 hScale
                // past the panel's right edge, each spanning panelYmin up to 1.575 vertical units.
                textheight = (float)(0.12 * hScale);
                xx = (float)(panelXmin + panelWidth + 0.75 * hScale);
                yy = panelYmin;
                dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                xx = (float)(panelXmin + panelWidth + 0.75 * hScale);
                yy = (float)(panelYmin + 3.15 * locVScale / 2);
                dxf_convertCoordinates_2(locHScale, locVScale, xx, yy, 1);
                dxf_textAlignment(sw, X2, Y2, X1, Y1, label, textheight.ToString(), "90", "1", "0");
                

                // County and state are joined as "COUNTY, STATE" in upper case and drawn at the
                // largest height of this group (0.2*hScale).
                label = countyName + ", " + stateName;
                label = label.ToUpper();
                textheight = (float)(0.2 * hScale);
                xx = (float)(panelXmin + panelWidth + 1.1 * hScale);
                yy = panelYmin;
                dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                xx = (float)(panelXmin + panelWidth + 1.1 * hScale);
                yy = (float)(panelYmin + 3.15 * locVScale / 2);
                dxf_convertCoordinates_2(locHScale, locVScale, xx, yy, 1);
                dxf_textAlignment(sw, X2, Y2, X1, Y1, label, textheight.ToString(), "90", "1", "0");


                label = communityName.ToUpper();
                textheight = (float)(0.14 * hScale);
                xx = (float)(panelXmin + panelWidth + 1.35 * hScale);
                yy = panelYmin;
                dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                xx = (float)(panelXmin + panelWidth + 1.35 * hScale);
                yy = (float)(panelYmin + 3.15 * locVScale / 2);
                dxf_convertCoordinates_2(locHScale, locVScale, xx, yy, 1);
                dxf_textAlignment(sw, X2, Y2, X1, Y1, label, textheight.ToString(), "90", "1", "0");


                // A second column block sits higher, from 3.4 to 6.325 vertical units above
                // panelYmin. It holds this heading and the stream name.
                label = "FLOOD PROFILES";
                textheight = (float)(0.2 * hScale);
                xx = (float)(panelXmin + panelWidth + 0.84 * hScale);
                yy = (float)(panelYmin + 3.4 * locVScale);
                dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                xx = (float)(panelXmin + panelWidth + 0.84 * hScale);
                yy = (float)(panelYmin + 3.4 * locVScale + 5.85 * locVScale / 2);
                dxf_convertCoordinates_2(locHScale, locVScale, xx, yy, 1);
                dxf_textAlignment(sw, X2, Y2, X1, Y1, label, textheight.ToString(), "90", "1", "0");


                label = streamName.ToUpper();
                textheight = (float)(0.18 * hScale);
                xx = (float)(panelXmin + panelWidth + 1.3 * hScale);
                yy = (float)(panelYmin + 3.4 * locVScale);
                dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                xx = (float)(panelXmin + panelWidth + 1.3 * hScale);
                yy = (float)(panelYmin + 3.4 * locVScale + 5.85 * locVScale / 2);
                dxf_convertCoordinates_2(locHScale, locVScale, xx, yy, 1);
                dxf_textAlignment(sw, X2, Y2, X1, Y1, label, textheight.ToString(), "90", "1", "0");
                


                // Pads single-digit panel numbers to two digits and appends "P". Example: 3 gives
                // "03P" and 12 gives "12P".
                if (panelNo < 10)
                    label = ("0" + panelNo.ToString().Trim() + "P");
                else
                    label = (panelNo.ToString().Trim() + "P");
                textheight = (float)(0.2 * hScale);
                xx = (float)(panelXmin + panelWidth + 1 * hScale);
                yy = (float)(panelYmin - 0.65 * locVScale);
                dxf_convertCoordinates_1(locHScale, locVScale, xx, yy, 1);
                xx = (float)(panelXmin + panelWidth + 2 * hScale);
                yy = (float)(panelYmin - 0.65 * locVScale);
                dxf_convertCoordinates_2(locHScale, locVScale, xx, yy, 1);
                dxf_textAlignment(sw, X2, Y2, X1, Y1, label, textheight.ToString(), "0", "1", "0");


                //BACKWATER
                int bID = -9999;

                // Converts the arrow's start (panel left edge, one vScale below) and its end (the
                // backwater x, 0.35 vScale under the recomputed panelYmax). Only X1, X2 and Y2 are
                // used from these conversions.
                dxf_convertCoordinates_1(locHScale, locVScale, panelXmin, panelYmin - vScale, 1);
                dxf_convertCoordinates_2(locHScale, locVScale, backwaterX2, (float)(panelYmax - 0.35 * vScale), 1);
                
                
                // The converted values are saved in x, y and z because X1..Y2 are overwritten by
                // the case branches below. x is the converted left x, y the converted backwater x,
                // and z the arrow height.
                x = X1;
                y = X2;
                z = Y2;

                // -9999 is the value that means no backwater; nothing is drawn for it.
                if (backwaterX2 != -9999)
                {
                    // Four cases set bID: 0 or 2 (first panel or a later panel) end the arrow at
                    // the backwater x, and 1 or 3 run it across the full panelWidth because the
                    // backwater lies past xMax. A backwater x below xMin, or panelNo below 1,
                    // matches no case, so bID stays -9999.
                    if (backwaterX2 >= xMin && backwaterX2 <= xMax && panelNo == 1)
                    {
                        X1 = x;
                        Y1 = z;
                        X2 = y;
                        Y2 = z;
                        bID = 0;
                    }
                    else if (backwaterX2 >= xMin && backwaterX2 > xMax && panelNo == 1)
                    {
                        X1 = x;
                        Y1 = z;
                        X2 = x + panelWidth;
                        Y2 = z;
                        bID = 1;
                    }
                    else if (backwaterX2 >= xMin && backwaterX2 <= xMax && panelNo > 1)
                    {
                        X1 = x;
                        Y1 = z;
                        X2 = y;
                        Y2 = z;
                        bID = 2;
                    }
                    else if (backwaterX2 >= xMin && backwaterX2 > xMax && panelNo > 1)
                    {
                        X1 = x;
                        Y1 = z;
                        X2 = x + panelWidth;
                        Y2 = z;
                        bID = 3;
                    }

                    layerName = "BACKWATER";
                    strLayerName = "SOLID";


                    label = "";
                    color = 1;


                    // The arrow shaft: two points at the same height z, from X1 to X2.
                    List<xyClass> xyData = new List<xyClass>();
                    xyClass xy;
                    xy = new xyClass();
                    xy.x = X1;
                    xy.y = Y1;
                    xyData.Add(xy);
                    xy = new xyClass();
                    xy.x = X2;
                    xy.y = Y2;
                    xyData.Add(xy);




                    // Example: hScale 100 gives an arrowhead 15 long and 10 wide, ticks reaching
                    // 15 above and below the shaft, and text height 12.
                    float arrowLength = (float)(0.15 * hScale);

                   

                    float arrowHalfWidth = (float)(0.05 * hScale);

                    // Closed triangle at the start, pointing left: the tip is at X1 and the base
                    // is arrowLength to the right.
                    List<xyClass> arrXY1 = new List<xyClass>();
                    xy = new xyClass();
                    xy.x = X1;
                    xy.y = Y1;
                    arrXY1.Add(xy);
                    xy = new xyClass();
                    xy.x = X1 + arrowLength;
                    xy.y = Y1 + arrowHalfWidth;
                    arrXY1.Add(xy);
                    xy = new xyClass();
                    xy.x = X1 + arrowLength;
                    xy.y = Y1 - arrowHalfWidth;
                    arrXY1.Add(xy);
                    xy = new xyClass();
                    xy.x = X1;
                    xy.y = Y1;
                    arrXY1.Add(xy);


                    // Mirror of the first head: tip at X2, base arrowLength to the left. It uses
                    // Y1, which equals Y2 in every case branch.
                    List<xyClass> arrXY2 = new List<xyClass>();
                    xy = new xyClass();
                    xy.x = X2;
                    xy.y = Y1;
                    arrXY2.Add(xy);
                    xy = new xyClass();
                    xy.x = X2 - arrowLength;
                    xy.y = Y1 + arrowHalfWidth;
                    arrXY2.Add(xy);
                    xy = new xyClass();
                    xy.x = X2 - arrowLength;
                    xy.y = Y1 - arrowHalfWidth;
                    arrXY2.Add(xy);
                    xy = new xyClass();
                    xy.x = X2;
                    xy.y = Y1;
                    arrXY2.Add(xy);

                    // Four points, two per end, give vertical marks at X1 and X2, each
                    // 2*tickLength tall and centred on the shaft.
                    float tickLength = (float)(0.15 * hScale);
                    List<xyClass> arrXY3 = new List<xyClass>();
                    xy = new xyClass();
                    xy.x = X1;
                    xy.y = Y1 - tickLength;
                    arrXY3.Add(xy);
                    xy = new xyClass();
                    xy.x = X1;
                    xy.y = Y1 + tickLength;
                    arrXY3.Add(xy);
                    xy = new xyClass();
                    xy.x = X2;
                    xy.y = Y1 - tickLength;
                    arrXY3.Add(xy);
                    xy = new xyClass();
                    xy.x = X2;
                    xy.y = Y1 + tickLength;
                    arrXY3.Add(xy);


                    textheight = (float)(0.12 * hScale);

                    if (bID != -9999)
                    {
                        // Example: hScale 100 gives a pen width of 2; hScale 40 gives 0.8, which
                        // is raised to the minimum of 1. The width is written in invariant
                        // culture.
                        float penWidth = hScale / 50;
                        if (penWidth < 1) penWidth = 1;

                        dxf_backwater(sw, layerName, color, "1", strLayerName, penWidth.ToString(System.Globalization.CultureInfo.InvariantCulture), xyData, arrXY1, arrXY2, backwaterText, arrXY3, textheight,bID);
                    }

                    
				}
				// Also reached when there is no backwater or no case matched; the panel text has
				// already been written by then.
				return true;
			}
			catch (Exception ex)

            {                Program.ShowErrorMessage(ex, "createPanel"); return false;
			}

        }
		
		
		/// <summary>
		/// TEXT writer for legends at 75% of the given height. Example: "14" becomes 10.5, which
		/// Math.Round rounds to even, giving "10".
		/// </summary>
		public static void dxf_textAlignmentLegend(StreamWriter sw, float X1, float Y1, float X2, float Y2,
			string label, string textHeight, string textAngle, string textHAlign, string textVAlign)
		{
			// With the "######.####" format a zero prints as an empty string, so zero coordinates
			// are changed to 0.001, which prints as ".001".
			if (X1 == 0) X1 = (float)0.001;
			if (X2 == 0) X2 = (float)0.001;
			if (Y1 == 0) Y1 = (float)0.001;
			if (Y2 == 0) Y2 = (float)0.001;
			//This function creates a string with associated parameters
			
            textHeight = Math.Round(Convert.ToSingle(textHeight) * 0.75, 0).ToString();

            

            // DXF group codes: 0 entity type, 8 layer, 10/20/30 insertion point, 40 height, 1
            // text, 50 rotation, 72/73 horizontal and vertical justification, 11/21/31 alignment
            // point. Each code line is followed by its value line.
            sw.WriteLine("  0");
            sw.WriteLine("TEXT");
            sw.WriteLine("  8");
            sw.WriteLine("TEXT");
            sw.WriteLine(" 10");
            sw.WriteLine(X1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine("0.0");
            sw.WriteLine(" 40");
            sw.WriteLine(textHeight);
            sw.WriteLine("  1");
            sw.WriteLine(label);
            sw.WriteLine(" 50");
            sw.WriteLine(textAngle);
            sw.WriteLine(" 72");
            sw.WriteLine(textVAlign);
            sw.WriteLine(" 73");
            sw.WriteLine(textVAlign);
            // The alignment point pairs X2 with Y1, so it lies level with the insertion point.
            sw.WriteLine(" 11");
            sw.WriteLine(X2.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 21");
            sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 31");
            sw.WriteLine("0.0");

			
		}
		
	
		/// <summary>
		/// Writes one MTEXT entity on layer TEXT at (X1,Y1) with the height string passed as given,
		/// no scaling.
		/// </summary>
		public static void dxf_multiplelineText(StreamWriter sw, float X1, float Y1, string label, string textHeight)
		{
			// X2 and Y2 are not parameters here, so these two checks read and change the
			// class-level values that other methods also use.
			if (X1 == 0) X1 = (float)0.001;
			if (X2 == 0) X2 = (float)0.001;
			if (Y1 == 0) Y1 = (float)0.001;
			if (Y2 == 0) Y2 = (float)0.001;
			//This function creates a string with associated parameters
			
			
			sw.WriteLine("  0");
			sw.WriteLine("MTEXT");
			
			// MTEXT requires the AcDbEntity and AcDbMText subclass markers (group 100) before
			// their own groups.
			sw.WriteLine("100");
			sw.WriteLine("AcDbEntity");
			sw.WriteLine("  8");
			sw.WriteLine("TEXT");
			
			sw.WriteLine("100");
			sw.WriteLine("AcDbMText");
			sw.WriteLine(" 10");
			sw.WriteLine(X1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 20");
			sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 30");
			sw.WriteLine("0.0");
			sw.WriteLine(" 40");
			sw.WriteLine(textHeight);
			// Group 71 value 2 attaches the text at top centre, and group 72 value 1 sets
			// left-to-right direction. Group 7 names the text style.
			sw.WriteLine(" 71");
			sw.WriteLine("2");
			sw.WriteLine(" 72");
			sw.WriteLine("1");
			sw.WriteLine("  1");
			sw.WriteLine(label);
			sw.WriteLine(" 50");
			sw.WriteLine("0");
			sw.WriteLine(" 7");
			sw.WriteLine("Arial");
			
		}
		
		
		/// <summary>
		/// TEXT writer at 80% height. The coordinates are written in the invariant culture, and
		/// zero is printed as it is.
		/// </summary>
		public static void dxf_textAlignmentForLabel(StreamWriter sw, float X1, float Y1, float X2, float Y2, 
			string label, string textHeight, string textAngle, string textHAlign, string textVAlign)
		{
		
			//This function creates a string with associated parameters
			
			textHeight = Math.Round(Convert.ToSingle(textHeight) * 0.8, 0).ToString();
			sw.WriteLine("  0");
			sw.WriteLine("TEXT");
			sw.WriteLine("  8");
            sw.WriteLine("TEXT");
            sw.WriteLine(" 10");
            sw.WriteLine(X1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(Y1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine("0.0");
            sw.WriteLine(" 40");
            sw.WriteLine(textHeight);
            sw.WriteLine("  1");
            sw.WriteLine(label);
            sw.WriteLine(" 50");
            sw.WriteLine(textAngle);
            sw.WriteLine(" 72");
            sw.WriteLine(textHAlign);
            sw.WriteLine(" 73");
            sw.WriteLine(textVAlign);
            sw.WriteLine(" 11");
            sw.WriteLine(X2.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 21");
            // As in the other writers, the alignment y is taken from Y1, so Y2 never reaches the
            // output.
            sw.WriteLine(Y1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 31");
            sw.WriteLine("0.0");
			
		}
		
		/// <summary>
		/// General TEXT writer used throughout CreatePanel: height scaled to 80%, coordinates at
		/// most four decimals in invariant culture, and layer TEXT.
		/// </summary>
		public static void dxf_textAlignment(StreamWriter sw, float X1, float Y1, float X2, float Y2, 
			string label, string textHeight, string textAngle, string textHAlign, string textVAlign)
		{
            // A zero would print as an empty string under "######.####"; 0.001 keeps a number in
            // the coordinate line.
            if (X1 == 0) X1 = (float)0.001;
            if (X2 == 0) X2 = (float)0.001;
            if (Y1 == 0) Y1 = (float)0.001;
            if (Y2 == 0) Y2 = (float)0.001;
			//This function creates a string with associated parameters
			
			textHeight = Math.Round(Convert.ToSingle(textHeight) * 0.8, 0).ToString();
			// Example: a height of "16.8" times 0.8 is 13.44, which is written as "13". The height
			// string is parsed and printed in the current culture.
			sw.WriteLine("  0");
			sw.WriteLine("TEXT");
			sw.WriteLine("  8");
            sw.WriteLine("TEXT");
            sw.WriteLine(" 10");
            sw.WriteLine(X1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine("0.0");
            sw.WriteLine(" 40");
            sw.WriteLine(textHeight);
            sw.WriteLine("  1");
            sw.WriteLine(label);
            sw.WriteLine(" 50");
            sw.WriteLine(textAngle);
            sw.WriteLine(" 72");
            sw.WriteLine(textHAlign);
            sw.WriteLine(" 73");
            sw.WriteLine(textVAlign);
            sw.WriteLine(" 11");
            sw.WriteLine(X2.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 21");
            sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 31");
			sw.WriteLine("0.0");
		}




        /// <summary>
        /// Same as dxf_textAlignmentForLabel but adds group 62, the colour number, and changes zero
        /// coordinates to 0.001. Coordinates use the default invariant format, without the
        /// four-decimal limit.
        /// </summary>
        public static void dxf_textAlignmentForXs(StreamWriter sw, float X1, float Y1, float X2, float Y2,
        string label, string textHeight, string textAngle, string textHAlign, string textVAlign, string textColor)
        {
            if (X1 == 0) X1 = (float)0.001;
            if (X2 == 0) X2 = (float)0.001;
            if (Y1 == 0) Y1 = (float)0.001;
            if (Y2 == 0) Y2 = (float)0.001;
            //This function creates a string with associated parameters

            textHeight = Math.Round(Convert.ToSingle(textHeight) * 0.8, 0).ToString();
            sw.WriteLine("  0");
            sw.WriteLine("TEXT");
            sw.WriteLine("  8");
            sw.WriteLine("TEXT");
            sw.WriteLine(" 10");
            sw.WriteLine(X1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(Y1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine("0.0");
            sw.WriteLine(" 40");
            sw.WriteLine(textHeight);
            sw.WriteLine("  1");
            sw.WriteLine(label);
            sw.WriteLine(" 50");
            sw.WriteLine(textAngle);
            // Group 62 is written between rotation and justification; textColor is written as
            // given.
            sw.WriteLine(" 62");
            sw.WriteLine(textColor);
            sw.WriteLine(" 72");
            sw.WriteLine(textHAlign);
            sw.WriteLine(" 73");
            sw.WriteLine(textVAlign);
            sw.WriteLine(" 11");
            sw.WriteLine(X2.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 21");
            sw.WriteLine(Y1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 31");
            sw.WriteLine("0.0");
        }







        /// <summary>
        /// Same output as dxf_textAlignment. Groups 72/73 take the given justification, and the
        /// alignment Y is Y1.
        /// </summary>
        public static void dxf_textAlignment_2(StreamWriter sw, float X1, float Y1, float X2, float Y2,
			string label, string textHeight, string textAngle, string textHAlign, string textVAlign)
		{
			if (X1 == 0) X1 = (float)0.001;
			if (X2 == 0) X2 = (float)0.001;
			if (Y1 == 0) Y1 = (float)0.001;
			if (Y2 == 0) Y2 = (float)0.001;
			//This function creates a string with associated parameters
			
			textHeight = Math.Round(Convert.ToSingle(textHeight) * 0.8, 0).ToString();
			sw.WriteLine("  0");
			sw.WriteLine("TEXT");
			sw.WriteLine("  8");
			sw.WriteLine("TEXT");
			sw.WriteLine(" 10");
			sw.WriteLine(X1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 20");
			sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 30");
			sw.WriteLine("0.0");
			sw.WriteLine(" 40");
			sw.WriteLine(textHeight);
			sw.WriteLine("  1");
			sw.WriteLine(label);
			sw.WriteLine(" 50");
			sw.WriteLine(textAngle);
			sw.WriteLine(" 72");
			sw.WriteLine(textHAlign);
			sw.WriteLine(" 73");
			sw.WriteLine(textVAlign);
			sw.WriteLine(" 11");
			sw.WriteLine(X2.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 21");
			sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 31");
			sw.WriteLine("0.0");
		}


        /// <summary>
        /// dxf_textAlignment_2 with an added group 62 colour, passed through as a string.
        /// </summary>
        public static void dxf_textAlignment_2ForXs(StreamWriter sw, float X1, float Y1, float X2, float Y2,
         string label, string textHeight, string textAngle, string textHAlign, string textVAlign, string textColor)
        {
            if (X1 == 0) X1 = (float)0.001;
            if (X2 == 0) X2 = (float)0.001;
            if (Y1 == 0) Y1 = (float)0.001;
            if (Y2 == 0) Y2 = (float)0.001;
            //This function creates a string with associated parameters

            textHeight = Math.Round(Convert.ToSingle(textHeight) * 0.8, 0).ToString();
            sw.WriteLine("  0");
            sw.WriteLine("TEXT");
            sw.WriteLine("  8");
            sw.WriteLine("TEXT");
            sw.WriteLine(" 10");
            sw.WriteLine(X1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine("0.0");
            sw.WriteLine(" 40");
            sw.WriteLine(textHeight);
            sw.WriteLine("  1");
            sw.WriteLine(label);
            sw.WriteLine(" 50");
            sw.WriteLine(textAngle);
            sw.WriteLine(" 62");
            sw.WriteLine(textColor);
            sw.WriteLine(" 72");
            sw.WriteLine(textHAlign);
            sw.WriteLine(" 73");
            sw.WriteLine(textVAlign);
            sw.WriteLine(" 11");
            sw.WriteLine(X2.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 21");
            sw.WriteLine(Y1.ToString("######.####", System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine(" 31");
            sw.WriteLine("0.0");
        }





        /// <summary>
        /// Unlike the other writers, this one takes the alignment y from Y2, keeps zero coordinates
        /// as "0", and writes group 73 last with a fixed 0, so textVAlign is not used.
        /// </summary>
        public static void dxf_textAlignmentH(StreamWriter sw, float X1, float Y1, float X2, float Y2,
			string label, string textHeight, string textAngle, string textHAlign, string textVAlign)
		{
			//This function creates a string with associated parameters
			
			textHeight = Math.Round(Convert.ToSingle(textHeight) * 0.8, 0).ToString();
			sw.WriteLine("  0");
			sw.WriteLine("TEXT");
			sw.WriteLine("  8");
			sw.WriteLine("TEXT");
			sw.WriteLine(" 10");
			sw.WriteLine(X1.ToString(System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 20");
			sw.WriteLine(Y1.ToString(System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 30");
			sw.WriteLine("0.0");
			sw.WriteLine(" 40");
			sw.WriteLine(textHeight);
			sw.WriteLine("  1");
			sw.WriteLine(label);
			sw.WriteLine(" 50");
			sw.WriteLine(textAngle);
			sw.WriteLine(" 72");
			sw.WriteLine(textHAlign);
			sw.WriteLine(" 11");
			sw.WriteLine(X2.ToString(System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 21");
			sw.WriteLine(Y2.ToString(System.Globalization.CultureInfo.InvariantCulture));
			sw.WriteLine(" 31");
			sw.WriteLine("0.0");
			sw.WriteLine(" 73");
			sw.WriteLine("  0");
	
		}

        /// <summary>
        /// Cuts the number down to noPower decimal places, always rounding downward. Example:
        /// 3.14159 with 2 gives 3.14. For -2.567 with 1, the floor is -3 and the fraction 0.433
        /// becomes 0.4, giving -2.6. noPower 0 returns the floor.
        /// </summary>
        public static float dxf_convertDecimalNumber(float number, float noPower)
		{
			//This function adjusts the decimal part to nPower 
			
			int intPart = (int)Math.Floor(number);
			// The cast to int drops the digits past noPower. Because the fraction is never
			// negative, this acts as a floor.
			double round = (int)((number - intPart) * Math.Pow(10,noPower));
			double decimalPart = ((round) / (Math.Pow(10,noPower)));
			return (float)(intPart + decimalPart);
		}

        
	}
}
