// Plain stand-in for the VectorDraw CAD component: the figure kinds the program draws and the DXF entities
// it writes (LINE, POLYLINE/LWPOLYLINE, TEXT, CIRCLE, SOLID, INSERT, HATCH); other entities are kept as read.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using VectorDraw.Serialize;

namespace VectorDraw.Professional.vdFigures
{
	/// <summary>The layer type under this namespace's name; the working layer type is vdPrimaries.vdLayer.</summary>
	public class vdLayer : VectorDraw.Professional.vdPrimaries.vdLayer
	{
	}

	public class vdLine : vdFigure
	{
		public gPoint StartPoint { get; set; } = new gPoint();
		public gPoint EndPoint { get; set; } = new gPoint();

		internal override void Render(vdRender r)
		{
			r.Lines(this, new[] { StartPoint, EndPoint }, false);
		}

		internal override void WriteDxf(DxfWriter w)
		{
			w.Begin("LINE", this, "AcDbLine");
			w.Point(10, StartPoint);
			w.Point(11, EndPoint);
		}

		internal override IEnumerable<gPoint> GripPoints()
		{
			return new[] { StartPoint, EndPoint };
		}
	}

	public class vdPolyline : vdFigure
	{
		public Vertexes VertexList { get; set; } = new Vertexes();
		public VdConstPlineFlag Flag { get; set; }
		public vdHatchProperties HatchProperties { get; set; }

		internal bool Closed { get { return (Flag & VdConstPlineFlag.FlagClosed) != 0; } }

		internal override void Render(vdRender r)
		{
			if (HatchProperties != null)
				r.Hatch(this, HatchProperties, new List<IList<gPoint>> { VertexList.Points });
			r.Lines(this, VertexList.Points, Closed);
		}

		internal override void WriteDxf(DxfWriter w)
		{
			w.Begin("POLYLINE", this, "AcDb2dPolyline");
			w.Pair(66, 1);
			w.Point(10, new gPoint());
			w.Pair(70, Closed ? 1 : 0);
			foreach (gPoint p in VertexList.Points)
			{
				w.Begin("VERTEX", this, "AcDbVertex");
				w.Pair(100, "AcDb2dVertex");
				w.Point(10, p);
			}
			w.Begin("SEQEND", this, null);
			WriteHatch(w);
		}

		/// <summary>A filled polyline is saved as the outline followed by a HATCH of the same ring.</summary>
		internal void WriteHatch(DxfWriter w)
		{
			if (HatchProperties != null && HatchProperties.FillMode != VdConstFill.VdFillModeNone)
				vdPolyhatch.WriteHatch(w, this, HatchProperties, new List<IList<gPoint>> { VertexList.Points });
		}

		internal override IEnumerable<gPoint> GripPoints()
		{
			return VertexList.Points;
		}
	}

	/// <summary>A light-weight polyline (DXF LWPOLYLINE).</summary>
	public class vdLWPolyline : vdPolyline
	{
		internal override void WriteDxf(DxfWriter w)
		{
			w.Begin("LWPOLYLINE", this, "AcDbPolyline");
			w.Pair(90, VertexList.Count);
			w.Pair(70, Closed ? 1 : 0);
			foreach (gPoint p in VertexList.Points)
			{
				w.Pair(10, p.x);
				w.Pair(20, p.y);
			}
			WriteHatch(w);
		}
	}

	/// <summary>A rectangle from InsertionPoint (lower left) by Width and Height; saved as a closed LWPOLYLINE.</summary>
	public class vdRect : vdFigure
	{
		public gPoint InsertionPoint { get; set; } = new gPoint();
		public double Width { get; set; }
		public double Height { get; set; }

		internal gPoint[] Corners()
		{
			double x = InsertionPoint.x, y = InsertionPoint.y;
			return new[] { new gPoint(x, y), new gPoint(x + Width, y), new gPoint(x + Width, y + Height), new gPoint(x, y + Height) };
		}

