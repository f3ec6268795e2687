// Plain stand-in for the VectorDraw CAD component: the collections of a document (entities, layers, line types,
// text styles, hatch patterns, blocks, selections, polyline vertices).
using System;
using System.Collections;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdCollections
{
	public class StringArray
	{
		internal List<string> Items = new List<string>();
		public int Count { get { return Items.Count; } }
		public string this[int i] { get { return Items[i]; } }
	}

	public class Vertexes
	{
		internal List<gPoint> Points = new List<gPoint>();
		public int Count { get { return Points.Count; } }
		public gPoint this[int i] { get { return Points[i]; } }
		public void Add(gPoint pt) { Points.Add(pt); }
	}

	/// <summary>The figures of a layout or block, in drawing order.</summary>
	public class vdEntities : IEnumerable
	{
		internal vdDocument Document;
		internal List<vdFigure> Items = new List<vdFigure>();

		public int Count { get { return Items.Count; } }
		public vdFigure this[int i] { get { return Items[i]; } }
		public vdFigure Last { get { return Items.Count > 0 ? Items[Items.Count - 1] : null; } }

		public bool AddItem(vdFigure fig)
		{
			if (fig == null)
				return false;
			if (fig.Document == null)
				fig.Document = Document;
			Items.Add(fig);
			if (Document != null)
			{
				Document.IsModified = true;
				Document.RaiseAddItem(fig);
			}
			return true;
		}

		public bool RemoveItem(vdFigure fig)
		{
			if (Document != null)
				Document.IsModified = true;
			return Items.Remove(fig);
		}

		public void RemoveAll()
		{
			Items.Clear();
		}

		public void Update()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public class vdLayers : IEnumerable
	{
		internal vdDocument Document;
		internal List<VectorDraw.Professional.vdPrimaries.vdLayer> Items = new List<VectorDraw.Professional.vdPrimaries.vdLayer>();

		public int Count { get { return Items.Count; } }
		public VectorDraw.Professional.vdPrimaries.vdLayer this[int i] { get { return Items[i]; } }

		public VectorDraw.Professional.vdPrimaries.vdLayer FindName(string name)
		{
			return Items.Find(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The layer of that name, added when the document has none yet.</summary>
		public VectorDraw.Professional.vdPrimaries.vdLayer Add(string name)
		{
			VectorDraw.Professional.vdPrimaries.vdLayer lay = FindName(name);
			if (lay == null)
			{
				lay = new VectorDraw.Professional.vdPrimaries.vdLayer();
				lay.Name = name;
				lay.Document = Document;
				Items.Add(lay);
			}
			return lay;
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public class vdLineTypes
	{
		internal List<vdLineType> Items = new List<vdLineType>();

		public vdLineType FindName(string name)
		{
			return Items.Find(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public vdLineType Solid { get { return Get("Continuous"); } }

		internal vdLineType Get(string name)
		{
			vdLineType lt = FindName(name);
			if (lt == null)
			{
				lt = new vdLineType();
				lt.Name = name;
				Items.Add(lt);
			}
			return lt;
		}
	}

	public class vdTextstyles
	{
		internal List<vdTextstyle> Items = new List<vdTextstyle>();
		public int Count { get { return Items.Count; } }
		public vdTextstyle this[int i] { get { return Items[i]; } }

		internal vdTextstyle Get(string name)
		{
			vdTextstyle st = Items.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
			if (st == null)
			{
				st = new vdTextstyle();
				st.Name = name;
				Items.Add(st);
			}
			return st;
		}
	}

	public class vdHatchPatterns
	{
		internal List<vdHatchPattern> Items = new List<vdHatchPattern>();

		public vdHatchPattern FindName(string name)
		{
			return Items.Find(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		internal vdHatchPattern Get(string name)
		{
			vdHatchPattern hp = FindName(name);
			if (hp == null)
			{
				hp = new vdHatchPattern();
				hp.Name = name;
				Items.Add(hp);
			}
			return hp;
		}
	}

	public class vdBlocks
	{
		internal List<vdBlock> Items = new List<vdBlock>();

		internal vdBlock FindName(string name)
		{
			return Items.Find(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
		}
	}

	public class vdSelections
	{
		internal vdDocument Document;
		internal List<vdSelection> Items = new List<vdSelection>();

		public vdSelection FindName(string name)
		{
			return Items.Find(s => s.Name == name);
		}

		/// <summary>Adds a selection of that name; when one exists already, returns it.</summary>
		public vdSelection Add(string name)
		{
			vdSelection sel = FindName(name);
			if (sel == null)
			{
				sel = new vdSelection();
				sel.Name = name;
				sel.Document = Document;
				Items.Add(sel);
			}
			return sel;
		}
	}

	/// <summary>The section (clipping) objects of a layout; the stand-in makes none.</summary>
	public class vdSections
	{
		public void RemoveAll()
		{
		}
	}

	/// <summary>One boundary loop of a hatch, made of polylines.</summary>
	public class vdCurves
	{
		internal List<vdPolyline> Items = new List<vdPolyline>();
		public void AddItem(vdPolyline pl) { Items.Add(pl); }
	}

	public class vdPolyCurves
	{
		internal List<vdCurves> Items = new List<vdCurves>();
		public void AddItem(vdCurves curves) { Items.Add(curves); }
	}
}
