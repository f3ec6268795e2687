/*
 * Lets the user build an ordered list of PDF files and write all their pages, file after file,
 * into one new PDF through PdfSharp. The list box is the only state: Add, Remove, Up and Down edit
 * it, Browse sets the output path, and Merge reads the list in its current order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace RASPLOT
{
    /// <summary>
    /// Utilities > Merge PDF Files: the user adds PDF files, puts them in order and writes them,
    /// page by page in list order, into one PDF file.
    /// </summary>
    public class FormMergePDF : Form
    {
        /// <summary>
        /// Holds full paths as strings, and its order is the merge order; duplicates are allowed,
        /// so a file added twice is merged twice.
        /// </summary>
        private ListBox listBoxFiles;
        private Button buttonAdd;
        private Button buttonRemove;
        private Button buttonUp;
        private Button buttonDown;
        private Label labelOutput;
        private TextBox textBoxOutput;
        private Button buttonBrowse;
        private Button buttonMerge;
        private Button buttonClose;
        private Label labelStatus;

        public FormMergePDF()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Controls use absolute bounds; Close carries DialogResult.Cancel and is the CancelButton,
        /// so Esc or Close ends the form when it is shown as a dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxFiles = new ListBox();
            this.buttonAdd = new Button();
            this.buttonRemove = new Button();
            this.buttonUp = new Button();
            this.buttonDown = new Button();
            this.labelOutput = new Label();
            this.textBoxOutput = new TextBox();
            this.buttonBrowse = new Button();
            this.buttonMerge = new Button();
            this.buttonClose = new Button();
            this.labelStatus = new Label();

            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.HorizontalScrollbar = true;
            this.listBoxFiles.SetBounds(12, 12, 440, 212);

            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Text = "Add...";
            this.buttonAdd.SetBounds(462, 12, 75, 23);
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);

            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.SetBounds(462, 41, 75, 23);
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);

            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Text = "Up";
            this.buttonUp.SetBounds(462, 85, 75, 23);
            this.buttonUp.Click += new EventHandler(this.buttonUp_Click);

            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Text = "Down";
            this.buttonDown.SetBounds(462, 114, 75, 23);
            this.buttonDown.Click += new EventHandler(this.buttonDown_Click);

            this.labelOutput.Name = "labelOutput";
            this.labelOutput.AutoSize = true;
            this.labelOutput.Text = "Merged PDF file:";
            this.labelOutput.SetBounds(12, 236, 100, 13);

            this.textBoxOutput.Name = "textBoxOutput";
            this.textBoxOutput.SetBounds(12, 254, 440, 20);

            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.SetBounds(462, 252, 75, 23);
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);

            this.labelStatus.Name = "labelStatus";
            this.labelStatus.AutoSize = true;
            this.labelStatus.SetBounds(12, 290, 280, 13);

            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.Text = "Merge";
            this.buttonMerge.SetBounds(381, 285, 75, 23);
            this.buttonMerge.Click += new EventHandler(this.buttonMerge_Click);

            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Text = "Close";
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.SetBounds(462, 285, 75, 23);

            this.ClientSize = new Size(549, 320);
            this.Controls.AddRange(new Control[] { this.listBoxFiles, this.buttonAdd, this.buttonRemove, this.buttonUp, this.buttonDown,
                this.labelOutput, this.textBoxOutput, this.buttonBrowse, this.labelStatus, this.buttonMerge, this.buttonClose });
            this.CancelButton = this.buttonClose;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormMergePDF";
            this.Text = "Merge PDF Files";
        }

        /// <summary>
        /// Every chosen file is added at the end, in the dialog's order; a cancel adds nothing.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "PDF File (*.pdf) | *.pdf";
            ofd.Multiselect = true;
            ofd.AutoUpgradeEnabled = false;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                listBoxFiles.Items.AddRange(ofd.FileNames);
            }
        }

        /// <summary>
        /// Without a selection nothing is removed.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listBoxFiles.SelectedIndex >= 0)
                listBoxFiles.Items.RemoveAt(listBoxFiles.SelectedIndex);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        /// <summary>
        /// Moves the selected file one place up (-1) or down (1); nothing moves past either end.
        /// </summary>
        private void MoveSelected(int step)
        {
            // With three files and the last one selected, Down gives i + step = 3, which equals
            // Count, so nothing moves; Up moves it to index 1 and reselects it there, so the next
            // click keeps moving the same file.
            int i = listBoxFiles.SelectedIndex;
            if (i < 0 || i + step < 0 || i + step >= listBoxFiles.Items.Count)
                return;
            object item = listBoxFiles.Items[i];
            listBoxFiles.Items.RemoveAt(i);
            listBoxFiles.Items.Insert(i + step, item);
            listBoxFiles.SelectedIndex = i + step;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "PDF File (*.pdf) | *.pdf";
            sfd.AutoUpgradeEnabled = false;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                textBoxOutput.Text = sfd.FileName;
            }
        }

        private void buttonMerge_Click(object sender, EventArgs e)
        {
            // Both checks run before any file is opened.
            if (listBoxFiles.Items.Count == 0)
            {
                Program.ShowMessage("Please add the PDF files to merge.");
                return;
            }
            if (textBoxOutput.Text.Trim() == "")
            {
                Program.ShowMessage("Please give the merged PDF file.");
                return;
            }
            try
            {
                // Nothing is written until every input has been read, so one unreadable file stops
                // the merge and no output is saved.
                using (PdfDocument outputDocument = new PdfDocument())
                {
                    foreach (object item in listBoxFiles.Items)
                    {
                        // Pages can only be copied into another document from one opened in Import
                        // mode; each input is disposed once its pages are added.
                        using (PdfDocument inputDocument = PdfReader.Open(item.ToString(), PdfDocumentOpenMode.Import))
                        {
                            for (int i = 0; i < inputDocument.PageCount; i++)
                                outputDocument.AddPage(inputDocument.Pages[i]);
                        }
                    }
                    // A saved document can no longer be read, so the page count is taken first.
                    labelStatus.Text = listBoxFiles.Items.Count + " files, " + outputDocument.PageCount + " pages merged.";
                    outputDocument.Save(textBoxOutput.Text.Trim());
                }
            }
            catch (Exception ex)
            {
                // Errors go to the shared handler under the tag mergePDF.
                Program.ShowErrorMessage(ex, "mergePDF");
            }
        }
    }
}
