/*
 * Borderless progress form that the caller updates through write-only properties while work runs.
 * Count fixes the progress bar's maximum and resets the counter text. Each Index assignment then
 * moves the bar and shows "index/count", while FileName and Fun fill the other two labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 非模态进度界面（先设Count再设Index）
    /// </summary>
    public class FrmWaitingConfirm : Form
    {
        private Label lblFun;
        private Label lblName;
        private Label lblIndex;
        private ProgressBar pgbFile;
        private int count = 0;
        private IContainer components = null;

        public FrmWaitingConfirm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 总数
        /// </summary>
        public int Count
        {
            set
            {
                count = value;
                // Index must not exceed this maximum, because ProgressBar rejects a Value above
                // Maximum with an exception; this is why Count has to be set first.
                pgbFile.Maximum = count;
                lblIndex.Text = "0/" + count;
            }
        }

        /// <summary>
        /// 当前序号
        /// </summary>
        public int Index
        {
            set
            {
                pgbFile.Value = value;
                // e.g. Count 40 and then Index 5 shows "5/40" and fills one eighth of the bar.
                lblIndex.Text = value + "/" + count;
            }
        }

        /// <summary>
        /// 处理内容
        /// </summary>
        public string FileName
        {
            set { lblName.Text = value; }
        }

        /// <summary>
        /// 操作名称
        /// </summary>
        public string Fun
        {
            set { lblFun.Text = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblFun = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblIndex = new System.Windows.Forms.Label();
            this.pgbFile = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblFun
            // 
            this.lblFun.AutoSize = true;
            this.lblFun.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.lblFun.ForeColor = System.Drawing.Color.Teal;
            this.lblFun.Location = new System.Drawing.Point(9, 12);
            this.lblFun.Name = "lblFun";
            this.lblFun.TabIndex = 0;
            // 
            // lblIndex
            // 
            this.lblIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIndex.ForeColor = System.Drawing.Color.Teal;
            this.lblIndex.Location = new System.Drawing.Point(537, 12);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new System.Drawing.Size(120, 14);
            this.lblIndex.TabIndex = 1;
            this.lblIndex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pgbFile
            // 
            this.pgbFile.Location = new System.Drawing.Point(9, 33);
            this.pgbFile.Name = "pgbFile";
            this.pgbFile.Size = new System.Drawing.Size(648, 23);
            this.pgbFile.TabIndex = 2;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.ForeColor = System.Drawing.Color.Teal;
            this.lblName.Location = new System.Drawing.Point(9, 64);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 3;
            // 
            // FrmWaitingConfirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 91);
            this.Controls.Add(this.lblFun);
            this.Controls.Add(this.lblIndex);
            this.Controls.Add(this.pgbFile);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmWaitingConfirm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmWaitingConfirm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
