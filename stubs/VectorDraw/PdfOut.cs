// Plain stand-in for the VectorDraw CAD component: PDF output of a layout's print window with PDFsharp, drawn
// as vector lines, fills and texts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using VectorDraw.Geometry;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
	internal static class PdfOut
	{
		/// <summary>One page of the paper size (landscape when set) showing the print window at the print scale
		/// (drawing units per paper millimetre), or fitted to the paper without one, centred.</summary>
		internal static void Write(vdPrint printer, string fileName)
		{
			SansFontResolver.Register();
			double pw = printer.PaperWidth * 0.72, ph = printer.PaperHeight * 0.72;
			if (printer.LandScape != pw > ph)
			{
				double t = pw;
				pw = ph;
				ph = t;
			}
			Box win = printer.PrintWindow;
			if (win == null || win.IsEmpty)
			{
				vdBoundsRender br = new vdBoundsRender();
				br.Draw(printer.Layout.Entities.Items);
				win = br.Bounds;
			}
			double ww = Math.Max(win.MaxX - win.MinX, 1e-9), wh = Math.Max(win.MaxY - win.MinY, 1e-9);
			double scale = printer.PrintScale != null ? 72 / 25.4 / printer.PrintScale.Denumerator : Math.Min(pw / ww, ph / wh);
			double ox = pw / 2 - (win.MinX + ww / 2) * scale, oy = ph / 2 + (win.MinY + wh / 2) * scale;

			PdfDocument pdf = new PdfDocument();
			PdfPage page = pdf.AddPage();
			page.Width = XUnit.FromPoint(pw);
			page.Height = XUnit.FromPoint(ph);
			using (XGraphics gfx = XGraphics.FromPdfPage(page))
			{
				gfx.IntersectClip(new XRect(win.MinX * scale + ox, oy - win.MaxY * scale, ww * scale, wh * scale));
				vdPdfRender r = new vdPdfRender(gfx, scale, ox, oy);
				r.BlackWhite = printer.OutInBlackWhite;
				r.Draw(printer.Layout.Entities.Items);
			}
			pdf.Save(fileName);
		}
	}

	internal class vdPdfRender : vdRender
	{
		private XGraphics mG;
		private double mScale, mOx, mOy;

		internal vdPdfRender(XGraphics g, double scale, double ox, double oy)
		{
			mG = g;
			mScale = scale;
			mOx = ox;
			mOy = oy;
		}

		private XPoint[] Points(double[] xy)
		{
			XPoint[] pts = new XPoint[xy.Length / 2];
			for (int i = 0; i < pts.Length; i++)
				pts[i] = new XPoint(xy[2 * i] * mScale + mOx, mOy - xy[2 * i + 1] * mScale);
			return pts;
		}

		protected override void DrawLines(double[] xy, bool closed, Color color, double weight)
		{
			XPoint[] pts = Points(xy);
			if (pts.Length < 2)
				return;
			XPen pen = new XPen(XColor.FromArgb(color.R, color.G, color.B), Math.Max(weight, 0.05) * 72 / 25.4);
			if (closed && pts.Length > 2)
				mG.DrawPolygon(pen, pts);
			else
				mG.DrawLines(pen, pts);
		}

		protected override void FillPolygons(List<double[]> rings, Color color)
		{
			XGraphicsPath path = new XGraphicsPath();
			path.FillMode = XFillMode.Alternate;
			foreach (double[] xy in rings)
				path.AddPolygon(Points(xy));
			mG.DrawPath(new XSolidBrush(XColor.FromArgb(color.R, color.G, color.B)), path);
		}

		protected override void DrawText(string s, double x, double y, double h, double angle, int hj, int vj, Color color)
		{
			double cap = h * mScale;
			if (cap < 0.5 || string.IsNullOrEmpty(s))
				return;
			// Every text is set in Arial, whatever font its text style names, unlike the
			// VectorDraw library, which draws with the style's font.
			XFont font = new XFont("Arial", cap / 0.72);
			double width = mG.MeasureString(s, font).Width;
			double dx = hj == 1 ? -width / 2 : hj == 2 ? -width : 0;
			double dy = vj == 1 ? -cap * 0.3 : vj == 2 ? cap / 2 : vj == 3 ? cap : 0;
			XGraphicsState state = mG.Save();
			mG.TranslateTransform(x * mScale + mOx, mOy - y * mScale);
			mG.RotateTransform(-angle * 180 / Math.PI);
			mG.DrawString(s, font, new XSolidBrush(XColor.FromArgb(color.R, color.G, color.B)), dx, dy, XStringFormats.BaseLineLeft);
			mG.Restore(state);
		}
	}

	/// <summary>Gives PDFsharp a sans-serif font file of the machine for every font asked for, when the
	/// program has set no font resolver of its own.</summary>
	internal class SansFontResolver : IFontResolver
	{
		private static readonly string[] Candidates =
		{
			"/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
			"/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf",
			"/usr/share/fonts/TTF/DejaVuSans.ttf",
			@"C:\Windows\Fonts\arial.ttf",
		};

		internal static void Register()
		{
			if (GlobalFontSettings.FontResolver == null && GlobalFontSettings.FallbackFontResolver == null)
				GlobalFontSettings.FallbackFontResolver = new SansFontResolver();
		}

		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
		{
			return new FontResolverInfo("StandInSans");
		}

		public byte[] GetFont(string faceName)
		{
			foreach (string file in Candidates)
				if (File.Exists(file))
					return File.ReadAllBytes(file);
			return null;
		}
	}
}
