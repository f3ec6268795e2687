// Plain stand-in for the VectorDraw CAD component: the document (tables, model layout, selections, DXF open/save,
// view commands and point picking through the control that shows it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using VectorDraw.Serialize;
using vdLayer = VectorDraw.Professional.vdPrimaries.vdLayer;

namespace VectorDraw.Professional.vdObjects
{
	public class vdDocument
	{
		public delegate void AfterAddItemEventHandler(object obj);
		public delegate void AfterModifyObjectEventHandler(object sender, string propertyname);
		public delegate void GripSelectionModifiedEventHandler(object sender, vdLayout layout, vdSelection gripSelection);
		public delegate void ActionLayoutActivatedEventHandler(object sender, vdLayout deactivated, vdLayout activated);

		public event AfterAddItemEventHandler OnAfterAddItem;
		public event AfterModifyObjectEventHandler OnAfterModifyObject;
		public event GripSelectionModifiedEventHandler GripSelectionModified;
		public event ActionLayoutActivatedEventHandler ActionLayoutActivated;

		/// <summary>The control that shows this document (null for none).</summary>
		internal vdBaseControl Control;
		private vdLayer mActiveLayer;
		internal long NextHandle = 1;
		/// <summary>Header variables as read: each starts with its group 9 name.</summary>
		internal List<DxfPair> Header = new List<DxfPair>();
		/// <summary>Table entries of the tables other than LTYPE, LAYER and STYLE, kept as read.</summary>
		internal List<KeyValuePair<string, List<DxfPair>>> OtherTables = new List<KeyValuePair<string, List<DxfPair>>>();

		public vdDocument()
		{
			ClearAll();
		}

		internal vdDocument(vdBaseControl control) : this()
		{
			Control = control;
		}

		public bool ShowUCSAxis { get; set; }
		public bool EnableAutoGripOn { get; set; }
		public bool EnableFullCircleArc { get; set; }
		public bool EnableToolTips { get; set; }
		public bool SnapMode { get; set; }
		public bool FreezeActions { get; set; }
		public bool IsModified { get; set; }
		public string FileName { get; set; } = "";
		public string Version { get; set; } = "DXF2013";
		public vdFileProperties FileProperties { get; private set; }
		public vdLayers Layers { get; private set; }
		public vdLineTypes LineTypes { get; private set; }
		public vdTextstyles TextStyles { get; private set; }
		public vdHatchPatterns HatchPatterns { get; private set; }
		public vdBlocks Blocks { get; private set; }
		public vdSelections Selections { get; private set; }
		public vdLayout Model { get; private set; }
		public vdLayout ActiveLayOut { get { return Model; } }
		public vdLayout ActionLayout { get { return Model; } }
		public vdTextstyle ActiveTextStyle { get; set; }
		public vdColor ActivePenColor { get; private set; }
		public double ActivePenWidth { get; set; }
		public vdRenderProperties GlobalRenderProperties { get; } = new vdRenderProperties();
		public OsnapMode osnapMode { get; set; }
		public vdUnits lunits { get; } = new vdUnits();
		public vdUndoHistory UndoHistory { get; } = new vdUndoHistory();
		public vdCommandAction CommandAction { get { return new vdCommandAction(this); } }
		public vdActionUtility ActionUtility { get { return new vdActionUtility(this); } }
		public object ActionControl { get { return Control; } }

		public vdLayer ActiveLayer
		{
			get { return mActiveLayer; }
			set { mActiveLayer = value; RaiseModify(this, "ActiveLayer"); }
		}

		/// <summary>Empties the document: one layer "0", line type Continuous, text style STANDARD, no figures.</summary>
		public void ClearAll()
		{
			if (Control != null)
				Control.CancelInput();
			Header = new List<DxfPair>();
			OtherTables = new List<KeyValuePair<string, List<DxfPair>>>();
			FileProperties = new vdFileProperties();
			Layers = new vdLayers();
			Layers.Document = this;
			mActiveLayer = Layers.Add("0");
			LineTypes = new vdLineTypes();
			LineTypes.Get("Continuous");
			TextStyles = new vdTextstyles();
			ActiveTextStyle = TextStyles.Get("STANDARD");
			HatchPatterns = new vdHatchPatterns();
			HatchPatterns.Get("ANSI31");
			Blocks = new vdBlocks();
			Selections = new vdSelections();
			Selections.Document = this;
			Model = new vdLayout(this);
			ActivePenColor = new vdColor();
			ActivePenWidth = 0;
			IsModified = false;
			if (Control != null)
				Control.ResetView();
		}

		public void New()
		{
			ClearAll();
			FileName = "";
			Redraw(false);
		}

		/// <summary>Reads a DXF file into an emptied document; false when the file cannot be read.</summary>
		public bool Open(string fileName)
		{
			ClearAll();
			try
			{
				DxfReader.Read(this, fileName);
			}
			catch (Exception)
			{
				ClearAll();
				return false;
			}
			FileName = fileName;
			IsModified = false;
			Redraw(false);
			return true;
		}

		public bool SaveAs(string fileName)
		{
			return SaveAs(fileName, null, Version);
		}

		/// <summary>Writes the document as ASCII DXF of the given format ("DXF2013" ... "DXF12").</summary>
		public bool SaveAs(string fileName, object unused, string format)
		{
			try
			{
				DxfWriter.Write(this, fileName, format);
			}
			catch (Exception)
			{
				return false;
			}
			FileName = fileName;
			IsModified = false;
			return true;
		}

