// Plain stand-in for the VectorDraw CAD component (geometry): the points and boxes the program uses.
using System;

namespace VectorDraw.Geometry
{
	/// <summary>A point in drawing units; a class, so that figures hand out their live points.</summary>
	public class gPoint
	{
		public double x;
		public double y;
		public double z;

		public gPoint()
		{
		}

		public gPoint(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		internal gPoint Copy()
		{
			gPoint p = new gPoint(x, y);
			p.z = z;
			return p;
		}
	}

	/// <summary>An axis-aligned box grown by the points added to it.</summary>
	public class Box
	{
		internal bool IsEmpty = true;
		internal double MinX, MinY, MaxX, MaxY;

		public void AddPoint(gPoint pt)
		{
			AddXY(pt.x, pt.y);
		}

		internal void AddXY(double x, double y)
		{
			if (IsEmpty)
			{
				MinX = MaxX = x;
				MinY = MaxY = y;
				IsEmpty = false;
				return;
			}
			MinX = Math.Min(MinX, x);
			MaxX = Math.Max(MaxX, x);
			MinY = Math.Min(MinY, y);
			MaxY = Math.Max(MaxY, y);
		}
	}
}
