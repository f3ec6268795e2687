/*
 * Hosts a VectorDraw framed control as a DXF editor and adds print, PDF, batch print, backwater
 * marker, poly hatch and panel re-lettering tools around it. OpenDXFFile is the hub: it loads the
 * drawing and parses the drawing title into scaleVal and panelPrintList, and the print and PDF
 * paths, the batch print form and the backwater marker sizes all read those two fields afterwards.
 * Toolbar buttons call the active document's CommandAction or UndoHistory directly, while items of
 * the Edit, Format, Modify and Draw menus funnel into MnFile_DropDownItemClicked, which closes the
 * menus and passes the item's text to ExecuteCommand. On load the form spaces the toolbar,
 * replaces the control's built-in commands with a command file and opens the path given to the
 * constructor; on close it ends the running action, offers to save and disposes the control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using System.Drawing;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Utilities;
using System.Drawing.Printing;
using TheCodeKing.ActiveButtons.Controls;
using vdControls;

namespace RASPLOT
{
    public partial class FormCadEditor : Form
    {
        /// <summary>
        /// Set only by the constructor and read only by FormCadEditor_Load; drawings opened later
        /// through the toolbar or the "open" command go straight to OpenDXFFile and leave this
        /// field unchanged.
        /// </summary>
        string currentDXFFile = "";
        /// <summary>
        /// -9999 means no scale was read. SetScale and BatchPrint test for a value above zero,
        /// while the text height test compares against -9999 itself.
        /// </summary>
        double scaleVal = -9999;
        /// <summary>
        /// Holds panels in title order and is rebuilt on every open.
        /// </summary>
        List<panelPrintInfoClass> panelPrintList = new List<panelPrintInfoClass>();

        /// <summary>
        /// The path is only stored here; nothing is read from disk until the Load event runs
        /// FormCadEditor_Load, after InitializeComponent has built the drawing control and the
        /// menus.
        /// </summary>
        public FormCadEditor(string dxfFile)
        {
            currentDXFFile = dxfFile;
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the menus and status bar are arranged and the command file is loaded
        /// before the drawing is opened at the end, so a file passed to the constructor opens into
        /// an editor that is already configured.
        /// </summary>
        private void FormCadEditor_Load(object sender, EventArgs e)
        {
            // The "?" title-bar button opens the same help page as the Help menu item, which the
            // designer hides, so this button is the visible route to help.
            AddButton("?", ButtonClick);

            // Each index counts the items already shifted by the earlier inserts. Adding, removing
            // or reordering a designer item therefore moves every separator that comes after it.
            menuStrip1.Items.Insert(1, new ToolStripSeparator());
            menuStrip1.Items.Insert(4, new ToolStripSeparator());
            menuStrip1.Items.Insert(6, new ToolStripSeparator());
            menuStrip1.Items.Insert(13, new ToolStripSeparator());
            menuStrip1.Items.Insert(16, new ToolStripSeparator());
            menuStrip1.Items.Insert(20, new ToolStripSeparator());
            menuStrip1.Items.Insert(23, new ToolStripSeparator());
            // With the designer's item order the eight separators land after Open, Save As, Print,
            // Zoom Out, Pan, Draw Line, Draw Circle and Rotate, which can be checked by counting
            // each insert against the list as the earlier inserts left it.
            menuStrip1.Items.Insert(32, new ToolStripSeparator());

            vdFramedControl1.BaseControl.ActiveDocument.ShowUCSAxis = false;

            // The framed control's built-in menu and commands are removed so the designer menus
            // and the command file below are the only command sources; the command line is enabled
            // first, and the file check that follows decides its final state.
            vdFramedControl1.UnLoadMenu();
            vdFramedControl1.UnLoadCommands();
            vdFramedControl1.CommandLine.Enabled = true;

            // The command file is loaded only when it exists; without it the command line stays
            // disabled.
            if (File.Exists(Program.sysCadCommandLine + "/Commands.txt"))
            {
                // LoadCommands takes the folder and the file name separately, while the existence
                // check joins them with "/", so both must point at the same Commands.txt under
                // Program.sysCadCommandLine.
                vdFramedControl1.CommandLine.LoadCommands(Program.sysCadCommandLine, "Commands.txt");
                vdFramedControl1.CommandLine.Enabled = true;
            }
            else
            {
                vdFramedControl1.CommandLine.Enabled = false;
            }

            // Snap, ortho, dynamic input and polar tracking start switched off in the status bar;
            // the toolbar snap buttons work on the document's osnapMode rather than on these
            // toggles.
            vdFramedControl1.SetStatusBarOption(vdFramedControl.StatusBarOptions.sbrSnap, false);
            vdFramedControl1.SetStatusBarOption(vdFramedControl.StatusBarOptions.sbrOrtho, false);
            vdFramedControl1.SetStatusBarOption(vdFramedControl.StatusBarOptions.sbrDynInput, false);
            vdFramedControl1.SetStatusBarOption(vdFramedControl.StatusBarOptions.sbrPolar, false);

            // An empty path opens the editor without a drawing.
            if (currentDXFFile != "")
            {
                OpenDXFFile(currentDXFFile);
            }

        }

        /// <summary>
        /// Removes the last title-bar button; nothing happens when there are none.
        /// </summary>
        private void removeButton()
        {
            // Both AddButton and this method reach the buttons through
            // ActiveMenu.GetInstance(this), so the button removed is the one AddButton appended
            // most recently.
            var activeMenu = ActiveMenu.GetInstance(this);
            if (activeMenu.Items.Count > 0)
            {
                activeMenu.Items.RemoveAt(activeMenu.Items.Count - 1);
            }
        }

        /// <summary>
        /// Appends a transparent text button to the form's ActiveMenu and attaches the handler to
        /// its Click; buttons are added in call order.
        /// </summary>
        private void AddButton(string text, EventHandler handler)
        {
            var activeMenu = ActiveMenu.GetInstance(this);
            var button = new ActiveButton();
            button.Text = text;
            button.BackColor = Color.Transparent;
            button.Click += handler;
            activeMenu.Items.Add(button);
        }

        private void ButtonClick(object sender, EventArgs e)
        {
            // Opens Program.sysHelpFile through FormOpenWebFile with the argument "48" and shows
            // it without blocking, so the editor stays usable while help is open;
            // helpToolStripMenuItem_Click runs the same two steps.
            FormOpenWebFile formOpenWebFile = new FormOpenWebFile(Program.sysHelpFile, "48");
            formOpenWebFile.Show();
        }

        /// <summary>
        /// Receives the menu whose direct child was clicked, for example Arcs when "3 Points Arc"
        /// is chosen, or Draw when "Line" is. That menu's dropdown is hidden first because a nested
        /// submenu such as Arcs is not on the top-level strip the loop walks; then every top-level
        /// dropdown is hidden and focus returns to the drawing control.
        /// </summary>
        private void closeDropDownItems(object sender)
        {
            ((ToolStripDropDownItem)sender).DropDown.Hide();
            // The loop covers the strip as it is after FormCadEditor_Load, inserted separators
            // included, and hides every top-level dropdown even when only one was open.
            for (int i = 0; i < this.menuStrip1.Items.Count; i++)
            {
                // The inserted separators are skipped by type name. Every other top-level item
                // must be a ToolStripDropDownItem, or the cast yields null.
                if (menuStrip1.Items[i].GetType().ToString() != "System.Windows.Forms.ToolStripSeparator")
                {
                    (menuStrip1.Items[i] as ToolStripDropDownItem).DropDown.Hide();
                }
            }
            this.vdFramedControl1.Focus();
        }

        private void toolStripMenuItemZoomWindow_Click(object sender, EventArgs e)
        {
            // Option "w" starts a window zoom in which the area is picked on the drawing; the
            // "window" command in ExecuteCommand sends the same option.
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("w", null, null);
        }

        private void toolStripMenuItemExtent_Click(object sender, EventArgs e)
        {
            // Full Extent uses zoom option "A", the same as the "all" command and the zoom after
            // each open, while the "extent" command in ExecuteCommand sends "E".
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("A", null, null);
        }

        /// <summary>
        /// The dialog's return value is not read: a cancelled dialog leaves FileName empty, and
        /// that empty string is what keeps OpenDXFFile from running. The "open" case of
        /// ExecuteCommand repeats these steps.
        /// </summary>
        private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "DXF File (*.dxf) | *.dxf";
            ofd.AutoUpgradeEnabled = false;
            ofd.ShowDialog();
            if (ofd.FileName != "")
            {
                OpenDXFFile(ofd.FileName);
            }

        }

        /// <summary>
        /// Writes the drawing back under the name it already has, with no dialog and no format
        /// argument; the "save" case in ExecuteCommand makes the same call after checking that the
        /// name is neither null nor blank.
        /// </summary>
        private void toolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            var doc = vdFramedControl1.BaseControl.ActiveDocument;
            doc.SaveAs(doc.FileName);
        }

        /// <summary>
        /// Toolbar route to the single-sheet print; the "print" case of ExecuteCommand calls the
        /// same method.
        /// </summary>
        private void toolStripMenuItemPrint_Click(object sender, EventArgs e)
        {
            PrintToPrinter();
        }

        /// <summary>
        /// Toolbar route to PDF output of the first panel; no command text in ExecuteCommand leads
        /// here.
        /// </summary>
        private void toolStripMenuItemPDF_Click(object sender, EventArgs e)
        {
            PrintToPDF();
        }

        private void toolStripMenuItemZoomOut_Click(object sender, EventArgs e)
        {
            // Option "S" scales the view by the factor given: 0.85 here and 1.15 for Zoom In. The
            // two are not reciprocals, since 1.15 × 0.85 = 0.9775, so one Zoom In followed by one
            // Zoom Out does not land exactly on the starting view.
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("S", 0.85, null);
        }

        private void toolStripMenuItemZoomPrevious_Click(object sender, EventArgs e)
        {
            // Option "p" returns to the previous view, the same option the "previous" command
            // sends.
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("p", null, null);
        }

        private void toolStripMenuItemZoomPan_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Pan();
        }

        private void layersToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The Format menu also sends the text "Layers" to ExecuteCommand, which has no case
            // for it, so this Click handler is what opens the layer control.
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.LayerControl();
        }

        private void textStyleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Like "Layers", the texts "Text Style" and "Point Style" match no ExecuteCommand
            // case, so these dialogs open only from their Click handlers; the text style dialog
            // edits the same STANDARD style that OpenDXFFile adjusts on each open.
            VectorDraw.Professional.Dialogs.frmTextStyle.Show(vdFramedControl1.BaseControl.ActiveDocument);
        }

        private void pointStyleToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            VectorDraw.Professional.Dialogs.frmPointStyleDialog.Show(vdFramedControl1.BaseControl.ActiveDocument);
        }

        private void vdFramedControl1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Maps a command text, compared in lower case, to a single CommandAction call, dialog or
        /// helper on the active document. A text with no case falls through and does nothing, which
        /// keeps submenu headers and items handled by their own Click events harmless when the
        /// shared dispatcher passes them in. The designer menus reach cases such as Undo, Redo,
        /// Redraw, Regen, Line, Point, the arc and circle variants, Ellipse, Polyline, Text,
        /// Rectangle and every Modify item.
        /// </summary>
        private void ExecuteCommand(string command)
        {
            switch (command.ToLower())
            {
                case "new":
                    vdFramedControl1.BaseControl.ActiveDocument.New();
                    break;

                case "open":
                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Filter = "DXF File (*.dxf) | *.dxf";
                    ofd.AutoUpgradeEnabled = false;
                    ofd.ShowDialog();
                    if (ofd.FileName != "")
                    {
                        OpenDXFFile(ofd.FileName);
                    }
                    break;
                case "save":
                    // A drawing that has never been saved has no name, so this case does nothing
                    // for it; "saveas" is the route that asks for a name.
                    if (vdFramedControl1.BaseControl.ActiveDocument.FileName != null
                         && vdFramedControl1.BaseControl.ActiveDocument.FileName.Trim() != "")
                    {
                        vdFramedControl1.BaseControl.ActiveDocument.SaveAs(vdFramedControl1.BaseControl.ActiveDocument.FileName);
                    }
                    break;
                case "saveas":
                    string FilterIndex = "";
                    // The document's own save dialog is used here rather than GetSaveFileNameDlg;
                    // a null name means it was cancelled and nothing is written.
                    string FileNameDlg = vdFramedControl1.BaseControl.ActiveDocument.GetSaveFileNameDlg(vdFramedControl1.BaseControl.ActiveDocument.FileName, out FilterIndex);
                    if (FileNameDlg != null)
                        vdFramedControl1.BaseControl.ActiveDocument.SaveAs(FileNameDlg);
                    break;
                case "print":
                    PrintToPrinter();
                    break;
                case "undo":
                    vdFramedControl1.BaseControl.ActiveDocument.UndoHistory.Undo();
                    break;
                case "redo":
                    vdFramedControl1.BaseControl.ActiveDocument.UndoHistory.Redo();
                    break;
                case "redraw":
                    vdFramedControl1.BaseControl.ActiveDocument.Redraw(false);
                    break;
                case "regen":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.RegenAll();
                    break;
                case "extent":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("E", null, null);
                    break;
                case "window":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("w", null, null);
                    break;
                case "all":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("A", null, null);
                    break;
                case "previous":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("p", null, null);
                    break;
                case "view":
                    // "view" aligns the UCS with the current view and "world" returns it to world
                    // coordinates, both through the UCS command with no further arguments.
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.UCS("VIEW", null, null);
                    break;
                case "world":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.UCS("WORLD", null, null);
                    break;
                case "clip copy":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdClipCopy(null);
                    break;
                case "clip paste":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdClipPaste(null);
                    break;
                case "clip cut":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdClipCut(null);
                    break;
                case "line":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdLine(null);
                    break;
                case "xline":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdXLine(null);
                    break;
                case "ray":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdRay(null);
                    break;
                case "point":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdPoint(null);
                    break;
                case "arc":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdArc(null, null, null, null);
                    break;
                case "3 points arc":
                    // "3p" selects the three-point variant here and in the "3 points circle" case,
                    // while "2p" selects the two-point circle.
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdArc("3p", null, null, null);
                    break;
                case "center-radius circle":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdCircle(null, null);
                    break;
                case "2 points circle":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdCircle("2p", null);
                    break;
                case "3 points circle":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdCircle("3p", null);
                    break;
                case "ellipse":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdEllipse(null, null, null);
                    break;
                case "polyline":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdPolyLine(null);
                    break;
                case "text":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdText(null, null, null);
                    break;
                case "rectangle":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdRect(null, null);
                    break;
                case "image":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdImage("", null);
                    break;

                case "add attribute":
                    vdAttribDef def = VectorDraw.Professional.Dialogs.frmAddAttribute.Show(vdFramedControl1.BaseControl.ActiveDocument);
                    vdFramedControl1.BaseControl.ActiveDocument.ActiveLayOut.Entities.AddItem(def);
                    vdFramedControl1.BaseControl.ActiveDocument.ActionDrawFigure(def);
                    break;
                case "vertical":
                    // 1.5707963267948 is about π/2 radians, which turns the rotated dimension
                    // vertical.
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdDim(VdConstDimType.dim_Rotated, null, null, 1.5707963267948);
                    break;
                case "horizontal":	
                    // Angle 0.0 keeps the rotated dimension horizontal; the aligned, angular,
                    // diameter and radial cases also pass 0.0.
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdDim(VdConstDimType.dim_Rotated, null, null, 0.0);
                    break;
                case "aligned":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdDim(VdConstDimType.dim_Aligned, null, null, 0.0);
                    break;
                case "angular":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdDim(VdConstDimType.dim_Angular3P, null, null, 0.0);
                    break;
                case "diameter":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdDim(VdConstDimType.dim_Diameter, null, null, 0.0);
                    break;
                case "radial":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdDim(VdConstDimType.dim_Radial, null, null, 0.0);
                    break;

                case "box":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdBox3d(null, null, null, null, null);
                    break;
                case "sphere":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdSphere(null, null, null, null);
                    break;
                case "cone":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdCone(null, null, null, null, null);
                    break;
                case "3dmesh":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Cmd3DMesh(null, null, null);
                    break;
                case "3dface":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Cmd3dFace(null);
                    break;
                case "bhatch":
                    // Hatching opens a dialog bound to the document's ActionControl instead of
                    // making a CommandAction call.
                    VectorDraw.Professional.Dialogs.frmGetHatchDialog.Show(null, vdFramedControl1.BaseControl.ActiveDocument, vdFramedControl1.BaseControl.ActiveDocument.ActionControl);
                    break;
                case "plinetomesh":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdPlineToMesh(null, null, null);
                    break;
                case "leader":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdLeader(null, null);
                    break;

                case "edit attribute":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.EditAttrib(null);
                    break;
                case "make block":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdMakeBlock(null, null, null);
                    break;
                case "insert block":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdInsertBlockDialog();
                    break;

                case "rotate":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdRotate(null, null, null);
                    break;
                case "copy":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdCopy(null, null, null);
                    break;
                case "erase":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdErase(null);
                    break;
                case "move":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdMove(null, null, null);
                    break;
                case "explode":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdExplode(null);
                    break;
                case "mirror":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdMirror(null, null, null, null);
                    break;
                case "break":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdBreak(null, null, null);
                    break;
                case "offset":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdOffset(null, null, null);
                    break;
                case "extend":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdExtend(null, null);
                    break;
                case "trim":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdTrim(null, null);
                    break;
                case "fillet":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdFillet(null, null);
                    break;
                case "stretch":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdStretch(null, null, null, null, null);
                    break;
                case "polar array":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdArrayPolar(null, null, null, null, null);
                    break;
                case "rectangular array":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdArrayRectangular(null, null, null, null, null);
                    break;
                //*********************************3D COMMAND**************************************************
                case "rotate 3d":
                    // Each 3D view case passes a fixed option string to View3D, and the matched
                    // text and the option differ, for example "top" sends "VTOP" and "ne" sends
                    // "VINE".
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VROT");
                    break;
                case "render":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("RENDER");
                    break;
                case "shade":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("SHADE");
                    break;
                case "shadeon":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("SHADEON");
                    break;
                case "hide":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("HIDE");
                    break;
                case "wire":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("WIRE");
                    break;
                case "wire 2d":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("WIRE2D");
                    break;
                case "top":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VTOP");
                    break;
                case "bottom":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VBOTTOM");
                    break;
                case "left":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VLEFT");
                    break;
                case "right":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VRIGHT");
                    break;
                case "front":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VFRONT");
                    break;
                case "back":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VBACK");
                    break;
                case "ne":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VINE");
                    break;
                case "nw":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VINW");
                    break;
                case "se":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VISE");
                    break;
                case "sw":
                    vdFramedControl1.BaseControl.ActiveDocument.CommandAction.View3D("VISW");
                    break;

                case "batch print":
                    // "batch print" is the lowercased text of the File menu's Batch Print item and
                    // runs the same BatchPrint as the toolbar's batch PDF button.
                    BatchPrint();
                    break;

                case "pen assignment1":
                    break;
            }
        }

        private void SetPenAssignment(vdPrint printer)
        {
        }

        /// <summary>
        /// panelNum is a zero-based index into panelPrintList, not the 1-based panelNum stored on
        /// each entry, and index 0 is the first panel that parsed. An empty list leaves the
        /// printer's window untouched, and an index past the end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetPrintPanel(vdPrint printer, int panelNum)
        {
            if (panelPrintList.Count > 0)
            {
                // With the sample title from OpenDXFFile, index 0 holds x1 73.19, y1 -5063.26, x2
                // -4977.96 and y2 -175.27, so the box built below spans x from -4977.96 to 73.19
                // and y from -5063.26 to -175.27.
                panelPrintInfoClass panelprint = panelPrintList[panelNum];

                Box printWindow = new Box();
                gPoint gp1 = new gPoint();
                gPoint gp2 = new gPoint();
                gPoint gp3 = new gPoint();
                gPoint gp4 = new gPoint();

                gp1.x = panelprint.x1;
                gp1.y = panelprint.y1;
                gp2.x = panelprint.x1;
                gp2.y = panelprint.y2;
                gp3.x = panelprint.x2;
                gp3.y = panelprint.y2;
                gp4.x = panelprint.x2;
                gp4.y = panelprint.y1;

                // All four corners are added, so the window covers the panel whatever the order of
                // x1/x2 and y1/y2. The sample title in OpenDXFFile stores an x1 larger than its
                // x2.
                printWindow.AddPoint(gp1);
                printWindow.AddPoint(gp2);
                printWindow.AddPoint(gp3);
                printWindow.AddPoint(gp4);

                printer.PrintWindow = printWindow;

            }
        }

        private void SetScale(vdPrint printer)
        {
            if (scaleVal > 0)
            {
                PrinterScale VdScale = new PrinterScale();
                // With scaleVal 240 the denominator is 240 / 304.8 ≈ 0.787. Only a positive scale
                // is applied; the -9999 sentinel keeps the printer's own scale.
                VdScale.Denumerator = scaleVal / 304.8;
                printer.PrintScale = VdScale;
            }
        }

        /// <summary>
        /// Prints one sheet through the library's preview dialog. Paper, orientation and
        /// black-and-white output are set first, then the panel window and scale parsed from the
        /// title, and only then is the drawing centred and the preview shown. With no parsed title,
        /// SetPrintPanel and SetScale change nothing and the printer keeps its own window and
        /// scale.
        /// </summary>
        private void PrintToPrinter()
        {
            PrintDocument printDoc = new PrintDocument();
            // PaperSize takes hundredths of an inch, so this is an 11 × 17 inch sheet. SelectPaper
            // below looks it up by the name "RASPLOT", so the two names must match.
            PaperSize paperSize = new PaperSize("RASPLOT", 1100, 1700);
            printDoc.DefaultPageSettings.PaperSize = paperSize;
            vdDocument doc = vdFramedControl1.BaseControl.ActiveDocument;

            vdPrint printer = new VectorDraw.Professional.vdObjects.vdPrint(doc.ActiveLayOut.Printer);

            // The custom paper is placed on printDoc before the printer reads its settings from
            // it, and SelectPaper then picks that paper by its name.
            printer.UpdatePropertiesFromPrinter(printDoc);
            printer.LandScape = true;
            printer.SelectPaper("RASPLOT");

            printer.OutInBlackWhite = true;
            SetPenAssignment(printer);

            // Single-sheet printing always uses the first parsed panel; the other panels are
            // reached only through batch printing.
            SetPrintPanel(printer, 0);
            SetScale(printer);
            // Only this path sets the document's SnapMode; PrintToPDF leaves it as it is.
            doc.SnapMode = true;

            printer.InitializePreviewFormProperties(false, false, true, false);
            // Centring comes after SetPrintPanel and SetScale, so it works with the window and
            // scale they set.
            printer.CenterDrawingToPaper();
            // The result of the preview is not checked here, unlike in PrintToPDF.
            printer.DialogPreview();
        }

        /// <summary>
        /// Same printer setup as PrintToPrinter, except that SnapMode is left alone and output goes
        /// to a PDF named after the drawing. Only exceptions raised by the preview are caught and
        /// reported; the setup steps before it are outside the try.
        /// </summary>
        private void PrintToPDF()
        {
            PrintDocument printDoc = new PrintDocument();
            PaperSize paperSize = new PaperSize("RASPLOT", 1100, 1700);
            printDoc.DefaultPageSettings.PaperSize = paperSize;

            vdDocument doc = vdFramedControl1.BaseControl.ActiveDocument;

            vdPrint printer = new VectorDraw.Professional.vdObjects.vdPrint(doc.ActiveLayOut.Printer);
            printer.UpdatePropertiesFromPrinter(printDoc);
            printer.LandScape = true;
            printer.SelectPaper("RASPLOT");

            printer.OutInBlackWhite = true;
            SetPenAssignment(printer);

            SetPrintPanel(printer, 0);
            SetScale(printer);

            // The drawing's name loses its extension and gains ".pdf", so a drawing named plan.dxf
            // gives plan.pdf.
            string pdfFile = vdGlobals.GetFileNameWithoutExtension(doc.FileName) + ".pdf";

            // PrinterName takes this file path in place of a device name.
            printer.PrinterName = pdfFile;

            printer.InitializePreviewFormProperties(false, false, true, false);
            printer.CenterDrawingToPaper();

            try
            {
                if (printer.DialogPreview())
                {
                    bool flag = File.Exists(printer.PrinterName);
                }
            }
            catch (Exception ex)
            {
                // Errors from the preview are shown under the label "PrintToPDF" and the method
                // then returns normally.
                Program.ShowErrorMessage(ex, "PrintToPDF");
            }

        }

        private void BatchPrint()
        {

            // Batch printing needs both a positive scale and at least one panel from the title.
            if (panelPrintList.Count > 0 && scaleVal > 0)
            {
                vdDocument doc = vdFramedControl1.BaseControl.ActiveDocument;
                // The batch form receives the document, the whole panel list, the scale and the
                // file name, and runs modally, so the editor is blocked until it closes.
                FormBatchPrint frmPrint = new FormBatchPrint(doc, panelPrintList, scaleVal,doc.FileName);
                frmPrint.ShowDialog();
            }
            else
            {
                Program.ShowMessage("Cannot find print scale and panel info from the DXF file.");
            }

        }

        /// <summary>
        /// Loads a DXF into the active document, then applies this form's conventions: scale and
        /// panels from the title, the STANDARD text style, the active pen, the grip colour, a zoom
        /// to the whole drawing and the property grid's category layout. A missing file returns
        /// silently, a file the library will not open shows a message, and any exception shows an
        /// error.
        /// </summary>
        private void OpenDXFFile(string dxfFile)
        {
            // This reset comes before the existence check. A missing or unopenable file therefore
            // never leaves the previous drawing's scale and panels in place for printing.
            panelPrintList = new List<panelPrintInfoClass>();
            scaleVal = -9999;

            if (File.Exists(dxfFile))
            {
                try
                {
                    vdDocument doc = vdFramedControl1.BaseControl.ActiveDocument;

                    // Open returning false is the only case that reaches the message in the else
                    // branch; exceptions go to the outer catch instead.
                    if (doc.Open(dxfFile))
                    {
                        //customer data is stored in the drawing title field using the format:
                        //'scale|panel1x1,panel1y1,panel1x2,panel1y2;panel panel2x1,panel2y1,panel2x2,panel2y2,...'
                        //'Example: "20|73.19,-5063.26,-4977.96,-175.27;73.19,-5063.26,-4977.96,-175.27"
                        //'The scale is feet/horizontal inch on paper.
                        //'Each panel has a Limit/PrintWin LL(x1,y1) and UR(x2,y2)
                        //'Separate panel sizes by a semi-colon , no trailing semi-colon
                        string title = vdFramedControl1.BaseControl.ActiveDocument.FileProperties.Title;
                        // An empty title skips parsing and keeps the sentinel scale and the empty
                        // list from the reset above, while the text style, pen and zoom steps
                        // below still run.
                        if (title != "")
                        {
                            // Split with StringSplitOptions.None keeps empty pieces, so a title of
                            // "|" alone gives two empty parts, and the empty scale text makes
                            // Convert.ToSingle throw into the outer catch. A title of "20|" gives
                            // scaleVal 240 and a single empty panel entry, which fails the
                            // four-value test and leaves the list empty.
                            string[] parts = title.Split(new string[] { "|" }, StringSplitOptions.None);
                            if (parts.Length == 2)
                            {
                                // The scale is the number before "|", multiplied by 12, so a title
                                // starting "20|" gives scaleVal 240. The title is read with a dot
                                // as the decimal point whatever the culture, and Convert.ToSingle
                                // narrows the value to float precision before the multiplication.
                                // Any title that does not split into exactly two parts leaves
                                // scaleVal at -9999 and the panel list empty.
                                this.scaleVal = Convert.ToSingle(parts[0], CultureInfo.InvariantCulture) * 12;
                                string[] panels = parts[1].Split(new string[] { ";" }, StringSplitOptions.None);
                                if (panels.Length > 0)
                                {
                                    for (int i = 0; i < panels.Length; i++)
                                    {
                                        // For the sample entry "73.19,-5063.26,-4977.96,-175.27"
                                        // the split gives four values that become x1, y1, x2 and
                                        // y2 in that order.
                                        string[] panelinfo = panels[i].Split(new string[] { "," }, StringSplitOptions.None);
                                        // An entry without exactly four comma-separated values is
                                        // skipped, but panelNum still comes from the entry's
                                        // position. If the second of three entries is malformed,
                                        // the list holds panelNum 1 and 3.
                                        if (panelinfo.Length == 4)
                                        {
                                            panelPrintInfoClass panelprint = new panelPrintInfoClass();

                                            panelprint.panelNum = i + 1;
                                            // A value that is not a number throws into the outer
                                            // catch. That skips the text style, pen and zoom setup
                                            // below, while scaleVal and any panels parsed before
                                            // it stay set.
                                            panelprint.x1 = Convert.ToDouble(panelinfo[0], CultureInfo.InvariantCulture);
                                            panelprint.y1 = Convert.ToDouble(panelinfo[1], CultureInfo.InvariantCulture);
                                            panelprint.x2 = Convert.ToDouble(panelinfo[2], CultureInfo.InvariantCulture);
                                            panelprint.y2 = Convert.ToDouble(panelinfo[3], CultureInfo.InvariantCulture);

                                            this.panelPrintList.Add(panelprint);
                                        }
                                    }
                                }
                            }
                        }

                        // -9999 here means Arial was not found in the document's font list.
                        int fontIndex = -9999;
                        // The search compares each TrueType font name with "Arial" exactly and
                        // stops at the first hit; only whether a match was found affects the style
                        // change below.
                        VectorDraw.Professional.vdCollections.StringArray ttfFonts = doc.GetTTFFonts();
                        for (int i = 0; i < ttfFonts.Count; i++)
                        {
                            if (ttfFonts[i] == "Arial")
                            {
                                fontIndex = i;
                                break;
                            }
                        }

                        float textHeight = 40;
                        if (scaleVal != -9999)
                        {
                            // Text height is a tenth of scaleVal / 12, so scaleVal 240 gives 2.0.
                            // Only the -9999 sentinel falls back to 40; any parsed scale is used
                            // as it is.
                            textHeight = (float)(scaleVal * 0.1 / 12.0);
                        }

                        // Text styles are searched by exact name, and only the first style called
                        // STANDARD is changed.
                        for (int i = 0; i < doc.TextStyles.Count; i++)
                        {
                            if (doc.TextStyles[i].Name == "STANDARD")
                            {
                                vdTextstyle oldStyle = doc.TextStyles[i];
                                // Arial is assigned only when the document lists it among its
                                // TrueType fonts; otherwise STANDARD keeps its font and only its
                                // height changes. Both name matches are case-sensitive.
                                if (fontIndex != -9999) oldStyle.FontFile = "Arial";
                                oldStyle.Height = textHeight;
                                // STANDARD becomes the active style, so text drawn after the open
                                // takes the height chosen above; a drawing without a style named
                                // exactly STANDARD keeps its current active style.
                                doc.ActiveTextStyle = oldStyle;
                                break;
                            }
                        }
                        // The active pen colour index, pen width and grip colour are set on every
                        // successful open, whatever the file itself stored for them.
                        doc.ActivePenColor.ColorIndex = 2;
                        doc.ActivePenWidth = 0;

                        doc.GlobalRenderProperties.GripColor = Color.Yellow;

                        // Option "A" shows the whole drawing, the same zoom as the Full Extent
                        // button.
                        vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("A", null, null);
                        try
                        {
                            // CollapseGroups has its own try here, so a failure while arranging
                            // the property grid never reaches the outer catch or shows an error
                            // after a successful load.
                            CollapseGroups(vdFramedControl1.vdGrid.Grid);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // The message names the path that failed to open; scaleVal and
                        // panelPrintList stay as the reset left them.
                        Program.ShowMessage("Error: open file(" + dxfFile + ")");
                    }

                }
                catch (Exception ex)
                {
                    // Exceptions from opening or parsing are shown under the label "openDXFFile",
                    // and the method returns without any further setup.
                    Program.ShowErrorMessage(ex, "openDXFFile");
                }
            }

        }

        /// <summary>
        /// Climbs from the grid's selected item through its parents to the root and expands the
        /// first category whose label equals groupName exactly; other categories, and a name that
        /// matches none, leave the grid as it was.
        /// </summary>
        private static void ExpandGroup(PropertyGrid propertyGrid, string groupName)
        {

            // A selected grid item is required; unlike CollapseGroups, this method has no catch.
            GridItem root = propertyGrid.SelectedGridItem;

            while (root.Parent != null) root = root.Parent;

            if (root != null)
            {
                // Loop through the grid items looking for the required category
                foreach (GridItem g in root.GridItems)
                {
                    // Only groups can be expanded / collapsed
                    if (g.GridItemType == GridItemType.Category && g.Label == groupName)
                    {
                        g.Expanded = true;
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Mirror of ExpandGroup: the same climb to the root and the same exact label match, but
        /// the matching category is collapsed.
        /// </summary>
        private static void CollapseGroup(PropertyGrid propertyGrid, string groupName)
        {

            // A selected grid item is required here as well, and nothing catches the exception.
            GridItem root = propertyGrid.SelectedGridItem;

            while (root.Parent != null) root = root.Parent;

            if (root != null)
            {
                // Loop through the grid items looking for the required category
                foreach (GridItem g in root.GridItems)
                {
                    // Only groups can be expanded / collapsed
                    if (g.GridItemType == GridItemType.Category && g.Label == groupName)
                    {
                        g.Expanded = false;
                        break;
                    }
                }

            }
        }


        private static void CollapseGroups(PropertyGrid propertyGrid)
        {
            try
            {
                // With no selected grid item the parent walk throws; this catch and the one in
                // OpenDXFFile both swallow it.
                GridItem root = propertyGrid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                if (root != null)
                {
                    // Loop through the grid items looking for the required category
                    foreach (GridItem g in root.GridItems)
                    {
                        // Only groups can be expanded / collapsed
                        if (g.GridItemType == GridItemType.Category)
                        {
                            // Equals compares exactly, so a category labelled "Grid" is collapsed
                            // while one labelled "grid" would be expanded.
                            string Label = g.Label;
                            // The listed categories are collapsed and every other category is
                            // expanded.
                            if (Label.Equals("Geometry") ||
                            Label.Equals("Globals") ||
                            Label.Equals("Units") ||
                            Label.Equals("View") ||
                            Label.Equals("Collections") ||
                            Label.Equals("Hatching") ||
                            Label.Equals("Grid") ||
                            Label.Equals("ActiveProperties")
                            )
                            {
                                g.Expanded = false;
                                continue;
                            }
                            g.Expanded = true;
                        }
                    }

                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Shared DropDownItemClicked handler for Edit, Format, Modify, Draw, Arcs, Circles and the
        /// hidden File menu; sender is the menu whose direct child was clicked, and that is the
        /// dropdown closeDropDownItems hides first. The clicked item's text is the only key, so
        /// renaming an item in the designer changes which ExecuteCommand case it reaches.
        /// </summary>
        private void MnFile_DropDownItemClicked(object sender,
                                                ToolStripItemClickedEventArgs e)
        {
            string cmdStr = e.ClickedItem.Text;
            // The texts of items that open a submenu are excluded, so clicking them keeps the
            // menus open. Arcs and Circles wire their own DropDownItemClicked to this handler, so
            // their children still arrive here.
            if (cmdStr != "Zoom" &&
                cmdStr != "UCS" &&
                cmdStr != "Clip Actions" &&
                cmdStr != "Circles" &&
                cmdStr != "Arcs" &&
                cmdStr != "3D Surfaces" &&
                cmdStr != "Utility" &&
                cmdStr != "Dimensions" &&
                cmdStr != "Array Entities" &&
                cmdStr != "Views"
               )
            {
                // Menus are closed and the drawing control is focused before the command runs, so
                // interactive commands take their input from the drawing rather than the menu.
                closeDropDownItems(sender);
                // ExecuteCommand lowercases the text. A label with no matching case, such as
                // "Re-Lettering", does nothing there and is handled below.
                this.ExecuteCommand(e.ClickedItem.Text);
            }

            // Renumbers panel labels on layer TEXT (any case). A label qualifies if it is a vdText
            // of at least three characters whose last character is an uppercase "P" and whose
            // remaining characters parse as an integer.
            if (cmdStr == "Re-Lettering")
            {
                // Re-lettering needs a drawing with a file name; with an empty name no prompt
                // appears.
                if (vdFramedControl1.BaseControl.ActiveDocument.FileName != "")
                {

                    string val = "";
                    // The box opens empty because val starts as an empty string, and Cancel ends
                    // the action without touching any label.
                    if (InputBox("RASPLOT", "Starting Panel Number:", ref val) == DialogResult.OK)
                    {
                        // An entry that is empty, not a whole number or outside −32768..32767
                        // changes no label.
                        short startPanel;
                        if (short.TryParse(val, out startPanel))
                        {
                            vdDocument doc = vdFramedControl1.BaseControl.ActiveDocument;
                            if (doc.ActionLayout.Entities.Count > 0)
                            {
                                vdFigure fig = null;
                                int IdCount = 0;
                                for (int i = 0; i < doc.ActionLayout.Entities.Count; i++)
                                {
                                    fig = doc.ActionLayout.Entities[i];
                                    if (fig.Layer.Name.ToUpper() == "TEXT")
                                    {
                                        // The cast yields null for any other entity type on the
                                        // layer, and those entities are skipped.
                                        vdText vdtext = fig as vdText;
                                        if (vdtext != null && vdtext.TextString.Length >= 3)
                                        {
                                            // The last character is split from the rest: "12P"
                                            // gives "12" and "P", while "A1P" fails the number
                                            // test. int.TryParse also accepts a leading sign or
                                            // surrounding spaces, so " 7P" and "-1P" qualify too.
                                            // The old number only proves the label is numeric; the
                                            // new one depends solely on the start value and the
                                            // label's position.
                                            string t1 = vdtext.TextString.Substring(0, vdtext.TextString.Length - 1);
                                            string t2 = vdtext.TextString.Substring(vdtext.TextString.Length - 1, 1);

                                            int n1 = 0;
                                            if (int.TryParse(t1, out n1))
                                            {
                                                if (t2 == "P")
                                                {
                                                    // Matches are numbered in entity order from the
                                                    // entered start and zero-padded below 10, so start 8
                                                    // turns three labels into "08P", "09P" and "10P".
                                                    IdCount += 1;
                                                    int val2 = startPanel + (IdCount - 1);
                                                    string relett = "";
                                                    if (val2 < 10)
                                                    {
                                                        relett = "0" + val2.ToString().Trim() + "P";
                                                    }
                                                    else
                                                    {
                                                        relett = val2.ToString().Trim() + "P";
                                                    }

                                                    vdtext.TextString = relett;
                                                    fig = vdtext;
                                                    // Invalidate marks each changed text for redraw,
                                                    // while the model update and the full redraw happen
                                                    // once after the loop.
                                                    fig.Invalidate();
                                                }
                                            }
                                        }
                                    }
                                }

                                // The model is updated and redrawn only when at least one label
                                // changed.
                                if (IdCount > 0)
                                {
                                    doc.Model.Entities.Update();
                                    doc.Redraw(true);
                                }

                            }

                        }
                    }
                }
            }
        }



        /// <summary>
        /// Builds a small modal prompt in code: a label, a text box preset with value, and OK and
        /// Cancel buttons registered as the form's accept and cancel buttons, so Enter confirms and
        /// Escape cancels. The returned DialogResult is that of the button used, or Cancel if the
        /// window is closed.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            // Controls get fixed pixel positions; the text box and both buttons are anchored to
            // the right so they follow the width change made after they are added.
            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // The client area is sized before the controls are added and resized after, so the
            // anchored controls move with the change: if the label ends at x 150, the width
            // becomes 300 and the buttons shift 96 pixels left while the text box narrows by the
            // same amount.
            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The dialog widens to fit a long prompt but never goes below 300 pixels.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // value is written back even on Cancel, so callers must check the result before using
            // it.
            value = textBox.Text;
            // The text is read before Dispose, which releases the form together with its controls.
            form.Dispose();
            return dialogResult;
        }

        private void MnFile_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs after the window has closed, so the save prompt offers only Yes and No and the
        /// close can no longer be stopped; a failed save shows a message and the control is
        /// disposed all the same.
        /// </summary>
        private void FormCadEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            vdDocument doc = vdFramedControl1.BaseControl.ActiveDocument;
            if (doc.IsModified == true)
            {
                DialogResult result1 = MessageBox.Show("Save changes in Drawing ?", "RASPLOT", MessageBoxButtons.YesNo);
                if (result1 == DialogResult.Yes)
                {
                    if (doc.SaveAs(doc.FileName) == false)
                    {
                        Program.ShowMessage("Error saving \n" + doc.FileName);
                    }
                }
            }
            // The control is disposed last because the save above still uses the document it
            // holds.
            vdFramedControl1.Dispose();
        }

        private void FormCadEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // FormClosing runs before FormClosed, so the active action ends before the save prompt
            // appears.
            vdFramedControl1.BaseControl.ActiveDocument.ActionRemoveAll(false);
        }

        /// <summary>
        /// The File menu's shared dispatcher already acts on the text "Open", so this Click handler
        /// has nothing to add.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// As with Open, the text "Print" is handled by the dispatcher, which calls PrintToPrinter.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the pen assignment dialog, owned by this form, for a vdPrint made from the active
        /// layout's printer with the same preview properties the print paths set.
        /// </summary>
        private void penAssignmentToolStripMenuItem_Click(object sender, EventArgs e)
        {

            VectorDraw.Professional.vdObjects.vdPrint prn = new VectorDraw.Professional.vdObjects.vdPrint(vdFramedControl1.BaseControl.ActiveDocument.ActiveLayOut.Printer);
            prn.InitializePreviewFormProperties(false, false, true, false);
            VectorDraw.Professional.Dialogs.frmPenAsigment.Show(prn, this);

        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The toolbar's edit and draw buttons call the same UndoHistory and CommandAction members
        /// as the matching ExecuteCommand cases, but without the text dispatch or
        /// closeDropDownItems.
        /// </summary>
        private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.UndoHistory.Undo();
        }

        private void toolStripMenuItemReDo_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.UndoHistory.Redo();
        }

        private void toolStripMenuItemDrawLine_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdLine(null);
        }

        private void toolStripMenuItemDrawPolyline_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdPolyLine(null);
        }

        private void toolStripMenuItemDrawCircle_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdCircle(null, null);
        }

        private void toolStripMenuItemErase_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdErase(null);
        }

        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdCopy(null, null, null);
        }

        private void toolStripMenuItemRotate_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdRotate(null, null, null);
        }

        private void toolStripMenuItemTrim_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdTrim(null, null);
        }

        private void toolStripMenuItemExplore_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdExplode(null);
        }

        private void toolStripMenuItemSnapEnd_Click(object sender, EventArgs e)
        {
            // Object snap is set to endpoints alone, replacing whatever mode was active; Snap
            // Cancel and Turn Off Snap both clear it with VDA_NULL.
            vdFramedControl1.BaseControl.ActiveDocument.osnapMode = OsnapMode.END;
        }

        private void toolStripMenuItemBackwater_Click(object sender, EventArgs e)
        {
            // A drawing with a file name is required. An empty text or a missing pick produces no
            // marker.
            if (vdFramedControl1.BaseControl.ActiveDocument.FileName != "")
            {
                // Prompt.ShowDialog receives an empty first argument and the caption "Input
                // Backwater Text"; its reply becomes the marker text unchanged.
                string bkText = Prompt.ShowDialog("", "Input Backwater Text");
                if (bkText != "")
                {
                    // The first pick becomes the marker's start; the second is asked for as a
                    // reference line from it, and CreateBackwater uses only its x coordinate.
                    // Either pick that does not come back as a gPoint stops the action.
                    gPoint pt1 = vdFramedControl1.BaseControl.ActiveDocument.ActionUtility.getUserPoint() as gPoint;
                    gPoint pt2 = vdFramedControl1.BaseControl.ActiveDocument.ActionUtility.getUserRefPointLine(pt1) as gPoint;
                    if (pt1 != null && pt2 != null)
                    {
                        this.CreateBackwater(pt1, pt2, bkText);
                    }
                }
            }

        }

        /// <summary>
        /// Draws a horizontal red line with a filled arrowhead and an end tick at each end and
        /// centered text, all on the layer "BACKWATERBLOCK". Every size derives from
        /// scaleVal, or from 4800 when the drawing has no scale.
        /// </summary>
        private bool CreateBackwater(gPoint pt1, gPoint pt2, string backwaterText)
        {
            // Entities added before an exception stay in the model. The catch only returns false,
            // and the menu handler ignores the result.
            try
            {
                vdDocument doc = vdFramedControl1.BaseControl.ActiveDocument;
                gPoint sPoint = pt1;
                gPoint ePoint = new gPoint();
                ePoint.x = pt2.x;
                // The end point takes pt2's x but pt1's y, so the marker is always horizontal
                // whatever the second pick.
                ePoint.y = pt1.y;

                vdLine line1 = new vdLine();
                line1.StartPoint = sPoint;
                line1.EndPoint = ePoint;

                // Marker sizes follow the scale: scaleVal 240 gives an arrowhead length of 3.0 and
                // a half-width of 1.0. A drawing without a scale takes 4800, the size at which
                // OpenDXFFile's fallback text height of 40 is drawn.
                double markerScale = scaleVal > 0 ? scaleVal : 4800;
                float backLength = (float)(markerScale * 0.15 / 12);
                float backWidth = (float)(markerScale * 0.05 / 12);
                // The heads point outward whichever side of pt1 the second pick lies.
                if (ePoint.x < sPoint.x) backLength = -backLength;

                // With scaleVal 240, pt1 at (0, 0) and pt2 at (100, 30): ePoint is (100, 0), the
                // start head is the triangle (0, 0), (3, 1), (3, −1), the end head is (100, 0),
                // (97, 1), (97, −1), the ticks run from y 3 to −3 at x 0 and x 100, and the text
                // sits at (50, 1.2).
                gPoint[] prevgpoints = new gPoint[3];
                prevgpoints[0] = sPoint;
                prevgpoints[1] = new gPoint();
                // The heads are offset from each end towards the other end, so they lie along the
                // line.
                prevgpoints[1].x = sPoint.x + backLength;
                prevgpoints[1].y = sPoint.y + backWidth;
                prevgpoints[2] = new gPoint();
                prevgpoints[2].x = sPoint.x + backLength;
                prevgpoints[2].y = sPoint.y - backWidth;

                gPoint[] gpoints = new gPoint[3];
                gpoints[0] = ePoint;
                gpoints[1] = new gPoint();
                gpoints[1].x = ePoint.x - backLength;
                gpoints[1].y = ePoint.y + backWidth;
                gpoints[2] = new gPoint();
                gpoints[2].x = ePoint.x - backLength;
                gpoints[2].y = ePoint.y - backWidth;


                // backWidth is reused as the half-height of the end ticks: scaleVal 240 gives 3.0,
                // so each tick spans 6.0. The arrowhead points above were already built with the
                // smaller width.
                backWidth = (float)(markerScale * 0.15 / 12);

                gPoint[] prevendsegmts = new gPoint[2];
                prevendsegmts[0] = new gPoint();
                prevendsegmts[0].x = sPoint.x;
                prevendsegmts[0].y = sPoint.y + backWidth;
                prevendsegmts[1] = new gPoint();
                prevendsegmts[1].x = sPoint.x;
                prevendsegmts[1].y = sPoint.y - backWidth;

                gPoint[] endsegmts = new gPoint[2];
                endsegmts[0] = new gPoint();
                endsegmts[0].x = ePoint.x;
                endsegmts[0].y = ePoint.y + backWidth;
                endsegmts[1] = new gPoint();
                endsegmts[1].x = ePoint.x;
                endsegmts[1].y = ePoint.y - backWidth;

                // The marker goes on its own layer, added when the drawing has none yet.
                var backwaterLayer = doc.Layers.FindName("BACKWATERBLOCK") ?? doc.Layers.Add("BACKWATERBLOCK");

                // SetUnRegisterDocument and setDocumentDefaults come before the explicit settings,
                // so the layer, red pen and width set below take precedence over those defaults.
                vdLine line2 = new vdLine();
                line2.SetUnRegisterDocument(doc);
                line2.setDocumentDefaults();
                line2.StartPoint = sPoint;
                line2.EndPoint = ePoint;
                line2.Layer = backwaterLayer;
                line2.PenColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                line2.PenWidth = 5;
                // The entities go into the model's entity list, so the marker lands in model space
                // whatever layout is active.
                doc.Model.Entities.AddItem(line2);

                vdLine line3 = new vdLine();
                line3.SetUnRegisterDocument(doc);
                line3.setDocumentDefaults();
                line3.StartPoint = prevendsegmts[0];
                line3.EndPoint = prevendsegmts[1];
                line3.Layer = backwaterLayer;
                line3.PenColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                line3.PenWidth = 5;
                doc.Model.Entities.AddItem(line3);

                vdLine line4 = new vdLine();
                line4.SetUnRegisterDocument(doc);
                line4.setDocumentDefaults();
                line4.StartPoint = endsegmts[0];
                line4.EndPoint = endsegmts[1];
                line4.Layer = backwaterLayer;
                line4.PenColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                line4.PenWidth = 5;
                doc.Model.Entities.AddItem(line4);

                vdPolyline poly1 = new vdPolyline();
                poly1.SetUnRegisterDocument(doc);
                poly1.setDocumentDefaults();
                poly1.VertexList.Add(prevgpoints[0]);
                poly1.VertexList.Add(prevgpoints[1]);
                poly1.VertexList.Add(prevgpoints[2]);
                // FlagClosed joins the last vertex back to the tip, and the solid red fill and pen
                // make each head a filled red triangle.
                poly1.Flag = VdConstPlineFlag.FlagClosed;
                poly1.Layer = backwaterLayer;
                poly1.HatchProperties = new vdHatchProperties();
                poly1.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
                poly1.HatchProperties.FillColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                poly1.HatchProperties.FillBkColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                poly1.PenColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                doc.Model.Entities.AddItem(poly1);

                vdPolyline poly2 = new vdPolyline();
                poly2.SetUnRegisterDocument(doc);
                poly2.setDocumentDefaults();
                poly2.VertexList.Add(gpoints[0]);
                poly2.VertexList.Add(gpoints[1]);
                poly2.VertexList.Add(gpoints[2]);
                poly2.Flag = VdConstPlineFlag.FlagClosed;
                poly2.Layer = backwaterLayer;
                poly2.HatchProperties = new vdHatchProperties();
                poly2.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
                poly2.HatchProperties.FillColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                poly2.HatchProperties.FillBkColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                poly2.PenColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                doc.Model.Entities.AddItem(poly2);

                // scaleVal 240 gives a text height of 2.4.
                float textSize = (float)(markerScale * 0.12 / 12);
                gPoint textPoint = new gPoint();
                textPoint.x = sPoint.x + (ePoint.x - sPoint.x) / 2;
                // Text is centered on the midpoint with base justification, so its baseline sits
                // half a text height above the line. With a height of 2.4 the gap is 1.2.
                textPoint.y = sPoint.y + textSize / 2;

                vdText text1 = new vdText();
                text1.SetUnRegisterDocument(doc);
                text1.setDocumentDefaults();
                text1.InsertionPoint = textPoint;
                text1.TextString = backwaterText;
                text1.Height = textSize;
                text1.Layer = backwaterLayer;
                text1.HorJustify = VdConstHorJust.hjCenter;
                text1.VerJustify = VdConstVerJust.vjBase;
                text1.Style.FontFile = "Arial";
                doc.Model.Entities.AddItem(text1);



                // One redraw after all six entities are added shows the whole marker at once.
                doc.Redraw(true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void toolStripMenuItemSnapCancel_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.osnapMode = OsnapMode.VDA_NULL;
        }

        private void toolStripMenuItemMove_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.CmdMove(null, null, null);
        }

        /// <summary>
        /// Lets the user draw a polyline, then turns it into a closed hatched polyline on layer
        /// POLYHATCH: a new polyline takes the outline's vertices, an ANSI31 pattern at angle 0 and
        /// scale 4, red hatch lines on a white background and a pen width of 0.1, and goes into the
        /// model while the drawn outline is removed from the active layout.
        /// </summary>
        private void toolStripMenuItemPolyHatch_Click(object sender, EventArgs e)
        {
            vdDocument doc = vdFramedControl1.BaseControl.ActiveDocument;

            try
            {
                // A false result from CmdPolyLine skips everything, so nothing is added or
                // removed.
                if (doc.CommandAction.CmdPolyLine(null))
                {
                    // The drawn polyline is taken as the last entity of the active layout. If that
                    // entity is not a vdPolyline, the resulting null dereference ends in the empty
                    // catch.
                    vdPolyline poly1 = doc.ActiveLayOut.Entities.Last as vdPolyline;
                    // Three vertices are the fewest that can enclose an area for the hatch.
                    if (poly1.VertexList.Count >= 3)
                    {
                        vdPolyline poly2 = new vdPolyline();
                        poly2.SetUnRegisterDocument(doc);
                        poly2.setDocumentDefaults();
                        poly2.VertexList = poly1.VertexList;
                        poly2.Flag = VdConstPlineFlag.FlagClosed;
                        // The layer is looked up by name and created the first time it is needed,
                        // so repeated hatches share one POLYHATCH layer.
                        poly2.Layer = doc.Layers.FindName("POLYHATCH") ?? doc.Layers.Add("POLYHATCH");
                        poly2.PenWidth = 0.1;

                        poly2.HatchProperties = new vdHatchProperties();
                        poly2.HatchProperties.FillMode = VdConstFill.VdFillModeHatch;
                        poly2.HatchProperties.FillColor.FromRGB(Color.Red.R, Color.Red.G, Color.Red.B);
                        poly2.HatchProperties.FillBkColor.FromRGB(Color.White.R, Color.White.G, Color.White.B);
                        // The pattern is looked up by name in the document's own hatch pattern
                        // list.
                        poly2.HatchProperties.HatchPattern = doc.HatchPatterns.FindName("ANSI31");
                        poly2.HatchProperties.HatchAngle = 0;
                        poly2.HatchProperties.HatchScale = 4;
                        doc.Model.Entities.AddItem(poly2);
                    }
                    // The drawn outline is removed whether or not a hatch was made, so fewer than
                    // three vertices leaves nothing behind.
                    doc.ActiveLayOut.Entities.RemoveItem(poly1);
                    // The redraw runs after both the add and the removal, so the outline
                    // disappears and the hatch appears in the same refresh.
                    doc.Redraw(false);
                }
            }
            catch
            {
            }

        }

        private void toolStripMenuItemZoomIn_Click(object sender, EventArgs e)
        {
            vdFramedControl1.BaseControl.ActiveDocument.CommandAction.Zoom("S", 1.15, null);
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void toolStripMenuItem21_Click(object sender, EventArgs e)
        {

        }

        private void editAttributeToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void MnEdit_Click(object sender, EventArgs e)
        {

        }

        private void blocksToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            // Toolbar "Batch save as PDF" button; it shares BatchPrint with the "batch print"
            // command, including the message shown when the title gave no scale or no panel.
            BatchPrint();
        }

        private void saveAsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // format starts as "DXF2013" and is overwritten with the version of the filter the
            // user picks; a cancelled dialog returns null and nothing is saved. The chosen path
            // and version then go to SaveAs, whose second argument is passed as null.
            string format = "DXF2013";
            vdFramedControl1.BaseControl.ActiveDocument.FileName = vdFramedControl1.BaseControl.ActiveDocument.FileName;
            string filename = GetSaveFileNameDlg(ref format);
            if (filename == null)
                return;
            vdFramedControl1.BaseControl.ActiveDocument.SaveAs(filename, null, format);
        }



        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormOpenWebFile formOpenWebFile = new FormOpenWebFile(Program.sysHelpFile, "48");
            formOpenWebFile.Show();
        }

        private void saveAsToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Same steps as saveAsToolStripMenuItem1_Click: a "DXF2013" default, the custom
            // dialog, and a save only when a name comes back.
            string format = "DXF2013";
            vdFramedControl1.BaseControl.ActiveDocument.FileName = vdFramedControl1.BaseControl.ActiveDocument.FileName;
            string filename = GetSaveFileNameDlg(ref format);
            if (filename == null)
                return;
            vdFramedControl1.BaseControl.ActiveDocument.SaveAs(filename, null, format);
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each entry is a description and a pattern joined by "|", and all five use *.dxf, so only
        /// the chosen filter index tells the versions apart.
        /// </summary>
        private string GetSaveDlgFilterFormats()
        {
            string openDlgFilter = "";
            openDlgFilter = openDlgFilter + "DXF 2013 (*.dxf)|*.dxf" + "|";
            openDlgFilter = openDlgFilter + "DXF 2010 (*.dxf)|*.dxf" + "|";
            openDlgFilter = openDlgFilter + "DXF 2004 (*.dxf)|*.dxf" + "|";
            openDlgFilter = openDlgFilter + "DXF 2000 (*.dxf)|*.dxf" + "|";
            openDlgFilter = openDlgFilter + "DXF 12 (*.dxf)|*.dxf" + "|";
            openDlgFilter = openDlgFilter + "|";
            return openDlgFilter;
        }

        /// <summary>
        /// Shows a save dialog preset with the drawing's folder and name and returns the chosen
        /// path, or null on cancel. On OK it also writes the DXF version matching the chosen filter
        /// into version, which the save-as handlers pass on to SaveAs.
        /// </summary>
        public string GetSaveFileNameDlg(ref string version)
        {
            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            SaveFileDialog.Filter = GetSaveDlgFilterFormats();
            // An empty version falls back to the document's own version, uppercased.
            if (version == "")
                version = vdFramedControl1.BaseControl.ActiveDocument.Version.ToUpper();
            string fullFileName = vdFramedControl1.BaseControl.ActiveDocument.FileName;
            // A drawing that was never saved is offered the name "VectorDraw".
            if (fullFileName == "")
                fullFileName = "VectorDraw";
            if (fullFileName != null && fullFileName != "")
            {
                // The suggested name has no extension, so a drawing at plan.dxf is offered as
                // plan, and the dialog opens in that drawing's folder.
                SaveFileDialog.FileName = vdGlobals.GetFileNameWithoutExtension(fullFileName);
                SaveFileDialog.InitialDirectory = vdGlobals.GetDirectoryName(fullFileName);
            }
            SaveFileDialog.RestoreDirectory = true;

            DialogResult dlgResult = SaveFileDialog.ShowDialog(this);
            // DoEvents processes pending window messages, such as repaints left by the closed
            // dialog, before the caller starts saving.
            System.Windows.Forms.Application.DoEvents();
            if (dlgResult != DialogResult.OK)
                return null;

            // FilterIndex is 1-based and follows the entry order in GetSaveDlgFilterFormats, so
            // reordering one requires reordering the other. Any other index leaves version as it
            // was passed in.
            switch (SaveFileDialog.FilterIndex)
            {
                case 1:
                    version = "DXF2013";
                    break;
                case 2:
                    version = "DXF2010";
                    break;
                // Choosing the third entry, "DXF 2004 (*.dxf)", gives "DXF2004".
                case 3:
                    version = "DXF2004";
                    break;
                case 4:
                    version = "DXF2000";
                    break;
                case 5:
                    version = "DXF12";
                    break;
            }
            return SaveFileDialog.FileName;
        }

        /// <summary>
        /// The line type scale form gets the active document and runs modally; with no file name
        /// the menu item does nothing.
        /// </summary>
        private void editLineTypeScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vdFramedControl1.BaseControl.ActiveDocument.FileName != "")
            {
                FormSetLineTypeScale setLineTypeScale = new FormSetLineTypeScale(vdFramedControl1.BaseControl.ActiveDocument);
                setLineTypeScale.ShowDialog();
            }
        }

        private void turnOffSnapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same effect as the Snap Cancel toolbar button: osnapMode is cleared with VDA_NULL.
            vdFramedControl1.BaseControl.ActiveDocument.osnapMode = OsnapMode.VDA_NULL;
        }
    }
}
