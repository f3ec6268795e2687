using System;
using System.Windows.Forms;
using VectorDraw.Professional.Control;

namespace vdScrollableControl
{
    /// <summary>
    /// A UserControl that hosts one CAD view (BaseControl) filling it. The view's document is
    /// reached through BaseControl.ActiveDocument. A context menu set on this control opens on the
    /// view, and a double-click on the view raises this control's MouseDoubleClick.
    /// </summary>
    public class vdScrollableControl : UserControl
    {
        private vdBaseControl mBaseControl;

        public vdScrollableControl()
        {
            mBaseControl = new vdBaseControl();
            mBaseControl.Dock = DockStyle.Fill;
            mBaseControl.MouseDoubleClick += new MouseEventHandler(mBaseControl_MouseDoubleClick);
            this.Controls.Add(mBaseControl);
        }

        /// <summary>
        /// The hosted view.
        /// </summary>
        public vdBaseControl BaseControl
        {
            get { return mBaseControl; }
        }

        /// <summary>
        /// Set by the designers; the stand-in view has a single layout, so there is no layout list
        /// for a popup menu to show.
        /// </summary>
        public bool ShowLayoutPopupMenu { get; set; }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            mBaseControl.ContextMenuStrip = this.ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        void mBaseControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.OnMouseDoubleClick(e);
        }
    }
}
