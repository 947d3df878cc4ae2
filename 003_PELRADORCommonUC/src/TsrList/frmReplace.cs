/*
 * A dialog that replaces a substring across a set of grid cells supplied through Cells, and
 * reports whether anything changed. Text-typed cells are edited in place. Combo-box cells have
 * their displayed text replaced, and the result is looked up in their DataTable source to pick the
 * matching value. Entered old and new values are kept in static most-recent-first histories that
 * are shared by every instance and bound to the combos on Load.
 */
namespace PELRADOR.Common.UC.TsrList
{
    using PELRADOR.Common.DAL;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmReplace : Form
    {
        /// <summary>
        /// Set through Cells before the dialog is shown. It is only walked forward by MoveNext and
        /// never reset.
        /// </summary>
        private IEnumerator cells;
        private IContainer components = null;
        /// <summary>
        /// These live for the whole process, so values typed in one dialog appear in the drop-downs
        /// of later ones.
        /// </summary>
        private static List<string> lstNew = new List<string>();
        private static List<string> lstOld = new List<string>();
        private PELRADOR.Common.UC.Btn.BtnCancel btnCancel;
        private PELRADOR.Common.UC.Btn.BtnOK btnOK;
        private PELRADOR.Common.UC.Cmb.CmbBase cmbNewValue;
        private PELRADOR.Common.UC.Cmb.CmbBase cmbOldValue;
        private Label label1;
        private Label label2;
        private PELRADOR.Common.UC.Pnl.PnlBase pnlBase1;

        public frmReplace()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Starts as Cancel and becomes OK only when at least one cell value actually changes,
            // so the caller can tell whether anything was replaced.
            DialogResult cancel = DialogResult.Cancel;
            string oldValue = cmbOldValue.Text;
            string pstrText = cmbNewValue.Text;
            // With an empty old value nothing is done and DialogResult is left unset, so the
            // dialog stays open.
            if (oldValue.Length > 0)
            {
                while (cells != null && cells.MoveNext())
                {
                    DataGridViewCell currentCell = cells.Current as DataGridViewCell;
                    if (currentCell == null)
                    {
                        continue;
                    }
                    // The owning column's type: Mono gives Object for a bound cell. A column with no
                    // type (unbound) leaves it to the cell's.
                    if ((currentCell.OwningColumn.ValueType ?? currentCell.ValueType).Name.Equals("String"))
                    {
                        string oldText = (currentCell.Value == null) ? string.Empty : currentCell.Value.ToString();
                        string newText = oldText.Replace(oldValue, pstrText);
                        // Example: "abcab" with old "ab" and new "x" becomes "xcx". Cells where
                        // the text does not contain the old value are skipped and do not count as
                        // a change.
                        if (newText == oldText)
                        {
                            continue;
                        }
                        currentCell.Value = newText;
                        cancel = DialogResult.OK;
                    }
                    else if (currentCell is DataGridViewComboBoxCell)
                    {
                        DataGridViewComboBoxCell cell = currentCell as DataGridViewComboBoxCell;
                        DataTable dataSource = cell.DataSource as DataTable;
                        if (dataSource == null)
                        {
                            continue;
                        }
                        // The row filter is applied to a view of a copy, so the table bound to the
                        // cell is not filtered.
                        DataView defaultView = dataSource.Copy().DefaultView;
                        string newText = cell.EditedFormattedValue.ToString().Replace(oldValue, pstrText);
                        // Example: displayed "North Depot" with old "North" and new "South"
                        // filters for DisplayMember equal to "South Depot". If a row matches, the
                        // cell takes that row's ValueMember; if none matches, the cell is left
                        // unchanged.
                        defaultView.RowFilter = $"{cell.DisplayMember}='{newText.DvRowFilter()}'";
                        if (defaultView.Count > 0)
                        {
                            cell.Value = defaultView[0].Row[cell.ValueMember];
                            cancel = DialogResult.OK;
                        }
                        defaultView.RowFilter = string.Empty;
                    }
                }
                // Each value is moved to the front and any earlier copy is removed, so it appears
                // once with the latest first. For example, [b, a] becomes [a, b] after using a.
                if (lstOld.Contains(oldValue))
                {
                    lstOld.Remove(oldValue);
                }
                lstOld.Insert(0, oldValue);
                if (lstNew.Contains(pstrText))
                {
                    lstNew.Remove(pstrText);
                }
                lstNew.Insert(0, pstrText);
                base.DialogResult = cancel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmReplace_Load(object sender, EventArgs e)
        {
            // Binding on each Load makes the shared histories show up as drop-down items in every
            // new dialog.
            cmbOldValue.DataSource = lstOld;
            cmbNewValue.DataSource = lstNew;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmReplace));
            this.pnlBase1 = new PELRADOR.Common.UC.Pnl.PnlBase();
            this.btnOK = new PELRADOR.Common.UC.Btn.BtnOK();
            this.btnCancel = new PELRADOR.Common.UC.Btn.BtnCancel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.cmbOldValue = new PELRADOR.Common.UC.Cmb.CmbBase();
            this.cmbNewValue = new PELRADOR.Common.UC.Cmb.CmbBase();
            this.pnlBase1.SuspendLayout();
            base.SuspendLayout();
            this.pnlBase1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlBase1.Controls.Add(this.btnOK);
            this.pnlBase1.Controls.Add(this.btnCancel);
            this.pnlBase1.Location = new Point(0, 0x5e);
            this.pnlBase1.Name = "pnlBase1";
            this.pnlBase1.Size = new Size(0x108, 0x22);
            this.pnlBase1.TabIndex = 10;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Image = (Image) resources.GetObject("btnOK.Image");
            this.btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOK.Location = new Point(0x69, 5);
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
            this.btnCancel.Location = new Point(0xba, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 0x13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x2f, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "原始值:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 0x39);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x2f, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "新  值:";
            this.cmbOldValue.FormattingEnabled = true;
            this.cmbOldValue.Location = new Point(0x38, 0x10);
            this.cmbOldValue.Name = "cmbOldValue";
            this.cmbOldValue.Size = new Size(0xc3, 20);
            this.cmbOldValue.TabIndex = 15;
            this.cmbNewValue.FormattingEnabled = true;
            this.cmbNewValue.Location = new Point(0x38, 0x36);
            this.cmbNewValue.Name = "cmbNewValue";
            this.cmbNewValue.Size = new Size(0xc3, 20);
            this.cmbNewValue.TabIndex = 0x10;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x107, 0x80);
            base.Controls.Add(this.cmbNewValue);
            base.Controls.Add(this.cmbOldValue);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.pnlBase1);
            base.Name = "frmReplace";
            this.Text = "替换";
            base.Load += new EventHandler(this.frmReplace_Load);
            this.pnlBase1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Write-only. It must be assigned before OK is pressed, or no cells are visited.
        /// </summary>
        public IEnumerator Cells
        {
            set
            {
                this.cells = value;
            }
        }
    }
}
