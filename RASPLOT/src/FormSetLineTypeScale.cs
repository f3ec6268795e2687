/*
 * A dialog that sets one positive line type scale on every figure in the active layout of the
 * given drawing and then redraws the drawing once. Cancel leaves the drawing unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace RASPLOT
{
    /// <summary>
    /// DXF Editor, Edit > Edit LineTypeScale: sets the line type scale of every figure of the
    /// drawing to the value entered. The box starts with the first figure's scale.
    /// </summary>
    public class FormSetLineTypeScale : Form
    {
        private vdDocument doc;
        private Label label1;
        private TextBox textBoxScale;
        private Button buttonOk;
        private Button buttonCancel;

        public FormSetLineTypeScale(vdDocument doc)
        {
            this.doc = doc;
            InitializeComponent();
            // With no figures in the layout, the box starts empty.
            if (doc.ActiveLayOut.Entities.Count > 0)
                textBoxScale.Text = doc.ActiveLayOut.Entities[0].LineTypeScale.ToString();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBoxScale = new TextBox();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();

            this.label1.Name = "label1";
            this.label1.Text = "Line type scale:";
            this.label1.AutoSize = true;
            this.label1.SetBounds(12, 20, 90, 13);

            this.textBoxScale.Name = "textBoxScale";
            this.textBoxScale.SetBounds(110, 17, 120, 20);

            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Text = "OK";
            this.buttonOk.SetBounds(74, 52, 75, 23);
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);

            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.SetBounds(155, 52, 75, 23);

            this.ClientSize = new Size(244, 88);
            this.Controls.AddRange(new Control[] { this.label1, this.textBoxScale, this.buttonOk, this.buttonCancel });
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormSetLineTypeScale";
            this.Text = "Edit LineTypeScale";
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            double scale;
            // Parsing uses the current culture. Empty text, non-numbers, 0 and negative values are
            // refused, and the dialog stays open.
            if (!double.TryParse(textBoxScale.Text, out scale) || scale <= 0)
            {
                Program.ShowMessage("Please enter a line type scale greater than 0.");
                return;
            }
            for (int i = 0; i < doc.ActiveLayOut.Entities.Count; i++)
            {
                vdFigure fig = doc.ActiveLayOut.Entities[i];
                fig.LineTypeScale = scale;
                // Each figure is invalidated so that the single Redraw after the loop repaints it
                // at the new scale.
                fig.Invalidate();
            }
            doc.Redraw(true);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
