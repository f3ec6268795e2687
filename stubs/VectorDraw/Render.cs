// Plain stand-in for the VectorDraw CAD component: drawing of figures. A renderer takes figure geometry through
// the current block transform and hands plain lines, fills and texts in drawing units to the view or the PDF.
using System;
using System.Collections.Generic;
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using vdLayer = VectorDraw.Professional.vdPrimaries.vdLayer;

namespace VectorDraw.Render
{
	public class vdRenderProperties
	{
		public Color GripColor { get; set; } = Color.Blue;
	}

	internal abstract class vdRender
	{
		// Current transform: X = a x + c y + e, Y = b x + d y + f.
		private double a = 1, b, c, d = 1, e, f;
		private vdLayer mBlockLayer;
		private Color mBlockColor = Color.Black;
		internal bool BlackWhite;

		/// <summary>Lines of the given weight in millimetres.</summary>
		protected abstract void DrawLines(double[] xy, bool closed, Color color, double weight);
		protected abstract void FillPolygons(List<double[]> rings, Color color);
		/// <summary>Text at (x, y), height h, angle in radians; hj 0/1/2 left/center/right, vj 0..3 base/bottom/middle/top.</summary>
		protected abstract void DrawText(string s, double x, double y, double h, double angle, int hj, int vj, Color color);

		internal void Draw(IEnumerable<vdFigure> figures)
		{
			foreach (vdFigure fig in figures)
				if (!LayerOf(fig).Frozen)
					fig.Render(this);
		}

		private vdLayer LayerOf(vdFigure fig)
		{
			vdLayer lay = fig.Layer;
			return (mBlockLayer != null && lay.Name == "0") ? mBlockLayer : lay;
		}

		internal Color ColorOf(vdFigure fig, vdColor col)
		{
			Color c;
			if (col.ByLayer)
				c = LayerOf(fig).PenColor.AsSystemColor();
			else if (col.ByBlock)
				c = mBlockColor;
			else
				c = col.AsSystemColor();
			if (BlackWhite && !(c.R == 255 && c.G == 255 && c.B == 255))
				c = Color.Black;
			return c;
		}

		/// <summary>The layer's line weight (hundredths of a millimetre) in millimetres; 0.25 when by layer.</summary>
		private double WeightOf(vdFigure fig)
		{
			int lw = (int)LayerOf(fig).LineWeight;
			return lw < 0 ? 0.25 : lw / 100.0;
		}

		private double[] Map(IList<gPoint> pts)
		{
			double[] xy = new double[pts.Count * 2];
			for (int i = 0; i < pts.Count; i++)
			{
				xy[2 * i] = a * pts[i].x + c * pts[i].y + e;
				xy[2 * i + 1] = b * pts[i].x + d * pts[i].y + f;
			}
			return xy;
		}

		internal void Lines(vdFigure fig, IList<gPoint> pts, bool closed)
		{
			if (pts.Count > 0)
				DrawLines(Map(pts), closed, ColorOf(fig, fig.PenColor), WeightOf(fig));
		}

		internal void Fill(vdFigure fig, vdColor col, IList<gPoint> pts)
		{
			if (pts.Count > 2)
				FillPolygons(new List<double[]> { Map(pts) }, ColorOf(fig, col));
		}

		/// <summary>Solid (and gradient) fills paint the loops in the fill colour; pattern hatches show their outline.</summary>
		internal void Hatch(vdFigure fig, vdHatchProperties hp, List<IList<gPoint>> loops)
		{
			if (hp.FillMode == VdConstFill.VdFillModeNone)
				return;
			if (hp.FillMode == VdConstFill.VdFillModeSolid || hp.FillMode == VdConstFill.vdGradient || hp.FillMode == VdConstFill.VdFillModeLinearStep)
			{
				List<double[]> rings = new List<double[]>();
				foreach (IList<gPoint> loop in loops)
					if (loop.Count > 2)
						rings.Add(Map(loop));
				if (rings.Count > 0)
					FillPolygons(rings, ColorOf(fig, hp.FillColor));
			}
			else if (fig is vdPolyhatch)
			{
				foreach (IList<gPoint> loop in loops)
					if (loop.Count > 1)
						DrawLines(Map(loop), true, ColorOf(fig, hp.FillColor), WeightOf(fig));
			}
		}

		internal void Text(vdFigure fig, string s, gPoint p, double height, double rotationDeg, int hj, int vj)
		{
			double[] xy = Map(new[] { p });
			double scale = Math.Sqrt(Math.Abs(a * d - b * c));
			double angle = rotationDeg * Math.PI / 180 + Math.Atan2(b, a);
			DrawText(s, xy[0], xy[1], height * scale, angle, hj, vj, ColorOf(fig, fig.PenColor));
		}

		/// <summary>Draws the block's figures moved to the insertion point, scaled and rotated.</summary>
		internal void Insert(vdInsert ins)
		{
			double sa = a, sb = b, sc = c, sd = d, se = e, sf = f;
			vdLayer sLayer = mBlockLayer;
			Color sColor = mBlockColor;
			mBlockColor = ColorOf(ins, ins.PenColor);
			mBlockLayer = LayerOf(ins);
			double r = ins.Rotation * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
			// Local transform: X = ins + R * S * (p - base).
			double la = cos * ins.Xscale, lb = sin * ins.Xscale, lc = -sin * ins.Yscale, ld = cos * ins.Yscale;
			double bx = ins.Block.BasePoint.x, by = ins.Block.BasePoint.y;
			double le = ins.InsertionPoint.x - la * bx - lc * by, lf = ins.InsertionPoint.y - lb * bx - ld * by;
			a = sa * la + sc * lb; b = sb * la + sd * lb;
			c = sa * lc + sc * ld; d = sb * lc + sd * ld;
			e = sa * le + sc * lf + se; f = sb * le + sd * lf + sf;
			Draw(ins.Block.Entities.Items);
			a = sa; b = sb; c = sc; d = sd; e = se; f = sf;
			mBlockLayer = sLayer;
			mBlockColor = sColor;
		}
	}

	/// <summary>Collects the extents of what is drawn.</summary>
	internal class vdBoundsRender : vdRender
	{
		internal Box Bounds = new Box();

		protected override void DrawLines(double[] xy, bool closed, Color color, double weight)
		{
			for (int i = 0; i < xy.Length; i += 2)
				Bounds.AddXY(xy[i], xy[i + 1]);
		}

		protected override void FillPolygons(List<double[]> rings, Color color)
		{
			foreach (double[] xy in rings)
				DrawLines(xy, true, color, 0);
		}

		protected override void DrawText(string s, double x, double y, double h, double angle, int hj, int vj, Color color)
		{
			double w = h * 0.6 * s.Length, left = hj == 1 ? -w / 2 : hj == 2 ? -w : 0;
			Bounds.AddXY(x + Math.Cos(angle) * left, y + Math.Sin(angle) * left);
			Bounds.AddXY(x + Math.Cos(angle) * (left + w), y + Math.Sin(angle) * (left + w) + h);
		}
	}
}
