namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    partial class frmTxtRep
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
            this.label1 = new System.Windows.Forms.Label();
            this.numStart = new System.Windows.Forms.NumericUpDown();
            this.chkEndStart = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numEnd = new System.Windows.Forms.NumericUpDown();
            this.chkEndEnd = new System.Windows.Forms.CheckBox();
            this.chkAssoRep = new System.Windows.Forms.CheckBox();
            this.txtBefore = new PELRADOR.Common.UC.Txt.TxtBase();
            this.label3 = new System.Windows.Forms.Label();
            this.txtAfter = new PELRADOR.Common.UC.Txt.TxtBase();
            this.btnOK = new PELRADOR.Common.UC.Btn.BtnOK();
            this.btnCancel = new PELRADOR.Common.UC.Btn.BtnCancel();
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "起始位置:";
            // 
            // numStart
            // 
            this.numStart.Location = new System.Drawing.Point(80, 12);
            this.numStart.Name = "numStart";
            this.numStart.Size = new System.Drawing.Size(60, 21);
            this.numStart.TabIndex = 1;
            this.numStart.Maximum = 10000;
            this.numStart.Minimum = 1;
            // 
            // chkEndStart
            // 
            this.chkEndStart.AutoSize = true;
            this.chkEndStart.Location = new System.Drawing.Point(150, 14);
            this.chkEndStart.Name = "chkEndStart";
            this.chkEndStart.Size = new System.Drawing.Size(120, 16);
            this.chkEndStart.TabIndex = 2;
            this.chkEndStart.Text = "从末尾数";
            this.chkEndStart.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "结束位置:";
            // 
            // numEnd
            // 
            this.numEnd.Location = new System.Drawing.Point(80, 39);
            this.numEnd.Name = "numEnd";
            this.numEnd.Size = new System.Drawing.Size(60, 21);
            this.numEnd.TabIndex = 4;
            this.numEnd.Maximum = 10000;
            this.numEnd.Minimum = 1;
            // 
            // chkEndEnd
            // 
            this.chkEndEnd.AutoSize = true;
            this.chkEndEnd.Location = new System.Drawing.Point(150, 41);
            this.chkEndEnd.Name = "chkEndEnd";
            this.chkEndEnd.Size = new System.Drawing.Size(120, 16);
            this.chkEndEnd.TabIndex = 5;
            this.chkEndEnd.Text = "从末尾数";
            this.chkEndEnd.UseVisualStyleBackColor = true;
            // 
            // chkAssoRep
            // 
            this.chkAssoRep.AutoSize = true;
            this.chkAssoRep.Location = new System.Drawing.Point(12, 69);
            this.chkAssoRep.Name = "chkAssoRep";
            this.chkAssoRep.Size = new System.Drawing.Size(120, 16);
            this.chkAssoRep.TabIndex = 6;
            this.chkAssoRep.Text = "只替换范围内的字符:";
            this.chkAssoRep.UseVisualStyleBackColor = true;
            // 
            // txtBefore
            // 
            this.txtBefore.Location = new System.Drawing.Point(150, 66);
            this.txtBefore.Name = "txtBefore";
            this.txtBefore.Size = new System.Drawing.Size(135, 21);
            this.txtBefore.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "替换为:";
            // 
            // txtAfter
            // 
            this.txtAfter.Location = new System.Drawing.Point(150, 93);
            this.txtAfter.Name = "txtAfter";
            this.txtAfter.Size = new System.Drawing.Size(135, 21);
            this.txtAfter.TabIndex = 9;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(129, 125);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(210, 125);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmTxtRep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 160);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numStart);
            this.Controls.Add(this.chkEndStart);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numEnd);
            this.Controls.Add(this.chkEndEnd);
            this.Controls.Add(this.chkAssoRep);
            this.Controls.Add(this.txtBefore);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtAfter);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Name = "frmTxtRep";
            this.Text = "按位置替换字符";
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numStart;
        private System.Windows.Forms.CheckBox chkEndStart;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numEnd;
        private System.Windows.Forms.CheckBox chkEndEnd;
        private System.Windows.Forms.CheckBox chkAssoRep;
        private PELRADOR.Common.UC.Txt.TxtBase txtBefore;
        private System.Windows.Forms.Label label3;
        private PELRADOR.Common.UC.Txt.TxtBase txtAfter;
        private PELRADOR.Common.UC.Btn.BtnOK btnOK;
        private PELRADOR.Common.UC.Btn.BtnCancel btnCancel;
    }
}
