namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    partial class frmFindData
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
            this.dgFind = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTxt = new PELRADOR.Common.UC.Txt.TxtBase();
            this.btnOK = new PELRADOR.Common.UC.Btn.BtnOK();
            this.btnCancel = new PELRADOR.Common.UC.Btn.BtnCancel();
            ((System.ComponentModel.ISupportInitialize)(this.dgFind)).BeginInit();
            this.SuspendLayout();
            // 
            // dgFind
            // 
            this.dgFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgFind.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgFind.Location = new System.Drawing.Point(0, 0);
            this.dgFind.Name = "dgFind";
            this.dgFind.Size = new System.Drawing.Size(480, 200);
            this.dgFind.TabIndex = 0;
            this.dgFind.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFind_CellValueChanged);
            this.dgFind.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgFind_CurrentCellDirtyStateChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 208);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "查询条件:";
            // 
            // txtTxt
            // 
            this.txtTxt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTxt.Multiline = true;
            this.txtTxt.Location = new System.Drawing.Point(12, 225);
            this.txtTxt.Name = "txtTxt";
            this.txtTxt.Size = new System.Drawing.Size(456, 68);
            this.txtTxt.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(312, 299);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(393, 299);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmFindData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 330);
            this.Controls.Add(this.dgFind);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTxt);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmFindData";
            this.Text = "高级查找";
            ((System.ComponentModel.ISupportInitialize)(this.dgFind)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgFind;
        private System.Windows.Forms.Label label1;
        private PELRADOR.Common.UC.Txt.TxtBase txtTxt;
        private PELRADOR.Common.UC.Btn.BtnOK btnOK;
        private PELRADOR.Common.UC.Btn.BtnCancel btnCancel;
    }
}
