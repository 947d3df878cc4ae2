namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    partial class frmSort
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
            this.colName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgSort = new System.Windows.Forms.DataGridView();
            this.btnOK = new PELRADOR.Common.UC.Btn.BtnOK();
            this.btnCancel = new PELRADOR.Common.UC.Btn.BtnCancel();
            ((System.ComponentModel.ISupportInitialize)(this.dgSort)).BeginInit();
            this.SuspendLayout();
            // 
            // colName
            // 
            this.colName.HeaderText = "排序列";
            this.colName.Width = 170;
            this.colName.Name = "colName";
            // 
            // colOrder
            // 
            this.colOrder.HeaderText = "顺序";
            this.colOrder.Width = 80;
            this.colOrder.Name = "colOrder";
            // 
            // dgSort
            // 
            this.dgSort.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSort.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgSort.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colOrder});
            this.dgSort.Location = new System.Drawing.Point(0, 0);
            this.dgSort.Name = "dgSort";
            this.dgSort.Size = new System.Drawing.Size(320, 180);
            this.dgSort.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(152, 189);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(233, 189);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 220);
            this.Controls.Add(this.dgSort);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmSort";
            this.Text = "排序";
            ((System.ComponentModel.ISupportInitialize)(this.dgSort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridViewComboBoxColumn colName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colOrder;
        private System.Windows.Forms.DataGridView dgSort;
        private PELRADOR.Common.UC.Btn.BtnOK btnOK;
        private PELRADOR.Common.UC.Btn.BtnCancel btnCancel;
    }
}
