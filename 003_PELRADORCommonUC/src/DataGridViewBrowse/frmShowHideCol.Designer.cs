namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    partial class frmShowHideCol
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
            this.dgCols = new System.Windows.Forms.DataGridView();
            this.btnOK = new PELRADOR.Common.UC.Btn.BtnOK();
            this.btnCancel = new PELRADOR.Common.UC.Btn.BtnCancel();
            ((System.ComponentModel.ISupportInitialize)(this.dgCols)).BeginInit();
            this.SuspendLayout();
            // 
            // dgCols
            // 
            this.dgCols.AllowUserToAddRows = false;
            this.dgCols.AllowUserToDeleteRows = false;
            this.dgCols.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgCols.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgCols.RowHeadersVisible = false;
            this.dgCols.Location = new System.Drawing.Point(0, 0);
            this.dgCols.Name = "dgCols";
            this.dgCols.Size = new System.Drawing.Size(320, 320);
            this.dgCols.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(152, 329);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(233, 329);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmShowHideCol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 360);
            this.Controls.Add(this.dgCols);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmShowHideCol";
            this.Text = "显示/隐藏列";
            ((System.ComponentModel.ISupportInitialize)(this.dgCols)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgCols;
        private PELRADOR.Common.UC.Btn.BtnOK btnOK;
        private PELRADOR.Common.UC.Btn.BtnCancel btnCancel;
    }
}
