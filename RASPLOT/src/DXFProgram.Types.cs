/*
 * Declares the value structs and shared settings used by the rest of the DXFProgram partial class:
 * points, rectangles, level spans with text, landmarks, panels, profile stations and structures.
 * All fields are public, and the settings below are static. Any method of the class can therefore
 * read and change one shared set of page size, scales, extents and legend text without passing
 * them as arguments.
 */
using System.Data.OleDb;
using System.Windows.Forms;
using ADODB;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Serialize;
using VdLayer = VectorDraw.Professional.vdFigures.vdLayer;
using VdEntLine = VectorDraw.Professional.vdFigures.vdLine;
using VdEntText = VectorDraw.Professional.vdFigures.vdText;
using VdEntLWPLine = VectorDraw.Professional.vdFigures.vdLWPolyline;
using VdEntCircle = VectorDraw.Professional.vdFigures.vdCircle;
using VdEntSolid = VectorDraw.Professional.vdFigures.vdSolid;
using VdEntInsert = VectorDraw.Professional.vdFigures.vdInsert;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdDocuments;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;

namespace RASPLOT
{
    public partial class DXFProgram
    {
        /// <summary>
        /// One y shared by x1 and x2 describes a level span. Nothing here requires x1 to be smaller
        /// than x2.
        /// </summary>
        public struct backwaterClass
        {
            public float x1;
            public float x2;
            public float y;
            public string text;
        }

        /// <summary>
        /// Holds two corners as plain numbers, and the struct does not enforce which corner is the
        /// minimum.
        /// </summary>
        public struct boxClass
        {
            public float x1;
            public float y1;
            public float x2;
            public float y2;
        }

        public struct landmarkClass
        {
            public float x;
            public float y;
            public string text;
            public string orientation;
            public string adjusted;
            public bool underline;
        }

        public struct panelClass
        {
            public int panelNo;
            public float xMin;
            public float yMin;
            public float xMax;
            public float yMax;
            public float panelXmin;
            public float panelXmax;
            public float panelYmin;
            public float panelYmax;
            public float xMinOs;
            public float yMinOs;
            /// <summary>
            /// Since boxClass is a struct, copying a panelClass copies its box fields too, so
            /// changes to the copy do not reach the original.
            /// </summary>
            public boxClass box;
            public float locHScale;
            public float locVScale;
        }

        /// <summary>
        /// Copying this struct copies cumDist and the strings, but profileElevList is a reference,
        /// so both copies share one list.
        /// </summary>
        public struct profileClass
        {
            public float cumDist;
            public float minChElev;
            public string labelText;
            public string labelLetter;
            public string struc;
            /// <summary>
            /// A default-constructed profileClass leaves this list null until one is assigned.
            /// </summary>
            public List<float> profileElevList;
        }

        public struct strucClass
        {
            public string strucType;
            /// <summary>
            /// Stays null in a default-constructed strucClass, and struct copies share the same
            /// list instance.
            /// </summary>
            public List<xyClass> vertexList;
            public string strucText;
            public float strucLocation;
        }

        public struct xyClass
        {
            public float x;
            public float y;
        }

        /// <summary>
        /// Static fields keep their values for the life of the process and are shared by every
        /// DXFProgram instance, so values left by one run carry into the next unless reset.
        /// </summary>
        public static int xsecTextOrientation = 0;

        public static float offsetH = 0.0f;

        public static float pageWidth = 11f;
        public static float pageHeight = 18f;
        /// <summary>
        /// Both start at zero and hold a usable value only after assignment.
        /// </summary>
        public static float panelWidth = 0.0f;
        public static float lineScale = 0.0f;

        /// <summary>
        /// These defaults apply until other code reassigns them.
        /// </summary>
        public static float hScale = 500;
        public static float vScale = 5;

        public static float xMin = 0.0f;
        public static float xMax = 0.0f;
        public static float yMin = 0.0f;
        public static float yMax = 0.0f;

        public static float X1 = 0.0f;
        public static float Y1 = 0.0f;
        public static float X2 = 0.0f;
        public static float Y2 = 0.0f;

        public static float xMinOs = 0.0f;
        public static float yMinOs = 0.0f;

        public static float hScalePrint = 1;
        public static float yOffset = 0.0f;

        // vertical datum
        public static int verticalDatum = 0;
        /// <summary>
        /// Starts empty and is set separately from verticalDatum, so the two are not linked here.
        /// </summary>
        public static string verticalDatumStr = "";

        // legend extra
        public static bool legendExtra = false;
        /// <summary>
        /// These legend strings start as empty strings rather than null.
        /// </summary>
        public static string communityName = "";
        public static string countyName = "";
        public static string stateName = "";
        public static string streamName = "";
        public static string streamDistLabel = "";
    }
}
