/*
 * A Windows Forms user control, visible to COM, that shows one layer of a vdDocument in an
 * owner-drawn combo box and opens a ListForm popup to pick or edit layers. Assigning
 * LayersDocument detaches the handlers from the previous document and attaches them to the new
 * one. It also finds or creates the grip-selection set of the active layout. The shown layer
 * follows one of two modes, held in mShowingLayer and mIsShowingActiveLayer: the document's active
 * layer, or the common layer of the grip-selected figures (null when they differ). Document events
 * and popup clicks both update that state and call FillActiveLayer to refresh the combo face, and
 * static COM functions add and remove the control's registry keys.
 */
namespace vdLayersComboBox
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    using Microsoft.Win32;

	using VectorDraw.Professional.vdPrimaries;
	using VectorDraw.Professional.vdObjects;
	using VectorDraw.Geometry;
    using VectorDraw.Professional.vdCollections;

    /// <summary>
    /// User control derived from System.Windows.Forms.UserControl Class.
    /// Provides access to Document object of vdLayerCombo.
    /// vdLayerCombo is a layer combo box, it is a standart combo box
    /// but when a layer selected by user this component selects the layer
    /// in document also.
    /// </summary>
    [Guid("12BA6A89-9D9B-4a7d-8003-4C475D06DEE5")]
    [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
    [UIPermissionAttribute(SecurityAction.Assert, Window = UIPermissionWindow.AllWindows)]
    [UIPermissionAttribute(SecurityAction.Assert, Clipboard = UIPermissionClipboard.AllClipboard)]
    [SecurityPermissionAttribute(SecurityAction.Assert, UnmanagedCode = true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IvdLayersCombo))]
    [ComVisible(true)]
	public class vdLayersCombo : System.Windows.Forms.UserControl, IvdLayersCombo
	{
        /// <summary>
        /// Used both to draw the name and to measure the 'A' runs in CalculateNumberofChars.
        /// </summary>
        private static Font mFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);

        private vdDocument mDoc;

        /// <summary>
        /// Created once in the constructor and reused every time the dropdown opens.
        /// </summary>
        private ListForm frm;


        /// <summary>
        /// Optional. When set, the popup opens above the combo if it would otherwise pass this
        /// form's bottom edge.
        /// </summary>
        internal Form mMainForm;
        /// <summary>
        /// Number of 'A' characters whose width first exceeds the name area; 0 means not yet
        /// measured. It is reset on resize, measured again on the next draw, and read by ListForm
        /// to shorten long names.
        /// </summary>
        internal int mNumberofChars;

        private System.Drawing.Brush mSelectedColor = System.Drawing.Brushes.Blue;
        private System.Drawing.Brush mCannotSelect = System.Drawing.Brushes.LightGray;
        /// <summary>
        /// The document selection holding the grip-selected figures of the active layout. ListForm
        /// moves its figures to a chosen layer, and CheckLayer tests them.
        /// </summary>
        internal vdSelection mgripset;
        /// <summary>
        /// True while the combo follows the document's active layer; false while it shows the layer
        /// of the grip-selected figures.
        /// </summary>
        internal bool mIsShowingActiveLayer = true;
        /// <summary>
        /// Layer drawn on the combo face and highlighted in the popup. It is null when the selected
        /// figures lie on different layers.
        /// </summary>
        internal vdLayer mShowingLayer;
        /// <summary>
        /// Set by ListForm while it reassigns figure layers; doc_OnAfterModifyObject returns at
        /// once while this is true.
        /// </summary>
        internal bool mDisableEntityEvents = false;
		/// <summary>
		/// Constructor for vdLayersCombo class.
		/// </summary>
		public vdLayersCombo()
		{
			// This call is required by the Windows.Forms Designer.
            InitializeComponent();

            MaincomboBox.DrawMode = DrawMode.OwnerDrawFixed;
            // The combo's own list shrinks to one pixel, so the ListForm popup is what the user
            // sees on dropdown.
            MaincomboBox.DropDownHeight = 1;

            frm = new ListForm();
            // mDoc is still null at this point; OnInitialize calls SetDoc again with the real
            // document.
            frm.SetDoc(mDoc, this);
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.ShowInTaskbar = false;
            // This placement is provisional; the popup's show timer computes a position each time
            // it opens.
            frm.Location = this.PointToScreen(new Point(0,18));
            frm.Width = this.Width;
		}

        /// <summary>
        /// Detaches the events of this control from the given document.
        /// </summary>
        /// <param name="doc">document to detach events from.</param>

        private void OnUninitialize(vdDocument doc) 
        {
            if (doc == null) return;
             
            // Each handler is removed through a new delegate to the same method, which unhooks the
            // one OnInitialize added. Removing DropDown here means it stays attached once after
            // OnInitialize adds it again.
            doc.OnAfterAddItem -= new vdDocument.AfterAddItemEventHandler(doc_OnAfterAddItem);
            doc.OnAfterModifyObject -= new vdDocument.AfterModifyObjectEventHandler(doc_OnAfterModifyObject);
            doc.ActionLayoutActivated -= new vdDocument.ActionLayoutActivatedEventHandler(doc_ActionLayoutActivated);
            doc.GripSelectionModified -= new vdDocument.GripSelectionModifiedEventHandler(doc_GripSelectionModified);
            this.MaincomboBox.DropDown -= new EventHandler(MaincomboBox_DropDown);

        }
        /// <summary>
        /// Attaches the events of this control to the given document and fills the layers.
        /// </summary>
        /// <param name="doc">document to attach events.</param>
        private void OnInitialize(vdDocument doc)
		{
            if (doc == null) return;

            // The grip-set name is "VDGRIPSET_" followed by the active layout's handle and, when
            // that layout has an active viewport, the viewport's handle. A selection with that
            // name is created if none exists.
            string gripSetName = "VDGRIPSET_" + doc.ActiveLayOut.Handle.ToStringValue() +
                (doc.ActiveLayOut.ActiveViewPort != null ? doc.ActiveLayOut.ActiveViewPort.Handle.ToStringValue() : ""); ;
            mgripset = doc.ActiveLayOut.Document.Selections.FindName(gripSetName);
            if (mgripset == null)
                mgripset = doc.ActiveLayOut.Document.Selections.Add(gripSetName);

            mIsShowingActiveLayer = true ;
            mShowingLayer = doc.ActiveLayer;
            FillActiveLayer();
            // Handlers are attached only after the initial fill.
            doc.OnAfterAddItem += new vdDocument.AfterAddItemEventHandler(doc_OnAfterAddItem);
            doc.OnAfterModifyObject += new vdDocument.AfterModifyObjectEventHandler(doc_OnAfterModifyObject);
            doc.ActionLayoutActivated += new vdDocument.ActionLayoutActivatedEventHandler(doc_ActionLayoutActivated);
            doc.GripSelectionModified += new vdDocument.GripSelectionModifiedEventHandler(doc_GripSelectionModified);
            this.MaincomboBox.DropDown += new EventHandler(MaincomboBox_DropDown);

            frm.SetDoc(doc, this);
            frm.FillLayers();
		}

        void doc_GripSelectionModified(object sender, vdLayout layout, vdSelection gripSelection)
        {
            // An empty grip selection returns the combo to active-layer mode. Otherwise the combo
            // switches to selection mode and shows the layer shared by all selected figures.
            if (gripSelection.Count == 0)
            {
                mIsShowingActiveLayer = true;
                mShowingLayer = mDoc.ActiveLayer;
                FillActiveLayer();
                return;
            }

            // Example: figures on layers A, A and B leave layFirst null, so the combo shows its
            // empty placeholder item.
            vdLayer layFirst = gripSelection[0].Layer;
            foreach (vdFigure fig in gripSelection)
            {
                if (!fig.Layer.Equals(layFirst))
                {
                    layFirst = null;
                    break;
                }
            }
            mShowingLayer = layFirst;
            FillActiveLayer();
            mIsShowingActiveLayer = false;
        }

        void doc_ActionLayoutActivated(object sender, vdLayout deactivated, vdLayout activated)
        {
            // Switching layouts repoints mgripset at the new layout's grip set, named as in
            // OnInitialize. The shown layer is not changed here.
            string gripSetName = "VDGRIPSET_" + activated.Handle.ToStringValue() +
                                            (activated.ActiveViewPort != null ? activated.ActiveViewPort.Handle.ToStringValue() : "");            

            mgripset = activated.Document.Selections.FindName(gripSetName);
            if (mgripset == null)
                mgripset = activated.Document.Selections.Add(gripSetName);
        }
        /// <summary>
        /// Returns lay when every figure in mgripset is on it, and null otherwise. An empty grip
        /// set returns lay.
        /// </summary>
        private vdLayer CheckLayer(vdLayer lay)
        {
            foreach (vdFigure fig in mgripset)
            {
                if (!fig.Layer.Equals(lay)) 
                    return null;
            }
            return lay;
        }
        #region API Functions

        /// <summary>
        /// Gets or sets the vdDocument assigned to this control.
        /// </summary>
        /// <value>type vdDocument (Professional Layer)</value>
        public vdDocument LayersDocument
        {
            set
            {
                // Assigning null only detaches the old document; OnInitialize returns early, and
                // the last shown layer stays on the face.
                OnUninitialize(mDoc);
                mDoc = value;
                OnInitialize(mDoc);
                FillActiveLayer();
            }
            get { return mDoc; }
        }


        /// <summary>
        /// Gets or sets the Main application's form.When list form is poped up,
        /// it is limited to application's form.So it does not go outside of the application.
        /// </summary>
        public Form ApplicationsMainForm
        {
            get { return mMainForm; }
            set { mMainForm = value; }

        }

        public int MaxNumberOfLayersShown
        {
            get
            {
                return frm.mMaxNumberOfLayersShown;
            }
            // Refits the popup height at once. FillLayers does nothing while no document is set.
            set
            {
                frm.mMaxNumberOfLayersShown = value;
                frm.FillLayers();
            }
        }
        #endregion
        /// <summary>
        /// This function fills the shown layer with the value returned by ActiveLayer property.
        /// </summary>
        public void FillActiveLayer()
        {                                 
            // Returns early when item 0 already equals mShowingLayer, so repeated calls do not
            // clear and redraw the combo. A changed property of the same layer therefore needs its
            // own Invalidate.
            if (MaincomboBox.Items.Count > 0)
                if (MaincomboBox.Items[0].Equals(mShowingLayer))
                    return;
            
            this.MaincomboBox.Items.Clear();

            if (mShowingLayer != null)
                this.MaincomboBox.Items.Add(mShowingLayer);
            else
                this.MaincomboBox.Items.Add("");
                
            this.MaincomboBox.SelectedIndex = 0;
        }

        void doc_OnAfterModifyObject(object sender, string propertyname)
        {
            if (mDisableEntityEvents) return;
            
            // An active-layer change replaces the shown layer only in active-layer mode; in
            // selection mode the face keeps the figures' layer, and the popup is rebuilt either
            // way.
            if (propertyname == "ActiveLayer")
            {
                if (mIsShowingActiveLayer)
                {
                    mShowingLayer = mDoc.ActiveLayer;
                }
                FillActiveLayer();
                frm.FillLayers();
                return;
            }

            vdFigure fig  = sender as vdFigure;
            vdLayer lay;
            if (fig != null)
                if (propertyname == "Layer")
                {
                    // CheckLayer tests the whole grip set, not just this figure. The changed
                    // figure's layer is shown only if every grip-selected figure now shares it;
                    // otherwise the face shows the empty placeholder.
                    lay = CheckLayer(fig.Layer);
                    mShowingLayer = lay;
                    FillActiveLayer();
                    mIsShowingActiveLayer = false;
                }

            vdLayer lst = sender as vdLayer;
            if (lst == null) return;
            
            if (propertyname == "Lock" || propertyname == "Frozen" || propertyname == "PenColor")
            {
                // FillActiveLayer returns early when the same layer is still shown, so this
                // Invalidate is what repaints its icons and swatch.
                FillActiveLayer();
                MaincomboBox.Invalidate();
                return;
            }

            if (propertyname == "Deleted")
            {
                // Rebuilding drops the deleted layer, because FillLayers skips deleted layers.
                frm.FillLayers();
                return;
            }                                                
        }
      
        void doc_OnAfterAddItem(object obj)
        {
            // Every added item rebuilds the popup list, whatever its kind, so new layers appear.
            frm.FillLayers();
        }
        private void MaincomboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Only item 0 ever exists. Its layout matches the popup rows: freeze icon at 0, lock
            // at 15, swatch at 30, name from 46.
            if (e.Index != 0) return;

            vdLayer lay = MaincomboBox.Items[e.Index] as vdLayer;
            if (lay == null) return;

            Brush TextBrush = Brushes.Black;
            Pen TextPen = System.Drawing.Pens.Black;
                          
            e.Graphics.FillRectangle(Brushes.White, new System.Drawing.Rectangle(e.Bounds.Location.X, e.Bounds.Location.Y, e.Bounds.Width, e.Bounds.Height));

            if (lay.Frozen)
            {
                e.Graphics.DrawImage(imageList1.Images[1], new System.Drawing.Point(e.Bounds.Left, e.Bounds.Top));
                TextBrush = mCannotSelect;
            }
            else
                e.Graphics.DrawImage(imageList1.Images[0], new System.Drawing.Point(e.Bounds.Left, e.Bounds.Top));

            if (lay.Lock)
                e.Graphics.DrawImage(imageList1.Images[3], new System.Drawing.Point(e.Bounds.Left + 15, e.Bounds.Top));
            else
                e.Graphics.DrawImage(imageList1.Images[2], new System.Drawing.Point(e.Bounds.Left + 15, e.Bounds.Top));

            Brush brushColor = new System.Drawing.SolidBrush(lay.PenColor.AsSystemColor());
            Rectangle ColorrectSize = new System.Drawing.Rectangle(e.Bounds.Left + 30, e.Bounds.Top + 2, 10, 10);
            e.Graphics.FillRectangle(brushColor, ColorrectSize);
            brushColor.Dispose();
            // TextPen stays black here, so the swatch border is always black.
            e.Graphics.DrawRectangle(TextPen, ColorrectSize);

            Rectangle rectSize = new System.Drawing.Rectangle(e.Bounds.Left + 46, e.Bounds.Top, e.Bounds.Width - 46, e.Bounds.Height);
            // Measuring happens lazily on draw. ListForm reads the result, so its name shortening
            // depends on the combo having drawn at least once since its last resize.
            CalculateNumberofChars(e.Graphics);
            string layername = lay.Name;
            float layersize = rectSize.Width;
            float letterwidth = e.Graphics.MeasureString(layername , mFont).Width;

            // A name too short to be cut as below (wide characters) is drawn whole, clipped to the area.
            if (letterwidth > layersize && layername.Length > mNumberofChars - 4)
            {
                if (mNumberofChars > 10)
                    layername = layername.Substring(0, mNumberofChars - 8) + "..." + layername.Substring( layername.Length - 4, 4);
                else
                    layername = layername.Substring(0, 3) + "...";
            }
                        
            e.Graphics.DrawString(layername,
                                mFont,
                                TextBrush,
                                rectSize);
        }

        private void CalculateNumberofChars(Graphics graphics)
        {
            // Keeps the stored count until MaincomboBox_Resize resets it to 0.
            if (mNumberofChars != 0)
                return;

            string ch = ""; int i = 0;
            // Appends 'A' until the run is wider than the combo width less 76 pixels: the 46-pixel
            // icon area plus 30. If, say, each 'A' added 8 pixels, a 189-pixel combo leaves 113,
            // and the 15th character sets mNumberofChars to 15. If 100 characters never overflow,
            // the count stays 0 and is measured again on the next draw.
            for (int k = 0; k < 100; k++) 
            {
                ch += "A";
                i++;
                if (MaincomboBox.Width - 46 - 30 < graphics.MeasureString(ch, mFont).Width)
                {
                    mNumberofChars = i ;
                    return;
                }
            }
        }

        private void MaincomboBox_Resize(object sender, System.EventArgs e)
        {
            // The width changed, so the character count is measured again on the next draw.
            mNumberofChars = 0;
            // The combo fills the control, so forcing the width to 120 resizes it and runs this
            // handler again, which then matches the popup width.
            if (this.Width < 120)
            {
                this.Width = 120;
                return;
            }
            if (frm != null)
                frm.Width = this.Width;
        }

        private void MaincomboBox_DropDown(object sender, System.EventArgs e)
        {
            // Opens the popup only if it is not already showing. The face is refreshed first so it
            // matches the shown layer.
            if (!frm.isFormVisible())
            {
                FillActiveLayer();
                frm.ShowPopupForm();
            }
        }

        #region Component Designer generated code
        #region Registration Part Do not modify the contents
        [ComRegisterFunction]
        static void ComRegister(System.Type t)
        {
            // Opens the existing CLSID key for this class rather than creating it. Under it the
            // method adds a Control subkey, MiscStatus values, the assembly's type-library GUID, a
            // version and implemented-category subkeys.
            string sKey = @"CLSID\" + t.GUID.ToString("B");

            /*********************************************************/
            using (RegistryKey keydll = Registry.ClassesRoot.OpenSubKey(sKey, true))
            {
                keydll.CreateSubKey("Control").Close();

                using (RegistryKey key1 = keydll.CreateSubKey("MiscStatus"))
                {
                    key1.SetValue("", "131473");
                    RegistryKey key2 = key1.CreateSubKey("1");
                    int iValue = 131457;
                    key2.SetValue("", iValue, RegistryValueKind.DWord);
                    key1.Close();
                    key2.Close();
                }

                using (RegistryKey keyTypelib = keydll.CreateSubKey("TypeLib"))
                {
                    Guid tlbGuid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    keyTypelib.SetValue("", tlbGuid.ToString("B"));
                    keyTypelib.Close();
                }

                using (RegistryKey keyVersion = keydll.CreateSubKey("Version"))
                {
                    Version ver = t.Assembly.GetName().Version;
                    string sVersion = string.Format("{0}.{1}", ver.Major, ver.Minor);
                    keyVersion.SetValue("", sVersion);
                    keyVersion.Close();
                }

                using (RegistryKey keyReg1 = keydll.CreateSubKey("Implemented Categories"))
                {
                    keyReg1.CreateSubKey("{40FC6ED4-2438-11CF-A3DB-080036F12502}").Close();
                    keyReg1.CreateSubKey("{62C8FE65-4EBB-45e7-B440-6E39B2CDBF29}").Close();
                    keyReg1.CreateSubKey("{7DD95801-9882-11CF-9FA9-00AA006C42C4}").Close();
                    keyReg1.CreateSubKey("{7DD95802-9882-11CF-9FA9-00AA006C42C4}").Close();
                    keyReg1.Close();
                }

                keydll.Close();
            }

            /*********************************************************/

        }


        [ComUnregisterFunction]
        static void ComUnregister(System.Type t)
        {
            string sKey = @"CLSID\" + t.GUID.ToString("B");
            // Removes the class's whole CLSID key tree. Any exception, such as the key already
            // being gone, is swallowed.
            try { Registry.ClassesRoot.DeleteSubKeyTree(sKey); }
            catch { }
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        internal System.Windows.Forms.ComboBox MaincomboBox;


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(vdLayersCombo));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.MaincomboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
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
            // MaincomboBox
            // 
            this.MaincomboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MaincomboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.MaincomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MaincomboBox.Location = new System.Drawing.Point(0, 0);
            this.MaincomboBox.Name = "MaincomboBox";
            this.MaincomboBox.Size = new System.Drawing.Size(189, 21);
            this.MaincomboBox.TabIndex = 0;
            this.MaincomboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MaincomboBox_DrawItem);
            this.MaincomboBox.Resize += new System.EventHandler(this.MaincomboBox_Resize);
            // 
            // vdLayersCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.MaincomboBox);
            this.MaximumSize = new System.Drawing.Size(300, 21);
            this.MinimumSize = new System.Drawing.Size(100, 21);
            this.Name = "vdLayersCombo";
            this.Size = new System.Drawing.Size(189, 21);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
