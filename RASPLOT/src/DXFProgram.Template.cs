using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

namespace RASPLOT
{
    public partial class DXFProgram
    {
        /// <summary>
        /// Writes the head of the drawing: HEADER (the drawing title "hScale|panelBox" as $TITLE,
        /// $LTSCALE = lineScale, $TEXTSIZE = titleHeight), TABLES (LTYPE, LAYER, STYLE STANDARD
        /// with the fixed height subtitleHeight, APPID), BLOCKS (BORDER, ROCK, BAR, drawn in
        /// paper inches and scaled by hScale on insert), then opens the ENTITIES section that
        /// CreateDXFFile closes.
        /// </summary>
        public static void dxf_template(StreamWriter sw, string lineScale, string titleHeight, string subtitleHeight, string hScale, string panelBox)
        {
            // HEADER
            dxf_pair(sw, "  0", "SECTION");
            dxf_pair(sw, "  2", "HEADER");
            dxf_pair(sw, "  9", "$ACADVER");
            dxf_pair(sw, "  1", "AC1009");
            dxf_pair(sw, "  9", "$INSBASE");
            dxf_pair(sw, " 10", "0.0");
            dxf_pair(sw, " 20", "0.0");
            dxf_pair(sw, " 30", "0.0");
            dxf_pair(sw, "  9", "$LTSCALE");
            dxf_pair(sw, " 40", lineScale);
            dxf_pair(sw, "  9", "$TEXTSIZE");
            dxf_pair(sw, " 40", titleHeight);
            dxf_pair(sw, "  9", "$TEXTSTYLE");
            dxf_pair(sw, "  7", "STANDARD");
            dxf_pair(sw, "  9", "$CLAYER");
            dxf_pair(sw, "  8", "0");
            // FormCadEditor reads this back as FileProperties.Title: the scale, then the print
            // boxes of the panels.
            dxf_pair(sw, "  9", "$TITLE");
            dxf_pair(sw, "  1", hScale + "|" + panelBox);
            dxf_pair(sw, "  0", "ENDSEC");

            // Layers: name, colour, line type. The profile layers take theirs from the frequency
            // list and the profile list; the others are drawn with the colours their entities
            // carry.
            List<string[]> layers = new List<string[]>();
            string[] fixedLayers = { "0", "TEXT", "GRIDS", "GRID_MAJOR", "GRID_MINOR", "BORDERLINE",
                "BACKWATER", "LEGEND_BOX", "LEGEND_XSEC", "STREAM", "ROCK", "XSEC", "XSEC_LEFT", "XSECTEXTLINE",
                "STRUCTURE", "BRIDGE", "CULVERT", "DAM", "INLINEWEIR", "LID" };
            foreach (string name in fixedLayers)
                dxf_addLayer(layers, name, name.StartsWith("GRID_") ? "8" : "7", "CONTINUOUS");
            for (int i = 0; i < Program.frequencyList.Count; i++)
                dxf_addLayer(layers, Program.frequencyList[i].Layer, Program.frequencyList[i].Color, Program.frequencyList[i].Linetype);
            for (int i = 0; i < Program.profileNameList.Count; i++)
                dxf_addLayer(layers, Program.profileNameList[i].layerName, Program.profileNameList[i].layerColor, Program.profileNameList[i].layerLineType);
            // The legend rows are drawn on these layers even when no profile uses them.
            string[] legendLayers = { "WS500", "WS1PLUS", "WS100", "WS50", "WS25", "WS10" };
            foreach (string name in legendLayers)
                dxf_addLayer(layers, name, "7", "CONTINUOUS");

            List<string> lineTypes = new List<string>();
            lineTypes.Add("CONTINUOUS");
            foreach (string[] layer in layers)
                if (!lineTypes.Contains(layer[2]))
                    lineTypes.Add(layer[2]);

            // TABLES
            dxf_pair(sw, "  0", "SECTION");
            dxf_pair(sw, "  2", "TABLES");

            dxf_pair(sw, "  0", "TABLE");
            dxf_pair(sw, "  2", "LTYPE");
            dxf_pair(sw, " 70", lineTypes.Count.ToString());
            foreach (string lineType in lineTypes)
            {
                // Dash lengths in paper inches (negative = gap, 0 = dot); $LTSCALE turns them
                // into drawing units. A name not listed here is written as a solid line.
                double[] pattern;
                switch (lineType)
                {
                    case "HIDDEN":
                        pattern = new double[] { 0.25, -0.125 };
                        break;
                    case "DASHDOT0":
                        pattern = new double[] { 0.5, -0.25, 0.0, -0.25 };
                        break;
                    case "CENTER2":
                        pattern = new double[] { 0.75, -0.125, 0.125, -0.125 };
                        break;
                    case "PHANTOM2":
                        pattern = new double[] { 0.625, -0.125, 0.125, -0.125, 0.125, -0.125 };
                        break;
                    case "DIVIDE":
                        pattern = new double[] { 0.5, -0.25, 0.0, -0.25, 0.0, -0.25 };
                        break;
                    default:
                        pattern = new double[0];
                        break;
                }
                double total = 0;
                foreach (double dash in pattern)
                    total += Math.Abs(dash);
                dxf_pair(sw, "  0", "LTYPE");
                dxf_pair(sw, "  2", lineType);
                dxf_pair(sw, " 70", "0");
                dxf_pair(sw, "  3", pattern.Length == 0 ? "Solid line" : lineType);
                dxf_pair(sw, " 72", "65");
                dxf_pair(sw, " 73", pattern.Length.ToString());
                dxf_pair(sw, " 40", total.ToString(CultureInfo.InvariantCulture));
                foreach (double dash in pattern)
                    dxf_pair(sw, " 49", dash.ToString(CultureInfo.InvariantCulture));
            }
            dxf_pair(sw, "  0", "ENDTAB");

            dxf_pair(sw, "  0", "TABLE");
            dxf_pair(sw, "  2", "LAYER");
            dxf_pair(sw, " 70", layers.Count.ToString());
            foreach (string[] layer in layers)
            {
                dxf_pair(sw, "  0", "LAYER");
                dxf_pair(sw, "  2", layer[0]);
                dxf_pair(sw, " 70", "0");
                dxf_pair(sw, " 62", layer[1]);
                dxf_pair(sw, "  6", layer[2]);
            }
            dxf_pair(sw, "  0", "ENDTAB");

            // TEXT entities name no style, so they take STANDARD.
            dxf_pair(sw, "  0", "TABLE");
            dxf_pair(sw, "  2", "STYLE");
            dxf_pair(sw, " 70", "1");
            dxf_pair(sw, "  0", "STYLE");
            dxf_pair(sw, "  2", "STANDARD");
            dxf_pair(sw, " 70", "0");
            dxf_pair(sw, " 40", subtitleHeight);
            dxf_pair(sw, " 41", "1.0");
            dxf_pair(sw, " 50", "0.0");
            dxf_pair(sw, " 71", "0");
            dxf_pair(sw, " 42", titleHeight);
            dxf_pair(sw, "  3", "txt");
            dxf_pair(sw, "  4", "");
            dxf_pair(sw, "  0", "ENDTAB");

            // The hatches carry extended data of this application.
            dxf_pair(sw, "  0", "TABLE");
            dxf_pair(sw, "  2", "APPID");
            dxf_pair(sw, " 70", "2");
            dxf_pair(sw, "  0", "APPID");
            dxf_pair(sw, "  2", "ACAD");
            dxf_pair(sw, " 70", "0");
            dxf_pair(sw, "  0", "APPID");
            dxf_pair(sw, "  2", "VD_TEMPHATCH");
            dxf_pair(sw, " 70", "0");
            dxf_pair(sw, "  0", "ENDTAB");

            dxf_pair(sw, "  0", "ENDSEC");

            // BLOCKS
            dxf_pair(sw, "  0", "SECTION");
            dxf_pair(sw, "  2", "BLOCKS");

            // BORDER sits at the panel's lower-left corner: the 13 x 9 inch grid (major lines every
            // inch, minor lines every 0.2 inch) and the title strip at its right.
            dxf_blockStart(sw, "BORDER");
            for (int i = 0; i <= 65; i++)
                dxf_blockLine(sw, i % 5 == 0 ? "GRID_MAJOR" : "GRID_MINOR", "256", i * 0.2, 0, i * 0.2, 9);
            for (int i = 0; i <= 45; i++)
                dxf_blockLine(sw, i % 5 == 0 ? "GRID_MAJOR" : "GRID_MINOR", "256", 0, i * 0.2, 13, i * 0.2);
            dxf_blockLine(sw, "BORDERLINE", "256", 0, 0, 13, 0);
            dxf_blockLine(sw, "BORDERLINE", "256", 13, 0, 13, 9);
            dxf_blockLine(sw, "BORDERLINE", "256", 13, 9, 0, 9);
            dxf_blockLine(sw, "BORDERLINE", "256", 0, 9, 0, 0);
            dxf_blockLine(sw, "BORDERLINE", "256", 13.5, 0, 14.5, 0);
            dxf_blockLine(sw, "BORDERLINE", "256", 14.5, 0, 14.5, 9);
            dxf_blockLine(sw, "BORDERLINE", "256", 14.5, 9, 13.5, 9);
            dxf_blockLine(sw, "BORDERLINE", "256", 13.5, 9, 13.5, 0);
            dxf_blockLine(sw, "BORDERLINE", "256", 13.5, 3.2, 14.5, 3.2);
            dxf_pair(sw, "  0", "ENDBLK");
            dxf_pair(sw, "  8", "0");

            // ROCK lies along the stream bed from its insertion point: a row of short slanted
            // strokes below the bed line, in the colour of the insert. The block figures name
            // their own layers, not layer 0, which the editor's figures start on.
            dxf_blockStart(sw, "ROCK");
            for (int i = 0; i < 5; i++)
                dxf_blockLine(sw, "ROCK", "0", i * 0.1, 0, i * 0.1 + 0.05, -0.08);
            dxf_pair(sw, "  0", "ENDBLK");
            dxf_pair(sw, "  8", "0");

            // BAR is the short horizontal mark at each end of a bridge deck line.
            dxf_blockStart(sw, "BAR");
            dxf_blockLine(sw, "BRIDGE", "0", -0.05, 0, 0.05, 0);
            dxf_pair(sw, "  0", "ENDBLK");
            dxf_pair(sw, "  8", "0");

            dxf_pair(sw, "  0", "ENDSEC");

            // ENTITIES stays open for the panel writers; CreateDXFFile writes its ENDSEC and EOF.
            dxf_pair(sw, "  0", "SECTION");
            dxf_pair(sw, "  2", "ENTITIES");
        }

