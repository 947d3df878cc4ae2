/*
 * An advanced-search dialog that builds a DataView row-filter string from rows of column, operator
 * and value. The caller passes a ComboBox of DataGridViewColumns through CmbField. Load wires the
 * designer's fixed first row, and each add click creates another row of controls below it, growing
 * the form. A row's delete link removes its controls and shifts later rows up. OK joins every
 * complete row into StrFilter, which the caller reads afterwards.
 */
namespace PELRADOR.Common.UC.TsrList
{
    using PELRADOR.Common.DAL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmSearch : Form
    {
        private IContainer components = null;
        /// <summary>
        /// conditionCount is the number of added rows now on the form and sets each new row's
        /// vertical slot. index only grows, so control names stay unique after deletions.
        /// </summary>
        private int conditionCount = 0;
        private const int controlDis = 0x1a;
        /// <summary>
        /// Each entry pairs a shown name with the operator written into the filter. "like" is
        /// handled specially on OK.
        /// </summary>
        private OperatorEx[] opes = new OperatorEx[] { new OperatorEx("等于", "="), new OperatorEx("大于", ">"), new OperatorEx("大于等于", ">="), new OperatorEx("小于", "<"), new OperatorEx("小于等于", "<="), new OperatorEx("包含", "like") };
        private int index = 0;
        /// <summary>
        /// Load puts the fixed first row at position 0. Added rows follow in the order they were
        /// created.
        /// </summary>
        private List<ConditionObject> lstFilter = new List<ConditionObject>();
        private object[] relations = new object[] { "并且", "或者" };
        /// <summary>
        /// It may be preset by the caller through StrFilter. OK appends to it and never clears it.
        /// </summary>
        private string strFilter = string.Empty;
        private PELRADOR.Common.UC.Btn.BtnBase btnAddCondition;
        private PELRADOR.Common.UC.Btn.BtnCancel btnCancel;
        private PELRADOR.Common.UC.Btn.BtnOK btnOK;
        private ComboBox cmbField;
        private PELRADOR.Common.UC.Cmb.CmbBase cmbField0;
        private PELRADOR.Common.UC.Cmb.CmbBase cmbOpe0;
        private PELRADOR.Common.UC.Pnl.PnlBase pnlBase1;
        private PELRADOR.Common.UC.Txt.TxtBase txtValue0;

        public frmSearch()
        {
            this.InitializeComponent();
        }

        private void btnAddCondition_Click(object sender, EventArgs e)
        {
            // Example: add two rows, delete the first, then add again. index is now 3 and
            // conditionCount is 2, so the new controls are named with 3 and placed at y = 12 + 26
            // * 2 = 64.
            this.index++;
            this.conditionCount++;
            // The button panel and the add button are anchored to the bottom, so growing the form
            // by one 26-pixel row moves them below the new row.
            base.Height += 0x1a;
            Cmb.CmbBase item = new PELRADOR.Common.UC.Cmb.CmbBase();
            item.FormattingEnabled = true;
            item.Location = new Point(3, 12 + (0x1a * this.conditionCount));
            item.Name = "cmbRelation" + this.index;
            item.Size = new Size(0x2e, 20);
            item.Items.AddRange(this.relations);
            item.Text = "并且";
            item.DropDownStyle = ComboBoxStyle.DropDownList;
            Cmb.CmbBase cmbBase = new PELRADOR.Common.UC.Cmb.CmbBase();
            cmbBase.FormattingEnabled = true;
            cmbBase.Location = new Point(0x37, 12 + (0x1a * this.conditionCount));
            cmbBase.Name = "cmbField" + this.index;
            cmbBase.Size = new Size(0x79, 20);
            // Each row gets its own copy of the caller's column items, so selections in different
            // rows stay independent.
            foreach (object field in this.cmbField.Items)
            {
                cmbBase.Items.Add(field);
            }
            cmbBase.DisplayMember = "HeaderText";
            cmbBase.DropDownStyle = ComboBoxStyle.DropDownList;
            Cmb.CmbBase cmbOpe = new PELRADOR.Common.UC.Cmb.CmbBase();
            cmbOpe.FormattingEnabled = true;
            cmbOpe.Location = new Point(182, 12 + (0x1a * this.conditionCount));
            cmbOpe.Name = "cmbOpe" + this.index;
            cmbOpe.Size = new Size(0x5c, 20);
            cmbOpe.Items.AddRange(this.opes);
            cmbOpe.DisplayMember = "Name";
            cmbOpe.DropDownStyle = ComboBoxStyle.DropDownList;
            Txt.TxtBase txtValue = new PELRADOR.Common.UC.Txt.TxtBase();
            txtValue.Location = new Point(280, 12 + (0x1a * this.conditionCount));
            txtValue.Name = "txtValue" + this.index;
            txtValue.Size = new Size(0x7a, 0x15);
            LinkLabel llbDel = new LinkLabel();
            llbDel.Location = new Point(0x195, 15 + (0x1a * this.conditionCount));
            // llbDel_Click reads the row number back from this name by dropping the three-letter
            // prefix.
            llbDel.Name = "llb" + this.index;
            llbDel.Text = "删除";
            llbDel.Click += new EventHandler(this.llbDel_Click);
            base.Controls.Add(item);
            base.Controls.Add(cmbBase);
            base.Controls.Add(cmbOpe);
            base.Controls.Add(txtValue);
            base.Controls.Add(llbDel);
            ConditionObject instance = new ConditionObject();
            instance.CmbRelation = item;
            instance.CmbField = cmbBase;
            instance.CmbOpe = cmbOpe;
            instance.TxtValue = txtValue;
            instance.LlbDel = llbDel;
            instance.Index = this.index;
            this.lstFilter.Add(instance);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A row contributes only if it has text, a selected column and a selected operator.
            // Incomplete rows are skipped silently.
            foreach (ConditionObject condition in this.lstFilter)
            {
                if (condition.TxtValue.Text.Length != 0)
                {
                    DataGridViewColumn selectedItem = condition.CmbField.SelectedItem as DataGridViewColumn;
                    if (selectedItem == null)
                    {
                        continue;
                    }
                    PELRADOR.Common.UC.TsrList.OperatorEx ex = condition.CmbOpe.SelectedItem as PELRADOR.Common.UC.TsrList.OperatorEx;
                    if (ex == null)
                    {
                        continue;
                    }
                    string text = condition.TxtValue.Text;
                    if (text.Length > 0)
                    {
                        // The joining keyword comes from the current row's relation combo and goes
                        // before that row's clause. The first row has no combo, so it joins a
                        // preset filter with " and ".
                        if (this.strFilter.Length > 0)
                        {
                            this.strFilter = this.strFilter + condition.Relation;
                        }
                        // For a string column, like wraps the escaped text in % wildcards and
                        // other operators compare against quoted text. Example: column Name, like,
                        // text ab gives [Name] like '%ab%'.
                        if (selectedItem.ValueType.Name.Equals("String"))
                        {
                            if (ex.Value.Equals("like"))
                            {
                                this.strFilter = this.strFilter + "[" + selectedItem.DataPropertyName + "] like '%" + text.DvRowFilter() + "%'";
                            }
                            else
                            {
                                this.strFilter = this.strFilter + "[" + selectedItem.DataPropertyName + "] " + ex.Value + " '" + text.DvRowFilter() + "'";
                            }
                        }
                        else if (text.IsFloat())
                        {
                            if (ex.Value.Equals("like"))
                            {
                                this.strFilter = this.strFilter + "Convert([" + selectedItem.DataPropertyName + "], 'System.String') like '%" + text.DvRowFilter() + "%'";
                            }
                            else
                            {
                                this.strFilter = this.strFilter + "[" + selectedItem.DataPropertyName + "] " + 
                                    ex.Value + " " + text.DvRowFilter();
                            }
                        }
                        else
                        {
                            // Text that does not pass for a non-string column adds an always-false
                            // clause, so the filter matches no rows.
                            this.strFilter = this.strFilter + "1=2";
                        }
                    }
                }
            }
            // OK is returned even when no row contributed, leaving the filter as it was.
            base.DialogResult = DialogResult.OK;
        }

        private void frmSearch_Load(object sender, EventArgs e)
        {
            // CmbField must already be set when the form loads, because its items are copied here.
            this.cmbOpe0.Items.AddRange(this.opes);
            this.cmbOpe0.DisplayMember = "Name";
            this.cmbOpe0.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (object field in this.cmbField.Items)
            {
                this.cmbField0.Items.Add(field);
            }
            this.cmbField0.DisplayMember = "HeaderText";
            this.cmbField0.DropDownStyle = ComboBoxStyle.DropDownList;
            // The fixed row gets no relation combo or delete link, which is why deletion and
            // relation handling treat it apart.
            ConditionObject item = new ConditionObject();
            item.CmbField = this.cmbField0;
            item.CmbOpe = this.cmbOpe0;
            item.TxtValue = this.txtValue0;
            item.Index = 0;
            this.lstFilter.Add(item);
        }

        private void llbDel_Click(object sender, EventArgs e)
        {
            LinkLabel lable = sender as LinkLabel;
            if (lable != null)
            {
                string s = lable.Name;
                // For example, "llb3" gives 3. Only names built in btnAddCondition_Click fit this
                // pattern.
                s = s.Substring(3);
                bool move = false;
                int num = int.Parse(s);
                // The loop starts at 1 so the fixed row is never removed. After a removal, i--
                // keeps the loop on the row that slid into that position. The move flag then lifts
                // every later row by one slot, keeping rows packed.
                for (int i = 1; i < this.lstFilter.Count; i++)
                {
                    ConditionObject condition = this.lstFilter[i];
                    if (condition.Index == num)
                    {
                        // The sender is the row's own delete link, so it is removed directly
                        // rather than through the condition.
                        base.Controls.Remove(condition.CmbRelation);
                        base.Controls.Remove(condition.CmbField);
                        base.Controls.Remove(condition.CmbOpe);
                        base.Controls.Remove(condition.TxtValue);
                        base.Controls.Remove(lable);
                        base.Height -= 0x1a;
                        this.lstFilter.Remove(condition);
                        i--;
                        this.conditionCount--;
                        move = true;
                    }
                    else if (move)
                    {
                        condition.CmbField.Top -= 0x1a;
                        condition.CmbOpe.Top -= 0x1a;
                        condition.TxtValue.Top -= 0x1a;
                        condition.LlbDel.Top -= 0x1a;
                        condition.CmbRelation.Top -= 0x1a;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSearch));
            this.pnlBase1 = new PELRADOR.Common.UC.Pnl.PnlBase();
            this.btnOK = new PELRADOR.Common.UC.Btn.BtnOK();
            this.btnCancel = new PELRADOR.Common.UC.Btn.BtnCancel();
            this.btnAddCondition = new PELRADOR.Common.UC.Btn.BtnBase();
            this.cmbField0 = new PELRADOR.Common.UC.Cmb.CmbBase();
            this.cmbOpe0 = new PELRADOR.Common.UC.Cmb.CmbBase();
            this.txtValue0 = new PELRADOR.Common.UC.Txt.TxtBase();
            this.pnlBase1.SuspendLayout();
            base.SuspendLayout();
            this.pnlBase1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlBase1.Controls.Add(this.btnOK);
            this.pnlBase1.Controls.Add(this.btnCancel);
            this.pnlBase1.Location = new Point(0, 0x4a);
            this.pnlBase1.Name = "pnlBase1";
            this.pnlBase1.Size = new Size(0x1c5, 0x22);
            this.pnlBase1.TabIndex = 11;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Image = (Image) resources.GetObject("btnOK.Image");
            this.btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOK.Location = new Point(0x126, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.TextAlign = ContentAlignment.MiddleRight;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Image = (Image) resources.GetObject("btnCancel.Image");
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(0x177, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnAddCondition.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAddCondition.Location = new Point(0x37, 0x26);
            this.btnAddCondition.Name = "btnAddCondition";
            this.btnAddCondition.Size = new Size(0x4b, 0x17);
            this.btnAddCondition.TabIndex = 2;
            this.btnAddCondition.Text = "添加条件++";
            this.btnAddCondition.UseVisualStyleBackColor = true;
            this.btnAddCondition.Click += new EventHandler(this.btnAddCondition_Click);
            this.cmbField0.FormattingEnabled = true;
            this.cmbField0.Location = new Point(0x37, 12);
            this.cmbField0.Name = "cmbField0";
            this.cmbField0.Size = new Size(0x79, 20);
            this.cmbField0.TabIndex = 12;
            this.cmbOpe0.FormattingEnabled = true;
            this.cmbOpe0.Location = new Point(182, 12);
            this.cmbOpe0.Name = "cmbOpe0";
            this.cmbOpe0.Size = new Size(0x5c, 20);
            this.cmbOpe0.TabIndex = 13;
            this.txtValue0.Location = new Point(280, 12);
            this.txtValue0.Name = "txtValue0";
            this.txtValue0.Size = new Size(0x7a, 0x15);
            this.txtValue0.TabIndex = 14;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1c4, 0x6c);
            base.Controls.Add(this.btnAddCondition);
            base.Controls.Add(this.txtValue0);
            base.Controls.Add(this.cmbOpe0);
            base.Controls.Add(this.cmbField0);
            base.Controls.Add(this.pnlBase1);
            base.Name = "frmSearch";
            this.Text = "高级搜索";
            base.Load += new EventHandler(this.frmSearch_Load);
            this.pnlBase1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Write-only. Items are expected to be DataGridViewColumns: rows show HeaderText, and OK
        /// skips any selection that is not a column.
        /// </summary>
        public ComboBox CmbField
        {
            set
            {
                this.cmbField = value;
            }
        }

        /// <summary>
        /// Read by the caller after the dialog closes with OK to get the joined filter expression.
        /// </summary>
        public string StrFilter
        {
            get
            {
                return this.strFilter;
            }
            set
            {
                this.strFilter = value;
            }
        }
    }
}
