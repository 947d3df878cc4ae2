namespace PELRADOR.Tools.TableConvertGrid
{
    partial class FrmTableData
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTableData));
            this.dgvTable = new PELRADOR.Common.UC.DgvBase.DataGridViewEx();
            this.tolTable = new ToolStripEx();
            this.tsbtnIn = new System.Windows.Forms.ToolStripButton();
            this.tsbtnOut = new System.Windows.Forms.ToolStripButton();
            this.tolTableCAD = new System.Windows.Forms.ToolStripButton();
            this.tsbtnLoadOut = new System.Windows.Forms.ToolStripButton();
            this.tsbtnLoadIn = new System.Windows.Forms.ToolStripButton();
            this.tolInsertTable = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).BeginInit();
            this.tolTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvTable
            // 
            this.dgvTable.AllowUserToAddRows = false;
            this.dgvTable.AllowUserToOrderColumns = true;
            this.dgvTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTable.ClassName = null;
            this.dgvTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTable.EnableHeadersVisualStyles = false;
            this.dgvTable.Filter = "";
            this.dgvTable.HasError = false;
            this.dgvTable.Location = new System.Drawing.Point(0, 0);
            this.dgvTable.LstNotNullCol = ((System.Collections.Generic.List<string>)(resources.GetObject("dgvTable.LstNotNullCol")));
            this.dgvTable.Name = "dgvTable";
            this.dgvTable.RowHeadersWidth = 25;
            this.dgvTable.RowTemplate.Height = 23;
            this.dgvTable.ShowRowHeader = true;
            this.dgvTable.Size = new System.Drawing.Size(543, 585);
            this.dgvTable.TabIndex = 0;
            this.dgvTable.TableName = "";
            // 
            // tolTable
            // 
            this.tolTable.BackColor = System.Drawing.Color.Silver;
            this.tolTable.DeleteRecord = true;
            this.tolTable.DgvSource = null;
            this.tolTable.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tolTable.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tolTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnIn,
            this.tsbtnOut,
            this.tolTableCAD});
            this.tolTable.Location = new System.Drawing.Point(0, 585);
            this.tolTable.Name = "tolTable";
            this.tolTable.OperationTag = 0;
            this.tolTable.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tolTable.ShowAddBtn = true;
            this.tolTable.ShowDelBtn = true;
            this.tolTable.ShowEditBtn = true;
            this.tolTable.ShowItemToolTips = false;
            this.tolTable.Size = new System.Drawing.Size(543, 40);
            this.tolTable.TabIndex = 1;
            this.tolTable.Text = "toolStripEx1";
            // 
            // tsbtnIn
            // 
            this.tsbtnIn.Image = global::PELRADOR.Tools.TableConvertGrid.Properties.Resources.IN;
            this.tsbtnIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnIn.Name = "tsbtnIn";
            this.tsbtnIn.Size = new System.Drawing.Size(36, 37);
            this.tsbtnIn.Text = "导入";
            this.tsbtnIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbtnIn.Click += new System.EventHandler(this.tsbtnIn_Click);
            // 
            // tsbtnOut
            // 
            this.tsbtnOut.Image = global::PELRADOR.Tools.TableConvertGrid.Properties.Resources.OUT;
            this.tsbtnOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnOut.Name = "tsbtnOut";
            this.tsbtnOut.Size = new System.Drawing.Size(36, 37);
            this.tsbtnOut.Text = "导出";
            this.tsbtnOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbtnOut.Click += new System.EventHandler(this.tsbtnOut_Click);
            // 
            // tolTableCAD
            // 
            this.tolTableCAD.Image = global::PELRADOR.Tools.TableConvertGrid.Properties.Resources.SetValue;
            this.tolTableCAD.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tolTableCAD.Name = "tolTableCAD";
            this.tolTableCAD.Size = new System.Drawing.Size(60, 37);
            this.tolTableCAD.Text = "插入表格";
            this.tolTableCAD.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tolTableCAD.Click += new System.EventHandler(this.tolTableCAD_Click);
            // 
            // tsbtnLoadOut
            // 
            this.tsbtnLoadOut.Image = global::PELRADOR.Tools.TableConvertGrid.Properties.Resources.Select;
            this.tsbtnLoadOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnLoadOut.Name = "tsbtnLoadOut";
            this.tsbtnLoadOut.Size = new System.Drawing.Size(52, 22);
            this.tsbtnLoadOut.Text = "导出";
            // 
            // tsbtnLoadIn
            // 
            this.tsbtnLoadIn.Image = global::PELRADOR.Tools.TableConvertGrid.Properties.Resources.LoadData;
            this.tsbtnLoadIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnLoadIn.Name = "tsbtnLoadIn";
            this.tsbtnLoadIn.Size = new System.Drawing.Size(52, 22);
            this.tsbtnLoadIn.Text = "导入";
            // 
            // tolInsertTable
            // 
            this.tolInsertTable.Image = ((System.Drawing.Image)(resources.GetObject("tolInsertTable.Image")));
            this.tolInsertTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tolInsertTable.Name = "tolInsertTable";
            this.tolInsertTable.Size = new System.Drawing.Size(76, 22);
            this.tolInsertTable.Text = "插入表格";
            // 
            // FrmTableData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(543, 625);
            this.Controls.Add(this.dgvTable);
            this.Controls.Add(this.tolTable);
            this.Name = "GetTableData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "表格内容";
            this.Load += new System.EventHandler(this.GetTableData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).EndInit();
            this.tolTable.ResumeLayout(false);
            this.tolTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PELRADOR.Common.UC.DgvBase.DataGridViewEx dgvTable;
        private System.Windows.Forms.ToolStripButton tsbtnLoadOut;
        private System.Windows.Forms.ToolStripButton tsbtnLoadIn;
        private System.Windows.Forms.ToolStripButton tolInsertTable;
        private ToolStripEx tolTable;
        private System.Windows.Forms.ToolStripButton tsbtnOut;
        private System.Windows.Forms.ToolStripButton tsbtnIn;
        private System.Windows.Forms.ToolStripButton tolTableCAD;
    }
}
