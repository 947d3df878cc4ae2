/*
 * Dialog that collects how missing fonts should be replaced and how a chosen text style's fonts
 * should be swapped. Before showing it, the caller fills lstSuPath, lstBigFont and lstUniFont.
 * Load binds those lists to the controls and reads the active drawing's text style names. OK
 * validates the choices against the font lists, stores them in cfont and sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PELRADOR.Tools.FonRep.UI
{
  public class frmFont : Form
  {
    private ListBox lstSuportPath;
    private ComboBox comUni;
    private ComboBox comBig;
    private Label label2;
    private Label label3;
    private GroupBox groupBox1;
    private GroupBox groupBox2;
    private Button btnOk;
    private Button btnCancel;
    private GroupBox groupBox3;
    private Label label4;
    private ComboBox comBigRep;
    private Label label5;
    private Label label1;
    private ComboBox comUniRep;
    private CheckBox chkReFontSty;
    private ComboBox comFontStyle;
    private IContainer components = null;

    public List<string> lstSuPath;
    public List<string> lstBigFont;
    public List<string> lstUniFont;
    public CFont cfont;

    public frmFont()
      : base()
    {
      this.InitializeComponent();

    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      string BigFont = this.comBig.Text.Trim();
      string UniFont = this.comUni.Text.Trim();

      string FontSty = comFontStyle.Text.Trim();
      string UniRep = this.comUniRep.Text;
      string BigRep = this.comBigRep.Text;

      // Collects every validation message, so the user sees all problems at once.
      StringBuilder sd = new StringBuilder();

      if ( this.chkReFontSty.Checked && FontSty.Equals(""))
      {
        sd.Append("字体样式名不能为空\r\n");
      }

      // The replacement fonts are checked even when the checkbox is off. A replacement name is
      // reported only when it differs from the main font, so the same name is not listed twice.
      if (!(this.lstBigFont.Contains(BigFont) && this.lstUniFont.Contains(UniFont) && this.lstBigFont.Contains(BigRep) && this.lstUniFont.Contains(UniRep))  )
      {
        sd.Append("字体文件搜索支持路径中不存在字体文件：");
        if (this.lstUniFont.Contains(UniFont) == false) sd.Append(UniFont);
        if (this.lstBigFont.Contains(BigFont) == false) sd.Append("，" + BigFont);
        if (this.lstUniFont.Contains(UniRep) ==false && UniRep.Equals(UniFont)==false ) sd.Append("，" + UniRep);
        if (this.lstBigFont.Contains(BigRep) == false && BigRep.Equals(BigFont) == false) sd.Append("，" + BigRep);
      }

      // Any message leaves the dialog open with no cfont built.
      if (sd.ToString().Equals("") == false)
      {
        MessageBox.Show(sd.ToString(), "AutoCAD");
      }
      else
      {
        this.cfont = new CFont();
        this.cfont.BigFont = BigFont;
        this.cfont.UniFont = UniFont;

        this.cfont.IsRep = this.chkReFontSty.Checked;
        // FontSty and the replacement fonts are assigned only when replacement is on.
        if( this.cfont.IsRep)
        {
          this.cfont.FontSty= FontSty;

          this.cfont.UniFontRep = UniRep;
          this.cfont.BigFontRep = BigRep;
        }

        this.DialogResult = DialogResult.OK;
      }
    }

    private void frmFont_Load(object sender, EventArgs e)
    {
      this.lstSuportPath.DataSource = this.lstSuPath;
      this.comBig.DataSource = this.lstBigFont;
      this.comUni.DataSource = this.lstUniFont;


      // Copies are bound instead of the same lists. Two combo boxes bound to one list share a
      // currency manager, and choosing in one would change the other.
      List<string> lstBig = new List<string>();
      lstBig.AddRange(this.lstBigFont);
      this.comBigRep.DataSource = lstBig;

      List<string> LstUni = new List<string>();
      LstUni.AddRange(this.lstUniFont);
      this.comUniRep.DataSource = LstUni;

      // On these drop-down-list combos, setting Text selects the matching bound item if one
      // exists.
      this.comBigRep.Text = this.comBig.Text = "hztxta.shx";
      this.comUniRep.Text = this.comUni.Text = "simplex.shx";

      Database db = Application.DocumentManager.MdiActiveDocument.Database;

      if (db != null)
      {

        // The transaction only reads and is never committed.
        using (Transaction trans = db.TransactionManager.StartTransaction())
        {
          TextStyleTable tbl = trans.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
          foreach (ObjectId id in tbl)
          {
            TextStyleTableRecord tblRec = trans.GetObject(id, OpenMode.ForRead) as TextStyleTableRecord;
            string bigEind,fontEind,name;
            // Only the style name output is used here.
            Base.GetFontStyBigUin(tblRec, out  bigEind, out fontEind, out  name);
            this.comFontStyle.Items.Add(name);
          }
        }
      }
    }

    private void chkReFontSty_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox chk = sender as CheckBox;
      // The style and replacement pickers are usable only while replacement is checked.
      this.comFontStyle.Enabled=this.comBigRep.Enabled = this.comUniRep.Enabled = chk.Checked;

    }

    private void comFontStyle_SelectedIndexChanged(object sender, EventArgs e)
    {
      Database db = Application.DocumentManager.MdiActiveDocument.Database;

      if (db != null)
      {

        using (Transaction trans = db.TransactionManager.StartTransaction())
        {
          TextStyleTable tbl = trans.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
          foreach (ObjectId id in tbl)
          {
            TextStyleTableRecord tblRec = trans.GetObject(id, OpenMode.ForRead) as TextStyleTableRecord;

            // Names match without regard to case. The first matching style fills the replacement
            // combos with its own fonts.
            if (tblRec.Name.ToLower().Equals(this.comFontStyle.Text.ToLower()) == true)
            {
              string bigEind, fontEind, name;
              Base.GetFontStyBigUin(tblRec, out  bigEind, out fontEind, out  name);
              this.comUniRep.Text = fontEind;
              this.comBigRep.Text = bigEind ;
              break;
            }
           
          }
        }
      }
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
      this.lstSuportPath = new ListBox();
      this.comUni = new ComboBox();
      this.comBig = new ComboBox();
      this.label2 = new Label();
      this.label3 = new Label();
      this.groupBox1 = new GroupBox();
      this.groupBox2 = new GroupBox();
      this.btnOk = new Button();
      this.btnCancel = new Button();
      this.groupBox3 = new GroupBox();
      this.label4 = new Label();
      this.comBigRep = new ComboBox();
      this.label5 = new Label();
      this.label1 = new Label();
      this.comFontStyle = new ComboBox();
      this.comUniRep = new ComboBox();
      this.chkReFontSty = new CheckBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // lstSuportPath
      // 
      this.lstSuportPath.ForeColor = SystemColors.GrayText;
      this.lstSuportPath.FormattingEnabled = true;
      this.lstSuportPath.HorizontalScrollbar = true;
      this.lstSuportPath.ItemHeight = 12;
      this.lstSuportPath.Location = new Point(5, 18);
      this.lstSuportPath.Name = "lstSuportPath";
      this.lstSuportPath.Size = new Size(364, 136);
      this.lstSuportPath.TabIndex = 0;
      // 
      // comUni
      // 
      this.comUni.FormattingEnabled = true;
      this.comUni.Location = new Point(90, 18);
      this.comUni.Name = "comUni";
      this.comUni.Size = new Size(104, 20);
      this.comUni.TabIndex = 1;
      this.comUni.Text = "simplex.shx";
      // 
      // comBig
      // 
      this.comBig.FormattingEnabled = true;
      this.comBig.Location = new Point(90, 44);
      this.comBig.Name = "comBig";
      this.comBig.Size = new Size(104, 20);
      this.comBig.TabIndex = 1;
      this.comBig.Text = "hztxta.shx";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new Point(18, 21);
      this.label2.Name = "label2";
      this.label2.Size = new Size(65, 12);
      this.label2.TabIndex = 2;
      this.label2.Text = "常规字体：";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new Point(30, 47);
      this.label3.Name = "label3";
      this.label3.Size = new Size(53, 12);
      this.label3.TabIndex = 2;
      this.label3.Text = "大字体：";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.comBig);
      this.groupBox1.Controls.Add(this.comUni);
      this.groupBox1.Location = new Point(3, 4);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new Size(213, 75);
      this.groupBox1.TabIndex = 3;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "选择缺少时要替换的字体";
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.lstSuportPath);
      this.groupBox2.Location = new Point(3, 196);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new Size(375, 160);
      this.groupBox2.TabIndex = 4;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "字体文件搜索支持路径";
      // 
      // btnOk
      // 
      this.btnOk.Location = new Point(262, 109);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new Size(76, 26);
      this.btnOk.TabIndex = 5;
      this.btnOk.Text = "确定";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new Point(262, 149);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(76, 26);
      this.btnCancel.TabIndex = 5;
      this.btnCancel.Text = "取消";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.label4);
      this.groupBox3.Controls.Add(this.comBigRep);
      this.groupBox3.Controls.Add(this.label5);
      this.groupBox3.Controls.Add(this.label1);
      this.groupBox3.Controls.Add(this.comFontStyle);
      this.groupBox3.Controls.Add(this.comUniRep);
      this.groupBox3.Controls.Add(this.chkReFontSty);
      this.groupBox3.Location = new Point(3, 87);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new Size(213, 103);
      this.groupBox3.TabIndex = 6;
      this.groupBox3.TabStop = false;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new Point(30, 75);
      this.label4.Name = "label4";
      this.label4.Size = new Size(53, 12);
      this.label4.TabIndex = 2;
      this.label4.Text = "大字体：";
      // 
      // comBigRep
      // 
      this.comBigRep.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comBigRep.Enabled = false;
      this.comBigRep.FormattingEnabled = true;
      this.comBigRep.Location = new Point(90, 72);
      this.comBigRep.Name = "comBigRep";
      this.comBigRep.Size = new Size(104, 20);
      this.comBigRep.TabIndex = 9;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new Point(7, 24);
      this.label5.Name = "label5";
      this.label5.Size = new Size(77, 12);
      this.label5.TabIndex = 2;
      this.label5.Text = "字体样式名：";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new Point(18, 50);
      this.label1.Name = "label1";
      this.label1.Size = new Size(65, 12);
      this.label1.TabIndex = 2;
      this.label1.Text = "常规字体：";
      // 
      // comFontStyle
      // 
      this.comFontStyle.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comFontStyle.Enabled = false;
      this.comFontStyle.FormattingEnabled = true;
      this.comFontStyle.Location = new Point(90, 21);
      this.comFontStyle.Name = "comFontStyle";
      this.comFontStyle.Size = new Size(104, 20);
      this.comFontStyle.TabIndex = 8;
      this.comFontStyle.SelectedIndexChanged += new EventHandler(this.comFontStyle_SelectedIndexChanged);
      // 
      // comUniRep
      // 
      this.comUniRep.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comUniRep.Enabled = false;
      this.comUniRep.FormattingEnabled = true;
      this.comUniRep.Location = new Point(90, 47);
      this.comUniRep.Name = "comUniRep";
      this.comUniRep.Size = new Size(104, 20);
      this.comUniRep.TabIndex = 8;
      // 
      // chkReFontSty
      // 
      this.chkReFontSty.AutoSize = true;
      this.chkReFontSty.ForeColor = SystemColors.HotTrack;
      this.chkReFontSty.Location = new Point(13, 0);
      this.chkReFontSty.Name = "chkReFontSty";
      this.chkReFontSty.Size = new Size(144, 16);
      this.chkReFontSty.TabIndex = 7;
      this.chkReFontSty.Text = "替换指定字体样式字体";
      this.chkReFontSty.UseVisualStyleBackColor = true;
      this.chkReFontSty.CheckedChanged += new EventHandler(this.chkReFontSty_CheckedChanged);
      // 
      // frmFont
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new Size(379, 359);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmFont";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "字体检查替换工具";
      this.Load += new EventHandler(this.frmFont_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
