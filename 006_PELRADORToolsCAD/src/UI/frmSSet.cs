/*
 * Modal dialog that collects filter conditions for a crossing selection: entity type, block name,
 * xdata application name, colour index and layer. Each condition is a row with a check box, a
 * value control and a pick-sample button. A pick button hides the form, lets the user pick an
 * entity in the active drawing, copies the matching property into the row and ticks it. OK copies
 * only the ticked rows into DicRe and closes with DialogResult.OK. The block-name row is cleared
 * and disabled whenever a type other than 图块 is chosen or picked.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace PELRADOR.Tools.CAD.UI {
    public class frmSSet : PELRADOR.Common.DAL.Frm.FrmBase {
        private PELRADOR.Common.UC.Btn.BtnCancel btnCancel;
        private PELRADOR.Common.UC.Btn.BtnOK btnOK;
        private CheckBox chkAppName;
        private CheckBox chkBlockName;
        private CheckBox chkEntType;
        private PELRADOR.Common.UC.Txt.TxtBase txtBlockName;
        private ComboBox comEntType;
        private PELRADOR.Common.UC.Txt.TxtBase txtAppName;
        private Button btnAppName;
        private Button btnEntType;
        private Button btnBlockName;
        private PELRADOR.Common.UC.Txt.TxtBase txtColor;
        private CheckBox chkColor;
        private Button btnColor;
        private PELRADOR.Common.UC.Txt.TxtBase txtLayer;
        private CheckBox chkLayer;
        private Button btnLayer;

        private Autodesk.AutoCAD.ApplicationServices.Document doc = null;

        public Dictionary<string, string> DicRe {
            get { return dicRe; }
            set { dicRe = value; }
        }
        /// <summary>
        /// Filled only by btnOK_Click and read by the caller after ShowDialog returns; it starts
        /// empty, so Cancel passes no conditions.
        /// </summary>
        private Dictionary<string, string> dicRe = new Dictionary<string, string>();

        private System.ComponentModel.IContainer components = null;

        public frmSSet() {
            InitializeComponent();
        }

        private void frmSSet_Load(object sender, EventArgs e) {
            doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        }

        private void btnEntType_Click(object sender, EventArgs e) {
            // Opacity 0 hides the dialog while the prompt waits in the drawing, and it is raised
            // again afterwards whether or not a pick was made.
            this.Opacity = 0;

            ObjectId entId;
            if (PELRADOR.Common.CAD.CADInteract.SelectEnt("\n选择一个实体", out entId)) {
                Entity ent = PELRADOR.Common.CAD.CADEntAdd.GetDBObjById(doc.Database, entId) as Entity;
                // Also ticked by the SelectedIndexChanged handler, which fires when an assignment
                // below changes the combo's selected item and sets the block-name row to match.
                chkEntType.Checked = true;

                // The .NET class name decides the label: Circle, Line, BlockReference, DBText and
                // MText match exactly, while MLeader and any name containing Dimension (such as
                // RotatedDimension) become 标注. Any name containing Polyline becomes 多义线; anything
                // else unticks the type row and reports the class name.
                string entName = ent.GetType().Name;
                if (entName.Equals("Circle")) {
                    comEntType.Text = "圆";
                    SetBlockNameFalse();
                }
                else if (entName.Equals("Line")) {
                    comEntType.Text = "直线";
                    SetBlockNameFalse();
                }
                else if (entName.Equals("BlockReference")) {
                    comEntType.Text = "图块";
                    txtBlockName.Enabled = true;
                    chkBlockName.Enabled = true;
                }
                else if (entName.Equals("DBText")) {
                    comEntType.Text = "单行文字";
                    SetBlockNameFalse();
                }
                else if (entName.Equals("MText")) {
                    comEntType.Text = "多行文字";
                    SetBlockNameFalse();
                }
                else if (entName.Equals("MLeader") || entName.Contains("Dimension")) {
                    comEntType.Text = "标注";
                    SetBlockNameFalse();
                }
                else if (entName.Contains("Polyline")) {
                    comEntType.Text = "多义线";
                    SetBlockNameFalse();
                }
                else {
                    chkEntType.Checked = false;
                    PELRADOR.Common.DAL.ShowMgr.SInfor("不支持该类型 " + entName);
                }
            }

            this.Opacity = 100;
        }

        private void btnBlockName_Click(object sender, EventArgs e) {
            this.Opacity = 0;

            ObjectId blkId;
            // Only block references can be picked here; the name is read through the reference,
            // and the block row, the type row and the 图块 type are all set so the filter matches
            // that block.
            if (PELRADOR.Common.CAD.CADInteract.SelectEntByType("\n选择一个图块", typeof(BlockReference), out blkId)) {
                BlockReference blcRef = PELRADOR.Common.CAD.CADEntAdd.GetDBObjById(doc.Database, blkId) as BlockReference;
                string blkName = PELRADOR.Common.CAD.CADEntAdd.GetNameByRef(doc.Database, blcRef);
                txtBlockName.Text = blkName;
                chkEntType.Checked = true;
                chkBlockName.Checked = true;
                // Switching to 图块 runs comEntType_SelectedIndexChanged, which enables the
                // block-name controls without clearing the name just set.
                comEntType.Text = "图块";
            }

            this.Opacity = 100;
        }

        private void btnAppName_Click(object sender, EventArgs e) {
            this.Opacity = 0;

            ObjectId entId;
            if (PELRADOR.Common.CAD.CADInteract.SelectEnt("\n选择一个实体", out entId)) {
                Autodesk.AutoCAD.DatabaseServices.TransactionManager addInManager = doc.TransactionManager;
                using (Autodesk.AutoCAD.DatabaseServices.Transaction myT = addInManager.StartTransaction()) {
                    Entity ent = (myT.GetObject(entId, OpenMode.ForRead)) as Entity;

                    // Only the keys of this dictionary are used, as application names; its values
                    // are never read.
                    Dictionary<string, string> dicApp = PELRADOR.Common.CAD.CADXData.GetDicXDataForString(doc.Database, myT, ent) as Dictionary<string, string>;

                    // Application names are joined with ",". For example, an entity with xdata
                    // from apps A and B gives "A,B", and one with none gives an empty string.
                    string appName = string.Empty;
                    foreach (string appKey in dicApp.Keys) {
                        if (!appName.Equals(string.Empty))
                            appName += ",";

                        appName += appKey;
                    }

                    txtAppName.Text = appName;
                    chkAppName.Checked = true;
                }
            }
            this.Opacity = 100;
        }

        private void btnColor_Click(object sender, EventArgs e) {
            this.Opacity = 0;

            ObjectId entId;
            if (PELRADOR.Common.CAD.CADInteract.SelectEnt("\n选择一个实体", out entId)) {
                Entity ent = PELRADOR.Common.CAD.CADEntAdd.GetDBObjById(doc.Database, entId) as Entity;
                // The colour index travels as text and SSetSelect parses it back; a red entity
                // gives "1", one coloured ByLayer gives "256".
                txtColor.Text = ent.ColorIndex.ToString();
                chkColor.Checked = true;
            }

            this.Opacity = 100;
        }

        private void btnLayer_Click(object sender, EventArgs e) {
            this.Opacity = 0;

            ObjectId entId;
            if (PELRADOR.Common.CAD.CADInteract.SelectEnt("\n选择一个实体", out entId)) {
                Entity ent = PELRADOR.Common.CAD.CADEntAdd.GetDBObjById(doc.Database, entId) as Entity;
                txtLayer.Text = ent.Layer;
                chkLayer.Checked = true;
            }

            this.Opacity = 100;
        }

        /// <summary>
        /// Runs on a user choice and on code that assigns comEntType.Text; either way the type row
        /// ends up ticked.
        /// </summary>
        private void comEntType_SelectedIndexChanged(object sender, EventArgs e) {
            if (!comEntType.Text.Equals("图块")) {
                SetBlockNameFalse();
            }
            else {
                txtBlockName.Enabled = true;
                chkBlockName.Enabled = true;
            }
            chkEntType.Checked = true;
        }

        /// <summary>
        /// Unticking as well as disabling keeps a cleared block name out of DicRe.
        /// </summary>
        private void SetBlockNameFalse() {
            txtBlockName.Text = string.Empty;
            txtBlockName.Enabled = false;

            chkBlockName.Checked = false;
            chkBlockName.Enabled = false;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // Keys must match those GetLstTv checks; an unticked row adds nothing even if its
            // control holds text.
            if (chkEntType.Checked)
                dicRe.Add("EntType", comEntType.Text);
            if (chkBlockName.Checked)
                dicRe.Add("BlockName", txtBlockName.Text);
            if (chkAppName.Checked)
                dicRe.Add("AppName", txtAppName.Text);
            if (chkColor.Checked)
                dicRe.Add("Color", txtColor.Text);
            if (chkLayer.Checked)
                dicRe.Add("Layer", txtLayer.Text);

            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Five rows of check box, value control and 拾取样例 button, with OK and Cancel anchored
        /// bottom right. The type combo is a drop-down list holding exactly the seven labels
        /// GetLstTv maps.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSSet));
            this.btnCancel = new PELRADOR.Common.UC.Btn.BtnCancel();
            this.btnOK = new PELRADOR.Common.UC.Btn.BtnOK();
            this.chkAppName = new System.Windows.Forms.CheckBox();
            this.chkBlockName = new System.Windows.Forms.CheckBox();
            this.chkEntType = new System.Windows.Forms.CheckBox();
            this.txtBlockName = new PELRADOR.Common.UC.Txt.TxtBase();
            this.comEntType = new System.Windows.Forms.ComboBox();
            this.txtAppName = new PELRADOR.Common.UC.Txt.TxtBase();
            this.btnAppName = new System.Windows.Forms.Button();
            this.btnEntType = new System.Windows.Forms.Button();
            this.btnBlockName = new System.Windows.Forms.Button();
            this.txtColor = new PELRADOR.Common.UC.Txt.TxtBase();
            this.chkColor = new System.Windows.Forms.CheckBox();
            this.btnColor = new System.Windows.Forms.Button();
            this.txtLayer = new PELRADOR.Common.UC.Txt.TxtBase();
            this.chkLayer = new System.Windows.Forms.CheckBox();
            this.btnLayer = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.ForeColor = System.Drawing.Color.Brown;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(252, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UpdateText = false;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.ZP_ExitForm = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.ForeColor = System.Drawing.Color.Navy;
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(167, 182);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 31;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // chkAppName
            // 
            this.chkAppName.AutoSize = true;
            this.chkAppName.Location = new System.Drawing.Point(14, 76);
            this.chkAppName.Name = "chkAppName";
            this.chkAppName.Size = new System.Drawing.Size(72, 16);
            this.chkAppName.TabIndex = 37;
            this.chkAppName.Text = "扩展数据";
            this.chkAppName.UseVisualStyleBackColor = true;
            // 
            // chkBlockName
            // 
            this.chkBlockName.AutoSize = true;
            this.chkBlockName.Location = new System.Drawing.Point(14, 45);
            this.chkBlockName.Name = "chkBlockName";
            this.chkBlockName.Size = new System.Drawing.Size(48, 16);
            this.chkBlockName.TabIndex = 37;
            this.chkBlockName.Text = "块名";
            this.chkBlockName.UseVisualStyleBackColor = true;
            // 
            // chkEntType
            // 
            this.chkEntType.AutoSize = true;
            this.chkEntType.Location = new System.Drawing.Point(14, 14);
            this.chkEntType.Name = "chkEntType";
            this.chkEntType.Size = new System.Drawing.Size(72, 16);
            this.chkEntType.TabIndex = 37;
            this.chkEntType.Text = "实体类型";
            this.chkEntType.UseVisualStyleBackColor = true;
            // 
            // txtBlockName
            // 
            this.txtBlockName.Location = new System.Drawing.Point(92, 43);
            this.txtBlockName.Name = "txtBlockName";
            this.txtBlockName.Size = new System.Drawing.Size(150, 21);
            this.txtBlockName.TabIndex = 33;
            // 
            // comEntType
            // 
            this.comEntType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comEntType.FormattingEnabled = true;
            this.comEntType.Items.AddRange(new object[] {
            "图块",
            "单行文字",
            "多行文字",
            "直线",
            "多义线",
            "圆",
            "标注"});
            this.comEntType.Location = new System.Drawing.Point(92, 12);
            this.comEntType.Name = "comEntType";
            this.comEntType.Size = new System.Drawing.Size(150, 20);
            this.comEntType.TabIndex = 38;
            this.comEntType.SelectedIndexChanged += new System.EventHandler(this.comEntType_SelectedIndexChanged);
            // 
            // txtAppName
            // 
            this.txtAppName.Location = new System.Drawing.Point(92, 74);
            this.txtAppName.Name = "txtAppName";
            this.txtAppName.Size = new System.Drawing.Size(150, 21);
            this.txtAppName.TabIndex = 33;
            // 
            // btnAppName
            // 
            this.btnAppName.Location = new System.Drawing.Point(248, 72);
            this.btnAppName.Name = "btnAppName";
            this.btnAppName.Size = new System.Drawing.Size(75, 23);
            this.btnAppName.TabIndex = 39;
            this.btnAppName.Text = "拾取样例";
            this.btnAppName.UseVisualStyleBackColor = true;
            this.btnAppName.Click += new System.EventHandler(this.btnAppName_Click);
            // 
            // btnEntType
            // 
            this.btnEntType.Location = new System.Drawing.Point(248, 10);
            this.btnEntType.Name = "btnEntType";
            this.btnEntType.Size = new System.Drawing.Size(75, 23);
            this.btnEntType.TabIndex = 39;
            this.btnEntType.Text = "拾取样例";
            this.btnEntType.UseVisualStyleBackColor = true;
            this.btnEntType.Click += new System.EventHandler(this.btnEntType_Click);
            // 
            // btnBlockName
            // 
            this.btnBlockName.Location = new System.Drawing.Point(248, 41);
            this.btnBlockName.Name = "btnBlockName";
            this.btnBlockName.Size = new System.Drawing.Size(75, 23);
            this.btnBlockName.TabIndex = 39;
            this.btnBlockName.Text = "拾取样例";
            this.btnBlockName.UseVisualStyleBackColor = true;
            this.btnBlockName.Click += new System.EventHandler(this.btnBlockName_Click);
            // 
            // txtColor
            // 
            this.txtColor.Location = new System.Drawing.Point(92, 105);
            this.txtColor.Name = "txtColor";
            this.txtColor.Size = new System.Drawing.Size(150, 21);
            this.txtColor.TabIndex = 33;
            // 
            // chkColor
            // 
            this.chkColor.AutoSize = true;
            this.chkColor.Location = new System.Drawing.Point(14, 107);
            this.chkColor.Name = "chkColor";
            this.chkColor.Size = new System.Drawing.Size(48, 16);
            this.chkColor.TabIndex = 37;
            this.chkColor.Text = "颜色";
            this.chkColor.UseVisualStyleBackColor = true;
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(248, 103);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(75, 23);
            this.btnColor.TabIndex = 39;
            this.btnColor.Text = "拾取样例";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // txtLayer
            // 
            this.txtLayer.Location = new System.Drawing.Point(92, 136);
            this.txtLayer.Name = "txtLayer";
            this.txtLayer.Size = new System.Drawing.Size(150, 21);
            this.txtLayer.TabIndex = 33;
            // 
            // chkLayer
            // 
            this.chkLayer.AutoSize = true;
            this.chkLayer.Location = new System.Drawing.Point(14, 138);
            this.chkLayer.Name = "chkLayer";
            this.chkLayer.Size = new System.Drawing.Size(48, 16);
            this.chkLayer.TabIndex = 37;
            this.chkLayer.Text = "图层";
            this.chkLayer.UseVisualStyleBackColor = true;
            // 
            // btnLayer
            // 
            this.btnLayer.Location = new System.Drawing.Point(248, 134);
            this.btnLayer.Name = "btnLayer";
            this.btnLayer.Size = new System.Drawing.Size(75, 23);
            this.btnLayer.TabIndex = 39;
            this.btnLayer.Text = "拾取样例";
            this.btnLayer.UseVisualStyleBackColor = true;
            this.btnLayer.Click += new System.EventHandler(this.btnLayer_Click);
            // 
            // frmSSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 217);
            this.Controls.Add(this.btnBlockName);
            this.Controls.Add(this.btnLayer);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.btnEntType);
            this.Controls.Add(this.btnAppName);
            this.Controls.Add(this.comEntType);
            this.Controls.Add(this.chkEntType);
            this.Controls.Add(this.chkLayer);
            this.Controls.Add(this.chkBlockName);
            this.Controls.Add(this.chkColor);
            this.Controls.Add(this.chkAppName);
            this.Controls.Add(this.txtLayer);
            this.Controls.Add(this.txtColor);
            this.Controls.Add(this.txtAppName);
            this.Controls.Add(this.txtBlockName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSSet";
            this.Text = "选择集选择";
            this.Load += new System.EventHandler(this.frmSSet_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
