using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PELRADOR.Tools.TableConvertGrid
{
    public partial class FrmSetTableWH
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblH;
        private PELRADOR.Common.UC.Txt.TxtBase txtRow;
        private PELRADOR.Common.UC.Btn.BtnBase btnSelectDis;
        private System.Windows.Forms.Label lbltxtH;
        private System.Windows.Forms.TextBox txtH;
        private System.Windows.Forms.DataGridView dgvSetWH;
        private System.Windows.Forms.Button btnRowH;
        private System.Windows.Forms.Button btnTextH;
        private System.Windows.Forms.Button btnInsert;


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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblH = new System.Windows.Forms.Label();
            this.txtRow = new PELRADOR.Common.UC.Txt.TxtBase();
            this.btnSelectDis = new PELRADOR.Common.UC.Btn.BtnBase();
            this.lbltxtH = new System.Windows.Forms.Label();
            this.txtH = new System.Windows.Forms.TextBox();
            this.dgvSetWH = new System.Windows.Forms.DataGridView();
            this.btnRowH = new System.Windows.Forms.Button();
            this.btnTextH = new System.Windows.Forms.Button();
            this.btnInsert = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSetWH)).BeginInit();
            this.SuspendLayout();
            // 
            // lblH
            // 
            this.lblH.AutoSize = true;
            this.lblH.Location = new System.Drawing.Point(3, 13);
            this.lblH.Name = "lblH";
            this.lblH.Size = new System.Drawing.Size(29, 12);
            this.lblH.TabIndex = 3;
            this.lblH.Text = "行高";
            // 
            // txtRow
            // 
            this.txtRow.Location = new System.Drawing.Point(39, 12);
            this.txtRow.Name = "txtRow";
            this.txtRow.Size = new System.Drawing.Size(107, 21);
            this.txtRow.TabIndex = 1;
            // 
            // btnSelectDis
            // 
            this.btnSelectDis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectDis.Location = new System.Drawing.Point(316, 240);
            this.btnSelectDis.Name = "btnSelectDis";
            this.btnSelectDis.Size = new System.Drawing.Size(75, 23);
            this.btnSelectDis.TabIndex = 5;
            this.btnSelectDis.Text = "拾取列宽";
            this.btnSelectDis.UseVisualStyleBackColor = true;
            this.btnSelectDis.Click += new System.EventHandler(this.btnSelectDis_Click);
            // 
            // lbltxtH
            // 
            this.lbltxtH.AutoSize = true;
            this.lbltxtH.Location = new System.Drawing.Point(244, 16);
            this.lbltxtH.Name = "lbltxtH";
            this.lbltxtH.Size = new System.Drawing.Size(53, 12);
            this.lbltxtH.TabIndex = 6;
            this.lbltxtH.Text = "字体高度";
            // 
            // txtH
            // 
            this.txtH.Location = new System.Drawing.Point(303, 12);
            this.txtH.Name = "txtH";
            this.txtH.Size = new System.Drawing.Size(100, 21);
            this.txtH.TabIndex = 3;
            // 
            // dgvSetWH
            // 
            this.dgvSetWH.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSetWH.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dgvSetWH.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSetWH.Location = new System.Drawing.Point(12, 42);
            this.dgvSetWH.Name = "dgvSetWH";
            this.dgvSetWH.RowTemplate.Height = 23;
            this.dgvSetWH.Size = new System.Drawing.Size(472, 192);
            this.dgvSetWH.TabIndex = 8;
            // 
            // btnRowH
            // 
            this.btnRowH.Location = new System.Drawing.Point(152, 11);
            this.btnRowH.Name = "btnRowH";
            this.btnRowH.Size = new System.Drawing.Size(75, 23);
            this.btnRowH.TabIndex = 2;
            this.btnRowH.Text = "拾取行高";
            this.btnRowH.UseVisualStyleBackColor = true;
            this.btnRowH.Click += new System.EventHandler(this.btnRowH_Click);
            // 
            // btnTextH
            // 
            this.btnTextH.Location = new System.Drawing.Point(409, 11);
            this.btnTextH.Name = "btnTextH";
            this.btnTextH.Size = new System.Drawing.Size(75, 23);
            this.btnTextH.TabIndex = 4;
            this.btnTextH.Text = "拾取字体高度";
            this.btnTextH.UseVisualStyleBackColor = true;
            this.btnTextH.Click += new System.EventHandler(this.btnTextH_Click);
            // 
            // btnInsert
            // 
            this.btnInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInsert.Location = new System.Drawing.Point(408, 240);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(75, 23);
            this.btnInsert.TabIndex = 9;
            this.btnInsert.Text = "确定";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // SetTableWH
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(495, 266);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.btnTextH);
            this.Controls.Add(this.btnRowH);
            this.Controls.Add(this.dgvSetWH);
            this.Controls.Add(this.txtH);
            this.Controls.Add(this.lbltxtH);
            this.Controls.Add(this.btnSelectDis);
            this.Controls.Add(this.txtRow);
            this.Controls.Add(this.lblH);
            this.Name = "SetTableWH";
            this.Text = "设定表格宽度高度";
            this.Load += new System.EventHandler(this.SetTableWH_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSetWH)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
