// Plain stand-in for the VectorDraw CAD component: the view control that paints a document and takes clicks,
// the framed control of the CAD editor, and the component's dialogs (which this stand-in does not show).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.Control
{
	public delegate void MouseDoubleClickEventHandler(MouseEventArgs e, ref bool cancel);
	public delegate void MouseMoveAfterEventHandler(MouseEventArgs e);

	/// <summary>
	/// The view of a document: paints its model figures on white, zooms, reports the mouse position and
	/// takes picked points (a nested message loop runs until the clicks arrive; Esc cancels).
	/// </summary>
	public class vdBaseControl : System.Windows.Forms.Control
	{
		public event MouseDoubleClickEventHandler vdMouseDoubleClick;
		public event MouseMoveAfterEventHandler MouseMoveAfter;

		private double mCx, mCy, mScale = 1;
		private bool mViewSet;
		private double[] mPrevious;
		internal gPoint CursorPos = new gPoint();
		internal gPoint MouseLocation = new gPoint();
		private bool mPicking, mCancelled, mWindowPick;
		private int mPickMax;
		private gPoint mRubberFrom;
		private List<gPoint> mPicked = new List<gPoint>();

		public vdBaseControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = Color.White;
			ActiveDocument = new vdDocument(this);
		}

		public vdDocument ActiveDocument { get; private set; }

		internal void ResetView()
		{
			mViewSet = false;
			Invalidate();
		}

		private void SetView(double cx, double cy, double scale)
		{
			if (mViewSet)
				mPrevious = new[] { mCx, mCy, mScale };
			mCx = cx;
			mCy = cy;
			mScale = scale;
			mViewSet = true;
			Invalidate();
		}

		internal void ZoomWindow(double x1, double y1, double x2, double y2)
		{
			double w = Math.Max(Math.Abs(x2 - x1), 1e-9), h = Math.Max(Math.Abs(y2 - y1), 1e-9);
			double scale = Math.Min(Math.Max(ClientSize.Width, 1) / w, Math.Max(ClientSize.Height, 1) / h);
			SetView((x1 + x2) / 2, (y1 + y2) / 2, scale);
		}

		internal void ZoomExtents()
		{
			vdBoundsRender br = new vdBoundsRender();
			br.Draw(ActiveDocument.Model.Entities.Items);
			Box b = br.Bounds;
			if (b.IsEmpty)
			{
				SetView(0, 0, 1);
				return;
			}
			double mx = (b.MaxX - b.MinX) * 0.03, my = (b.MaxY - b.MinY) * 0.03;
			ZoomWindow(b.MinX - mx, b.MinY - my, b.MaxX + mx, b.MaxY + my);
		}

		internal void ZoomScale(double factor)
		{
			SetView(mCx, mCy, mScale * factor);
		}

		internal void PanBy(double dx, double dy)
		{
			SetView(mCx + dx, mCy + dy, mScale);
		}

		internal void ZoomPrevious()
		{
			if (mPrevious != null)
				SetView(mPrevious[0], mPrevious[1], mPrevious[2]);
		}

		private gPoint ToWorld(int x, int y)
		{
			return new gPoint(mCx + (x - ClientSize.Width / 2.0) / mScale, mCy - (y - ClientSize.Height / 2.0) / mScale);
		}

		internal PointF ToScreen(double x, double y)
		{
			double sx = ClientSize.Width / 2.0 + (x - mCx) * mScale;
			double sy = ClientSize.Height / 2.0 - (y - mCy) * mScale;
			return new PointF((float)Math.Max(-4e6, Math.Min(4e6, sx)), (float)Math.Max(-4e6, Math.Min(4e6, sy)));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!mViewSet)
				ZoomExtents();
			vdScreenRender r = new vdScreenRender(this, e.Graphics, mScale);
			r.Draw(ActiveDocument.Model.Entities.Items);
			using (Pen grip = new Pen(ActiveDocument.GlobalRenderProperties.GripColor))
			{
				foreach (vdFigure fig in ActiveDocument.Model.Entities.Items)
					if (fig.ShowGrips)
						foreach (gPoint p in fig.GripPoints())
						{
							PointF s = ToScreen(p.x, p.y);
							e.Graphics.DrawRectangle(grip, s.X - 3, s.Y - 3, 7, 7);
						}
			}
			if (mPicking && mRubberFrom != null)
			{
				PointF a = ToScreen(mRubberFrom.x, mRubberFrom.y), b = ToScreen(CursorPos.x, CursorPos.y);
				if (mWindowPick)
					e.Graphics.DrawRectangle(Pens.Gray, Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(a.X - b.X), Math.Abs(a.Y - b.Y));
				else
					e.Graphics.DrawLine(Pens.Gray, a, b);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			CursorPos = ToWorld(e.X, e.Y);
			if (mPicking)
				Invalidate();
			if (MouseMoveAfter != null)
				MouseMoveAfter(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button == MouseButtons.Left)
			{
				MouseLocation = ToWorld(e.X, e.Y);
				if (mPicking)
				{
					mPicked.Add(MouseLocation.Copy());
					mRubberFrom = MouseLocation.Copy();
					if (mPicked.Count >= mPickMax)
						mPicking = false;
				}
			}
			else if (e.Button == MouseButtons.Right && mPicking && mPickMax == int.MaxValue)
				mPicking = false;
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			MouseLocation = ToWorld(e.X, e.Y);
			bool cancel = false;
			if (vdMouseDoubleClick != null)
				vdMouseDoubleClick(e, ref cancel);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Escape || keyData == Keys.Enter || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
				CancelInput();
			else if (e.KeyCode == Keys.Enter && mPicking && mPickMax == int.MaxValue)
				mPicking = false;
		}

		internal void CancelInput()
		{
			if (mPicking)
			{
				mCancelled = true;
				mPicking = false;
			}
		}

		/// <summary>Runs the messages until max points are clicked (or Enter/right click ends an open count);
		/// null when Esc cancels.</summary>
		private List<gPoint> Pick(gPoint from, int max, bool window)
		{
			// A context menu item that starts a pick still holds the mouse: taking and releasing it
			// here lets the first click reach the view.
			Capture = true;
			Capture = false;
			mPicked = new List<gPoint>();
			mRubberFrom = from;
			mWindowPick = window;
			mPickMax = max;
			mCancelled = false;
			mPicking = true;
			Focus();
			while (mPicking && !IsDisposed)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			mPicking = false;
			mRubberFrom = null;
			if (!IsDisposed)
				Invalidate();
			return mCancelled || IsDisposed ? null : mPicked;
		}

		internal gPoint GetPoint(gPoint rubberFrom, bool window = false)
		{
			List<gPoint> pts = Pick(rubberFrom, 1, window);
			return pts == null || pts.Count == 0 ? null : pts[0];
		}

		internal List<gPoint> GetPolyline()
		{
			return Pick(null, int.MaxValue, false);
		}
	}

	/// <summary>Paints on the view's Graphics.</summary>
	internal class vdScreenRender : vdRender
	{
		private vdBaseControl mCtl;
		private Graphics mG;
		private double mScale;

		internal vdScreenRender(vdBaseControl ctl, Graphics g, double scale)
		{
			mCtl = ctl;
			mG = g;
			mScale = scale;
		}

		private PointF[] Points(double[] xy)
		{
			PointF[] pts = new PointF[xy.Length / 2];
			for (int i = 0; i < pts.Length; i++)
				pts[i] = mCtl.ToScreen(xy[2 * i], xy[2 * i + 1]);
			return pts;
		}

		protected override void DrawLines(double[] xy, bool closed, Color color, double weight)
		{
			PointF[] pts = Points(xy);
			using (Pen pen = new Pen(color))
			{
				if (pts.Length == 1)
					mG.DrawRectangle(pen, pts[0].X, pts[0].Y, 1, 1);
				else if (closed && pts.Length > 2)
					mG.DrawPolygon(pen, pts);
				else
					mG.DrawLines(pen, pts);
			}
		}

		protected override void FillPolygons(List<double[]> rings, Color color)
		{
			using (GraphicsPath path = new GraphicsPath(FillMode.Alternate))
			using (Brush brush = new SolidBrush(color))
			{
				foreach (double[] xy in rings)
					path.AddPolygon(Points(xy));
				mG.FillPath(brush, path);
			}
		}

		protected override void DrawText(string s, double x, double y, double h, double angle, int hj, int vj, Color color)
		{
			float px = (float)(h * mScale);
			if (px < 1 || px > 3000 || string.IsNullOrEmpty(s))
				return;
			PointF at = mCtl.ToScreen(x, y);
			using (Font font = new Font(FontFamily.GenericSansSerif, px / 0.72f, GraphicsUnit.Pixel))
			using (Brush brush = new SolidBrush(color))
			{
				FontFamily ff = font.FontFamily;
				float ascent = font.Size * ff.GetCellAscent(FontStyle.Regular) / ff.GetEmHeight(FontStyle.Regular);
				float descent = font.Size * ff.GetCellDescent(FontStyle.Regular) / ff.GetEmHeight(FontStyle.Regular);
				float width = mG.MeasureString(s, font, PointF.Empty, StringFormat.GenericTypographic).Width;
				float dx = hj == 1 ? -width / 2 : hj == 2 ? -width : 0;
				float dy = vj == 1 ? -descent : vj == 2 ? px / 2 : vj == 3 ? px : 0;
				GraphicsState state = mG.Save();
				mG.TranslateTransform(at.X, at.Y);
				mG.RotateTransform((float)(-angle * 180 / Math.PI));
				mG.DrawString(s, font, brush, dx, dy - ascent, StringFormat.GenericTypographic);
				mG.Restore(state);
			}
		}
	}
}

