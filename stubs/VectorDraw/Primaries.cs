// Plain stand-in for the VectorDraw CAD component: the figure base class and the named table objects
// (layers, colours, line types, text styles, hatch patterns, blocks).
using System;
using System.Collections.Generic;
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Render;
using VectorDraw.Serialize;

namespace VectorDraw.Professional.vdPrimaries
{
	/// <summary>
	/// A colour: an AutoCAD colour index (256 = by layer, 0 = by block) or, after FromRGB/SystemColor/Red..,
	/// a true colour.
	/// </summary>
	public class vdColor
	{
		internal bool IsTrueColor;
		internal Color Rgb = Color.Black;
		private short mIndex = 256;

		public short ColorIndex
		{
			get { return IsTrueColor ? (short)-1 : mIndex; }
			set { mIndex = value; IsTrueColor = false; }
		}

		public void FromRGB(byte r, byte g, byte b)
		{
			SystemColor = Color.FromArgb(r, g, b);
		}

		public Color SystemColor
		{
			get { return AsSystemColor(); }
			set { Rgb = Color.FromArgb(value.R, value.G, value.B); IsTrueColor = true; }
		}

		public byte Red { set { FromRGB(value, AsSystemColor().G, AsSystemColor().B); } }
		public byte Green { set { FromRGB(AsSystemColor().R, value, AsSystemColor().B); } }
		public byte Blue { set { FromRGB(AsSystemColor().R, AsSystemColor().G, value); } }

		public Color AsSystemColor()
		{
			return IsTrueColor ? Rgb : AciColor(mIndex);
		}

		internal bool ByLayer { get { return !IsTrueColor && mIndex == 256; } }
		internal bool ByBlock { get { return !IsTrueColor && mIndex == 0; } }

		internal void CopyFrom(vdColor c)
		{
			IsTrueColor = c.IsTrueColor;
			Rgb = c.Rgb;
			mIndex = c.mIndex;
		}

		/// <summary>The standard AutoCAD index colours; 7 (white/black) is black on the white view and page.</summary>
		internal static Color AciColor(int i)
		{
			int[] basic = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0x000000, 0x808080, 0xC0C0C0 };
			if (i >= 0 && i < 10)
				return Color.FromArgb(basic[i] >> 16, (basic[i] >> 8) & 255, basic[i] & 255);
			if (i >= 250 && i <= 255)
			{
				int g = 51 + (i - 250) * 204 / 5;
				return Color.FromArgb(g, g, g);
			}
			if (i < 10 || i > 255)
				return Color.Black;
			double hue = (i / 10 - 1) * 15.0;
			int shade = i % 10;
			double[] value = { 1.0, 1.0, 0.8, 0.8, 0.6, 0.6, 0.5, 0.5, 0.3, 0.3 };
			double sat = (shade % 2 == 0) ? 1.0 : 0.5;
			double v = value[shade];
			double h = hue / 60.0;
			double f = h - Math.Floor(h);
			double p = v * (1 - sat), q = v * (1 - sat * f), t = v * (1 - sat * (1 - f));
			double r, gg, b;
			switch ((int)Math.Floor(h) % 6)
			{
				case 0: r = v; gg = t; b = p; break;
				case 1: r = q; gg = v; b = p; break;
				case 2: r = p; gg = v; b = t; break;
				case 3: r = p; gg = q; b = v; break;
				case 4: r = t; gg = p; b = v; break;
				default: r = v; gg = p; b = q; break;
			}
			return Color.FromArgb((int)(r * 255), (int)(gg * 255), (int)(b * 255));
		}
	}

	/// <summary>Object handle; its string form names the grip selection of a layout.</summary>
	public class vdHandle
	{
		internal long Value;

		public string ToStringValue()
		{
			return Value.ToString("X");
		}
	}

	public class vdLayer
	{
		internal vdDocument Document;
		private string mName = "0";
		private bool mFrozen, mLock;

		public vdLayer()
		{
			PenColor.ColorIndex = 7;
		}

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public bool Frozen
		{
			get { return mFrozen; }
			set { mFrozen = value; Modified("Frozen"); }
		}

		public bool Lock
		{
			get { return mLock; }
			set { mLock = value; Modified("Lock"); }
		}

		public bool Deleted { get; set; }

		public vdColor PenColor { get; } = new vdColor();

		public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.LW_BYLAYER;

		internal string LineTypeName = "Continuous";

		private void Modified(string property)
		{
			if (Document != null)
				Document.RaiseModify(this, property);
		}

		public override string ToString()
		{
			return mName;
		}
	}

	public class vdLineType
	{
		public string Name { get; set; }
		internal string Description = "";
		internal double[] Pattern = new double[0];
	}

	public class vdTextstyle
	{
		public string Name { get; set; } = "STANDARD";
		public string FontFile { get; set; } = "txt";
		public double Height { get; set; }
	}

	public class vdHatchPattern
	{
		public string Name { get; set; }
	}

	/// <summary>A named block: its figures are drawn by each INSERT relative to BasePoint.</summary>
	public class vdBlock
	{
		public string Name { get; set; }
		internal gPoint BasePoint = new gPoint();
		internal int Flags;
		internal string LayerName = "0";
		internal vdEntities Entities = new vdEntities();
	}

	/// <summary>Base class of every drawable figure of a document.</summary>
	public abstract class vdFigure
	{
		internal vdDocument Document;
		private vdLayer mLayer;
		internal long HandleValue;

		public vdColor PenColor { get; } = new vdColor();
		public double PenWidth { get; set; }
		public vdLineType LineType { get; set; }
		public double LineTypeScale { get; set; } = 1.0;
		public bool ShowGrips { get; set; }

		public vdLayer Layer
		{
			get
			{
				if (mLayer == null)
					mLayer = Document != null ? Document.ActiveLayer : new vdLayer();
				return mLayer;
			}
			set
			{
				mLayer = value;
				if (Document != null)
					Document.RaiseModify(this, "Layer");
			}
		}

		public void SetUnRegisterDocument(vdDocument doc)
		{
			Document = doc;
		}

		/// <summary>Takes the document's active layer, pen colour, pen width, line type and text style.</summary>
		public virtual void setDocumentDefaults()
		{
			if (Document == null)
				return;
			mLayer = Document.ActiveLayer;
			PenColor.CopyFrom(Document.ActivePenColor);
			PenWidth = Document.ActivePenWidth;
		}

		/// <summary>Called by the program after it changes a figure: the drawing is modified and redrawn.</summary>
		public void Invalidate()
		{
			if (Document != null)
			{
				Document.IsModified = true;
				Document.Redraw(false);
			}
		}

		public void Update()
		{
		}

		internal abstract void Render(vdRender r);

		internal abstract void WriteDxf(DxfWriter w);

		/// <summary>Points shown as grips when ShowGrips is set.</summary>
		internal virtual IEnumerable<gPoint> GripPoints()
		{
			yield break;
		}
	}
}
