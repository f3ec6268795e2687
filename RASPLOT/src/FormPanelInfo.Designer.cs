namespace RASPLOT
{
    partial class FormPanelInfo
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPanelInfo));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxCommunityName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxStreamName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxStartStation = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxEndStation = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxHScale = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxVScale = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxDistanceUnit = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxStartPanelNo = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxVDatum = new System.Windows.Forms.ComboBox();
            this.textBoxCountyName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxStateName = new System.Windows.Forms.TextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setStartingDistanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxStreamDistanceLabel = new System.Windows.Forms.TextBox();
            this.vdScrollableControl1 = new vdScrollableControl.vdScrollableControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullExtentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonComputePanels = new System.Windows.Forms.Button();
            this.buttonRefreshLocal = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxMoveAllPanels = new System.Windows.Forms.CheckBox();
            this.textBoxMoveStep = new System.Windows.Forms.TextBox();
            this.checkBoxMoveByScale = new System.Windows.Forms.CheckBox();
            this.buttonDn = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonRight = new System.Windows.Forms.Button();
            this.buttonLeft = new System.Windows.Forms.Button();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.labelCoordinate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Community Name:";
            // 
            // textBoxCommunityName
            // 
            this.textBoxCommunityName.Location = new System.Drawing.Point(100, 14);
            this.textBoxCommunityName.MaxLength = 80;
            this.textBoxCommunityName.Name = "textBoxCommunityName";
            this.textBoxCommunityName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCommunityName.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(489, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Stream Name:";
            // 
            // textBoxStreamName
            // 
            this.textBoxStreamName.Location = new System.Drawing.Point(582, 14);
            this.textBoxStreamName.MaxLength = 80;
            this.textBoxStreamName.Name = "textBoxStreamName";
            this.textBoxStreamName.Size = new System.Drawing.Size(267, 20);
            this.textBoxStreamName.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Start Station:";
            // 
            // comboBoxStartStation
            // 
            this.comboBoxStartStation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStartStation.FormattingEnabled = true;
            this.comboBoxStartStation.Location = new System.Drawing.Point(100, 16);
            this.comboBoxStartStation.Name = "comboBoxStartStation";
            this.comboBoxStartStation.Size = new System.Drawing.Size(105, 21);
            this.comboBoxStartStation.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "End Station:";
            // 
            // comboBoxEndStation
            // 
            this.comboBoxEndStation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEndStation.FormattingEnabled = true;
            this.comboBoxEndStation.Location = new System.Drawing.Point(100, 39);
            this.comboBoxEndStation.Name = "comboBoxEndStation";
            this.comboBoxEndStation.Size = new System.Drawing.Size(105, 21);
            this.comboBoxEndStation.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 66);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(87, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Horizontal Scale:";
            // 
            // comboBoxHScale
            // 
            this.comboBoxHScale.FormattingEnabled = true;
            this.comboBoxHScale.Location = new System.Drawing.Point(100, 62);
            this.comboBoxHScale.Name = "comboBoxHScale";
            this.comboBoxHScale.Size = new System.Drawing.Size(105, 21);
            this.comboBoxHScale.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 89);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Vertical Scale:";
            // 
            // comboBoxVScale
            // 
            this.comboBoxVScale.FormattingEnabled = true;
            this.comboBoxVScale.Location = new System.Drawing.Point(100, 85);
            this.comboBoxVScale.Name = "comboBoxVScale";
            this.comboBoxVScale.Size = new System.Drawing.Size(105, 21);
            this.comboBoxVScale.TabIndex = 12;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(5, 41);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(74, 13);
            this.label9.TabIndex = 14;
            this.label9.Text = "Distance Unit:";
            // 
            // comboBoxDistanceUnit
            // 
            this.comboBoxDistanceUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDistanceUnit.FormattingEnabled = true;
            this.comboBoxDistanceUnit.Location = new System.Drawing.Point(100, 38);
            this.comboBoxDistanceUnit.Name = "comboBoxDistanceUnit";
            this.comboBoxDistanceUnit.Size = new System.Drawing.Size(99, 21);
            this.comboBoxDistanceUnit.TabIndex = 4;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(393, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "Panel No:";
            // 
            // textBoxStartPanelNo
            // 
            this.textBoxStartPanelNo.Location = new System.Drawing.Point(451, 39);
            this.textBoxStartPanelNo.Name = "textBoxStartPanelNo";
            this.textBoxStartPanelNo.Size = new System.Drawing.Size(31, 20);
            this.textBoxStartPanelNo.TabIndex = 6;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(205, 41);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(79, 13);
            this.label11.TabIndex = 18;
            this.label11.Text = "Vertical Datum:";
            // 
            // comboBoxVDatum
            // 
            this.comboBoxVDatum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVDatum.FormattingEnabled = true;
            this.comboBoxVDatum.Location = new System.Drawing.Point(287, 38);
            this.comboBoxVDatum.Name = "comboBoxVDatum";
            this.comboBoxVDatum.Size = new System.Drawing.Size(100, 21);
            this.comboBoxVDatum.TabIndex = 5;
            // 
            // textBoxCountyName
            // 
            this.textBoxCountyName.Location = new System.Drawing.Point(287, 14);
            this.textBoxCountyName.MaxLength = 80;
            this.textBoxCountyName.Name = "textBoxCountyName";
            this.textBoxCountyName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCountyName.TabIndex = 1;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(205, 18);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(74, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "County Name:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(393, 18);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 13);
            this.label13.TabIndex = 24;
            this.label13.Text = "State:";
            // 
            // textBoxStateName
            // 
            this.textBoxStateName.Location = new System.Drawing.Point(451, 14);
            this.textBoxStateName.MaxLength = 50;
            this.textBoxStateName.Name = "textBoxStateName";
            this.textBoxStateName.Size = new System.Drawing.Size(32, 20);
            this.textBoxStateName.TabIndex = 2;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip2;
            this.dataGridView1.Location = new System.Drawing.Point(12, 97);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(638, 254);
            this.dataGridView1.TabIndex = 8;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_RowHeaderMouseClick);
            this.dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseClick);
            this.dataGridView1.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_RowHeaderMouseDoubleClick);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setStartingDistanceToolStripMenuItem,
            this.toolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(215, 48);
            // 
            // setStartingDistanceToolStripMenuItem
            // 
            this.setStartingDistanceToolStripMenuItem.Name = "setStartingDistanceToolStripMenuItem";
            this.setStartingDistanceToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.setStartingDistanceToolStripMenuItem.Text = "Set Starting Panel Distance";
            this.setStartingDistanceToolStripMenuItem.Click += new System.EventHandler(this.setStartingDistanceToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(214, 22);
            this.toolStripMenuItem1.Text = "Add Panel";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.textBoxStreamDistanceLabel);
            this.groupBox1.Controls.Add(this.textBoxStateName);
            this.groupBox1.Controls.Add(this.textBoxCommunityName);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBoxCountyName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.textBoxStreamName);
            this.groupBox1.Controls.Add(this.comboBoxVDatum);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.textBoxStartPanelNo);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.comboBoxDistanceUnit);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(860, 71);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(489, 43);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 13);
            this.label14.TabIndex = 26;
            this.label14.Text = "Stream Distance:";
            // 
            // textBoxStreamDistanceLabel
            // 
            this.textBoxStreamDistanceLabel.Location = new System.Drawing.Point(582, 39);
            this.textBoxStreamDistanceLabel.MaxLength = 100;
            this.textBoxStreamDistanceLabel.Name = "textBoxStreamDistanceLabel";
            this.textBoxStreamDistanceLabel.Size = new System.Drawing.Size(267, 20);
            this.textBoxStreamDistanceLabel.TabIndex = 7;
            // 
            // vdScrollableControl1
            // 
            this.vdScrollableControl1.BackColor = System.Drawing.SystemColors.Control;
            this.vdScrollableControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.vdScrollableControl1.ContextMenuStrip = this.contextMenuStrip1;
            this.vdScrollableControl1.Location = new System.Drawing.Point(12, 359);
            this.vdScrollableControl1.Name = "vdScrollableControl1";
            this.vdScrollableControl1.ShowLayoutPopupMenu = true;
            this.vdScrollableControl1.Size = new System.Drawing.Size(860, 418);
            this.vdScrollableControl1.TabIndex = 23;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolStripMenuItem,
            this.zoomOutToolStripMenuItem,
            this.fullExtentToolStripMenuItem,
            this.panToolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(130, 120);
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.zoomInToolStripMenuItem.Text = "Zoom In";
            this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.zoomOutToolStripMenuItem.Text = "Zoom Out";
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
            // 
            // fullExtentToolStripMenuItem
            // 
            this.fullExtentToolStripMenuItem.Name = "fullExtentToolStripMenuItem";
            this.fullExtentToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.fullExtentToolStripMenuItem.Text = "Full Extent";
            this.fullExtentToolStripMenuItem.Click += new System.EventHandler(this.fullExtentToolStripMenuItem_Click);
            // 
            // panToolStripMenuItem
            // 
            this.panToolStripMenuItem.Name = "panToolStripMenuItem";
            this.panToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.panToolStripMenuItem.Text = "Pan";
            this.panToolStripMenuItem.Click += new System.EventHandler(this.panToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(126, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonApply);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Controls.Add(this.buttonDn);
            this.groupBox2.Controls.Add(this.buttonUp);
            this.groupBox2.Controls.Add(this.buttonRight);
            this.groupBox2.Controls.Add(this.buttonLeft);
            this.groupBox2.Controls.Add(this.comboBoxStartStation);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.comboBoxEndStation);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.comboBoxHScale);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.comboBoxVScale);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(656, 90);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(216, 262);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(118, 111);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 13;
            this.buttonApply.Text = "Refresh";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.buttonComputePanels);
            this.panel1.Controls.Add(this.buttonRefreshLocal);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.checkBoxMoveAllPanels);
            this.panel1.Controls.Add(this.textBoxMoveStep);
            this.panel1.Controls.Add(this.checkBoxMoveByScale);
            this.panel1.Location = new System.Drawing.Point(6, 144);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(204, 65);
            this.panel1.TabIndex = 4;
            // 
            // buttonComputePanels
            // 
            this.buttonComputePanels.Location = new System.Drawing.Point(106, 7);
            this.buttonComputePanels.Name = "buttonComputePanels";
            this.buttonComputePanels.Size = new System.Drawing.Size(84, 23);
            this.buttonComputePanels.TabIndex = 15;
            this.buttonComputePanels.Text = "RePaneling";
            this.buttonComputePanels.UseVisualStyleBackColor = true;
            this.buttonComputePanels.Click += new System.EventHandler(this.buttonComputePanels_Click);
            // 
            // buttonRefreshLocal
            // 
            this.buttonRefreshLocal.Location = new System.Drawing.Point(16, 7);
            this.buttonRefreshLocal.Name = "buttonRefreshLocal";
            this.buttonRefreshLocal.Size = new System.Drawing.Size(84, 23);
            this.buttonRefreshLocal.TabIndex = 14;
            this.buttonRefreshLocal.Text = "Refresh Local";
            this.buttonRefreshLocal.UseVisualStyleBackColor = true;
            this.buttonRefreshLocal.Click += new System.EventHandler(this.buttonRefreshLocal_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(129, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "Step(%):";
            // 
            // checkBoxMoveAllPanels
            // 
            this.checkBoxMoveAllPanels.AutoSize = true;
            this.checkBoxMoveAllPanels.Location = new System.Drawing.Point(59, 42);
            this.checkBoxMoveAllPanels.Name = "checkBoxMoveAllPanels";
            this.checkBoxMoveAllPanels.Size = new System.Drawing.Size(72, 17);
            this.checkBoxMoveAllPanels.TabIndex = 17;
            this.checkBoxMoveAllPanels.Text = "All Panels";
            this.checkBoxMoveAllPanels.UseVisualStyleBackColor = true;
            // 
            // textBoxMoveStep
            // 
            this.textBoxMoveStep.Enabled = false;
            this.textBoxMoveStep.Location = new System.Drawing.Point(176, 39);
            this.textBoxMoveStep.Name = "textBoxMoveStep";
            this.textBoxMoveStep.Size = new System.Drawing.Size(20, 20);
            this.textBoxMoveStep.TabIndex = 18;
            this.textBoxMoveStep.Text = "10";
            // 
            // checkBoxMoveByScale
            // 
            this.checkBoxMoveByScale.AutoSize = true;
            this.checkBoxMoveByScale.Checked = true;
            this.checkBoxMoveByScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMoveByScale.Location = new System.Drawing.Point(7, 41);
            this.checkBoxMoveByScale.Name = "checkBoxMoveByScale";
            this.checkBoxMoveByScale.Size = new System.Drawing.Size(53, 17);
            this.checkBoxMoveByScale.TabIndex = 16;
            this.checkBoxMoveByScale.Text = "Scale";
            this.checkBoxMoveByScale.UseVisualStyleBackColor = true;
            this.checkBoxMoveByScale.CheckedChanged += new System.EventHandler(this.checkBoxMoveByScale_CheckedChanged);
            // 
            // buttonDn
            // 
            this.buttonDn.ForeColor = System.Drawing.Color.Transparent;
            this.buttonDn.Image = ((System.Drawing.Image)(resources.GetObject("buttonDn.Image")));
            this.buttonDn.Location = new System.Drawing.Point(147, 219);
            this.buttonDn.Name = "buttonDn";
            this.buttonDn.Size = new System.Drawing.Size(35, 35);
            this.buttonDn.TabIndex = 22;
            this.buttonDn.UseVisualStyleBackColor = true;
            this.buttonDn.Click += new System.EventHandler(this.buttonDn_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.ForeColor = System.Drawing.Color.Transparent;
            this.buttonUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonUp.Image")));
            this.buttonUp.Location = new System.Drawing.Point(109, 219);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(35, 35);
            this.buttonUp.TabIndex = 21;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonRight
            // 
            this.buttonRight.ForeColor = System.Drawing.Color.Transparent;
            this.buttonRight.Image = ((System.Drawing.Image)(resources.GetObject("buttonRight.Image")));
            this.buttonRight.Location = new System.Drawing.Point(71, 219);
            this.buttonRight.Name = "buttonRight";
            this.buttonRight.Size = new System.Drawing.Size(35, 35);
            this.buttonRight.TabIndex = 20;
            this.buttonRight.UseVisualStyleBackColor = true;
            this.buttonRight.Click += new System.EventHandler(this.buttonRight_Click);
            // 
            // buttonLeft
            // 
            this.buttonLeft.ForeColor = System.Drawing.Color.Transparent;
            this.buttonLeft.Image = ((System.Drawing.Image)(resources.GetObject("buttonLeft.Image")));
            this.buttonLeft.Location = new System.Drawing.Point(31, 219);
            this.buttonLeft.Name = "buttonLeft";
            this.buttonLeft.Size = new System.Drawing.Size(35, 35);
            this.buttonLeft.TabIndex = 19;
            this.buttonLeft.UseVisualStyleBackColor = true;
            this.buttonLeft.Click += new System.EventHandler(this.buttonLeft_Click);
            // 
            // labelCoordinate
            // 
            this.labelCoordinate.AutoSize = true;
            this.labelCoordinate.Location = new System.Drawing.Point(75, 760);
            this.labelCoordinate.Name = "labelCoordinate";
            this.labelCoordinate.Size = new System.Drawing.Size(41, 13);
            this.labelCoordinate.TabIndex = 24;
            this.labelCoordinate.Text = "label10";
            // 
            // FormPanelInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(883, 789);
            this.Controls.Add(this.labelCoordinate);
            this.Controls.Add(this.vdScrollableControl1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPanelInfo";
            this.Text = "Panel Setup Information";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FormPanelInfo_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPanelInfo_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPanelInfo_FormClosed);
            this.Load += new System.EventHandler(this.FormPanelInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxStateName;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxCountyName;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBoxVDatum;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxStartPanelNo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxDistanceUnit;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxVScale;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxHScale;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBoxEndStation;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxStartStation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxStreamName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxCommunityName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxStreamDistanceLabel;
        private vdScrollableControl.vdScrollableControl vdScrollableControl1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonDn;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonRight;
        private System.Windows.Forms.Button buttonLeft;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.BindingSource bindingSource2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullExtentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem panToolStripMenuItem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxMoveStep;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxMoveByScale;
        private System.Windows.Forms.CheckBox checkBoxMoveAllPanels;
        private System.Windows.Forms.Button buttonRefreshLocal;
        private System.Windows.Forms.Button buttonComputePanels;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Label labelCoordinate;
        private System.Windows.Forms.ToolStripMenuItem setStartingDistanceToolStripMenuItem;
    }
}
