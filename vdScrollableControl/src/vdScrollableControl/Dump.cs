/*
 * Exposes a static StartUp property whose getter always returns true and whose setter discards the
 * assigned value, so reads never change.
 */
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Errors;
using VectorDraw.Geometry;
using VectorDraw.Professional.Actions.ConnectionStorage;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Render;
namespace vdScrollableControl
{
    public static class Dump
    {
        public static bool StartUp
        {
            get { return true; }
            // Assignments are ignored, so setting false has no effect on later reads.
            set { }
        }
    }
}
