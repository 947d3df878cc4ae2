namespace PELRADOR.Common.UC.DgvBase
{
    partial class frmDgvConfigOriginal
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
            this.dgvOriginal = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOriginal)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvOriginal
            // 
            this.dgvOriginal.AllowUserToAddRows = false;
            this.dgvOriginal.AllowUserToDeleteRows = false;
            this.dgvOriginal.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvOriginal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOriginal.ReadOnly = true;
            this.dgvOriginal.Location = new System.Drawing.Point(0, 0);
            this.dgvOriginal.Name = "dgvOriginal";
            this.dgvOriginal.Size = new System.Drawing.Size(520, 360);
            this.dgvOriginal.TabIndex = 0;
            // 
            // frmDgvConfigOriginal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 360);
            this.Controls.Add(this.dgvOriginal);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Name = "frmDgvConfigOriginal";
            this.Text = "原始字段信息";
            ((System.ComponentModel.ISupportInitialize)(this.dgvOriginal)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvOriginal;
    }
}
