// Plain stand-in for the VectorDraw CAD component: the document's commands. The view commands (zoom) and the
// point picks (getUserPoint, getUserRefPointLine, CmdPolyLine) work through the control showing the document;
// the other commands do nothing.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Actions
{
	public class vdCommandAction
	{
		private vdDocument mDoc;

		internal vdCommandAction(vdDocument doc)
		{
			mDoc = doc;
		}

		/// <summary>Modes: "w" window from two picked corners, "A" all (extents), "p" previous view,
		/// "S" scale the view by the factor given as the second argument.</summary>
		public void Zoom(string mode, object arg1, object arg2)
		{
			var ctl = mDoc.Control;
			if (ctl == null)
				return;
			switch (mode)
			{
				case "w":
				case "W":
					gPoint p1 = ctl.GetPoint(null);
					gPoint p2 = p1 == null ? null : ctl.GetPoint(p1, true);
					if (p2 != null)
						ctl.ZoomWindow(p1.x, p1.y, p2.x, p2.y);
					break;
				case "A":
				case "a":
				case "E":
				case "e":
					ctl.ZoomExtents();
					break;
				case "p":
				case "P":
					ctl.ZoomPrevious();
					break;
				case "S":
				case "s":
					ctl.ZoomScale(Convert.ToDouble(arg1));
					break;
			}
		}

		/// <summary>Picks polyline vertices by clicks until Enter or a right click; Esc cancels. The polyline
		/// is added to the active layout; false when cancelled or fewer than two points were picked.</summary>
		public bool CmdPolyLine(object arg)
		{
			var ctl = mDoc.Control;
			if (ctl == null)
				return false;
			List<gPoint> pts = ctl.GetPolyline();
			if (pts == null || pts.Count < 2)
				return false;
			vdPolyline pl = new vdPolyline();
			pl.SetUnRegisterDocument(mDoc);
			pl.setDocumentDefaults();
			foreach (gPoint p in pts)
				pl.VertexList.Add(p);
			mDoc.ActiveLayOut.Entities.AddItem(pl);
			mDoc.Redraw(false);
			return true;
		}

		/// <summary>Moves the view so that the first picked point comes to the second.</summary>
		public void Pan()
		{
			var ctl = mDoc.Control;
			if (ctl == null)
				return;
			gPoint p1 = ctl.GetPoint(null);
			gPoint p2 = p1 == null ? null : ctl.GetPoint(p1);
			if (p2 != null)
				ctl.PanBy(p1.x - p2.x, p1.y - p2.y);
		}
		public void LayerControl() { }
		public void RegenAll() { mDoc.Redraw(true); }
		public void UCS(string mode, object a, object b) { }
		public void View3D(string mode) { }
		public void CmdLine(object a) { }
		public void CmdXLine(object a) { }
		public void CmdRay(object a) { }
		public void CmdPoint(object a) { }
		public void CmdArc(object a, object b, object c, object d) { }
		public void CmdCircle(object a, object b) { }
		public void CmdEllipse(object a, object b, object c) { }
		public void CmdText(object a, object b, object c) { }
		public void CmdRect(object a, object b) { }
		public void CmdImage(string file, object a) { }
		public void CmdDim(VdConstDimType type, object a, object b, double angle) { }
		public void CmdLeader(object a, object b) { }
		public void CmdBox3d(object a, object b, object c, object d, object e) { }
		public void CmdSphere(object a, object b, object c, object d) { }
		public void CmdCone(object a, object b, object c, object d, object e) { }
		public void Cmd3DMesh(object a, object b, object c) { }
		public void Cmd3dFace(object a) { }
		public void CmdPlineToMesh(object a, object b, object c) { }
		public void CmdClipCopy(object a) { }
		public void CmdClipPaste(object a) { }
		public void CmdClipCut(object a) { }
		public void EditAttrib(object a) { }
		public void CmdMakeBlock(object a, object b, object c) { }
		public void CmdInsertBlockDialog() { }
		public void CmdRotate(object a, object b, object c) { }
		public void CmdCopy(object a, object b, object c) { }
		public void CmdErase(object a) { }
		public void CmdMove(object a, object b, object c) { }
		public void CmdExplode(object a) { }
		public void CmdMirror(object a, object b, object c, object d) { }
		public void CmdBreak(object a, object b, object c) { }
		public void CmdOffset(object a, object b, object c) { }
		public void CmdExtend(object a, object b) { }
		public void CmdTrim(object a, object b) { }
		public void CmdFillet(object a, object b) { }
		public void CmdStretch(object a, object b, object c, object d, object e) { }
		public void CmdArrayPolar(object a, object b, object c, object d, object e) { }
		public void CmdArrayRectangular(object a, object b, object c, object d, object e) { }
	}
}

namespace VectorDraw.Professional.ActionUtilities
{
	public class vdActionUtility
	{
		private vdDocument mDoc;

		internal vdActionUtility(vdDocument doc)
		{
			mDoc = doc;
		}

		/// <summary>A point clicked on the view (gPoint), or null when Esc cancels.</summary>
		public object getUserPoint()
		{
			return mDoc.Control != null ? mDoc.Control.GetPoint(null) : null;
		}

		/// <summary>A point clicked on the view while a line from refPoint follows the cursor; null on Esc.</summary>
		public object getUserRefPointLine(gPoint refPoint)
		{
			if (refPoint == null || mDoc.Control == null)
				return null;
			return mDoc.Control.GetPoint(refPoint);
		}
	}
}
