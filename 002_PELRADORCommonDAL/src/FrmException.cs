/*
 * Shows an error dialog with a short message and, on request, a read-only details box. Its text
 * comes from the static Msg and ExMsg, which every instance shares, so callers set them before the
 * form loads. The details button toggles the lower split panel and the form height, and OK
 * disposes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PELRADOR.Common.DAL.Frm;
using PELRADOR.Common.DAL.Xml;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 异常对话框
    /// </summary>
    internal class FrmException: FrmBase
    {
        private static string msg; //定义显示的信息
        private static string exMsg; //定义详细信息
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.RichTextBox rtxtExMsg;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnExDetail;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// 显示的信息
        /// </summary>
        public static string Msg
        {
            set { msg = value; }
            get { return msg; }
        }
        /// <summary>
        /// 详细信息
        /// </summary>
        public static string ExMsg
        {
            set { exMsg = value; }
            get { return exMsg; }
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
 
 
 
        private System.ComponentModel.IContainer components = null;
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FrmException()
        {
            InitializeComponent();
        }
        #endregion

        #region ExceptionForm_Load event handler

        /// <summary>
        /// ExceptionForm_Load event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void ExceptionForm_Load(object sender, System.EventArgs e)
        {
            // The values are read once at Load, so changing Msg or ExMsg later does not update a
            // dialog that is already open.
            lblMsg.Text = msg;
            rtxtExMsg.Text = exMsg;
        }
        #endregion

        #region btnExDetail_Click event handler
        /// <summary>
        /// 显示或隐藏详细信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExDetail_Click(object sender, System.EventArgs e)
        {
            // The button's own text holds the expanded or collapsed state, so this literal must
            // match the initial text set in InitializeComponent; 300 and 117 are the expanded and
            // collapsed heights.
            if (btnExDetail.Text=="详细信息")
            {
                btnExDetail.Text="隐藏信息";
                this.Height=300;
                splitContainer1.Panel2Collapsed=false;                
            }
            else
            {
                btnExDetail.Text="详细信息";
                this.Height=117;
                splitContainer1.Panel2Collapsed=true;
            }
        }
        #endregion

        private void lblMsg_Click(object sender, EventArgs e)
        {

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Dispose closes the form without setting a DialogResult.
            this.Dispose();
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 代码

       

        /// <summary>
        /// The details panel starts collapsed and Panel1 has a fixed size, so when the form is
        /// expanded the extra height goes to the details box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmException));
            this.lblMsg = new System.Windows.Forms.Label();
            this.rtxtExMsg = new System.Windows.Forms.RichTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnExDetail = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMsg.Location = new System.Drawing.Point(62, 9);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(253, 90);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.Click += new System.EventHandler(this.lblMsg_Click);
            // 
            // rtxtExMsg
            // 
            this.rtxtExMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxtExMsg.Location = new System.Drawing.Point(0, 0);
            this.rtxtExMsg.Name = "rtxtExMsg";
            this.rtxtExMsg.ReadOnly = true;
            this.rtxtExMsg.Size = new System.Drawing.Size(150, 46);
            this.rtxtExMsg.TabIndex = 2;
            this.rtxtExMsg.Text = "";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(321, 42);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnExDetail
            // 
            this.btnExDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExDetail.Location = new System.Drawing.Point(321, 12);
            this.btnExDetail.Name = "btnExDetail";
            this.btnExDetail.Size = new System.Drawing.Size(75, 23);
            this.btnExDetail.TabIndex = 4;
            this.btnExDetail.Text = "详细信息";
            this.btnExDetail.UseVisualStyleBackColor = true;
            this.btnExDetail.Click += new System.EventHandler(this.btnExDetail_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 34);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel1.Controls.Add(this.btnOk);
            this.splitContainer1.Panel1.Controls.Add(this.btnExDetail);
            this.splitContainer1.Panel1.Controls.Add(this.lblMsg);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rtxtExMsg);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(408, 108);
            this.splitContainer1.SplitterDistance = 73;
            this.splitContainer1.TabIndex = 5;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(408, 108);
            this.Controls.Add(this.splitContainer1);
            this.Name = "FrmException";
            this.Text = "提示信息";
            this.Load += new System.EventHandler(this.ExceptionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

 
        #endregion
    }
}
