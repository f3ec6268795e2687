namespace RASPLOT
{
    partial class FormCadEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vdFramedControl1 = new vdControls.vdFramedControl();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExtent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoomWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoomPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoomPan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReDo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDrawLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDrawPolyline = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDrawCircle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPolyHatch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBackwater = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemErase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExplore = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTrim = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSnapEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSnapCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.MnEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.redrawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
            this.clipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editAttributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeBlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertBlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.editLineTypeScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.turnOffSnapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MnFile = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
            this.layersToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.textStyleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pointStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MnModify = new System.Windows.Forms.ToolStripMenuItem();
            this.rotateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.mirrorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.offsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.stretchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MnDraw = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.arcToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsArcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.centerRadiusCircleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsCircleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsCircleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.polylineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.reletterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.vdFramedControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1219, 673);
            this.panel1.TabIndex = 18;
            // 
            // vdFramedControl1
            // 
            this.vdFramedControl1.AccessibleRole = System.Windows.Forms.AccessibleRole.Pane;
            this.vdFramedControl1.DisplayPolarCoord = false;
            this.vdFramedControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vdFramedControl1.HistoryLines = ((uint)(3u));
            this.vdFramedControl1.Location = new System.Drawing.Point(0, 0);
            this.vdFramedControl1.Name = "vdFramedControl1";
            this.vdFramedControl1.PropertyGridWidth = ((uint)(250u));
            this.vdFramedControl1.Size = new System.Drawing.Size(1219, 673);
            this.vdFramedControl1.TabIndex = 0;
            this.vdFramedControl1.Load += new System.EventHandler(this.vdFramedControl1_Load);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemSave,
            this.saveAsToolStripMenuItem1,
            this.toolStripMenuItemPrint,
            this.toolStripMenuItemPDF,
            this.toolStripMenuItem7,
            this.toolStripMenuItemExtent,
            this.toolStripMenuItemZoomWindow,
            this.toolStripMenuItemZoomIn,
            this.toolStripMenuItemZoomOut,
            this.toolStripMenuItemZoomPrevious,
            this.toolStripMenuItemZoomPan,
            this.toolStripMenuItemUndo,
            this.toolStripMenuItemReDo,
            this.toolStripMenuItemDrawLine,
            this.toolStripMenuItemDrawPolyline,
            this.toolStripMenuItemDrawCircle,
            this.toolStripMenuItemPolyHatch,
            this.toolStripMenuItemBackwater,
            this.toolStripMenuItemErase,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemMove,
            this.toolStripMenuItemExplore,
            this.toolStripMenuItemTrim,
            this.toolStripMenuItemRotate,
            this.toolStripMenuItemSnapEnd,
            this.toolStripMenuItemSnapCancel,
            this.MnEdit,
            this.MnFile,
            this.toolStripMenuItem23,
            this.MnModify,
            this.MnDraw,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ShowItemToolTips = true;
            this.menuStrip1.Size = new System.Drawing.Size(1219, 24);
            this.menuStrip1.TabIndex = 19;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItemOpen
            // 
            this.toolStripMenuItemOpen.AutoToolTip = true;
            this.toolStripMenuItemOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemOpen.Image = global::RASPLOT.Properties.Resources.OpenFile;
            this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
            this.toolStripMenuItemOpen.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemOpen.Text = "Open";
            this.toolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // toolStripMenuItemSave
            // 
            this.toolStripMenuItemSave.AutoToolTip = true;
            this.toolStripMenuItemSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemSave.Image = global::RASPLOT.Properties.Resources.saveFile;
            this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
            this.toolStripMenuItemSave.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemSave.Text = "toolStripMenuItem1";
            this.toolStripMenuItemSave.ToolTipText = "Save";
            this.toolStripMenuItemSave.Click += new System.EventHandler(this.toolStripMenuItemSave_Click);
            // 
            // saveAsToolStripMenuItem1
            // 
            this.saveAsToolStripMenuItem1.Image = global::RASPLOT.Properties.Resources.SaveAs;
            this.saveAsToolStripMenuItem1.Name = "saveAsToolStripMenuItem1";
            this.saveAsToolStripMenuItem1.Size = new System.Drawing.Size(28, 20);
            this.saveAsToolStripMenuItem1.ToolTipText = "Save As";
            this.saveAsToolStripMenuItem1.Click += new System.EventHandler(this.saveAsToolStripMenuItem1_Click);
            // 
            // toolStripMenuItemPrint
            // 
            this.toolStripMenuItemPrint.AutoToolTip = true;
            this.toolStripMenuItemPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemPrint.Image = global::RASPLOT.Properties.Resources.printFile;
            this.toolStripMenuItemPrint.Name = "toolStripMenuItemPrint";
            this.toolStripMenuItemPrint.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemPrint.Text = "Print";
            this.toolStripMenuItemPrint.Click += new System.EventHandler(this.toolStripMenuItemPrint_Click);
            // 
            // toolStripMenuItemPDF
            // 
            this.toolStripMenuItemPDF.AutoToolTip = true;
            this.toolStripMenuItemPDF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemPDF.Image = global::RASPLOT.Properties.Resources.acro;
            this.toolStripMenuItemPDF.Name = "toolStripMenuItemPDF";
            this.toolStripMenuItemPDF.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemPDF.Text = "Print to PDF";
            this.toolStripMenuItemPDF.ToolTipText = "Save as PDF";
            this.toolStripMenuItemPDF.Click += new System.EventHandler(this.toolStripMenuItemPDF_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Image = global::RASPLOT.Properties.Resources.Arrange;
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItem7.ToolTipText = "Batch save as PDF";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // toolStripMenuItemExtent
            // 
            this.toolStripMenuItemExtent.AutoToolTip = true;
            this.toolStripMenuItemExtent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemExtent.Image = global::RASPLOT.Properties.Resources.ZoomE;
            this.toolStripMenuItemExtent.Name = "toolStripMenuItemExtent";
            this.toolStripMenuItemExtent.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemExtent.Text = "Full Extent";
            this.toolStripMenuItemExtent.Click += new System.EventHandler(this.toolStripMenuItemExtent_Click);
            // 
            // toolStripMenuItemZoomWindow
            // 
            this.toolStripMenuItemZoomWindow.AutoToolTip = true;
            this.toolStripMenuItemZoomWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemZoomWindow.Image = global::RASPLOT.Properties.Resources.ZoomW;
            this.toolStripMenuItemZoomWindow.Name = "toolStripMenuItemZoomWindow";
            this.toolStripMenuItemZoomWindow.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemZoomWindow.Text = "Zoom Window";
            this.toolStripMenuItemZoomWindow.Click += new System.EventHandler(this.toolStripMenuItemZoomWindow_Click);
            // 
            // toolStripMenuItemZoomIn
            // 
            this.toolStripMenuItemZoomIn.AutoToolTip = true;
            this.toolStripMenuItemZoomIn.Image = global::RASPLOT.Properties.Resources.zoomIN;
            this.toolStripMenuItemZoomIn.Name = "toolStripMenuItemZoomIn";
            this.toolStripMenuItemZoomIn.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemZoomIn.ToolTipText = "Zoom In";
            this.toolStripMenuItemZoomIn.Click += new System.EventHandler(this.toolStripMenuItemZoomIn_Click);
            // 
            // toolStripMenuItemZoomOut
            // 
            this.toolStripMenuItemZoomOut.AutoToolTip = true;
            this.toolStripMenuItemZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemZoomOut.Image = global::RASPLOT.Properties.Resources.ZoomOUT;
            this.toolStripMenuItemZoomOut.Name = "toolStripMenuItemZoomOut";
            this.toolStripMenuItemZoomOut.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemZoomOut.Text = "Zoom Out";
            this.toolStripMenuItemZoomOut.Click += new System.EventHandler(this.toolStripMenuItemZoomOut_Click);
            // 
            // toolStripMenuItemZoomPrevious
            // 
            this.toolStripMenuItemZoomPrevious.AutoToolTip = true;
            this.toolStripMenuItemZoomPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemZoomPrevious.Image = global::RASPLOT.Properties.Resources.zoomP;
            this.toolStripMenuItemZoomPrevious.Name = "toolStripMenuItemZoomPrevious";
            this.toolStripMenuItemZoomPrevious.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemZoomPrevious.Text = "Zoom Previous";
            this.toolStripMenuItemZoomPrevious.Click += new System.EventHandler(this.toolStripMenuItemZoomPrevious_Click);
            // 
            // toolStripMenuItemZoomPan
            // 
            this.toolStripMenuItemZoomPan.AutoToolTip = true;
            this.toolStripMenuItemZoomPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemZoomPan.Image = global::RASPLOT.Properties.Resources.pan;
            this.toolStripMenuItemZoomPan.Name = "toolStripMenuItemZoomPan";
            this.toolStripMenuItemZoomPan.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemZoomPan.Tag = "";
            this.toolStripMenuItemZoomPan.Text = "Pan";
            this.toolStripMenuItemZoomPan.Click += new System.EventHandler(this.toolStripMenuItemZoomPan_Click);
            // 
            // toolStripMenuItemUndo
            // 
            this.toolStripMenuItemUndo.AutoToolTip = true;
            this.toolStripMenuItemUndo.Image = global::RASPLOT.Properties.Resources.Undo;
            this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            this.toolStripMenuItemUndo.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemUndo.ToolTipText = "Undo";
            this.toolStripMenuItemUndo.Click += new System.EventHandler(this.toolStripMenuItemUndo_Click);
            // 
            // toolStripMenuItemReDo
            // 
            this.toolStripMenuItemReDo.AutoToolTip = true;
            this.toolStripMenuItemReDo.Image = global::RASPLOT.Properties.Resources.Redo;
            this.toolStripMenuItemReDo.Name = "toolStripMenuItemReDo";
            this.toolStripMenuItemReDo.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemReDo.ToolTipText = "Redo";
            this.toolStripMenuItemReDo.Click += new System.EventHandler(this.toolStripMenuItemReDo_Click);
            // 
            // toolStripMenuItemDrawLine
            // 
            this.toolStripMenuItemDrawLine.AutoToolTip = true;
            this.toolStripMenuItemDrawLine.Image = global::RASPLOT.Properties.Resources.Line;
            this.toolStripMenuItemDrawLine.Name = "toolStripMenuItemDrawLine";
            this.toolStripMenuItemDrawLine.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemDrawLine.ToolTipText = "Draw Line";
            this.toolStripMenuItemDrawLine.Click += new System.EventHandler(this.toolStripMenuItemDrawLine_Click);
            // 
            // toolStripMenuItemDrawPolyline
            // 
            this.toolStripMenuItemDrawPolyline.AutoToolTip = true;
            this.toolStripMenuItemDrawPolyline.Image = global::RASPLOT.Properties.Resources.Polyline;
            this.toolStripMenuItemDrawPolyline.Name = "toolStripMenuItemDrawPolyline";
            this.toolStripMenuItemDrawPolyline.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemDrawPolyline.ToolTipText = "Draw Polyline";
            this.toolStripMenuItemDrawPolyline.Click += new System.EventHandler(this.toolStripMenuItemDrawPolyline_Click);
            // 
            // toolStripMenuItemDrawCircle
            // 
            this.toolStripMenuItemDrawCircle.AutoToolTip = true;
            this.toolStripMenuItemDrawCircle.Image = global::RASPLOT.Properties.Resources.Circle;
            this.toolStripMenuItemDrawCircle.Name = "toolStripMenuItemDrawCircle";
            this.toolStripMenuItemDrawCircle.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemDrawCircle.ToolTipText = "Draw Circle";
            this.toolStripMenuItemDrawCircle.Click += new System.EventHandler(this.toolStripMenuItemDrawCircle_Click);
            // 
            // toolStripMenuItemPolyHatch
            // 
            this.toolStripMenuItemPolyHatch.AutoToolTip = true;
            this.toolStripMenuItemPolyHatch.Image = global::RASPLOT.Properties.Resources.bHatch;
            this.toolStripMenuItemPolyHatch.Name = "toolStripMenuItemPolyHatch";
            this.toolStripMenuItemPolyHatch.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemPolyHatch.ToolTipText = "Poly Hatch";
            this.toolStripMenuItemPolyHatch.Click += new System.EventHandler(this.toolStripMenuItemPolyHatch_Click);
            // 
            // toolStripMenuItemBackwater
            // 
            this.toolStripMenuItemBackwater.AutoToolTip = true;
            this.toolStripMenuItemBackwater.Image = global::RASPLOT.Properties.Resources.Leader;
            this.toolStripMenuItemBackwater.Name = "toolStripMenuItemBackwater";
            this.toolStripMenuItemBackwater.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemBackwater.Tag = "";
            this.toolStripMenuItemBackwater.ToolTipText = "Backwater";
            this.toolStripMenuItemBackwater.Click += new System.EventHandler(this.toolStripMenuItemBackwater_Click);
            // 
            // toolStripMenuItemErase
            // 
            this.toolStripMenuItemErase.AutoToolTip = true;
            this.toolStripMenuItemErase.Image = global::RASPLOT.Properties.Resources.Erase;
            this.toolStripMenuItemErase.Name = "toolStripMenuItemErase";
            this.toolStripMenuItemErase.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemErase.ToolTipText = "Erase";
            this.toolStripMenuItemErase.Click += new System.EventHandler(this.toolStripMenuItemErase_Click);
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.AutoToolTip = true;
            this.toolStripMenuItemCopy.Image = global::RASPLOT.Properties.Resources.copyent;
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemCopy.ToolTipText = "Copy";
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // toolStripMenuItemMove
            // 
            this.toolStripMenuItemMove.AutoToolTip = true;
            this.toolStripMenuItemMove.Image = global::RASPLOT.Properties.Resources.Move;
            this.toolStripMenuItemMove.Name = "toolStripMenuItemMove";
            this.toolStripMenuItemMove.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemMove.ToolTipText = "Move";
            this.toolStripMenuItemMove.Click += new System.EventHandler(this.toolStripMenuItemMove_Click);
            // 
            // toolStripMenuItemExplore
            // 
            this.toolStripMenuItemExplore.AutoToolTip = true;
            this.toolStripMenuItemExplore.Image = global::RASPLOT.Properties.Resources.EXPLODE;
            this.toolStripMenuItemExplore.Name = "toolStripMenuItemExplore";
            this.toolStripMenuItemExplore.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemExplore.ToolTipText = "Explode";
            this.toolStripMenuItemExplore.Click += new System.EventHandler(this.toolStripMenuItemExplore_Click);
            // 
            // toolStripMenuItemTrim
            // 
            this.toolStripMenuItemTrim.AutoToolTip = true;
            this.toolStripMenuItemTrim.Image = global::RASPLOT.Properties.Resources.trim;
            this.toolStripMenuItemTrim.Name = "toolStripMenuItemTrim";
            this.toolStripMenuItemTrim.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemTrim.ToolTipText = "Trim";
            this.toolStripMenuItemTrim.Click += new System.EventHandler(this.toolStripMenuItemTrim_Click);
            // 
            // toolStripMenuItemRotate
            // 
            this.toolStripMenuItemRotate.AutoToolTip = true;
            this.toolStripMenuItemRotate.Image = global::RASPLOT.Properties.Resources.Rotate;
            this.toolStripMenuItemRotate.Name = "toolStripMenuItemRotate";
            this.toolStripMenuItemRotate.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemRotate.ToolTipText = "Rotate";
            this.toolStripMenuItemRotate.Click += new System.EventHandler(this.toolStripMenuItemRotate_Click);
            // 
            // toolStripMenuItemSnapEnd
            // 
            this.toolStripMenuItemSnapEnd.AutoToolTip = true;
            this.toolStripMenuItemSnapEnd.Image = global::RASPLOT.Properties.Resources.SnapEnd;
            this.toolStripMenuItemSnapEnd.Name = "toolStripMenuItemSnapEnd";
            this.toolStripMenuItemSnapEnd.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemSnapEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuItemSnapEnd.ToolTipText = "Snap To End Point";
            this.toolStripMenuItemSnapEnd.Click += new System.EventHandler(this.toolStripMenuItemSnapEnd_Click);
            // 
            // toolStripMenuItemSnapCancel
            // 
            this.toolStripMenuItemSnapCancel.AutoToolTip = true;
            this.toolStripMenuItemSnapCancel.Image = global::RASPLOT.Properties.Resources.SnapCancel;
            this.toolStripMenuItemSnapCancel.Name = "toolStripMenuItemSnapCancel";
            this.toolStripMenuItemSnapCancel.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemSnapCancel.ToolTipText = "Snap Cancel";
            this.toolStripMenuItemSnapCancel.Click += new System.EventHandler(this.toolStripMenuItemSnapCancel_Click);
            // 
            // MnEdit
            // 
            this.MnEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem21,
            this.toolStripSeparator7,
            this.redrawToolStripMenuItem,
            this.toolStripMenuItem22,
            this.clipToolStripMenuItem,
            this.blocksToolStripMenuItem,
            this.toolStripSeparator2,
            this.editLineTypeScaleToolStripMenuItem,
            this.turnOffSnapToolStripMenuItem,
            this.toolStripSeparator1,
            this.reletterToolStripMenuItem});
            this.MnEdit.Name = "MnEdit";
            this.MnEdit.Size = new System.Drawing.Size(39, 20);
            this.MnEdit.Text = "Edit";
            this.MnEdit.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MnFile_DropDownItemClicked);
            this.MnEdit.Click += new System.EventHandler(this.MnEdit_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItem1.Text = "Undo";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItem21.Text = "Redo";
            this.toolStripMenuItem21.Click += new System.EventHandler(this.toolStripMenuItem21_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(169, 6);
            // 
            // redrawToolStripMenuItem
            // 
            this.redrawToolStripMenuItem.Name = "redrawToolStripMenuItem";
            this.redrawToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.redrawToolStripMenuItem.Text = "Redraw";
            // 
            // toolStripMenuItem22
            // 
            this.toolStripMenuItem22.Name = "toolStripMenuItem22";
            this.toolStripMenuItem22.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItem22.Text = "Regen";
            // 
            // clipToolStripMenuItem
            // 
            this.clipToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.cutToolStripMenuItem});
            this.clipToolStripMenuItem.Name = "clipToolStripMenuItem";
            this.clipToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.clipToolStripMenuItem.Text = "Clip";
            this.clipToolStripMenuItem.Visible = false;
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyToolStripMenuItem.Text = "Clicp Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.pasteToolStripMenuItem.Text = "Clicp Paste";
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.cutToolStripMenuItem.Text = "Clip Cut";
            // 
            // blocksToolStripMenuItem
            // 
            this.blocksToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editAttributeToolStripMenuItem,
            this.makeBlockToolStripMenuItem,
            this.insertBlockToolStripMenuItem});
            this.blocksToolStripMenuItem.Name = "blocksToolStripMenuItem";
            this.blocksToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.blocksToolStripMenuItem.Text = "Blocks";
            this.blocksToolStripMenuItem.Visible = false;
            this.blocksToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.blocksToolStripMenuItem_DropDownItemClicked);
            // 
            // editAttributeToolStripMenuItem
            // 
            this.editAttributeToolStripMenuItem.Name = "editAttributeToolStripMenuItem";
            this.editAttributeToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.editAttributeToolStripMenuItem.Text = "Edit Attribute";
            this.editAttributeToolStripMenuItem.Click += new System.EventHandler(this.editAttributeToolStripMenuItem_Click);
            // 
            // makeBlockToolStripMenuItem
            // 
            this.makeBlockToolStripMenuItem.Name = "makeBlockToolStripMenuItem";
            this.makeBlockToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.makeBlockToolStripMenuItem.Text = "Make Block";
            // 
            // insertBlockToolStripMenuItem
            // 
            this.insertBlockToolStripMenuItem.Name = "insertBlockToolStripMenuItem";
            this.insertBlockToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.insertBlockToolStripMenuItem.Text = "Insert Block";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(169, 6);
            // 
            // editLineTypeScaleToolStripMenuItem
            // 
            this.editLineTypeScaleToolStripMenuItem.Name = "editLineTypeScaleToolStripMenuItem";
            this.editLineTypeScaleToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.editLineTypeScaleToolStripMenuItem.Text = "Edit LineTypeScale";
            this.editLineTypeScaleToolStripMenuItem.Click += new System.EventHandler(this.editLineTypeScaleToolStripMenuItem_Click);
            // 
            // turnOffSnapToolStripMenuItem
            // 
            this.turnOffSnapToolStripMenuItem.Name = "turnOffSnapToolStripMenuItem";
            this.turnOffSnapToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.turnOffSnapToolStripMenuItem.Text = "Turn Off Snap";
            this.turnOffSnapToolStripMenuItem.Click += new System.EventHandler(this.turnOffSnapToolStripMenuItem_Click);
            // 
            // MnFile
            // 
            this.MnFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator11,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator12,
            this.printToolStripMenuItem,
            this.batchPrintToolStripMenuItem});
            this.MnFile.Name = "MnFile";
            this.MnFile.Size = new System.Drawing.Size(37, 20);
            this.MnFile.Text = "File";
            this.MnFile.Visible = false;
            this.MnFile.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MnFile_DropDownItemClicked);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(129, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.saveToolStripMenuItem.Text = "Save";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.saveAsToolStripMenuItem.Text = "SaveAs";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(129, 6);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // batchPrintToolStripMenuItem
            // 
            this.batchPrintToolStripMenuItem.Name = "batchPrintToolStripMenuItem";
            this.batchPrintToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.batchPrintToolStripMenuItem.Text = "Batch Print";
            // 
            // toolStripMenuItem23
            // 
            this.toolStripMenuItem23.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.layersToolStripMenuItem1,
            this.textStyleToolStripMenuItem1,
            this.pointStyleToolStripMenuItem});
            this.toolStripMenuItem23.Name = "toolStripMenuItem23";
            this.toolStripMenuItem23.Size = new System.Drawing.Size(57, 20);
            this.toolStripMenuItem23.Text = "Format";
            this.toolStripMenuItem23.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MnFile_DropDownItemClicked);
            // 
            // layersToolStripMenuItem1
            // 
            this.layersToolStripMenuItem1.Name = "layersToolStripMenuItem1";
            this.layersToolStripMenuItem1.Size = new System.Drawing.Size(130, 22);
            this.layersToolStripMenuItem1.Text = "Layers";
            this.layersToolStripMenuItem1.Click += new System.EventHandler(this.layersToolStripMenuItem1_Click);
            // 
            // textStyleToolStripMenuItem1
            // 
            this.textStyleToolStripMenuItem1.Name = "textStyleToolStripMenuItem1";
            this.textStyleToolStripMenuItem1.Size = new System.Drawing.Size(130, 22);
            this.textStyleToolStripMenuItem1.Text = "Text Style";
            this.textStyleToolStripMenuItem1.Click += new System.EventHandler(this.textStyleToolStripMenuItem1_Click);
            // 
            // pointStyleToolStripMenuItem
            // 
            this.pointStyleToolStripMenuItem.Name = "pointStyleToolStripMenuItem";
            this.pointStyleToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.pointStyleToolStripMenuItem.Text = "Point Style";
            this.pointStyleToolStripMenuItem.Click += new System.EventHandler(this.pointStyleToolStripMenuItem_Click_1);
            // 
            // MnModify
            // 
            this.MnModify.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rotateToolStripMenuItem,
            this.toolStripMenuItem14,
            this.toolStripMenuItem15,
            this.toolStripMenuItem16,
            this.toolStripMenuItem17,
            this.mirrorToolStripMenuItem,
            this.toolStripMenuItem18,
            this.offsetToolStripMenuItem,
            this.toolStripMenuItem19,
            this.toolStripMenuItem20,
            this.stretchToolStripMenuItem});
            this.MnModify.Name = "MnModify";
            this.MnModify.Size = new System.Drawing.Size(57, 20);
            this.MnModify.Text = "Modify";
            this.MnModify.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MnFile_DropDownItemClicked);
            // 
            // rotateToolStripMenuItem
            // 
            this.rotateToolStripMenuItem.Name = "rotateToolStripMenuItem";
            this.rotateToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.rotateToolStripMenuItem.Text = "Rotate";
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem14.Text = "Copy";
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem15.Text = "Erase";
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem16.Text = "Move";
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem17.Text = "Explode";
            // 
            // mirrorToolStripMenuItem
            // 
            this.mirrorToolStripMenuItem.Name = "mirrorToolStripMenuItem";
            this.mirrorToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.mirrorToolStripMenuItem.Text = "Mirror";
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem18.Text = "Break";
            // 
            // offsetToolStripMenuItem
            // 
            this.offsetToolStripMenuItem.Name = "offsetToolStripMenuItem";
            this.offsetToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.offsetToolStripMenuItem.Text = "Offset";
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem19.Text = "Trim";
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem20.Text = "Fillet";
            this.toolStripMenuItem20.Visible = false;
            // 
            // stretchToolStripMenuItem
            // 
            this.stretchToolStripMenuItem.Name = "stretchToolStripMenuItem";
            this.stretchToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.stretchToolStripMenuItem.Text = "Stretch";
            // 
            // MnDraw
            // 
            this.MnDraw.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.polylineToolStripMenuItem,
            this.textToolStripMenuItem,
            this.rectangleToolStripMenuItem});
            this.MnDraw.Name = "MnDraw";
            this.MnDraw.Size = new System.Drawing.Size(46, 20);
            this.MnDraw.Text = "Draw";
            this.MnDraw.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MnFile_DropDownItemClicked);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem2.Text = "Line";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem3.Text = "Point";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.arcToolStripMenuItem1,
            this.pointsArcToolStripMenuItem});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem4.Text = "Arcs";
            this.toolStripMenuItem4.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MnFile_DropDownItemClicked);
            // 
            // arcToolStripMenuItem1
            // 
            this.arcToolStripMenuItem1.Name = "arcToolStripMenuItem1";
            this.arcToolStripMenuItem1.Size = new System.Drawing.Size(137, 22);
            this.arcToolStripMenuItem1.Text = "Arc";
            // 
            // pointsArcToolStripMenuItem
            // 
            this.pointsArcToolStripMenuItem.Name = "pointsArcToolStripMenuItem";
            this.pointsArcToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.pointsArcToolStripMenuItem.Text = "3 Points Arc";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.centerRadiusCircleToolStripMenuItem,
            this.pointsCircleToolStripMenuItem,
            this.pointsCircleToolStripMenuItem1});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem5.Text = "Circles";
            this.toolStripMenuItem5.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MnFile_DropDownItemClicked);
            // 
            // centerRadiusCircleToolStripMenuItem
            // 
            this.centerRadiusCircleToolStripMenuItem.Name = "centerRadiusCircleToolStripMenuItem";
            this.centerRadiusCircleToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.centerRadiusCircleToolStripMenuItem.Text = "Center-Radius Circle";
            // 
            // pointsCircleToolStripMenuItem
            // 
            this.pointsCircleToolStripMenuItem.Name = "pointsCircleToolStripMenuItem";
            this.pointsCircleToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.pointsCircleToolStripMenuItem.Text = "3 Points Circle";
            // 
            // pointsCircleToolStripMenuItem1
            // 
            this.pointsCircleToolStripMenuItem1.Name = "pointsCircleToolStripMenuItem1";
            this.pointsCircleToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.pointsCircleToolStripMenuItem1.Text = "2 Points Circle";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem6.Text = "Ellipse";
            // 
            // polylineToolStripMenuItem
            // 
            this.polylineToolStripMenuItem.Name = "polylineToolStripMenuItem";
            this.polylineToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.polylineToolStripMenuItem.Text = "Polyline";
            // 
            // textToolStripMenuItem
            // 
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.textToolStripMenuItem.Text = "Text";
            // 
            // rectangleToolStripMenuItem
            // 
            this.rectangleToolStripMenuItem.Name = "rectangleToolStripMenuItem";
            this.rectangleToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.rectangleToolStripMenuItem.Text = "Rectangle";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Visible = false;
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
            // 
            // reletterToolStripMenuItem
            // 
            this.reletterToolStripMenuItem.Name = "reletterToolStripMenuItem";
            this.reletterToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.reletterToolStripMenuItem.Text = "Re-Lettering";
            // 
            // FormCadEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1219, 697);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.HelpButton = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormCadEditor";
            this.Text = "DXF Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCadEditor_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCadEditor_FormClosed);
            this.Load += new System.EventHandler(this.FormCadEditor_Load);
            this.panel1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private vdControls.vdFramedControl vdFramedControl1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoomWindow;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpen;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPrint;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPDF;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExtent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoomOut;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoomPrevious;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoomPan;
        private System.Windows.Forms.ToolStripMenuItem MnFile;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batchPrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MnEdit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem redrawToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripMenuItem MnDraw;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem arcToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pointsArcToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem centerRadiusCircleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsCircleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsCircleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem polylineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rectangleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MnModify;
        private System.Windows.Forms.ToolStripMenuItem rotateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem mirrorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem offsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripMenuItem stretchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clipToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blocksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editAttributeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem makeBlockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertBlockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUndo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReDo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDrawLine;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDrawPolyline;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDrawCircle;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemErase;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMove;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExplore;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTrim;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRotate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSnapEnd;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBackwater;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSnapCancel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPolyHatch;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoomIn;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private System.Windows.Forms.ToolStripMenuItem layersToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem textStyleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pointStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem editLineTypeScaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem turnOffSnapToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem reletterToolStripMenuItem;
    }
}