		internal override void Render(vdRender r)
		{
			r.Lines(this, Corners(), true);
		}

		internal override void WriteDxf(DxfWriter w)
		{
			w.Begin("LWPOLYLINE", this, "AcDbPolyline");
			w.Pair(90, 4);
			w.Pair(70, 1);
			foreach (gPoint p in Corners())
			{
				w.Pair(10, p.x);
				w.Pair(20, p.y);
			}
		}

		internal override IEnumerable<gPoint> GripPoints()
		{
			return Corners();
		}
	}

	public class vdCircle : vdFigure
	{
		public gPoint Center { get; set; } = new gPoint();
		public double Radius { get; set; }

		internal override void Render(vdRender r)
		{
			gPoint[] pts = new gPoint[72];
			for (int i = 0; i < pts.Length; i++)
			{
				double a = i * Math.PI * 2 / pts.Length;
				pts[i] = new gPoint(Center.x + Radius * Math.Cos(a), Center.y + Radius * Math.Sin(a));
			}
			r.Lines(this, pts, true);
		}

		internal override void WriteDxf(DxfWriter w)
		{
			w.Begin("CIRCLE", this, "AcDbCircle");
			w.Point(10, Center);
			w.Pair(40, Radius);
		}

		internal override IEnumerable<gPoint> GripPoints()
		{
			return new[] { Center };
		}
	}

	public class vdText : vdFigure
	{
		public string TextString { get; set; } = "";
		/// <summary>The justification point (DXF 10 for left/base text, else the alignment point 11).</summary>
		public gPoint InsertionPoint { get; set; } = new gPoint();
		public double Height { get; set; } = 1.0;
		public VdConstHorJust HorJustify { get; set; }
		public VdConstVerJust VerJustify { get; set; }
		public vdTextstyle Style { get; set; } = new vdTextstyle();
		internal double Rotation;

		public override void setDocumentDefaults()
		{
			base.setDocumentDefaults();
			if (Document != null && Document.ActiveTextStyle != null)
			{
				Style = Document.ActiveTextStyle;
				if (Style.Height > 0)
					Height = Style.Height;
			}
		}

		internal override void Render(vdRender r)
		{
			r.Text(this, TextString, InsertionPoint, Height, Rotation, (int)HorJustify, (int)VerJustify);
		}

		internal override void WriteDxf(DxfWriter w)
		{
			w.Begin("TEXT", this, "AcDbText");
			w.Point(10, InsertionPoint);
			w.Pair(40, Height);
			w.Pair(1, TextString);
			w.Pair(50, Rotation);
			w.Pair(7, Style.Name);
			w.Pair(72, (int)HorJustify);
			w.Point(11, InsertionPoint);
			w.Pair(100, "AcDbText");
			w.Pair(73, (int)VerJustify);
		}

		internal override IEnumerable<gPoint> GripPoints()
		{
			return new[] { InsertionPoint };
		}
	}

	/// <summary>A filled triangle or quadrilateral (DXF SOLID; the corners go 1, 2, 4, 3 around).</summary>
	public class vdSolid : vdFigure
	{
		internal gPoint[] Corners = { new gPoint(), new gPoint(), new gPoint(), new gPoint() };

		internal override void Render(vdRender r)
		{
			gPoint[] ring = { Corners[0], Corners[1], Corners[3], Corners[2] };
			r.Fill(this, PenColor, ring);
		}

		internal override void WriteDxf(DxfWriter w)
		{
			w.Begin("SOLID", this, "AcDbTrace");
			for (int i = 0; i < 4; i++)
				w.Point(10 + i, Corners[i]);
		}
	}

	/// <summary>A block reference.</summary>
	public class vdInsert : vdFigure
	{
		internal vdBlock Block;
		internal string BlockName = "";
		internal gPoint InsertionPoint = new gPoint();
		internal double Xscale = 1, Yscale = 1, Zscale = 1, Rotation;

