namespace PELRADOR.Tools.CAD.UI {
    partial class frmSetCloud {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblR;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.Label lblAngle;
        private System.Windows.Forms.NumericUpDown numR;
        private System.Windows.Forms.NumericUpDown numColor;
        private System.Windows.Forms.NumericUpDown numAngle;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblR = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.lblAngle = new System.Windows.Forms.Label();
            this.numR = new System.Windows.Forms.NumericUpDown();
            this.numColor = new System.Windows.Forms.NumericUpDown();
            this.numAngle = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
            this.SuspendLayout();
            // 
            // lblR
            // 
            this.lblR.AutoSize = true;
            this.lblR.Location = new System.Drawing.Point(12, 15);
            this.lblR.Name = "lblR";
            this.lblR.Text = "弧长";
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Location = new System.Drawing.Point(12, 44);
            this.lblColor.Name = "lblColor";
            this.lblColor.Text = "颜色";
            // 
            // lblAngle
            // 
            this.lblAngle.AutoSize = true;
            this.lblAngle.Location = new System.Drawing.Point(12, 73);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Text = "弧度(度)";
            // 
            // numR
            // 
            this.numR.Location = new System.Drawing.Point(80, 12);
            this.numR.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numR.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numR.Name = "numR";
            this.numR.Size = new System.Drawing.Size(120, 21);
            this.numR.TabIndex = 0;
            this.numR.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // numColor
            // 
            this.numColor.Location = new System.Drawing.Point(80, 41);
            this.numColor.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            this.numColor.Name = "numColor";
            this.numColor.Size = new System.Drawing.Size(120, 21);
            this.numColor.TabIndex = 1;
            // 
            // numAngle
            // 
            this.numAngle.Location = new System.Drawing.Point(80, 70);
            this.numAngle.Maximum = new decimal(new int[] { 359, 0, 0, 0 });
            this.numAngle.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numAngle.Name = "numAngle";
            this.numAngle.Size = new System.Drawing.Size(120, 21);
            this.numAngle.TabIndex = 2;
            this.numAngle.Value = new decimal(new int[] { 90, 0, 0, 0 });
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(44, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(125, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSetCloud
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 139);
            this.Controls.Add(this.lblR);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.numR);
            this.Controls.Add(this.numColor);
            this.Controls.Add(this.numAngle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetCloud";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "云线设置";
            this.Load += new System.EventHandler(this.frmSetCloud_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