		/// <summary>Asks for a DXF file name to save to; null when cancelled.</summary>
		public string GetSaveFileNameDlg(string fileName, out string filterIndex)
		{
			filterIndex = "1";
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "DXF File (*.dxf)|*.dxf";
				dlg.FileName = fileName;
				if (dlg.ShowDialog() != DialogResult.OK)
					return null;
				return dlg.FileName;
			}
		}

		public StringArray GetTTFFonts()
		{
			StringArray fonts = new StringArray();
			foreach (FontFamily family in FontFamily.Families)
				fonts.Items.Add(family.Name);
			return fonts;
		}

		/// <summary>The document holds nothing to release; it stays usable afterwards.</summary>
		public void Dispose()
		{
		}

		public void Redraw(bool regen)
		{
			if (Control != null)
				Control.Invalidate();
		}

		public void ZoomWindow(gPoint p1, gPoint p2)
		{
			if (Control != null)
				Control.ZoomWindow(p1.x, p1.y, p2.x, p2.y);
		}

		/// <summary>The drawing point under the mouse cursor.</summary>
		public gPoint CCS_CursorPos()
		{
			return Control != null ? Control.CursorPos.Copy() : new gPoint();
		}

		public void ActionDrawFigure(vdFigure fig)
		{
			Redraw(false);
		}

		/// <summary>Cancels a pending pick of points.</summary>
		public void ActionRemoveAll(bool redraw)
		{
			if (Control != null)
				Control.CancelInput();
		}

		internal void RaiseAddItem(object obj)
		{
			if (OnAfterAddItem != null)
				OnAfterAddItem(obj);
		}

		internal void RaiseModify(object sender, string property)
		{
			IsModified = true;
			if (OnAfterModifyObject != null)
				OnAfterModifyObject(sender, property);
		}

		internal void RaiseGripsModified(vdSelection sel)
		{
			if (GripSelectionModified != null)
				GripSelectionModified(this, Model, sel);
		}
	}

	/// <summary>The one layout (model space) of a document.</summary>
	public class vdLayout
	{
		internal vdLayout(vdDocument doc)
		{
			Document = doc;
			Entities.Document = doc;
			Printer = new vdPrint(this);
			Handle.Value = doc.NextHandle++;
		}

		public vdDocument Document { get; private set; }
		public vdEntities Entities { get; } = new vdEntities();
		public vdSections Sections { get; } = new vdSections();
		public vdPrint Printer { get; private set; }
		public vdHandle Handle { get; } = new vdHandle();
		/// <summary>The model layout has no viewports.</summary>
		public vdViewport ActiveViewPort { get { return null; } }
		public vdActionState OverAllActiveAction { get { return new vdActionState(Document); } }
	}

	public class vdViewport
	{
		public vdHandle Handle { get; } = new vdHandle();
	}

	/// <summary>The state of the view's current action: where the mouse was last pressed.</summary>
	public class vdActionState
	{
		private vdDocument mDoc;

		internal vdActionState(vdDocument doc)
		{
			mDoc = doc;
		}

		public gPoint MouseLocation
		{
			get { return mDoc.Control != null ? mDoc.Control.MouseLocation.Copy() : new gPoint(); }
		}
	}

	/// <summary>A named set of figures; the set named "VDGRIPSET_..." holds the figures showing grips.</summary>
	public class vdSelection : IEnumerable
	{
		public enum AddItemCheck
		{
			Nochecking = 0,
		}

		internal vdDocument Document;
		internal string Name;
		internal List<vdFigure> Items = new List<vdFigure>();

		public int Count { get { return Items.Count; } }
		public vdFigure this[int i] { get { return Items[i]; } }

		public void AddItem(vdFigure fig, bool checkDuplicate, AddItemCheck check)
		{
			if (checkDuplicate && Items.Contains(fig))
				return;
			Items.Add(fig);
			Changed();
		}

		public void RemoveAll()
		{
			Items.Clear();
			Changed();
		}

		private void Changed()
		{
			if (Document != null && Name != null && Name.StartsWith("VDGRIPSET_"))
				Document.RaiseGripsModified(this);
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public class vdHatchProperties
	{
		public VdConstFill FillMode { get; set; }
		public vdColor FillColor { get; } = new vdColor();
		public vdColor FillBkColor { get; } = new vdColor();
		public vdHatchPattern HatchPattern { get; set; }
		public double HatchAngle { get; set; }
		public double HatchScale { get; set; } = 1.0;
	}

	public class vdFileProperties
	{
		/// <summary>The drawing title (DXF header variable $TITLE).</summary>
		public string Title { get; set; } = "";
	}

	public class vdUnits
	{
		public string FormatLength(double value)
		{
			return value.ToString("0.0000");
		}
	}

	/// <summary>The stand-in keeps no undo history.</summary>
	public class vdUndoHistory
	{
		public void Undo()
		{
		}

		public void Redo()
		{
		}

		public void StoreUndoGroup(bool begin)
		{
		}
	}
}

namespace VectorDraw.Professional.Utilities
{
	public static class vdGlobals
	{
		/// <summary>The path without its extension (folder kept).</summary>
		public static string GetFileNameWithoutExtension(string path)
		{
			string dir = path == "" ? "" : System.IO.Path.GetDirectoryName(path);
			string name = System.IO.Path.GetFileNameWithoutExtension(path);
			return string.IsNullOrEmpty(dir) ? name : System.IO.Path.Combine(dir, name);
		}

		public static string GetDirectoryName(string path)
		{
			return System.IO.Path.GetDirectoryName(path);
		}
	}
}
