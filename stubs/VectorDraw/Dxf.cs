// Plain stand-in for the VectorDraw CAD component: ASCII DXF reading and writing. The reader takes the standard
// group pairs of any well-formed file (HEADER, TABLES, BLOCKS, ENTITIES; other sections are skipped); the header
// variable $TITLE is the drawing title. Entities of kinds the stand-in does not draw are written back as read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using vdLayer = VectorDraw.Professional.vdPrimaries.vdLayer;

namespace VectorDraw.Serialize
{
	internal struct DxfPair
	{
		internal int Code;
		internal string Value;

		internal DxfPair(int code, string value)
		{
			Code = code;
			Value = value;
		}

		internal double D { get { return Number(Value); } }
		internal int I { get { return (int)Number(Value); } }
		internal string S { get { return Value.Trim(); } }

		/// <summary>A number value; an empty one (as "######.####" writes 0) is 0.</summary>
		internal static double Number(string value)
		{
			value = value.Trim();
			return value == "" ? 0 : double.Parse(value, CultureInfo.InvariantCulture);
		}
	}

	internal class DxfReader
	{
		private List<DxfPair> mPairs = new List<DxfPair>();
		private int mPos;
		private vdDocument mDoc;
		private List<vdInsert> mInserts = new List<vdInsert>();

		internal static void Read(vdDocument doc, string fileName)
		{
			DxfReader r = new DxfReader();
			r.mDoc = doc;
			string[] lines = File.ReadAllLines(fileName);
			for (int i = 0; i + 1 < lines.Length; i += 2)
			{
				int code = int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture);
				// Group 999 lines are DXF comments; they are dropped here, so a file saved after
				// opening carries none of them.
				if (code != 999)
					r.mPairs.Add(new DxfPair(code, lines[i + 1]));
			}
			r.ReadSections();
		}

		private bool Is(int code, string value)
		{
			return mPos < mPairs.Count && mPairs[mPos].Code == code && mPairs[mPos].S == value;
		}

		/// <summary>The groups from the current 0 group up to the next one.</summary>
		private List<DxfPair> Record()
		{
			List<DxfPair> rec = new List<DxfPair> { mPairs[mPos++] };
			while (mPos < mPairs.Count && mPairs[mPos].Code != 0)
				rec.Add(mPairs[mPos++]);
			return rec;
		}

		private void ReadSections()
		{
			bool eof = false;
			while (mPos < mPairs.Count && !eof)
			{
				if (!Is(0, "SECTION"))
				{
					eof = Is(0, "EOF");
					mPos++;
					continue;
				}
				mPos++;
				string name = mPairs[mPos++].S;
				if (name == "HEADER")
					ReadHeader();
				else if (name == "TABLES")
					ReadTables();
				else if (name == "BLOCKS")
					ReadBlocks();
				else if (name == "ENTITIES")
					ReadEntities(mDoc.Model.Entities);
				while (mPos < mPairs.Count && !Is(0, "ENDSEC"))
					mPos++;
				mPos++;
			}
			foreach (vdInsert ins in mInserts)
				ins.Block = mDoc.Blocks.FindName(ins.BlockName);
		}

		private void ReadHeader()
		{
			string variable = "";
			while (mPos < mPairs.Count && mPairs[mPos].Code != 0)
			{
				DxfPair p = mPairs[mPos++];
				mDoc.Header.Add(p);
				if (p.Code == 9)
					variable = p.S;
				else if (variable == "$TITLE")
					mDoc.FileProperties.Title = p.Value;
				else if (variable == "$ACADVER")
					mDoc.Version = VersionName(p.S);
			}
		}

		private static string VersionName(string acadVer)
		{
			switch (acadVer)
			{
				case "AC1009": return "DXF12";
				case "AC1015": return "DXF2000";
				case "AC1018": return "DXF2004";
				// An AC1021 file is kept as DXF2010, so saving it with the document's own Version
				// writes AC1024 rather than AC1021.
				case "AC1021":
				case "AC1024": return "DXF2010";
				default: return "DXF2013";
			}
		}

		private void ReadTables()
		{
			while (mPos < mPairs.Count && !Is(0, "ENDSEC"))
			{
				if (!Is(0, "TABLE"))
				{
					mPos++;
					continue;
				}
				Record();
				while (mPos < mPairs.Count && !Is(0, "ENDTAB") && !Is(0, "ENDSEC"))
				{
					List<DxfPair> rec = Record();
					string kind = rec[0].S;
					if (kind == "LAYER")
						ReadLayer(rec);
					else if (kind == "LTYPE")
						ReadLineType(rec);
					else if (kind == "STYLE")
						ReadStyle(rec);
					else
						mDoc.OtherTables.Add(new KeyValuePair<string, List<DxfPair>>(kind, rec));
				}
				if (Is(0, "ENDTAB"))
					mPos++;
			}
		}

