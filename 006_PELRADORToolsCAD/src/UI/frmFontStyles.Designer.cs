namespace PELRADOR.Tools.CAD.UI {
    partial class frmFontStyles {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblFontStyle;
        private System.Windows.Forms.Label lblTHeight;
        private System.Windows.Forms.Label lblWidthFactor;
        private System.Windows.Forms.Label lblUniFont;
        private System.Windows.Forms.Label lblBigFont;
        private System.Windows.Forms.ComboBox cmbFontStyle;
        private System.Windows.Forms.NumericUpDown numTHeight;
        private System.Windows.Forms.NumericUpDown numWidthFactor;
        private System.Windows.Forms.TextBox txtUniFont;
        private System.Windows.Forms.TextBox txtBigFont;
        private System.Windows.Forms.CheckBox chkEditAll;
        private System.Windows.Forms.CheckBox chkEditHeightWidthFactor;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblFontStyle = new System.Windows.Forms.Label();
            this.lblTHeight = new System.Windows.Forms.Label();
            this.lblWidthFactor = new System.Windows.Forms.Label();
            this.lblUniFont = new System.Windows.Forms.Label();
            this.lblBigFont = new System.Windows.Forms.Label();
            this.cmbFontStyle = new System.Windows.Forms.ComboBox();
            this.numTHeight = new System.Windows.Forms.NumericUpDown();
            this.numWidthFactor = new System.Windows.Forms.NumericUpDown();
            this.txtUniFont = new System.Windows.Forms.TextBox();
            this.txtBigFont = new System.Windows.Forms.TextBox();
            this.chkEditAll = new System.Windows.Forms.CheckBox();
            this.chkEditHeightWidthFactor = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numTHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidthFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFontStyle
            // 
            this.lblFontStyle.AutoSize = true;
            this.lblFontStyle.Location = new System.Drawing.Point(12, 15);
            this.lblFontStyle.Name = "lblFontStyle";
            this.lblFontStyle.Text = "文字样式";
            // 
            // lblTHeight
            // 
            this.lblTHeight.AutoSize = true;
            this.lblTHeight.Location = new System.Drawing.Point(12, 44);
            this.lblTHeight.Name = "lblTHeight";
            this.lblTHeight.Text = "字高";
            // 
            // lblWidthFactor
            // 
            this.lblWidthFactor.AutoSize = true;
            this.lblWidthFactor.Location = new System.Drawing.Point(12, 73);
            this.lblWidthFactor.Name = "lblWidthFactor";
            this.lblWidthFactor.Text = "宽高比";
            // 
            // lblUniFont
            // 
            this.lblUniFont.AutoSize = true;
            this.lblUniFont.Location = new System.Drawing.Point(12, 102);
            this.lblUniFont.Name = "lblUniFont";
            this.lblUniFont.Text = "字体";
            // 
            // lblBigFont
            // 
            this.lblBigFont.AutoSize = true;
            this.lblBigFont.Location = new System.Drawing.Point(12, 131);
            this.lblBigFont.Name = "lblBigFont";
            this.lblBigFont.Text = "大字体";
            // 
            // cmbFontStyle
            // 
            this.cmbFontStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontStyle.Location = new System.Drawing.Point(80, 12);
            this.cmbFontStyle.Name = "cmbFontStyle";
            this.cmbFontStyle.Size = new System.Drawing.Size(150, 20);
            this.cmbFontStyle.TabIndex = 0;
            // 
            // numTHeight
            // 
            this.numTHeight.Location = new System.Drawing.Point(80, 41);
            this.numTHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numTHeight.Name = "numTHeight";
            this.numTHeight.Size = new System.Drawing.Size(150, 21);
            this.numTHeight.TabIndex = 1;
            // 
            // numWidthFactor
            // 
            this.numWidthFactor.DecimalPlaces = 2;
            this.numWidthFactor.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numWidthFactor.Location = new System.Drawing.Point(80, 70);
            this.numWidthFactor.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numWidthFactor.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.numWidthFactor.Name = "numWidthFactor";
            this.numWidthFactor.Size = new System.Drawing.Size(150, 21);
            this.numWidthFactor.TabIndex = 2;
            this.numWidthFactor.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // txtUniFont
            // 
            this.txtUniFont.Location = new System.Drawing.Point(80, 99);
            this.txtUniFont.Name = "txtUniFont";
            this.txtUniFont.Size = new System.Drawing.Size(150, 21);
            this.txtUniFont.TabIndex = 3;
            this.txtUniFont.Text = "txt.shx";
            // 
            // txtBigFont
            // 
            this.txtBigFont.Location = new System.Drawing.Point(80, 128);
            this.txtBigFont.Name = "txtBigFont";
            this.txtBigFont.Size = new System.Drawing.Size(150, 21);
            this.txtBigFont.TabIndex = 4;
            this.txtBigFont.Text = "gbcbig.shx";
            // 
            // chkEditAll
            // 
            this.chkEditAll.AutoSize = true;
            this.chkEditAll.Location = new System.Drawing.Point(14, 160);
            this.chkEditAll.Name = "chkEditAll";
            this.chkEditAll.TabIndex = 5;
            this.chkEditAll.Text = "修改全部文字";
            this.chkEditAll.UseVisualStyleBackColor = true;
            // 
            // chkEditHeightWidthFactor
            // 
            this.chkEditHeightWidthFactor.AutoSize = true;
            this.chkEditHeightWidthFactor.Checked = true;
            this.chkEditHeightWidthFactor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEditHeightWidthFactor.Location = new System.Drawing.Point(14, 184);
            this.chkEditHeightWidthFactor.Name = "chkEditHeightWidthFactor";
            this.chkEditHeightWidthFactor.TabIndex = 6;
            this.chkEditHeightWidthFactor.Text = "同时修改字高和宽高比";
            this.chkEditHeightWidthFactor.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(74, 214);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(155, 214);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmFontStyles
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(244, 249);
            this.Controls.Add(this.lblFontStyle);
            this.Controls.Add(this.lblTHeight);
            this.Controls.Add(this.lblWidthFactor);
            this.Controls.Add(this.lblUniFont);
            this.Controls.Add(this.lblBigFont);
            this.Controls.Add(this.cmbFontStyle);
            this.Controls.Add(this.numTHeight);
            this.Controls.Add(this.numWidthFactor);
            this.Controls.Add(this.txtUniFont);
            this.Controls.Add(this.txtBigFont);
            this.Controls.Add(this.chkEditAll);
            this.Controls.Add(this.chkEditHeightWidthFactor);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFontStyles";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文字样式";
            this.Load += new System.EventHandler(this.frmFontStyles_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numTHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidthFactor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
