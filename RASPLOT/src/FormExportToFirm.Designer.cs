namespace RASPLOT
{
    partial class FormExportToFirm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExportToFirm));
            this.button2 = new System.Windows.Forms.Button();
            this.textBoxInFile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();            
            this.label1 = new System.Windows.Forms.Label();
            this.buttonExport = new System.Windows.Forms.Button();
            this.listBoxRasplot = new System.Windows.Forms.ListBox();
            this.buttonView = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.cachedfdt_ngvd1 = new RASPLOT.Cachedfdt_ngvd();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(571, 11);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(51, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Browse";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textBoxInFile
            // 
            this.textBoxInFile.Enabled = false;
            this.textBoxInFile.Location = new System.Drawing.Point(99, 11);
            this.textBoxInFile.Name = "textBoxInFile";
            this.textBoxInFile.Size = new System.Drawing.Size(466, 20);
            this.textBoxInFile.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "FIRM Database:";            
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 111);
            this.label1.MaximumSize = new System.Drawing.Size(100, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 26);
            this.label1.TabIndex = 13;
            this.label1.Text = "Select RASPLOT Database(s):";
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(238, 217);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 5;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // listBoxRasplot
            // 
            this.listBoxRasplot.FormattingEnabled = true;
            this.listBoxRasplot.HorizontalScrollbar = true;
            this.listBoxRasplot.Location = new System.Drawing.Point(99, 38);
            this.listBoxRasplot.Name = "listBoxRasplot";
            this.listBoxRasplot.Size = new System.Drawing.Size(466, 173);
            this.listBoxRasplot.TabIndex = 17;
            this.listBoxRasplot.SelectedIndexChanged += new System.EventHandler(this.listBoxRasplot_SelectedIndexChanged);
            this.listBoxRasplot.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxRasplot_MouseDoubleClick);
            // 
            // buttonView
            // 
            this.buttonView.Location = new System.Drawing.Point(319, 216);
            this.buttonView.Name = "buttonView";
            this.buttonView.Size = new System.Drawing.Size(151, 23);
            this.buttonView.TabIndex = 6;
            this.buttonView.Tag = "";
            this.buttonView.Text = "View FIRM database Tables";
            this.buttonView.UseVisualStyleBackColor = true;
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
            // 
            // button4
            // 
            this.button4.Image = ((System.Drawing.Image)(resources.GetObject("button4.Image")));
            this.button4.Location = new System.Drawing.Point(576, 199);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(40, 40);
            this.button4.TabIndex = 18;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Visible = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.button4.MouseHover += new System.EventHandler(this.button4_MouseHover);
            // 
            // button1
            // 
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(571, 126);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(40, 40);
            this.button1.TabIndex = 4;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            this.button1.MouseHover += new System.EventHandler(this.button1_MouseHover);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
            this.buttonAdd.Location = new System.Drawing.Point(571, 84);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(40, 40);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            this.buttonAdd.MouseHover += new System.EventHandler(this.buttonAdd_MouseHover);            
            // 
            // FormExportToFirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);            
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 251);
            this.Controls.Add(this.buttonView);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.listBoxRasplot);            
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.label1);            
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBoxInFile);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExportToFirm";
            this.Text = "Export RASPLOT To FIRM Database";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FormExportToFirm_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormExportToFirm_FormClosed);
            this.Load += new System.EventHandler(this.FormExportToFirm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBoxInFile;
        private System.Windows.Forms.Label label2;        
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.ListBox listBoxRasplot;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button buttonView;
        private Cachedfdt_ngvd cachedfdt_ngvd1;
    }
}
