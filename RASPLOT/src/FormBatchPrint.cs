/*
 * Writes a PDF for each panel the user leaves checked. The constructor keeps the document, the
 * panel boxes, the scale and the file name, and it lists one checked item for each panel in panel
 * order, so item i always matches panels[i]. Each click builds a new print setup for every checked
 * panel and sends it to that panel's file. The dialog then reports how many files were written; an
 * exception stops the loop and goes to Program.ShowErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Utilities;

namespace RASPLOT
{
    /// <summary>
    /// DXF Editor, "Batch save as PDF": writes one PDF for each checked panel, named after the
    /// drawing with "_" and the panel number (e.g. profile_2.pdf beside profile.dxf). Each page is
    /// set up as FormCadEditor's PrintToPDF sets it: 11 x 17 landscape, black and white, the
    /// panel's box as print window and the drawing's scale.
    /// </summary>
    public class FormBatchPrint : Form
    {
        private vdDocument doc;
        private List<panelPrintInfoClass> panels;
        private double scaleVal;
        private string fileName;

        private Label label1;
        private CheckedListBox checkedListBoxPanels;
        private Label labelFile;
        private Button buttonPrint;
        private Button buttonClose;
        private Label labelStatus;

        public FormBatchPrint(vdDocument doc, List<panelPrintInfoClass> panels, double scaleVal, string fileName)
        {
            this.doc = doc;
            this.panels = panels;
            this.scaleVal = scaleVal;
            this.fileName = fileName;
            InitializeComponent();
            for (int i = 0; i < panels.Count; i++)
                checkedListBoxPanels.Items.Add("Panel " + panels[i].panelNum, true);
            // This is only a preview of the naming pattern with a literal "<panel>" in it.
            // PdfFileName builds the real names, and a bare file name with no folder yields a
            // relative path.
            labelFile.Text = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "_<panel>.pdf");
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.checkedListBoxPanels = new CheckedListBox();
            this.labelFile = new Label();
            this.buttonPrint = new Button();
            this.buttonClose = new Button();
            this.labelStatus = new Label();

            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.Text = "Panels to save as PDF:";
            this.label1.SetBounds(12, 9, 200, 13);

            this.checkedListBoxPanels.Name = "checkedListBoxPanels";
            this.checkedListBoxPanels.CheckOnClick = true;
            this.checkedListBoxPanels.SetBounds(12, 27, 300, 184);

            this.labelFile.Name = "labelFile";
            this.labelFile.AutoSize = true;
            this.labelFile.AutoEllipsis = true;
            this.labelFile.SetBounds(12, 218, 300, 13);

            this.labelStatus.Name = "labelStatus";
            this.labelStatus.AutoSize = true;
            this.labelStatus.SetBounds(12, 242, 140, 13);

            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Text = "Save PDF";
            this.buttonPrint.SetBounds(156, 237, 75, 23);
            this.buttonPrint.Click += new EventHandler(this.buttonPrint_Click);

            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Text = "Close";
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.SetBounds(237, 237, 75, 23);

            this.ClientSize = new Size(324, 272);
            this.Controls.AddRange(new Control[] { this.label1, this.checkedListBoxPanels, this.labelFile, this.labelStatus, this.buttonPrint, this.buttonClose });
            this.CancelButton = this.buttonClose;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormBatchPrint";
            this.Text = "Batch save as PDF";
        }

        /// <summary>
        /// The PDF of panels[index]: the drawing's folder and name, "_", the panel number.
        /// </summary>
        private string PdfFileName(int index)
        {
            return Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "_" + panels[index].panelNum + ".pdf");
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            int count = 0;
            try
            {
                for (int i = 0; i < panels.Count; i++)
                {
                    // Item i and panels[i] stay paired because the list is filled from panels in
                    // order and is never reordered.
                    if (!checkedListBoxPanels.GetItemChecked(i))
                        continue;

                    PrintDocument printDoc = new PrintDocument();
                    // PaperSize is given in hundredths of an inch, so 1100 x 1700 is 11 x 17
                    // inches. The name "RASPLOT" is how SelectPaper picks this size below.
                    PaperSize paperSize = new PaperSize("RASPLOT", 1100, 1700);
                    printDoc.DefaultPageSettings.PaperSize = paperSize;

                    // A fresh vdPrint is made for each panel from the layout's printer, so
                    // settings changed here are rebuilt every pass.
                    vdPrint printer = new vdPrint(doc.ActiveLayOut.Printer);
                    printer.UpdatePropertiesFromPrinter(printDoc);
                    printer.LandScape = true;
                    printer.SelectPaper("RASPLOT");
                    printer.OutInBlackWhite = true;

                    // The four corners of the panel's box in drawing units become the print
                    // window.
                    Box printWindow = new Box();
                    printWindow.AddPoint(new gPoint(panels[i].x1, panels[i].y1));
                    printWindow.AddPoint(new gPoint(panels[i].x1, panels[i].y2));
                    printWindow.AddPoint(new gPoint(panels[i].x2, panels[i].y2));
                    printWindow.AddPoint(new gPoint(panels[i].x2, panels[i].y1));
                    printer.PrintWindow = printWindow;

                    PrinterScale VdScale = new PrinterScale();
                    // Example: a scaleVal of 3048 gives a denominator of 10.
                    VdScale.Denumerator = scaleVal / 304.8;
                    printer.PrintScale = VdScale;

                    // The PDF path goes in PrinterName, and the File.Exists check below looks for
                    // the output there.
                    printer.PrinterName = PdfFileName(i);
                    printer.InitializePreviewFormProperties(false, false, true, false);
                    printer.CenterDrawingToPaper();
                    // A panel counts only when the dialog returns true and the file exists
                    // afterwards, so a cancelled or failed save is not counted.
                    if (printer.DialogPreview() && File.Exists(printer.PrinterName))
                        count++;
                }
                labelStatus.Text = count + " PDF file(s) saved.";
            }
            catch (Exception ex)
            {
                // An exception skips the remaining panels and leaves the status label as it was.
                Program.ShowErrorMessage(ex, "batchPrint");
            }
        }
    }
}