		internal override void Render(vdRender r)
		{
			if (Block != null)
				r.Insert(this);
		}

		internal override void WriteDxf(DxfWriter w)
		{
			w.Begin("INSERT", this, "AcDbBlockReference");
			w.Pair(2, BlockName);
			w.Point(10, InsertionPoint);
			w.Pair(41, Xscale);
			w.Pair(42, Yscale);
			w.Pair(43, Zscale);
			w.Pair(50, Rotation);
		}

		internal override IEnumerable<gPoint> GripPoints()
		{
			return new[] { InsertionPoint };
		}
	}

	/// <summary>A hatch over one or more closed boundary loops (DXF HATCH).</summary>
	public class vdPolyhatch : vdFigure
	{
		public vdPolyCurves PolyCurves { get; } = new vdPolyCurves();
		public vdHatchProperties HatchProperties { get; set; }

		internal List<IList<gPoint>> Loops()
		{
			List<IList<gPoint>> loops = new List<IList<gPoint>>();
			foreach (vdCurves curves in PolyCurves.Items)
				foreach (vdPolyline pl in curves.Items)
					loops.Add(pl.VertexList.Points);
			return loops;
		}

		internal override void Render(vdRender r)
		{
			if (HatchProperties != null)
				r.Hatch(this, HatchProperties, Loops());
		}

		internal override void WriteDxf(DxfWriter w)
		{
			WriteHatch(w, this, HatchProperties ?? new vdHatchProperties(), Loops());
		}

		internal static void WriteHatch(DxfWriter w, vdFigure fig, vdHatchProperties hp, List<IList<gPoint>> loops)
		{
			bool solid = hp.FillMode != VdConstFill.VdFillModePattern && hp.FillMode != VdConstFill.VdFillModeHatch;
			w.Begin("HATCH", fig, "AcDbHatch", hp.FillColor.ColorIndex != 256 || hp.FillColor.IsTrueColor ? hp.FillColor : null);
			w.Point(10, new gPoint());
			w.Pair(210, 0.0);
			w.Pair(220, 0.0);
			w.Pair(230, 1.0);
			w.Pair(2, solid ? "SOLID" : (hp.HatchPattern != null ? hp.HatchPattern.Name : "ANSI31"));
			w.Pair(70, solid ? 1 : 0);
			w.Pair(71, 0);
			w.Pair(91, loops.Count);
			foreach (IList<gPoint> loop in loops)
			{
				w.Pair(92, 2);
				w.Pair(72, 0);
				w.Pair(73, 1);
				w.Pair(93, loop.Count);
				foreach (gPoint p in loop)
				{
					w.Pair(10, p.x);
					w.Pair(20, p.y);
				}
				w.Pair(97, 0);
			}
			w.Pair(75, 0);
			w.Pair(76, 1);
			if (!solid)
			{
				w.Pair(52, hp.HatchAngle);
				w.Pair(41, hp.HatchScale);
				w.Pair(77, 0);
				w.Pair(78, 0);
			}
			w.Pair(98, 0);
		}
	}

	/// <summary>An attribute definition (made only by the attribute dialog, which this stand-in does not show).</summary>
	public class vdAttribDef : vdFigure
	{
		/// <summary>
		/// In this stub an attribute definition draws nothing and writes no DXF entity, so it is
		/// lost on save. The VectorDraw library instead draws its tag text and saves it as an
		/// ATTDEF entity.
		/// </summary>
		internal override void Render(vdRender r)
		{
		}

		internal override void WriteDxf(DxfWriter w)
		{
		}
	}

	/// <summary>An entity of a kind this stand-in does not draw: its groups are kept and written back as read.</summary>
	internal class vdRawFigure : vdFigure
	{
		internal List<DxfPair> Groups = new List<DxfPair>();

		internal override void Render(vdRender r)
		{
		}

		internal override void WriteDxf(DxfWriter w)
		{
			foreach (DxfPair p in Groups)
				w.Pair(p.Code, p.Value);
		}
	}
}
