/*
 * Runs report generation on a BackgroundWorker, so the UI thread stays free to repaint the
 * progress bar. The report drives the bar through the worker it is handed. The form closes when
 * the work ends, whether it finished normally or threw.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELRADOR.Common.REP
{
    /// <summary>
    /// Fills a copied report template while showing progress. ArrParas: [0] target path, [1] grid, [2] dictionary of
    /// fixed cell texts, [3] (optional) report type: 1 is ReportSpec, anything else or none is ReportByComments.
    /// When shown, a BackgroundWorker runs report.CreateReport(path, dgv, dic, worker); the form closes when it ends.
    /// </summary>
    public class frmProgress : Form
    {
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label lblTips;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Must be filled before the form is shown, because the Shown handler passes it to the
        /// worker.
        /// </summary>
        public ArrayList ArrParas = new ArrayList();

        public frmProgress()
        {
            InitializeComponent();
        }

        private void frmProgress_Shown(object sender, EventArgs e)
        {
            // Starting in Shown rather than Load makes the window visible before any progress
            // arrives.
            backgroundWorker1.RunWorkerAsync(ArrParas);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            ArrayList paras = (ArrayList)e.Argument;
            // The Count check lets a three-item list fall back to ReportByComments without
            // indexing past the end. A fourth item that is not numeric makes Convert.ToInt32 throw
            // inside DoWork.
            ReportBase report = paras.Count > 3 && Convert.ToInt32(paras[3]) == 1 ? (ReportBase)new ReportSpec() : new ReportByComments();
            e.Result = report.CreateReport((string)paras[0], paras[1], paras[2], backgroundWorker1);
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised on the UI thread. The bar keeps its default 0–100 range, so a percentage
            // outside it throws here.
            progressBar1.Value = e.ProgressPercentage;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork ends, including when it threw. Neither e.Result
            // nor e.Error is read before closing.
            this.Close();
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
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.lblTips = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 36);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // lblTips
            // 
            this.lblTips.AutoSize = true;
            this.lblTips.Location = new System.Drawing.Point(12, 12);
            this.lblTips.Name = "lblTips";
            this.lblTips.TabIndex = 1;
            this.lblTips.Text = "正在生成报表，请稍候……";
            // 
            // frmProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 72);
            this.ControlBox = false;
            this.Controls.Add(this.lblTips);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmProgress";
            this.ShowInTaskbar = false;
            this.Text = "生成报表";
            this.Shown += new System.EventHandler(this.frmProgress_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