        static void dxf_pair(StreamWriter sw, string code, string value)
        {
            sw.WriteLine(code);
            sw.WriteLine(value);
        }

        /// <summary>
        /// Adds a layer once (names compared without case); an empty colour gives 7 and an empty
        /// or SOLID line type gives CONTINUOUS.
        /// </summary>
        static void dxf_addLayer(List<string[]> layers, string name, string color, string lineType)
        {
            if (name == null || name.Trim() == "")
                return;
            foreach (string[] layer in layers)
                if (layer[0].ToUpper() == name.Trim().ToUpper())
                    return;
            if (color == null || color.Trim() == "")
                color = "7";
            if (lineType == null || lineType.Trim() == "" || lineType.Trim().ToUpper() == "SOLID")
                lineType = "CONTINUOUS";
            layers.Add(new string[] { name.Trim(), color.Trim(), lineType.Trim().ToUpper() });
        }

        static void dxf_blockStart(StreamWriter sw, string name)
        {
            dxf_pair(sw, "  0", "BLOCK");
            dxf_pair(sw, "  8", "0");
            dxf_pair(sw, "  2", name);
            dxf_pair(sw, " 70", "0");
            dxf_pair(sw, " 10", "0.0");
            dxf_pair(sw, " 20", "0.0");
            dxf_pair(sw, " 30", "0.0");
            dxf_pair(sw, "  3", name);
        }

        static void dxf_blockLine(StreamWriter sw, string layer, string color, double x1, double y1, double x2, double y2)
        {
            dxf_pair(sw, "  0", "LINE");
            dxf_pair(sw, "  8", layer);
            dxf_pair(sw, " 62", color);
            dxf_pair(sw, " 10", x1.ToString("0.0###", CultureInfo.InvariantCulture));
            dxf_pair(sw, " 20", y1.ToString("0.0###", CultureInfo.InvariantCulture));
            dxf_pair(sw, " 11", x2.ToString("0.0###", CultureInfo.InvariantCulture));
            dxf_pair(sw, " 21", y2.ToString("0.0###", CultureInfo.InvariantCulture));
        }
    }
}