		private static string Find(List<DxfPair> rec, int code, string missing)
		{
			foreach (DxfPair p in rec)
				if (p.Code == code)
					return p.Value;
			return missing;
		}

		private void ReadLayer(List<DxfPair> rec)
		{
			vdLayer lay = mDoc.Layers.Add(Find(rec, 2, "0").Trim());
			int flags = (int)DxfPair.Number(Find(rec, 70, "0"));
			lay.Document = null;
			lay.Frozen = (flags & 1) != 0;
			lay.Lock = (flags & 4) != 0;
			lay.Document = mDoc;
			foreach (DxfPair p in rec)
			{
				// A negative layer colour marks a layer that is off in DXF; taking the absolute
				// value keeps the colour but brings the layer back on, and the writer then emits
				// the positive number.
				if (p.Code == 62)
					lay.PenColor.ColorIndex = (short)Math.Abs(p.I);
				else if (p.Code == 420)
					SetTrueColor(lay.PenColor, p.I);
				else if (p.Code == 6)
					lay.LineTypeName = p.S;
				else if (p.Code == 370)
					lay.LineWeight = (VdConstLineWeight)p.I;
			}
		}

		private void ReadLineType(List<DxfPair> rec)
		{
			vdLineType lt = mDoc.LineTypes.Get(Find(rec, 2, "Continuous").Trim());
			lt.Description = Find(rec, 3, "");
			List<double> pattern = new List<double>();
			foreach (DxfPair p in rec)
				if (p.Code == 49)
					pattern.Add(p.D);
			lt.Pattern = pattern.ToArray();
		}

		private void ReadStyle(List<DxfPair> rec)
		{
			string name = Find(rec, 2, "").Trim();
			if (name == "")
				return;
			vdTextstyle st = mDoc.TextStyles.Get(name);
			st.Height = DxfPair.Number(Find(rec, 40, "0"));
			st.FontFile = Find(rec, 3, st.FontFile).Trim();
		}

		private void ReadBlocks()
		{
			while (mPos < mPairs.Count && !Is(0, "ENDSEC"))
			{
				if (!Is(0, "BLOCK"))
				{
					mPos++;
					continue;
				}
				List<DxfPair> rec = Record();
				vdBlock block = new vdBlock();
				block.Name = Find(rec, 2, Find(rec, 3, "")).Trim();
				block.LayerName = Find(rec, 8, "0").Trim();
				block.Flags = (int)DxfPair.Number(Find(rec, 70, "0"));
				block.BasePoint = Point(rec, 10);
				block.Entities.Document = mDoc;
				ReadEntities(block.Entities);
				if (Is(0, "ENDBLK"))
					Record();
				mDoc.Blocks.Items.Add(block);
			}
		}

		/// <summary>Reads entities up to ENDSEC or ENDBLK.</summary>
		private void ReadEntities(vdEntities entities)
		{
			while (mPos < mPairs.Count && !Is(0, "ENDSEC") && !Is(0, "ENDBLK") && !Is(0, "EOF"))
			{
				List<DxfPair> rec = Record();
				vdFigure fig = MakeFigure(rec);
				if (fig == null)
					continue;
				fig.Layer = mDoc.Layers.Add(Find(rec, 8, "0").Trim());
				foreach (DxfPair p in rec)
				{
					if (p.Code == 62)
						fig.PenColor.ColorIndex = (short)p.I;
					else if (p.Code == 420)
						SetTrueColor(fig.PenColor, p.I);
					else if (p.Code == 6 && !p.S.Equals("BYLAYER", StringComparison.OrdinalIgnoreCase))
						fig.LineType = mDoc.LineTypes.Get(p.S);
					else if (p.Code == 48)
						fig.LineTypeScale = p.D;
					else if (p.Code == 5)
						fig.HandleValue = long.Parse(p.S, NumberStyles.HexNumber);
				}
				fig.Document = mDoc;
				entities.Items.Add(fig);
			}
		}

