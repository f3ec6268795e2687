/*
 * A borderless popup list of the document's non-deleted layers, shown below or above the owning
 * vdLayersCombo in place of the combo's own dropdown. The combo passes in the document and itself
 * through SetDoc, then calls FillLayers to rebuild the rows and ShowPopupForm to open the list;
 * showing and hiding both run through short timers. Each row is owner-drawn with a freeze icon, a
 * lock icon, a colour swatch and the layer name. On mouse-up, the x position of the click picks
 * the action: toggle freeze, toggle lock, or apply the layer. The form reads and writes the
 * combo's internal fields mShowingLayer, mIsShowingActiveLayer, mgripset and mDisableEntityEvents,
 * so the two classes share that state.
 */
namespace vdLayersComboBox
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using VectorDraw.Professional.vdPrimaries;
    using VectorDraw.Professional.vdObjects;
    using VectorDraw.Geometry;

    /// <summary>
    /// Summary description for ListForm.
    /// </summary>
    class ListForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared by every instance and used only to measure and draw layer names.
        /// </summary>
        private static Font mFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
        private vdDocument mDoc;
        private vdLayersCombo mLayersCombo;
        private System.Drawing.Brush mSelectedColor = System.Drawing.Brushes.Blue;
        private System.Drawing.Brush mCannotSelect = System.Drawing.Brushes.LightGray;
        private Timer mShowTimer = new Timer();
        private Timer mHideTimer = new Timer();
        /// <summary>
        /// Milliseconds that both timers wait before showing or hiding the form.
        /// </summary>
        private int mInterval = 50;
        /// <summary>
        /// Caps the height set by FillLayers; with the default of 8 the form is at most 8*15+5 =
        /// 125 pixels high. The combo's MaxNumberOfLayersShown property reads and writes this
        /// field.
        /// </summary>
        internal int mMaxNumberOfLayersShown = 8;
        /// <summary>
        /// Set when the show timer opens the form and cleared by the hide timer; isFormVisible
        /// requires it together with Visible.
        /// </summary>
        private bool isShown;
        /// <summary>
        /// Index restored when a click lands on a frozen row.
        /// </summary>
        private int mPreviousSelected;
        /// <summary>
        /// Height from the last FillLayers, applied again after the form becomes visible.
        /// </summary>
        private int mFormsHeight;


        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ListBox MainlistBox;
        private System.Windows.Forms.ImageList imageList1;

        internal ListForm()
        {
            InitializeComponent();
            // MouseUp is wired in InitializeComponent; the other list handlers are attached here.
            this.MainlistBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainlistBox_KeyDown);
            this.MainlistBox.SelectedValueChanged += new System.EventHandler(this.MainlistBox_SelectedValueChanged);
            this.MainlistBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MainlistBox_DrawItem);
            this.MainlistBox.LostFocus += new EventHandler(MainlistBox_LostFocus);
        }
        private void MainlistBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape starts the hide timer only while the popup is open. The Tick handler is
            // removed before it is added, so repeated presses leave a single subscription.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                if (isFormVisible())
                {
                    mHideTimer.Interval = mInterval;
                    mHideTimer.Tick -= new System.EventHandler(this.mHideTimer_Tick);
                    mHideTimer.Tick += new System.EventHandler(this.mHideTimer_Tick);
                    mHideTimer.Enabled = true;
                }
        }
        internal void FillLayers()
        {
            // Returns at once until SetDoc has supplied a document.
            if (mDoc == null) return;

            string selectedlayer = "";

            if (mLayersCombo.mShowingLayer != null)
                selectedlayer = mLayersCombo.mShowingLayer.Name;
            int selectedindex = -1;
            // i counts only the rows actually added, so selectedindex matches list positions even
            // when deleted layers are skipped.
            int i = 0;
            this.MainlistBox.Items.Clear();
            foreach (vdLayer lay in mDoc.Layers)
            {
                if (lay.Deleted) continue;
                this.MainlistBox.Items.Add(lay);
                if (lay.Name == selectedlayer)
                    selectedindex = i;
                i++;
            }
            // With no name match, for example when mShowingLayer is null because the grip-selected
            // figures lie on different layers, no row is selected.
            if (selectedindex != -1)
                this.MainlistBox.SelectedIndex = selectedindex;
            else
                this.MainlistBox.SelectedItem = null;

            // 15 matches the list's ItemHeight, plus 5 pixels. Example: 3 layers give 50 pixels;
            // 20 layers give 305, which the default cap of 8 clamps to 125.
            int formheight = i * 15 + 5;
            int maximumheight = mMaxNumberOfLayersShown * 15 + 5;
            if (formheight > maximumheight)
                formheight = maximumheight;

            Height = formheight;
            mFormsHeight = formheight;
        }

        /// <summary>
        /// Must run before FillLayers or any mouse handling, because those use both the document
        /// and the combo.
        /// </summary>
        internal void SetDoc(vdDocument Doc, vdLayersCombo LayersCombo)
        {
            mDoc = Doc;
            mLayersCombo = LayersCombo;
        }

        private void MainlistBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The release x picks the action: past 45 is the name area, below 15 the freeze icon,
            // and between 15 and 30 the lock icon, matching where MainlistBox_DrawItem puts them.
            // An x of exactly 15, or from 30 to 45 over the swatch, does nothing.
            int x = e.X;

            int selectedIndex = this.MainlistBox.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex > this.MainlistBox.Items.Count - 1) return;

            vdLayer lay = this.MainlistBox.Items[selectedIndex] as vdLayer;

            if (x > 45)
            {
                if (lay == null) return;

                // A frozen layer cannot be applied. The selection returns to the last non-frozen
                // row recorded by MainlistBox_SelectedValueChanged.
                if (lay.Frozen)
                {
                    this.MainlistBox.SelectedIndex = mPreviousSelected;
                    return;
                }

                // In active-layer mode, a different layer becomes the document's active layer,
                // found by name in the document's layer collection. Clicking the layer that is
                // already active matches neither branch, so the popup stays open.
                if (mLayersCombo.mIsShowingActiveLayer && mDoc.ActiveLayer.Name != lay.Name)
                {
                    mDoc.ActiveLayer = mDoc.Layers.FindName(lay.Name);
                    mLayersCombo.mShowingLayer = mDoc.ActiveLayer;
                    mLayersCombo.mIsShowingActiveLayer = true;
                    mLayersCombo.FillActiveLayer();
                    this.MainlistBox.SelectedIndex = selectedIndex;

                    this.Hide();
                    Application.DoEvents();
                    return;
                }

                // In selection mode, the chosen layer is given to every figure in the combo's grip
                // set. The form is hidden and pending messages processed first, so the popup is
                // off screen while the figures change.
                if (!mLayersCombo.mIsShowingActiveLayer)
                {
                    this.MainlistBox.SelectedIndex = selectedIndex;

                    this.Hide();
                    Application.DoEvents();
                    mDoc.UndoHistory.StoreUndoGroup(true);
                    // While this flag is set, the combo's doc_OnAfterModifyObject ignores every
                    // notification. The combo is then updated once, after the loop.
                    mLayersCombo.mDisableEntityEvents = true;
                    foreach (vdFigure fig in mLayersCombo.mgripset)
                    {
                        fig.Layer = lay;
                        fig.Invalidate();
                    }
                    mLayersCombo.mDisableEntityEvents = false;
                    mDoc.UndoHistory.StoreUndoGroup(false);
                    mLayersCombo.mShowingLayer = lay;
                    mLayersCombo.mIsShowingActiveLayer = false;
                    mLayersCombo.FillActiveLayer();
                }
            }
            else
            {

                if (x < 15)
                {
                    // The freeze state of the document's active layer is never toggled here.
                    if (lay.Name != mDoc.ActiveLayer.Name)
                    {
                        lay.Frozen = !lay.Frozen;
                        // Refresh repaints the icons in the list right away.
                        this.MainlistBox.Refresh();
                        mLayersCombo.FillActiveLayer();
                    }
                }

                if (x > 15 && x < 30)
                {
                    // Unlike freeze, lock toggles for any layer, including the active one.
                    lay.Lock = !lay.Lock;
                    this.MainlistBox.Refresh();
                    mLayersCombo.FillActiveLayer();
                }
            }
        }

        private void MainlistBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Rows are drawn in a fixed layout: freeze icon at 0, lock icon at 15, a 10x10 swatch
            // at 30, and the name from 46. Image indices 0 to 3 are the thaw, freeze, unlock and
            // lock images keyed in InitializeComponent.
            if (e.Index < 0) return;

            vdLayer lay = this.MainlistBox.Items[e.Index] as vdLayer;

            Brush TextBrush = Brushes.Black;
            Pen TextPen = System.Drawing.Pens.Black;


            // The blue highlight follows the layer the combo shows, matched by name, not the
            // list's own selection. It covers only the name area, starting 46 pixels in.
            if (mLayersCombo.mShowingLayer != null && lay.Name == mLayersCombo.mShowingLayer.Name)
            {
                e.Graphics.FillRectangle(mSelectedColor, new System.Drawing.Rectangle(e.Bounds.Location.X + 46, e.Bounds.Location.Y, e.Bounds.Width, e.Bounds.Height));
                TextBrush = Brushes.White;
                TextPen = System.Drawing.Pens.White;
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, new System.Drawing.Rectangle(e.Bounds.Location.X, e.Bounds.Location.Y, e.Bounds.Width, e.Bounds.Height));
            }

            if (lay.Frozen)
            {
                e.Graphics.DrawImage(imageList1.Images[1], new System.Drawing.Point(e.Bounds.Left, e.Bounds.Top));
                // A frozen layer's name is grey, even on the blue highlight, because this replaces
                // the white brush.
                TextBrush = mCannotSelect;
            }
            else
                e.Graphics.DrawImage(imageList1.Images[0], new System.Drawing.Point(e.Bounds.Left, e.Bounds.Top));

            if (lay.Lock)
                e.Graphics.DrawImage(imageList1.Images[3], new System.Drawing.Point(e.Bounds.Left + 15, e.Bounds.Top));
            else
                e.Graphics.DrawImage(imageList1.Images[2], new System.Drawing.Point(e.Bounds.Left + 15, e.Bounds.Top));


            // A brush is made per row from the layer's pen colour and disposed right after the
            // fill.
            Brush brushColor = new System.Drawing.SolidBrush(lay.PenColor.AsSystemColor());
            Rectangle ColorrectSize = new System.Drawing.Rectangle(e.Bounds.Left + 30, e.Bounds.Top + 2, 10, 10);
            e.Graphics.FillRectangle(brushColor, ColorrectSize);
            brushColor.Dispose();
            e.Graphics.DrawRectangle(System.Drawing.Pens.Black, ColorrectSize);

            Rectangle rectSize = new System.Drawing.Rectangle(e.Bounds.Left + 46, e.Bounds.Top, e.Bounds.Width - 46, e.Bounds.Height);
            string layername = lay.Name;
            float layersize = rectSize.Width;
            float letterwidth = e.Graphics.MeasureString(layername, mFont).Width;

            if (letterwidth > layersize && layername.Length > mLayersCombo.mNumberofChars - 4)
            {
                // mNumberofChars is computed by the combo from its own width. A name that does not
                // fit keeps its first mNumberofChars-8 characters, then "...", then its last 4.
                // For example, with 20 it becomes 12 characters + "..." + 4 characters. A name too
                // short for that (wide characters) is drawn whole, clipped to the area.
                if (mLayersCombo.mNumberofChars > 10)
                    layername = layername.Substring(0, mLayersCombo.mNumberofChars - 8) + "..." + layername.Substring(layername.Length - 4, 4);
                else
                    layername = layername.Substring(0, 3) + "...";
            }

            e.Graphics.DrawString(layername,
            mFont,
            TextBrush,
            rectSize);
        }

        /// <summary>
        /// Remembered so a click on a frozen layer can restore the earlier selection. A frozen row
        /// is not remembered, as the mouse selects it before the click is seen.
        /// </summary>
        private void MainlistBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            vdLayer lay = this.MainlistBox.SelectedItem as vdLayer;
            // A null selection also records its index, so -1 can be stored.
            if (lay == null || !lay.Frozen)
                mPreviousSelected = this.MainlistBox.SelectedIndex;
        }

        internal bool isFormVisible()
        {
            // True only between the show timer opening the form and the hide timer closing it, and
            // only while the form is actually visible.
            return isShown && this.Visible;
        }
          

        /// <summary>
        /// Showing is deferred through a timer, so the combo's own dropdown handling ends before
        /// the popup takes focus. The Tick handler is attached once, however often it is called.
        /// </summary>
        internal void ShowPopupForm()
        {
            mShowTimer.Interval = mInterval;
            mShowTimer.Tick -= new System.EventHandler(this.mShowTimer_Tick);
            mShowTimer.Tick += new System.EventHandler(this.mShowTimer_Tick);
            mShowTimer.Enabled = true;
        }

        void MainlistBox_LostFocus(object sender, EventArgs e)
        {
            // Losing focus, for example to a click elsewhere, closes the popup through the same
            // deferred hide as Escape.
            if (isFormVisible())
            {
                mHideTimer.Interval = mInterval;
                mHideTimer.Tick -= new System.EventHandler(this.mHideTimer_Tick);
                mHideTimer.Tick += new System.EventHandler(this.mHideTimer_Tick);
                mHideTimer.Enabled = true;
            }
        }
        private Point CalculateFormInsertionPoint()
        {
            // The default position is 20 pixels below the combo's top, in screen coordinates. With
            // a main form set, the popup moves above the combo when its bottom would pass the main
            // form's bottom edge. Example: main form bottom at 600, combo top on screen at 560,
            // height 125: 580+125 > 600, so the form opens at y = 560-125 = 435.
            Point p = mLayersCombo.PointToScreen(new Point(0, 20));
            if (mLayersCombo.mMainForm == null)
                return p;
            int mainformbottom = mLayersCombo.mMainForm.Location.Y + mLayersCombo.mMainForm.Height;
            
            if (p.Y + this.Height > mainformbottom)
                return mLayersCombo.PointToScreen(new Point(0, -this.Height));
            return p;
        }

        private void mShowTimer_Tick(object sender, System.EventArgs e)
        {
            // The timer is not stopped after the popup is shown; the next tick finds the form
            // visible and stops it here.
            if (this.Visible)
            {
                mShowTimer.Enabled = false;
                return;
            }
            // FillLayers runs before positioning, because CalculateFormInsertionPoint uses the new
            // Height. Height is set again once the form is visible.
            FillLayers();
            Location = CalculateFormInsertionPoint();
            this.Width = mLayersCombo.Width;
            this.TopMost = true;
            this.BringToFront();
            // Closes the combo's own one-pixel dropdown, so only this popup shows.
            mLayersCombo.MaincomboBox.DroppedDown = false;
            this.Visible = true;
            this.Height = mFormsHeight;
            this.MainlistBox.Focus();
            this.isShown = true;
        }

        private void mHideTimer_Tick(object sender, System.EventArgs e)
        {
            // Stops after one tick, then hides the form and clears isShown, so isFormVisible turns
            // false.
            mHideTimer.Enabled = false;
            this.Hide();
            isShown = false;
            mLayersCombo.MaincomboBox.DroppedDown = false;
        }
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListForm));
            this.MainlistBox = new System.Windows.Forms.ListBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // MainlistBox
            // 
            this.MainlistBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainlistBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.MainlistBox.FormattingEnabled = true;
            this.MainlistBox.ItemHeight = 15;
            this.MainlistBox.Location = new System.Drawing.Point(0, 0);
            this.MainlistBox.Name = "MainlistBox";
            this.MainlistBox.Size = new System.Drawing.Size(233, 184);
            this.MainlistBox.TabIndex = 2;
            this.MainlistBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainlistBox_MouseUp);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Black;
            this.imageList1.Images.SetKeyName(0, "thaw.bmp");
            this.imageList1.Images.SetKeyName(1, "freeze.bmp");
            this.imageList1.Images.SetKeyName(2, "unlock.bmp");
            this.imageList1.Images.SetKeyName(3, "lock.bmp");
            // 
            // ListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(233, 185);
            this.Controls.Add(this.MainlistBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ListForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
