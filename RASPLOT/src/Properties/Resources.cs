// The DXF editor's toolbar images (FormCadEditor.Designer.cs). The original images are not in the
// repository: each one is a blank 16 x 16 placeholder.
namespace RASPLOT.Properties
{
    /// <summary>
    /// Toolbar bitmaps read by name. Every property builds its image through Blank each time it is
    /// read; nothing is cached or shared between reads.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each call allocates a separate 16 x 16 GDI+ bitmap in the default 32-bit ARGB format.
        /// </summary>
        static System.Drawing.Bitmap Blank()
        {
            return new System.Drawing.Bitmap(16, 16);
        }

        /// <summary>
        /// Each read returns a distinct Bitmap object. Two reads of OpenFile are not the same
        /// instance, and disposing one leaves the other usable.
        /// </summary>
        internal static System.Drawing.Bitmap OpenFile { get { return Blank(); } }
        internal static System.Drawing.Bitmap saveFile { get { return Blank(); } }
        internal static System.Drawing.Bitmap SaveAs { get { return Blank(); } }
        internal static System.Drawing.Bitmap printFile { get { return Blank(); } }
        internal static System.Drawing.Bitmap acro { get { return Blank(); } }
        internal static System.Drawing.Bitmap Arrange { get { return Blank(); } }
        internal static System.Drawing.Bitmap ZoomE { get { return Blank(); } }
        internal static System.Drawing.Bitmap ZoomW { get { return Blank(); } }
        internal static System.Drawing.Bitmap zoomIN { get { return Blank(); } }
        internal static System.Drawing.Bitmap ZoomOUT { get { return Blank(); } }
        internal static System.Drawing.Bitmap zoomP { get { return Blank(); } }
        internal static System.Drawing.Bitmap pan { get { return Blank(); } }
        internal static System.Drawing.Bitmap Undo { get { return Blank(); } }
        internal static System.Drawing.Bitmap Redo { get { return Blank(); } }
        internal static System.Drawing.Bitmap Line { get { return Blank(); } }
        internal static System.Drawing.Bitmap Polyline { get { return Blank(); } }
        internal static System.Drawing.Bitmap Circle { get { return Blank(); } }
        internal static System.Drawing.Bitmap bHatch { get { return Blank(); } }
        internal static System.Drawing.Bitmap Leader { get { return Blank(); } }
        internal static System.Drawing.Bitmap Erase { get { return Blank(); } }
        internal static System.Drawing.Bitmap copyent { get { return Blank(); } }
        internal static System.Drawing.Bitmap Move { get { return Blank(); } }
        internal static System.Drawing.Bitmap EXPLODE { get { return Blank(); } }
        internal static System.Drawing.Bitmap trim { get { return Blank(); } }
        internal static System.Drawing.Bitmap Rotate { get { return Blank(); } }
        internal static System.Drawing.Bitmap SnapEnd { get { return Blank(); } }
        /// <summary>
        /// This is the last entry. Each property above follows the same pattern: an internal static
        /// getter that returns Blank().
        /// </summary>
        internal static System.Drawing.Bitmap SnapCancel { get { return Blank(); } }
    }
}