		private static void SetTrueColor(vdColor color, int rgb)
		{
			// Group 420 packs the colour as 0xRRGGBB, and each byte cast keeps the low eight bits
			// of its shift, so 0xFF8000 gives red 255, green 128, blue 0.
			color.FromRGB((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
		}

		private static gPoint Point(List<DxfPair> rec, int code)
		{
			gPoint pt = new gPoint();
			foreach (DxfPair p in rec)
			{
				if (p.Code == code)
					pt.x = p.D;
				else if (p.Code == code + 10)
					pt.y = p.D;
				else if (p.Code == code + 20)
					pt.z = p.D;
			}
			return pt;
		}

		private static double Num(List<DxfPair> rec, int code, double missing)
		{
			string v = Find(rec, code, null);
			return v == null ? missing : DxfPair.Number(v);
		}

		private vdFigure MakeFigure(List<DxfPair> rec)
		{
			switch (rec[0].S)
			{
				case "LINE":
					vdLine line = new vdLine();
					line.StartPoint = Point(rec, 10);
					line.EndPoint = Point(rec, 11);
					return line;
				case "CIRCLE":
					vdCircle circle = new vdCircle();
					circle.Center = Point(rec, 10);
					circle.Radius = Num(rec, 40, 0);
					return circle;
				case "TEXT":
					return MakeText(rec);
				case "SOLID":
					vdSolid solid = new vdSolid();
					for (int i = 0; i < 4; i++)
						solid.Corners[i] = Point(rec, 10 + i);
					return solid;
				case "LWPOLYLINE":
					vdLWPolyline lw = new vdLWPolyline();
					gPoint v = null;
					foreach (DxfPair p in rec)
					{
						if (p.Code == 10)
						{
							v = new gPoint(p.D, 0);
							lw.VertexList.Add(v);
						}
						else if (p.Code == 20 && v != null)
							v.y = p.D;
					}
					lw.Flag = ((int)Num(rec, 70, 0) & 1) != 0 ? VdConstPlineFlag.FlagClosed : VdConstPlineFlag.PlFlagOPEN;
					return lw;
				case "POLYLINE":
					vdPolyline pl = new vdPolyline();
					pl.Flag = ((int)Num(rec, 70, 0) & 1) != 0 ? VdConstPlineFlag.FlagClosed : VdConstPlineFlag.PlFlagOPEN;
					while (Is(0, "VERTEX"))
						pl.VertexList.Add(Point(Record(), 10));
					if (Is(0, "SEQEND"))
						Record();
					return pl;
				case "INSERT":
					vdInsert ins = new vdInsert();
					ins.BlockName = Find(rec, 2, "").Trim();
					ins.InsertionPoint = Point(rec, 10);
					ins.Xscale = Num(rec, 41, 1);
					ins.Yscale = Num(rec, 42, 1);
					ins.Zscale = Num(rec, 43, 1);
					ins.Rotation = Num(rec, 50, 0);
					if (Num(rec, 66, 0) == 1)
					{
						while (Is(0, "ATTRIB"))
							Record();
						if (Is(0, "SEQEND"))
							Record();
					}
					mInserts.Add(ins);
					return ins;
				case "HATCH":
					return MakeHatch(rec);
				default:
					vdRawFigure raw = new vdRawFigure();
					raw.Groups = rec;
					return raw;
			}
		}

		private vdText MakeText(List<DxfPair> rec)
		{
			vdText text = new vdText();
			text.TextString = Find(rec, 1, "");
			text.Height = Num(rec, 40, 1);
			text.Rotation = Num(rec, 50, 0);
			text.Style = mDoc.TextStyles.Get(Find(rec, 7, "STANDARD").Trim());
			int hj = (int)Num(rec, 72, 0), vj = (int)Num(rec, 73, 0);
			// In DXF TEXT, group 72 value 4 means middle, centred both across and up and down, so
			// it becomes centre with vertical middle.
			if (hj == 4)
			{
				hj = 1;
				vj = 2;
			}
			// Aligned (3) and fit (5) text is drawn from its first point, left justified.
			if (hj > 2)
				hj = 0;
			text.HorJustify = (VdConstHorJust)hj;
			text.VerJustify = (VdConstVerJust)vj;
			// DXF places justified text at its second alignment point (group 11);
			// left-and-baseline text, or text without that point, uses group 10.
			text.InsertionPoint = (hj != 0 || vj != 0) && Find(rec, 11, null) != null ? Point(rec, 11) : Point(rec, 10);
			return text;
		}

		/// <summary>A HATCH: its polyline boundary paths (and line edges) become loops; seed points are skipped.</summary>
		private vdPolyhatch MakeHatch(List<DxfPair> rec)
		{
			vdPolyhatch hatch = new vdPolyhatch();
			vdHatchProperties hp = new vdHatchProperties();
			hatch.HatchProperties = hp;
			int phase = 0, pathFlags = 0, edgeType = 0;
			vdPolyline loop = null;
			gPoint pt = null;
			foreach (DxfPair p in rec)
			{
				// The walk runs in phases: 0 before the path count (group 91), so the elevation
				// point is not taken as a vertex; 1 inside the boundary paths, where group 92
				// starts a loop, bit 2 marks a polyline path whose 10/20 pairs are vertices
				// (bulges are ignored, so arcs become straight), and otherwise group 72 value 1
				// marks a line edge whose both ends are added; group 75 ends the paths, and only
				// after it are 52 and 41 the pattern angle and scale.
				if (phase == 0 && p.Code == 91)
					phase = 1;
				else if (phase == 1 && p.Code == 92)
				{
					pathFlags = p.I;
					loop = new vdPolyline();
					vdCurves curves = new vdCurves();
					curves.AddItem(loop);
					hatch.PolyCurves.AddItem(curves);
				}
				else if (phase == 1 && p.Code == 72 && (pathFlags & 2) == 0)
					edgeType = p.I;
				else if (phase == 1 && loop != null && (p.Code == 10 || p.Code == 11) && ((pathFlags & 2) != 0 || edgeType == 1))
					pt = new gPoint(p.D, 0);
				else if (phase == 1 && pt != null && (p.Code == 20 || p.Code == 21))
				{
					pt.y = p.D;
					loop.VertexList.Add(pt);
					pt = null;
				}
				else if (phase == 1 && p.Code == 75)
					phase = 2;
				if (p.Code == 2)
					hp.HatchPattern = mDoc.HatchPatterns.Get(p.S);
				else if (p.Code == 70)
					hp.FillMode = (p.I & 1) != 0 ? VdConstFill.VdFillModeSolid : VdConstFill.VdFillModePattern;
				else if (p.Code == 52 && phase == 2)
					hp.HatchAngle = p.D;
				else if (p.Code == 41 && phase == 2)
					hp.HatchScale = p.D;
				else if (p.Code == 62)
					hp.FillColor.ColorIndex = (short)p.I;
				else if (p.Code == 420)
					SetTrueColor(hp.FillColor, p.I);
			}
			if (hp.HatchPattern != null && hp.HatchPattern.Name.Equals("SOLID", StringComparison.OrdinalIgnoreCase))
				hp.FillMode = VdConstFill.VdFillModeSolid;
			return hatch;
		}
	}

	internal class DxfWriter
	{
		private TextWriter mOut;
		private vdDocument mDoc;
		private long mHandle = 1;

		internal static void Write(vdDocument doc, string fileName, string format)
		{
			using (StreamWriter sw = new StreamWriter(fileName, false, new UTF8Encoding(false)))
			{
				DxfWriter w = new DxfWriter();
				w.mOut = sw;
				w.mDoc = doc;
				w.WriteDocument(AcadVersion(format));
			}
		}

		private static string AcadVersion(string format)
		{
			switch ((format ?? "").ToUpper())
			{
				case "DXF12": return "AC1009";
				case "DXF2000": return "AC1015";
				case "DXF2004": return "AC1018";
				case "DXF2010": return "AC1024";
				default: return "AC1027";
			}
		}

		internal void Pair(int code, object value)
		{
			mOut.WriteLine(code.ToString().PadLeft(3));
			if (value is double)
				mOut.WriteLine(((double)value).ToString("R", CultureInfo.InvariantCulture));
			else
				mOut.WriteLine(Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		internal void Point(int code, gPoint p)
		{
			Pair(code, p.x);
			Pair(code + 10, p.y);
			Pair(code + 20, p.z);
		}

		private void Color(vdColor color)
		{
			if (color.IsTrueColor)
			{
				System.Drawing.Color c = color.AsSystemColor();
				Pair(62, 7);
				Pair(420, (c.R << 16) | (c.G << 8) | c.B);
			}
			else if (!color.ByLayer)
				Pair(62, (int)color.ColorIndex);
		}

		/// <summary>Starts an entity: kind, handle, layer, line type, colour (or the given one), subclass marker.</summary>
		internal void Begin(string kind, vdFigure fig, string subclass, vdColor color = null)
		{
			Pair(0, kind);
			// Handles are numbered from 1 again on each save rather than taken from the handle a
			// figure read from group 5.
			Pair(5, (mHandle++).ToString("X"));
			Pair(100, "AcDbEntity");
			Pair(8, fig.Layer.Name);
			if (fig.LineType != null)
				Pair(6, fig.LineType.Name);
			Color(color ?? fig.PenColor);
			if (fig.LineTypeScale != 1.0)
				Pair(48, fig.LineTypeScale);
			if (subclass != null)
				Pair(100, subclass);
		}

		private void WriteDocument(string acadVer)
		{
			Pair(0, "SECTION");
			Pair(2, "HEADER");
			Pair(9, "$ACADVER");
			Pair(1, acadVer);
			bool skip = false;
			foreach (DxfPair p in mDoc.Header)
			{
				if (p.Code == 9)
					skip = p.S == "$ACADVER" || p.S == "$TITLE";
				if (!skip)
					Pair(p.Code, p.Value);
			}
			Pair(9, "$TITLE");
			Pair(1, mDoc.FileProperties.Title);
			Pair(0, "ENDSEC");

			Pair(0, "SECTION");
			Pair(2, "TABLES");
			Table("LTYPE", mDoc.LineTypes.Items.Count);
			foreach (vdLineType lt in mDoc.LineTypes.Items)
			{
				Pair(0, "LTYPE");
				Pair(2, lt.Name);
				Pair(70, 0);
				Pair(3, lt.Description);
				Pair(72, 65);
				Pair(73, lt.Pattern.Length);
				double total = 0;
				foreach (double d in lt.Pattern)
					total += Math.Abs(d);
				Pair(40, total);
				foreach (double d in lt.Pattern)
					Pair(49, d);
			}
			Pair(0, "ENDTAB");
			Table("LAYER", mDoc.Layers.Count);
			foreach (vdLayer lay in mDoc.Layers.Items)
			{
				Pair(0, "LAYER");
				Pair(2, lay.Name);
				Pair(70, (lay.Frozen ? 1 : 0) | (lay.Lock ? 4 : 0));
				Color(lay.PenColor);
				Pair(6, lay.LineTypeName);
				if (lay.LineWeight != VdConstLineWeight.LW_BYLAYER)
					Pair(370, (int)lay.LineWeight);
			}
			Pair(0, "ENDTAB");
			Table("STYLE", mDoc.TextStyles.Count);
			foreach (vdTextstyle st in mDoc.TextStyles.Items)
			{
				Pair(0, "STYLE");
				Pair(2, st.Name);
				Pair(70, 0);
				Pair(40, st.Height);
				Pair(41, 1.0);
				Pair(50, 0.0);
				Pair(71, 0);
				Pair(42, st.Height > 0 ? st.Height : 1.0);
				Pair(3, st.FontFile);
				Pair(4, "");
			}
			Pair(0, "ENDTAB");
			List<string> others = new List<string>();
			foreach (KeyValuePair<string, List<DxfPair>> entry in mDoc.OtherTables)
				if (!others.Contains(entry.Key))
					others.Add(entry.Key);
			foreach (string table in others)
			{
				List<List<DxfPair>> entries = mDoc.OtherTables.FindAll(t => t.Key == table).ConvertAll(t => t.Value);
				Table(table, entries.Count);
				foreach (List<DxfPair> rec in entries)
					foreach (DxfPair p in rec)
						Pair(p.Code, p.Value);
				Pair(0, "ENDTAB");
			}
			Pair(0, "ENDSEC");

			Pair(0, "SECTION");
			Pair(2, "BLOCKS");
			foreach (vdBlock block in mDoc.Blocks.Items)
			{
				Pair(0, "BLOCK");
				Pair(5, (mHandle++).ToString("X"));
				Pair(100, "AcDbEntity");
				Pair(8, block.LayerName);
				Pair(100, "AcDbBlockBegin");
				Pair(2, block.Name);
				Pair(70, block.Flags);
				Point(10, block.BasePoint);
				Pair(3, block.Name);
				Pair(1, "");
				foreach (vdFigure fig in block.Entities.Items)
					fig.WriteDxf(this);
				Pair(0, "ENDBLK");
				Pair(5, (mHandle++).ToString("X"));
				Pair(100, "AcDbEntity");
				Pair(8, block.LayerName);
				Pair(100, "AcDbBlockEnd");
			}
			Pair(0, "ENDSEC");

			Pair(0, "SECTION");
			Pair(2, "ENTITIES");
			foreach (vdFigure fig in mDoc.Model.Entities.Items)
				fig.WriteDxf(this);
			Pair(0, "ENDSEC");
			Pair(0, "EOF");
		}

		private void Table(string name, int count)
		{
			Pair(0, "TABLE");
			Pair(2, name);
			Pair(70, count);
		}
	}
}
