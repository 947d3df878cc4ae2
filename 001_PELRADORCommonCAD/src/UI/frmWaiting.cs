/*
 * Shows a borderless, half-transparent progress panel centred on screen for a batch run. Callers
 * set Count first, then push Index, FileName and Fun as each item is processed. Each setter writes
 * straight into the labels and the progress bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PELRADOR.Common.CAD.UI
{
  public class frmWaiting : Form
  {
    private Label label8;
    private Label label7;
    private Label lblCount;
    private Label lblIndex;
    private Label lblName;
    private Label label4;
    private ProgressBar pgbFile;
    public Label lblPercent;
    public Label label1;
    private Label lblFun;
    private int count=0;
    private IContainer components = null;

    public frmWaiting()
      : base()
    {
      this.InitializeComponent();
    }

    public int Count {
      set 
      { 
        this.count = value;
        pgbFile.Maximum = count;
        lblCount.Text = count.ToString();
      } 
    }

    /// <summary>
    /// Count must be set before Index, because the progress bar's Maximum comes from Count and a
    /// Value above Maximum throws. The percentage uses double division, so Count 200 and Index 50
    /// give 0.25, shown as 25%.
    /// </summary>
    public int Index {
      set { 
          pgbFile.Value = value;
          lblIndex.Text = value.ToString();

          lblPercent.Text = string.Format("{0:##%}", (double)value/count);
      }
    }

    public string FileName
    {
      set { lblName.Text = value; }
    }
    public string Fun
    {
      set { lblFun.Text = value; }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.label8 = new Label();
      this.label7 = new Label();
      this.lblCount = new Label();
      this.lblIndex = new Label();
      this.lblName = new Label();
      this.label4 = new Label();
      this.pgbFile = new ProgressBar();
      this.lblPercent = new Label();
      this.label1 = new Label();
      this.lblFun = new Label();
      this.SuspendLayout();
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new Point(362, 14);
      this.label8.Name = "label8";
      this.label8.Size = new Size(53, 12);
      this.label8.TabIndex = 18;
      this.label8.Text = "个文件。";
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new Point(114, 14);
      this.label7.Name = "label7";
      this.label7.Size = new Size(185, 12);
      this.label7.TabIndex = 17;
      this.label7.Text = "个文件需要\u3000\u3000\u3000\u3000\u3000；现在是第";
      // 
      // lblCount
      // 
      this.lblCount.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
      this.lblCount.ForeColor = Color.Teal;
      this.lblCount.Location = new Point(32, 12);
      this.lblCount.Name = "lblCount";
      this.lblCount.Size = new Size(39, 14);
      this.lblCount.TabIndex = 16;
      this.lblCount.Text = "1000";
      this.lblCount.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // lblIndex
      // 
      this.lblIndex.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
      this.lblIndex.ForeColor = Color.Teal;
      this.lblIndex.Location = new Point(305, 12);
      this.lblIndex.Name = "lblIndex";
      this.lblIndex.Size = new Size(39, 14);
      this.lblIndex.TabIndex = 15;
      this.lblIndex.Text = "1000";
      this.lblIndex.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // lblName
      // 
      this.lblName.AutoSize = true;
      this.lblName.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
      this.lblName.ForeColor = Color.Teal;
      this.lblName.Location = new Point(96, 62);
      this.lblName.Name = "lblName";
      this.lblName.Size = new Size(41, 12);
      this.lblName.TabIndex = 14;
      this.lblName.Text = "文件名";
      this.lblName.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new Point(7, 64);
      this.label4.Name = "label4";
      this.label4.Size = new Size(83, 12);
      this.label4.TabIndex = 13;
      this.label4.Text = "正在处理文件:";
      // 
      // pgbFile
      // 
      this.pgbFile.Location = new Point(9, 33);
      this.pgbFile.Name = "pgbFile";
      this.pgbFile.Size = new Size(648, 23);
      this.pgbFile.TabIndex = 12;
      // 
      // lblPercent
      // 
      this.lblPercent.AutoSize = true;
      this.lblPercent.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
      this.lblPercent.ForeColor = Color.Teal;
      this.lblPercent.Location = new Point(631, 14);
      this.lblPercent.Name = "lblPercent";
      this.lblPercent.Size = new Size(26, 12);
      this.lblPercent.TabIndex = 11;
      this.lblPercent.Text = "20%";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new Point(9, 14);
      this.label1.Name = "label1";
      this.label1.Size = new Size(17, 12);
      this.label1.TabIndex = 10;
      this.label1.Text = "共";
      // 
      // lblFun
      // 
      this.lblFun.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
      this.lblFun.ForeColor = Color.Teal;
      this.lblFun.Location = new Point(179, 12);
      this.lblFun.Name = "lblFun";
      this.lblFun.Size = new Size(60, 16);
      this.lblFun.TabIndex = 19;
      this.lblFun.Text = "处理提交";
      this.lblFun.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // frmWaiting
      // 
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(664, 91);
      this.Controls.Add(this.lblFun);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.lblCount);
      this.Controls.Add(this.lblIndex);
      this.Controls.Add(this.lblName);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.pgbFile);
      this.Controls.Add(this.lblPercent);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "frmWaiting";
      this.Opacity = 0.5D;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "frmWaiting";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

  }
}
