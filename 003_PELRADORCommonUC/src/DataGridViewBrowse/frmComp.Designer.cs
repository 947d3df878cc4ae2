namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    partial class frmComp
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
            this.lstCol = new System.Windows.Forms.ListBox();
            this.If = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgComp = new System.Windows.Forms.DataGridView();
            this.btnCheck = new System.Windows.Forms.Button();
            this.btnOK = new PELRADOR.Common.UC.Btn.BtnOK();
            this.btnCancel = new PELRADOR.Common.UC.Btn.BtnCancel();
            ((System.ComponentModel.ISupportInitialize)(this.dgComp)).BeginInit();
            this.SuspendLayout();
            // 
            // lstCol
            // 
            this.lstCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lstCol.ItemHeight = 12;
            this.lstCol.Location = new System.Drawing.Point(0, 0);
            this.lstCol.Name = "lstCol";
            this.lstCol.Size = new System.Drawing.Size(140, 292);
            this.lstCol.TabIndex = 0;
            this.lstCol.DoubleClick += new System.EventHandler(this.lstCol_DoubleClick);
            // 
            // If
            // 
            this.If.HeaderText = "条件";
            this.If.Width = 180;
            this.If.Name = "If";
            // 
            // Value
            // 
            this.Value.HeaderText = "计算公式";
            this.Value.Width = 220;
            this.Value.Name = "Value";
            // 
            // dgComp
            // 
            this.dgComp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgComp.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgComp.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.If,
            this.Value});
            this.dgComp.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgComp.Location = new System.Drawing.Point(146, 0);
            this.dgComp.Name = "dgComp";
            this.dgComp.Size = new System.Drawing.Size(454, 292);
            this.dgComp.TabIndex = 1;
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(351, 299);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(75, 23);
            this.btnCheck.TabIndex = 2;
            this.btnCheck.Text = "验证";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(432, 299);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnComp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(513, 299);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmComp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 330);
            this.Controls.Add(this.lstCol);
            this.Controls.Add(this.dgComp);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmComp";
            this.Text = "公式计算";
            ((System.ComponentModel.ISupportInitialize)(this.dgComp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lstCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn If;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.DataGridView dgComp;
        private System.Windows.Forms.Button btnCheck;
        private PELRADOR.Common.UC.Btn.BtnOK btnOK;
        private PELRADOR.Common.UC.Btn.BtnCancel btnCancel;
    }
}
