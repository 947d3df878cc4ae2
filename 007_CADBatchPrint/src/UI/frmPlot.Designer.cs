namespace CADBatchPrint.UI
{
    partial class frmPlot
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
            this.components = new System.ComponentModel.Container();
            this.lblDevices = new System.Windows.Forms.Label();
            this.cmbDevices = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbMediaList = new System.Windows.Forms.ComboBox();
            this.chkPlotToFile = new System.Windows.Forms.CheckBox();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.chkFit = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkCenter = new System.Windows.Forms.CheckBox();
            this.txtYOffset = new System.Windows.Forms.TextBox();
            this.txtXOffset = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnFileSelect = new System.Windows.Forms.Button();
            this.lstFile = new System.Windows.Forms.ListBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnRemove = new System.Windows.Forms.Button();
            this.fbSelect = new System.Windows.Forms.GroupBox();
            this.txtBlockNameBefore = new System.Windows.Forms.TextBox();
            this.radSelect = new System.Windows.Forms.RadioButton();
            this.btnBlock = new System.Windows.Forms.Button();
            this.btnFrameArea = new System.Windows.Forms.Button();
            this.btnSelectArea = new System.Windows.Forms.Button();
            this.btnLogArea = new System.Windows.Forms.Button();
            this.gbFile = new System.Windows.Forms.GroupBox();
            this.radFile = new System.Windows.Forms.RadioButton();
            this.chkAutoSelFrame = new System.Windows.Forms.CheckBox();
            this.comPlotTypeList = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timPrint = new System.Windows.Forms.Timer(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tlInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.fbSelect.SuspendLayout();
            this.gbFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDevices
            // 
            this.lblDevices.AutoSize = true;
            this.lblDevices.Location = new System.Drawing.Point(6, 13);
            this.lblDevices.Name = "lblDevices";
            this.lblDevices.Size = new System.Drawing.Size(77, 12);
            this.lblDevices.TabIndex = 0;
            this.lblDevices.Text = "请选择设备：";
            // 
            // cmbDevices
            // 
            this.cmbDevices.FormattingEnabled = true;
            this.cmbDevices.Location = new System.Drawing.Point(8, 28);
            this.cmbDevices.Name = "cmbDevices";
            this.cmbDevices.Size = new System.Drawing.Size(386, 20);
            this.cmbDevices.TabIndex = 1;
            this.cmbDevices.Text = "HP DesignJet 600 (E_A0) by HP.pc3";
            this.cmbDevices.SelectedIndexChanged += new System.EventHandler(this.cmbDevices_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "图纸尺寸：";
            // 
            // cmbMediaList
            // 
            this.cmbMediaList.Enabled = false;
            this.cmbMediaList.FormattingEnabled = true;
            this.cmbMediaList.Location = new System.Drawing.Point(138, 70);
            this.cmbMediaList.Name = "cmbMediaList";
            this.cmbMediaList.Size = new System.Drawing.Size(256, 20);
            this.cmbMediaList.TabIndex = 3;
            this.cmbMediaList.SelectedIndexChanged += new System.EventHandler(this.cmbMediaList_SelectedIndexChanged);
            // 
            // chkPlotToFile
            // 
            this.chkPlotToFile.AutoSize = true;
            this.chkPlotToFile.Location = new System.Drawing.Point(8, 140);
            this.chkPlotToFile.Name = "chkPlotToFile";
            this.chkPlotToFile.Size = new System.Drawing.Size(84, 16);
            this.chkPlotToFile.TabIndex = 4;
            this.chkPlotToFile.Text = "打印到文件";
            this.chkPlotToFile.UseVisualStyleBackColor = true;
            this.chkPlotToFile.CheckedChanged += new System.EventHandler(this.chkPlotToFile_CheckedChanged);
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(8, 162);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(296, 21);
            this.txtPath.TabIndex = 5;
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSelectPath.Location = new System.Drawing.Point(308, 160);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(87, 24);
            this.btnSelectPath.TabIndex = 6;
            this.btnSelectPath.Text = "选择路径...";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click_1);
            // 
            // chkFit
            // 
            this.chkFit.AutoSize = true;
            this.chkFit.Checked = true;
            this.chkFit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFit.Location = new System.Drawing.Point(12, 201);
            this.chkFit.Name = "chkFit";
            this.chkFit.Size = new System.Drawing.Size(72, 16);
            this.chkFit.TabIndex = 0;
            this.chkFit.Text = "布满图纸";
            this.chkFit.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkCenter);
            this.groupBox2.Controls.Add(this.txtYOffset);
            this.groupBox2.Controls.Add(this.txtXOffset);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(8, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(223, 68);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "坐标偏移";
            // 
            // chkCenter
            // 
            this.chkCenter.AutoSize = true;
            this.chkCenter.Checked = true;
            this.chkCenter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCenter.Location = new System.Drawing.Point(104, 30);
            this.chkCenter.Name = "chkCenter";
            this.chkCenter.Size = new System.Drawing.Size(72, 16);
            this.chkCenter.TabIndex = 2;
            this.chkCenter.Text = "居中打印";
            this.chkCenter.UseVisualStyleBackColor = true;
            this.chkCenter.CheckedChanged += new System.EventHandler(this.chkCenter_CheckedChanged);
            // 
            // txtYOffset
            // 
            this.txtYOffset.Location = new System.Drawing.Point(35, 42);
            this.txtYOffset.Name = "txtYOffset";
            this.txtYOffset.Size = new System.Drawing.Size(48, 21);
            this.txtYOffset.TabIndex = 1;
            this.txtYOffset.Text = "0";
            // 
            // txtXOffset
            // 
            this.txtXOffset.Location = new System.Drawing.Point(35, 15);
            this.txtXOffset.Name = "txtXOffset";
            this.txtXOffset.Size = new System.Drawing.Size(48, 21);
            this.txtXOffset.TabIndex = 1;
            this.txtXOffset.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "Y：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "X：";
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(84, 500);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(87, 24);
            this.btnPrint.TabIndex = 10;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnFileSelect
            // 
            this.btnFileSelect.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFileSelect.Location = new System.Drawing.Point(8, 20);
            this.btnFileSelect.Name = "btnFileSelect";
            this.btnFileSelect.Size = new System.Drawing.Size(87, 24);
            this.btnFileSelect.TabIndex = 6;
            this.btnFileSelect.Text = "选择文件";
            this.btnFileSelect.UseVisualStyleBackColor = true;
            this.btnFileSelect.Click += new System.EventHandler(this.btnFileSelect_Click);
            // 
            // lstFile
            // 
            this.lstFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFile.FormattingEnabled = true;
            this.lstFile.HorizontalScrollbar = true;
            this.lstFile.ItemHeight = 12;
            this.lstFile.Location = new System.Drawing.Point(3, 63);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(662, 520);
            this.lstFile.TabIndex = 12;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnRemove);
            this.splitContainer1.Panel1.Controls.Add(this.fbSelect);
            this.splitContainer1.Panel1.Controls.Add(this.gbFile);
            this.splitContainer1.Panel1.Controls.Add(this.lstFile);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.chkFit);
            this.splitContainer1.Panel2.Controls.Add(this.chkAutoSelFrame);
            this.splitContainer1.Panel2.Controls.Add(this.comPlotTypeList);
            this.splitContainer1.Panel2.Controls.Add(this.label4);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.cmbDevices);
            this.splitContainer1.Panel2.Controls.Add(this.cmbMediaList);
            this.splitContainer1.Panel2.Controls.Add(this.lblDevices);
            this.splitContainer1.Panel2.Controls.Add(this.btnPrint);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.btnSelectPath);
            this.splitContainer1.Panel2.Controls.Add(this.chkPlotToFile);
            this.splitContainer1.Panel2.Controls.Add(this.txtPath);
            this.splitContainer1.Size = new System.Drawing.Size(1072, 585);
            this.splitContainer1.SplitterDistance = 668;
            this.splitContainer1.TabIndex = 13;
            // 
            // btnRemove
            // 
            this.btnRemove.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRemove.Location = new System.Drawing.Point(578, 26);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(87, 24);
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Text = "移除";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // fbSelect
            // 
            this.fbSelect.Controls.Add(this.txtBlockNameBefore);
            this.fbSelect.Controls.Add(this.radSelect);
            this.fbSelect.Controls.Add(this.btnBlock);
            this.fbSelect.Controls.Add(this.btnFrameArea);
            this.fbSelect.Controls.Add(this.btnSelectArea);
            this.fbSelect.Controls.Add(this.btnLogArea);
            this.fbSelect.Location = new System.Drawing.Point(111, 6);
            this.fbSelect.Name = "fbSelect";
            this.fbSelect.Size = new System.Drawing.Size(461, 50);
            this.fbSelect.TabIndex = 14;
            this.fbSelect.TabStop = false;
            // 
            // txtBlockNameBefore
            // 
            this.txtBlockNameBefore.Enabled = false;
            this.txtBlockNameBefore.Location = new System.Drawing.Point(380, 23);
            this.txtBlockNameBefore.Name = "txtBlockNameBefore";
            this.txtBlockNameBefore.Size = new System.Drawing.Size(75, 21);
            this.txtBlockNameBefore.TabIndex = 16;
            this.txtBlockNameBefore.Text = "A";
            // 
            // radSelect
            // 
            this.radSelect.AutoSize = true;
            this.radSelect.Location = new System.Drawing.Point(6, -2);
            this.radSelect.Name = "radSelect";
            this.radSelect.Size = new System.Drawing.Size(119, 16);
            this.radSelect.TabIndex = 15;
            this.radSelect.TabStop = true;
            this.radSelect.Text = "当前文件选择操作";
            this.radSelect.UseVisualStyleBackColor = true;
            this.radSelect.CheckedChanged += new System.EventHandler(this.radSelect_CheckedChanged);
            // 
            // btnBlock
            // 
            this.btnBlock.Enabled = false;
            this.btnBlock.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBlock.Location = new System.Drawing.Point(287, 20);
            this.btnBlock.Name = "btnBlock";
            this.btnBlock.Size = new System.Drawing.Size(87, 24);
            this.btnBlock.TabIndex = 6;
            this.btnBlock.Text = "指定图块区域";
            this.btnBlock.UseVisualStyleBackColor = true;
            this.btnBlock.Click += new System.EventHandler(this.btnBlock_Click);
            // 
            // btnFrameArea
            // 
            this.btnFrameArea.Enabled = false;
            this.btnFrameArea.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFrameArea.Location = new System.Drawing.Point(192, 20);
            this.btnFrameArea.Name = "btnFrameArea";
            this.btnFrameArea.Size = new System.Drawing.Size(87, 24);
            this.btnFrameArea.TabIndex = 6;
            this.btnFrameArea.Text = "图框区域";
            this.btnFrameArea.UseVisualStyleBackColor = true;
            this.btnFrameArea.Click += new System.EventHandler(this.btnFrameArea_Click);
            // 
            // btnSelectArea
            // 
            this.btnSelectArea.Enabled = false;
            this.btnSelectArea.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSelectArea.Location = new System.Drawing.Point(6, 20);
            this.btnSelectArea.Name = "btnSelectArea";
            this.btnSelectArea.Size = new System.Drawing.Size(87, 24);
            this.btnSelectArea.TabIndex = 6;
            this.btnSelectArea.Text = "拾取区域";
            this.btnSelectArea.UseVisualStyleBackColor = true;
            this.btnSelectArea.Click += new System.EventHandler(this.btnSelectArea_Click);
            // 
            // btnLogArea
            // 
            this.btnLogArea.Enabled = false;
            this.btnLogArea.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnLogArea.Location = new System.Drawing.Point(99, 20);
            this.btnLogArea.Name = "btnLogArea";
            this.btnLogArea.Size = new System.Drawing.Size(87, 24);
            this.btnLogArea.TabIndex = 6;
            this.btnLogArea.Text = "标记区域";
            this.btnLogArea.UseVisualStyleBackColor = true;
            this.btnLogArea.Click += new System.EventHandler(this.btnLogArea_Click);
            // 
            // gbFile
            // 
            this.gbFile.Controls.Add(this.radFile);
            this.gbFile.Controls.Add(this.btnFileSelect);
            this.gbFile.Location = new System.Drawing.Point(4, 6);
            this.gbFile.Name = "gbFile";
            this.gbFile.Size = new System.Drawing.Size(107, 49);
            this.gbFile.TabIndex = 13;
            this.gbFile.TabStop = false;
            // 
            // radFile
            // 
            this.radFile.AutoSize = true;
            this.radFile.Checked = true;
            this.radFile.Location = new System.Drawing.Point(6, 0);
            this.radFile.Name = "radFile";
            this.radFile.Size = new System.Drawing.Size(95, 16);
            this.radFile.TabIndex = 15;
            this.radFile.TabStop = true;
            this.radFile.Text = "选择文件操作";
            this.radFile.UseVisualStyleBackColor = true;
            this.radFile.CheckedChanged += new System.EventHandler(this.radFile_CheckedChanged);
            // 
            // chkAutoSelFrame
            // 
            this.chkAutoSelFrame.AutoSize = true;
            this.chkAutoSelFrame.Checked = true;
            this.chkAutoSelFrame.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoSelFrame.Location = new System.Drawing.Point(12, 73);
            this.chkAutoSelFrame.Name = "chkAutoSelFrame";
            this.chkAutoSelFrame.Size = new System.Drawing.Size(120, 16);
            this.chkAutoSelFrame.TabIndex = 14;
            this.chkAutoSelFrame.Text = "自动选择图纸尺寸";
            this.chkAutoSelFrame.UseVisualStyleBackColor = true;
            this.chkAutoSelFrame.CheckedChanged += new System.EventHandler(this.chkAutoSelFrame_CheckedChanged);
            // 
            // comPlotTypeList
            // 
            this.comPlotTypeList.FormattingEnabled = true;
            this.comPlotTypeList.Location = new System.Drawing.Point(8, 112);
            this.comPlotTypeList.Name = "comPlotTypeList";
            this.comPlotTypeList.Size = new System.Drawing.Size(386, 20);
            this.comPlotTypeList.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 97);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "打印样式：";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(198, 500);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 24);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timPrint
            // 
            this.timPrint.Interval = 500;
            this.timPrint.Tick += new System.EventHandler(this.timPrint_Tick);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.statusStrip1);
            this.splitContainer2.Size = new System.Drawing.Size(1072, 614);
            this.splitContainer2.SplitterDistance = 585;
            this.splitContainer2.TabIndex = 14;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlInfo});
            this.statusStrip1.Location = new System.Drawing.Point(0, 3);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1072, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tlInfo
            // 
            this.tlInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tlInfo.Name = "tlInfo";
            this.tlInfo.Size = new System.Drawing.Size(41, 17);
            this.tlInfo.Text = "就绪：";
            // 
            // frmPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1072, 614);
            this.Controls.Add(this.splitContainer2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmPlot";
            this.Text = "批量打印";
            this.Load += new System.EventHandler(this.frmPlot_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.fbSelect.ResumeLayout(false);
            this.fbSelect.PerformLayout();
            this.gbFile.ResumeLayout(false);
            this.gbFile.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDevices;
        private System.Windows.Forms.ComboBox cmbDevices;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbMediaList;
        private System.Windows.Forms.CheckBox chkPlotToFile;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.CheckBox chkFit;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtYOffset;
        private System.Windows.Forms.TextBox txtXOffset;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.CheckBox chkCenter;
        private System.Windows.Forms.Button btnFileSelect;
        private System.Windows.Forms.ListBox lstFile;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Timer timPrint;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comPlotTypeList;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tlInfo;
        private System.Windows.Forms.CheckBox chkAutoSelFrame;
        private System.Windows.Forms.Button btnFrameArea;
        private System.Windows.Forms.Button btnLogArea;
        private System.Windows.Forms.Button btnSelectArea;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.GroupBox fbSelect;
        private System.Windows.Forms.RadioButton radSelect;
        private System.Windows.Forms.GroupBox gbFile;
        private System.Windows.Forms.RadioButton radFile;
        private System.Windows.Forms.Button btnBlock;
        private System.Windows.Forms.TextBox txtBlockNameBefore;
    }
}