namespace vdControls
{
	/// <summary>The CAD editor's control: the view with (here, no) menus, command line and property grid.</summary>
	public class vdFramedControl : UserControl
	{
		public enum StatusBarOptions
		{
			sbrSnap,
			sbrOrtho,
			sbrDynInput,
			sbrPolar,
		}

		private PropertyGrid mGrid;

		public vdFramedControl()
		{
			BaseControl = new VectorDraw.Professional.Control.vdBaseControl();
			BaseControl.Dock = DockStyle.Fill;
			Controls.Add(BaseControl);
		}

		public VectorDraw.Professional.Control.vdBaseControl BaseControl { get; private set; }
		public bool DisplayPolarCoord { get; set; }
		public uint HistoryLines { get; set; }
		public uint PropertyGridWidth { get; set; }
		public vdCommandLine CommandLine { get; } = new vdCommandLine();

		public vdGridHolder vdGrid
		{
			get
			{
				if (mGrid == null)
					mGrid = new PropertyGrid();
				return new vdGridHolder(mGrid);
			}
		}

		public void UnLoadMenu()
		{
		}

		public void UnLoadCommands()
		{
		}

		public void SetStatusBarOption(StatusBarOptions option, bool show)
		{
		}
	}

	/// <summary>The command line; the stand-in has none to show, so loaded commands are not used.</summary>
	public class vdCommandLine
	{
		public bool Enabled { get; set; }

		public void LoadCommands(string folder, string fileName)
		{
		}
	}

	public class vdGridHolder
	{
		internal vdGridHolder(PropertyGrid grid)
		{
			Grid = grid;
		}

		public PropertyGrid Grid { get; private set; }
	}
}

namespace VectorDraw.Professional.Dialogs
{
	// The component's dialogs: the stand-in shows none.
	public static class frmTextStyle
	{
		public static void Show(vdDocument doc) { }
	}

	public static class frmPointStyleDialog
	{
		public static void Show(vdDocument doc) { }
	}

	public static class frmAddAttribute
	{
		/// <summary>
		/// Always null here, as though no attribute definition were made.
		/// </summary>
		public static VectorDraw.Professional.vdFigures.vdAttribDef Show(vdDocument doc) { return null; }
	}

	public static class frmGetHatchDialog
	{
		public static void Show(object owner, vdDocument doc, object actionControl) { }
	}

	public static class frmPenAsigment
	{
		public static void Show(vdPrint printer, Form owner) { }
	}
}
