namespace PELRADOR.Common.UC.DgvBase
{
    partial class frmGridConfig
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkDefaultStyle = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numHeaderHeight = new System.Windows.Forms.NumericUpDown();
            this.numRowHeight = new System.Windows.Forms.NumericUpDown();
            this.numRowHeaderWidth = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnBackColor = new System.Windows.Forms.Button();
            this.lblBackColor = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dgvColumnConfig = new System.Windows.Forms.DataGridView();
            this.btnFontSize = new System.Windows.Forms.Button();
            this.btnBackColorColumn = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnDetail = new System.Windows.Forms.Button();
            this.btnUpRow = new System.Windows.Forms.Button();
            this.btnDownRow = new System.Windows.Forms.Button();
            this.FHeaderText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FFieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FBackColor = new System.Windows.Forms.DataGridViewButtonColumn();
            this.FWidth = new System.Windows.Forms.DataGridViewButtonColumn();
            this.FFontSize = new System.Windows.Forms.DataGridViewButtonColumn();
            this.FDisplayIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FVisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FReadOnly = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FFrozen = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FDefaultStyle = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FSortable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHeaderHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRowHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRowHeaderWidth)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumnConfig)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "表格列标题栏颜色";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkDefaultStyle);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.numHeaderHeight);
            this.groupBox1.Controls.Add(this.numRowHeight);
            this.groupBox1.Controls.Add(this.numRowHeaderWidth);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnBackColor);
            this.groupBox1.Controls.Add(this.lblBackColor);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(2, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(479, 89);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "表格通用配置";
            // 
            // chkDefaultStyle
            // 
            this.chkDefaultStyle.AutoSize = true;
            this.chkDefaultStyle.Location = new System.Drawing.Point(12, 64);
            this.chkDefaultStyle.Name = "chkDefaultStyle";
            this.chkDefaultStyle.Size = new System.Drawing.Size(156, 16);
            this.chkDefaultStyle.TabIndex = 9;
            this.chkDefaultStyle.Text = "表格通用配置使用默认值";
            this.chkDefaultStyle.UseVisualStyleBackColor = true;
            this.chkDefaultStyle.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(286, 45);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "表格列标题高度";
            // 
            // numHeaderHeight
            // 
            this.numHeaderHeight.Maximum = 1000;
            this.numHeaderHeight.Location = new System.Drawing.Point(415, 39);
            this.numHeaderHeight.Name = "numHeaderHeight";
            this.numHeaderHeight.Size = new System.Drawing.Size(54, 21);
            this.numHeaderHeight.TabIndex = 7;
            this.numHeaderHeight.ValueChanged += new System.EventHandler(this.numHeaderHeight_ValueChanged);
            // 
            // numRowHeight
            // 
            this.numRowHeight.Maximum = 1000;
            this.numRowHeight.Location = new System.Drawing.Point(415, 16);
            this.numRowHeight.Name = "numRowHeight";
            this.numRowHeight.Size = new System.Drawing.Size(54, 21);
            this.numRowHeight.TabIndex = 6;
            this.numRowHeight.ValueChanged += new System.EventHandler(this.numRowHeight_ValueChanged);
            // 
            // numRowHeaderWidth
            // 
            this.numRowHeaderWidth.Maximum = 1000;
            this.numRowHeaderWidth.Location = new System.Drawing.Point(415, 63);
            this.numRowHeaderWidth.Name = "numRowHeaderWidth";
            this.numRowHeaderWidth.Size = new System.Drawing.Size(54, 21);
            this.numRowHeaderWidth.TabIndex = 5;
            this.numRowHeaderWidth.ValueChanged += new System.EventHandler(this.numRowHeaderWidth_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(310, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "表格行高度";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(286, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "表格行标题宽度";
            // 
            // btnBackColor
            // 
            this.btnBackColor.Location = new System.Drawing.Point(194, 40);
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Size = new System.Drawing.Size(35, 23);
            this.btnBackColor.TabIndex = 2;
            this.btnBackColor.Text = "…";
            this.btnBackColor.UseVisualStyleBackColor = true;
            this.btnBackColor.Click += new System.EventHandler(this.btnBackColor_Click);
            // 
            // lblBackColor
            // 
            this.lblBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblBackColor.Location = new System.Drawing.Point(133, 42);
            this.lblBackColor.Name = "lblBackColor";
            this.lblBackColor.Size = new System.Drawing.Size(55, 20);
            this.lblBackColor.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.dgvColumnConfig);
            this.groupBox2.Location = new System.Drawing.Point(2, 99);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(569, 297);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "表格列配置";
            // 
            // dgvColumnConfig
            // 
            this.dgvColumnConfig.AllowUserToAddRows = false;
            this.dgvColumnConfig.AllowUserToDeleteRows = false;
            this.dgvColumnConfig.AllowUserToResizeColumns = false;
            this.dgvColumnConfig.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvColumnConfig.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvColumnConfig.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FHeaderText,
            this.FFieldName,
            this.FBackColor,
            this.FWidth,
            this.FFontSize,
            this.FVisible,
            this.FReadOnly,
            this.FFrozen,
            this.FDefaultStyle,
            this.FSortable,
            this.FDisplayIndex});
            this.dgvColumnConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvColumnConfig.Location = new System.Drawing.Point(3, 17);
            this.dgvColumnConfig.Name = "dgvColumnConfig";
            this.dgvColumnConfig.RowHeadersWidth = 25;
            this.dgvColumnConfig.RowTemplate.Height = 23;
            this.dgvColumnConfig.Size = new System.Drawing.Size(563, 277);
            this.dgvColumnConfig.TabIndex = 0;
            this.dgvColumnConfig.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dtgColumnConfig_RowPostPaint);
            this.dgvColumnConfig.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumnConfig_CellContentClick);
            // 
            // btnFontSize
            // 
            this.btnFontSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFontSize.Location = new System.Drawing.Point(118, 399);
            this.btnFontSize.Name = "btnFontSize";
            this.btnFontSize.Size = new System.Drawing.Size(113, 23);
            this.btnFontSize.TabIndex = 6;
            this.btnFontSize.Text = "统一设置字体大小";
            this.btnFontSize.UseVisualStyleBackColor = true;
            this.btnFontSize.Click += new System.EventHandler(this.btnFontSize_Click);
            // 
            // btnBackColorColumn
            // 
            this.btnBackColorColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBackColorColumn.Location = new System.Drawing.Point(2, 399);
            this.btnBackColorColumn.Name = "btnBackColorColumn";
            this.btnBackColorColumn.Size = new System.Drawing.Size(110, 23);
            this.btnBackColorColumn.TabIndex = 5;
            this.btnBackColorColumn.Text = "统一设置背景色";
            this.btnBackColorColumn.UseVisualStyleBackColor = true;
            this.btnBackColorColumn.Click += new System.EventHandler(this.btnBackColorColumn_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(446, 399);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "保存";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Location = new System.Drawing.Point(512, 399);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(60, 23);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnDetail
            // 
            this.btnDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDetail.Location = new System.Drawing.Point(237, 399);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(60, 23);
            this.btnDetail.TabIndex = 7;
            this.btnDetail.Text = "详细...";
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // btnUpRow
            // 
            this.btnUpRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUpRow.Location = new System.Drawing.Point(303, 399);
            this.btnUpRow.Name = "btnUpRow";
            this.btnUpRow.Size = new System.Drawing.Size(60, 23);
            this.btnUpRow.TabIndex = 7;
            this.btnUpRow.Text = "上移行";
            this.btnUpRow.UseVisualStyleBackColor = true;
            this.btnUpRow.Click += new System.EventHandler(this.btnUpRow_Click);
            // 
            // btnDownRow
            // 
            this.btnDownRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDownRow.Location = new System.Drawing.Point(369, 399);
            this.btnDownRow.Name = "btnDownRow";
            this.btnDownRow.Size = new System.Drawing.Size(60, 23);
            this.btnDownRow.TabIndex = 7;
            this.btnDownRow.Text = "下移行";
            this.btnDownRow.UseVisualStyleBackColor = true;
            this.btnDownRow.Click += new System.EventHandler(this.btnDownRow_Click);
            // 
            // FHeaderText
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gray;
            this.FHeaderText.DefaultCellStyle = dataGridViewCellStyle2;
            this.FHeaderText.Frozen = true;
            this.FHeaderText.HeaderText = "列名";
            this.FHeaderText.Name = "FHeaderText";
            this.FHeaderText.Width = 105;
            // 
            // FFieldName
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Gray;
            this.FFieldName.DefaultCellStyle = dataGridViewCellStyle3;
            this.FFieldName.Frozen = true;
            this.FFieldName.HeaderText = "字段名";
            this.FFieldName.Name = "FFieldName";
            this.FFieldName.ReadOnly = true;
            this.FFieldName.Visible = false;
            // 
            // FBackColor
            // 
            this.FBackColor.Frozen = true;
            this.FBackColor.HeaderText = "背景色";
            this.FBackColor.Name = "FBackColor";
            this.FBackColor.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.FBackColor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.FBackColor.Width = 48;
            // 
            // FWidth
            // 
            this.FWidth.Frozen = true;
            this.FWidth.HeaderText = "列宽";
            this.FWidth.Name = "FWidth";
            this.FWidth.Width = 35;
            // 
            // FFontSize
            // 
            this.FFontSize.Frozen = true;
            this.FFontSize.HeaderText = "字号";
            this.FFontSize.Name = "FFontSize";
            this.FFontSize.Width = 35;
            // 
            // FDisplayIndex
            // 
            this.FDisplayIndex.HeaderText = "显示位置";
            this.FDisplayIndex.Name = "FDisplayIndex";
            this.FDisplayIndex.ReadOnly = true;
            this.FDisplayIndex.Width = 90;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.Frozen = true;
            this.dataGridViewCheckBoxColumn1.HeaderText = "可见";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.Width = 35;
            // 
            // dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.Frozen = true;
            this.dataGridViewCheckBoxColumn2.HeaderText = "只读";
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            this.dataGridViewCheckBoxColumn2.Width = 35;
            // 
            // dataGridViewCheckBoxColumn3
            // 
            this.dataGridViewCheckBoxColumn3.Frozen = true;
            this.dataGridViewCheckBoxColumn3.HeaderText = "固定";
            this.dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            this.dataGridViewCheckBoxColumn3.Width = 35;
            // 
            // dataGridViewCheckBoxColumn4
            // 
            this.dataGridViewCheckBoxColumn4.Frozen = true;
            this.dataGridViewCheckBoxColumn4.HeaderText = "默认样式";
            this.dataGridViewCheckBoxColumn4.Name = "dataGridViewCheckBoxColumn4";
            this.dataGridViewCheckBoxColumn4.Width = 60;
            // 
            // dataGridViewCheckBoxColumn5
            // 
            this.dataGridViewCheckBoxColumn5.HeaderText = "排序";
            this.dataGridViewCheckBoxColumn5.Name = "dataGridViewCheckBoxColumn5";
            this.dataGridViewCheckBoxColumn5.Width = 35;
            // 
            // FVisible
            // 
            this.FVisible.Frozen = true;
            this.FVisible.HeaderText = "可见";
            this.FVisible.Name = "FVisible";
            this.FVisible.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.FVisible.Width = 35;
            // 
            // FReadOnly
            // 
            this.FReadOnly.Frozen = true;
            this.FReadOnly.HeaderText = "只读";
            this.FReadOnly.Name = "FReadOnly";
            this.FReadOnly.Width = 35;
            // 
            // FFrozen
            // 
            this.FFrozen.Frozen = true;
            this.FFrozen.HeaderText = "固定";
            this.FFrozen.Name = "FFrozen";
            this.FFrozen.Width = 35;
            // 
            // FDefaultStyle
            // 
            this.FDefaultStyle.Frozen = true;
            this.FDefaultStyle.HeaderText = "默认样式";
            this.FDefaultStyle.Name = "FDefaultStyle";
            this.FDefaultStyle.Width = 60;
            // 
            // FSortable
            // 
            this.FSortable.HeaderText = "排序";
            this.FSortable.Name = "FSortable";
            this.FSortable.Width = 35;
            // 
            // frmGridConfig
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(575, 425);
            this.Controls.Add(this.btnFontSize);
            this.Controls.Add(this.btnDownRow);
            this.Controls.Add(this.btnUpRow);
            this.Controls.Add(this.btnDetail);
            this.Controls.Add(this.btnBackColorColumn);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(591, 463);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(501, 423);
            this.Name = "frmGridConfig";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "表格属性配置";
            this.Load += new System.EventHandler(this.frmGridConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHeaderHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRowHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRowHeaderWidth)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumnConfig)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnBackColor;
        private System.Windows.Forms.Label lblBackColor;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown numHeaderHeight;
        private System.Windows.Forms.NumericUpDown numRowHeight;
        private System.Windows.Forms.NumericUpDown numRowHeaderWidth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkDefaultStyle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridView dgvColumnConfig;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnFontSize;
        private System.Windows.Forms.Button btnBackColorColumn;
        private System.Windows.Forms.Button btnDetail;
        private System.Windows.Forms.Button btnUpRow;
        private System.Windows.Forms.Button btnDownRow;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn FHeaderText;
        private System.Windows.Forms.DataGridViewTextBoxColumn FFieldName;
        private System.Windows.Forms.DataGridViewButtonColumn FBackColor;
        private System.Windows.Forms.DataGridViewButtonColumn FWidth;
        private System.Windows.Forms.DataGridViewButtonColumn FFontSize;
        private System.Windows.Forms.DataGridViewCheckBoxColumn FVisible;
        private System.Windows.Forms.DataGridViewCheckBoxColumn FReadOnly;
        private System.Windows.Forms.DataGridViewCheckBoxColumn FFrozen;
        private System.Windows.Forms.DataGridViewCheckBoxColumn FDefaultStyle;
        private System.Windows.Forms.DataGridViewCheckBoxColumn FSortable;
        private System.Windows.Forms.DataGridViewTextBoxColumn FDisplayIndex;
    }
}
