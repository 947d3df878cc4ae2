/*
 * A ToolStrip that runs editing, filtering, search, import and export for a DataGridView bound to
 * a DataTable or DataView. The host assigns Dgv before the grid gets its data source, so that
 * DataSourceChanged can capture the table and view and fill the field list. The base filter from
 * StrFirstRowFilter, the quick filter and the advanced-search clause are all joined into the one
 * RowFilter of the shared DataView, and the match count is shown in the count label. Adds,
 * deletes, cell edits, batch edits and imports put the strip into an edit state through
 * ChangeEnabled, which turns save and cancel on and search and export off; cancel rejects the
 * table's changes and leaves that state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using PELRADOR.Common.UC.ExDataGridView;
using PELRADOR.Common.DAL;

namespace PELRADOR.Common.UC.TsrList
{
    public class TsrOpe : UC.Tsr.TsrBase
    {
        private ToolStripButton tsrBtnAdd;
        private ToolStripButton tsrBtnModify;
        private ToolStripButton tsrBtnDelete;
        private ToolStripButton tsrBtnSave;
        private ToolStripButton tsrBtnCancel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsrBtnImport;
        private ToolStripButton tsrBtnExport;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripComboBox tsrCmbField;
        private ToolStripTextBox tsrTxtKey;
        private ToolStripComboBox tsrCmbKey;
        private ToolStripButton tsrBtnSearch;
        private ToolStripLabel tsrLblCount;
        private ToolStripDropDownButton tsrDdbMulti;
        private ToolStripMenuItem tsrBtnEdit;
        private ToolStripMenuItem tsrBtnReplace;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripLabel toolStripLabel2;

        /// <summary>
        /// Builds the designer-style layout, and the order passed to Items.AddRange sets the
        /// left-to-right order. Save and cancel start disabled, and the key combo and count label
        /// start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tsrBtnAdd = new System.Windows.Forms.ToolStripButton();
            this.tsrBtnModify = new System.Windows.Forms.ToolStripButton();
            this.tsrBtnDelete = new System.Windows.Forms.ToolStripButton();
            this.tsrDdbMulti = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsrBtnEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsrBtnReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.tsrBtnImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsrBtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsrBtnCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsrBtnExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsrCmbField = new System.Windows.Forms.ToolStripComboBox();
            this.tsrTxtKey = new System.Windows.Forms.ToolStripTextBox();
            this.tsrCmbKey = new System.Windows.Forms.ToolStripComboBox();
            this.tsrBtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsrLblCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsrBtnAdd,
            this.tsrBtnModify,
            this.tsrBtnDelete,
            this.tsrDdbMulti,
            this.tsrBtnImport,
            this.tsrBtnExport,
            this.toolStripSeparator3,
            this.tsrBtnSave,
            this.tsrBtnCancel,
            this.toolStripSeparator2,
            this.tsrCmbField,
            this.tsrTxtKey,
            this.tsrCmbKey,
            this.tsrBtnSearch,
            this.tsrLblCount,
            this.toolStripLabel2,
            this.toolStripSeparator1});
            // 
            // tsrBtnAdd
            // 
            this.tsrBtnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrBtnAdd.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnAdd;
            this.tsrBtnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrBtnAdd.Name = "tsrBtnAdd";
            this.tsrBtnAdd.Size = new System.Drawing.Size(23, 22);
            this.tsrBtnAdd.Text = "添加";
            this.tsrBtnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnAdd.Click += new System.EventHandler(this.tsrBtnAdd_Click);
            // 
            // tsrBtnModify
            // 
            this.tsrBtnModify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrBtnModify.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnModify;
            this.tsrBtnModify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrBtnModify.Name = "tsrBtnModify";
            this.tsrBtnModify.Size = new System.Drawing.Size(23, 22);
            this.tsrBtnModify.Text = "修改";
            this.tsrBtnModify.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnModify.Click += new System.EventHandler(this.tsrBtnModify_Click);
            // 
            // tsrBtnDelete
            // 
            this.tsrBtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrBtnDelete.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnDelete;
            this.tsrBtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrBtnDelete.Name = "tsrBtnDelete";
            this.tsrBtnDelete.Size = new System.Drawing.Size(23, 22);
            this.tsrBtnDelete.Text = "删除";
            this.tsrBtnDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnDelete.Click += new System.EventHandler(this.tsrBtnDelete_Click);
            // 
            // tsrDdbMulti
            // 
            this.tsrDdbMulti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrDdbMulti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsrBtnEdit,
            this.tsrBtnReplace});
            this.tsrDdbMulti.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrDdbMulti;
            this.tsrDdbMulti.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrDdbMulti.Name = "tsrDdbMulti";
            this.tsrDdbMulti.Size = new System.Drawing.Size(29, 22);
            this.tsrDdbMulti.Text = "批处理";
            this.tsrDdbMulti.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // tsrBtnEdit
            // 
            this.tsrBtnEdit.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnEdit;
            this.tsrBtnEdit.Name = "tsrBtnEdit";
            this.tsrBtnEdit.Size = new System.Drawing.Size(152, 22);
            this.tsrBtnEdit.Text = "置值";
            this.tsrBtnEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnEdit.Click += new System.EventHandler(this.tsrBtnEdit_Click);
            // 
            // tsrBtnReplace
            // 
            this.tsrBtnReplace.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnReplace;
            this.tsrBtnReplace.Name = "tsrBtnReplace";
            this.tsrBtnReplace.Size = new System.Drawing.Size(152, 22);
            this.tsrBtnReplace.Text = "替换";
            this.tsrBtnReplace.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnReplace.Click += new System.EventHandler(this.tsrBtnReplace_Click);
            // 
            // tsrBtnImport
            // 
            this.tsrBtnImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrBtnImport.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnImport;
            this.tsrBtnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrBtnImport.Name = "tsrBtnImport";
            this.tsrBtnImport.Size = new System.Drawing.Size(23, 22);
            this.tsrBtnImport.Text = "导入";
            this.tsrBtnImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnImport.Click += new System.EventHandler(this.tsrBtnImport_Click);
            // 
            // tsrBtnExport
            // 
            this.tsrBtnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrBtnExport.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnExport;
            this.tsrBtnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrBtnExport.Name = "tsrBtnExport";
            this.tsrBtnExport.Size = new System.Drawing.Size(23, 22);
            this.tsrBtnExport.Text = "导出";
            this.tsrBtnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnExport.Click += new System.EventHandler(this.tsrBtnExport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsrBtnSave
            // 
            this.tsrBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrBtnSave.Enabled = false;
            this.tsrBtnSave.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnSave;
            this.tsrBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrBtnSave.Name = "tsrBtnSave";
            this.tsrBtnSave.Size = new System.Drawing.Size(23, 22);
            this.tsrBtnSave.Text = "保存";
            this.tsrBtnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnSave.Click += new System.EventHandler(this.tsrBtnSave_Click);
            // 
            // tsrBtnCancel
            // 
            this.tsrBtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrBtnCancel.Enabled = false;
            this.tsrBtnCancel.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnCancel;
            this.tsrBtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrBtnCancel.Name = "tsrBtnCancel";
            this.tsrBtnCancel.Size = new System.Drawing.Size(23, 22);
            this.tsrBtnCancel.Text = "撤销";
            this.tsrBtnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnCancel.Click += new System.EventHandler(this.tsrBtnCancel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsrCmbField
            // 
            this.tsrCmbField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsrCmbField.Name = "tsrCmbField";
            this.tsrCmbField.Size = new System.Drawing.Size(121, 25);
            // 
            // tsrTxtKey
            // 
            this.tsrTxtKey.Name = "tsrTxtKey";
            this.tsrTxtKey.Size = new System.Drawing.Size(100, 25);
            // 
            // tsrCmbKey
            // 
            this.tsrCmbKey.ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsrCmbKey.Name = "tsrCmbKey";
            this.tsrCmbKey.Size = new System.Drawing.Size(150, 25);
            this.tsrCmbKey.Visible = false;
            // 
            // tsrBtnSearch
            // 
            this.tsrBtnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsrBtnSearch.Image = global::PELRADOR.Common.UC.Properties.Resources.tsrBtnSearch;
            this.tsrBtnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrBtnSearch.Name = "tsrBtnSearch";
            this.tsrBtnSearch.Size = new System.Drawing.Size(23, 22);
            this.tsrBtnSearch.Text = "条件搜索";
            this.tsrBtnSearch.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsrBtnSearch.Click += new System.EventHandler(this.tsrBtnSearch_Click);
            // 
            // tsrLblCount
            // 
            this.tsrLblCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Left;
            this.tsrLblCount.Name = "tsrLblCount";
            this.tsrLblCount.Size = new System.Drawing.Size(11, 22);
            this.tsrLblCount.Text = "0";
            this.tsrLblCount.Visible = false;
        }

        /// <summary>
        /// Uses the owning form's caption as the export name when the strip sits on a form, and a
        /// fixed default name otherwise.
        /// </summary>
        private void tsrBtnExport_Click(object sender, EventArgs e)
        {
            String strName = "导出数据";
            Form frm = this.FindForm();
            if (frm != null) strName = frm.Text;
            ExDataGridView.ExDataGridView.DgvToExcel(this.dgv, strName);
        }

        #region 私有字段

        /// <summary>
        /// Exposed through StrErr, but nothing in this class writes it.
        /// </summary>
        private string strErr = String.Empty;
        /// <summary>
        /// Setting showOpe to false hides the operation buttons, and showDel can then bring delete,
        /// save and cancel back.
        /// </summary>
        private bool showOpe = true, showDel = false;

        /// <summary>
        /// Holds the advanced-search clause that is currently appended to the end of dv.RowFilter,
        /// and is empty when no search is active.
        /// </summary>
        private string searchFilter = String.Empty;
        /// <summary>
        /// Holds the base filter that every quick-filter expression starts from.
        /// </summary>
        private string strFirstRowFilter = String.Empty;
        #endregion
        public TsrOpe()
        {
            InitializeComponent();

            // Typing in the key box or choosing another field rebuilds the row filter at once.
            this.tsrTxtKey.TextChanged += new EventHandler(tsrTxtKey_TextChanged);
            this.tsrCmbField.SelectedIndexChanged += new EventHandler(tsrCmbField_SelectedIndexChanged);
        }

        #region 属性

        /// <summary>
        /// Holds the tree whose selected node supplies BaseTypeID for imported rows, so it must be
        /// set before importing into a table that has that column.
        /// </summary>
        private TreeView tvw;
        public TreeView Tvw { get { return tvw; } set { tvw = value; } }

        public string StrErr { get { return strErr; } set { strErr = value; } }
        /// <summary>
        /// Hiding works one way only: setting the property back to true does not show the buttons
        /// again.
        /// </summary>
        public bool ShowOpe
        {
            get { return showOpe; }
            set
            {
                showOpe = value;
                if (!showOpe)
                {
                    tsrBtnAdd.Visible = tsrBtnEdit.Visible = tsrBtnDelete.Visible = tsrBtnImport.Visible = tsrDdbMulti.Visible = tsrBtnSave.Visible = tsrBtnCancel.Visible = toolStripSeparator2.Visible = false;
                }
            }
        }
        /// <summary>
        /// Acts only when ShowOpe is already false, so ShowOpe must be set first; while operations
        /// are shown, the delete button stays visible anyway.
        /// </summary>
        public bool ShowDel
        {
            get { return showDel; }
            set
            {
                showDel = value;
                if (!showOpe && showDel)
                {
                    this.tsrBtnDelete.Visible = this.tsrBtnSave.Visible = this.tsrBtnCancel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Mirrors the edit state set by ChangeEnabled, and stays true until ChangeEnabled(false)
        /// runs, for example through cancel or SaveEnabled = false.
        /// </summary>
        private bool needSave = false;
        public bool NeedSave { get { return needSave; } }

        /// <summary>
        /// Gives the host a write-only way to enter or leave the edit state.
        /// </summary>
        public bool SaveEnabled { set { ChangeEnabled(value); } }
        #endregion

        #region 工具条操作

        /// <summary>
        /// When the chosen field is the Tag target of a combo-box column, shows tsrCmbKey filled
        /// with a copy of that column's lookup table, so the user picks a value instead of typing
        /// one. Otherwise it hides and unbinds tsrCmbKey. Either way the quick filter is then
        /// reapplied for the new field.
        /// </summary>
        private void tsrCmbField_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewComboBoxColumn combo = null;
            DataGridViewColumn column = this.tsrCmbField.SelectedItem as DataGridViewColumn;
            foreach (DataGridViewColumn c in this.dgv.Columns)
                if (c is DataGridViewComboBoxColumn && Convert.ToString(c.Tag) == column.Name)
                    combo = c as DataGridViewComboBoxColumn;

            if (combo != null)
            {
                this.tsrCmbKey.ComboBox.SelectedIndexChanged += new EventHandler(CmbKeySelectedIndexChanged);
                this.tsrCmbKey.ComboBox.DisplayMember = combo.DisplayMember;
                this.tsrCmbKey.ComboBox.ValueMember = combo.ValueMember;
                this.tsrCmbKey.ComboBox.DataSource = (combo.DataSource as DataTable).Copy();
                this.tsrCmbKey.Visible = true;
            }
            else
            {
                this.tsrCmbKey.ComboBox.SelectedIndexChanged -= new EventHandler(CmbKeySelectedIndexChanged);
                this.tsrCmbKey.Visible = false;
                this.tsrCmbKey.ComboBox.DataSource = null;
            }
            this.tsrTxtKey_TextChanged(null, null);
        }
        /// <summary>
        /// Copies the displayed text of the chosen lookup item into the key box, and the box's
        /// TextChanged handler then applies the filter.
        /// </summary>
        private void CmbKeySelectedIndexChanged(object sender, EventArgs e)
        {
            this.tsrTxtKey.Text = this.tsrCmbKey.Text;
        }
        /// <summary>
        /// Rebuilds dv.RowFilter from the base filter plus one clause for the selected field, and
        /// returns early when no field is selected.
        /// </summary>
        private void tsrTxtKey_TextChanged(object sender, EventArgs e)
        {
            DataGridViewColumn column = (DataGridViewColumn)this.tsrCmbField.SelectedItem;
            if (column == null) return;

            string strKey = this.tsrTxtKey.Text.Trim();
            string strRowFilter = this.strFirstRowFilter;
            if (strKey.Length > 0)
            {
                if (strRowFilter.Length > 0) strRowFilter += " and ";
                // String columns match by substring with LIKE. Numeric columns need a key that
                // IsFloat accepts and then match exactly; any other key gives 1=2, so no rows
                // show. For example, base "A=1" with key "ab" on a column whose DataPropertyName
                // is Name gives "A=1 and [Name] like '%ab%'".
                if (column.ValueType.Name.Equals("String"))
                    strRowFilter += "[" + column.DataPropertyName + "] like '%" + strKey.DvRowFilter() + "%'";
                else if (strKey.IsFloat())
                    strRowFilter += "[" + column.DataPropertyName + "] = " + strKey.DvRowFilter();
                else
                    strRowFilter += "1=2";
            }
            this.dv.RowFilter = strRowFilter;
            this.tsrLblCount.Text = this.dv.Count.ToString();
            // Assigning RowFilter has just replaced any appended advanced-search clause, so
            // searchFilter is cleared to match.
            if (this.searchFilter.Length > 0)
                searchFilter = String.Empty;
        }

        /// <summary>
        /// Either branch reapplies the filter exactly once: clearing the text fires TextChanged,
        /// and when the text is already empty the handler is called directly.
        /// </summary>
        public string StrFirstRowFilter
        {
            set
            {
                strFirstRowFilter = value;
                if (this.tsrTxtKey.Text.Length > 0)
                    this.tsrTxtKey.Text = String.Empty;
                else tsrTxtKey_TextChanged(null, null);
            }
        }

        private DataGridView dgv;
        DataTable dt;
        DataView dv;
        /// <summary>
        /// Must be set before the grid's DataSource, so that DataSourceChanged can capture dt and
        /// dv.
        /// </summary>
        public DataGridView Dgv
        {
            set
            {
                this.dgv = value;
                this.dgv.DataSourceChanged += new EventHandler(dgv_DataSourceChanged);
                this.dgv.UserAddedRow += new DataGridViewRowEventHandler(dgv_UserAddedRow);
                this.dgv.AllowUserToAddRowsChanged += new EventHandler(dgv_AllowUserToAddRowsChanged);
                this.dgv.CurrentCellDirtyStateChanged += new EventHandler(dgv_CurrentCellDirtyStateChanged);
                this.dgv.DataError += new DataGridViewDataErrorEventHandler(dgv_DataError);
            }
        }
        /// <summary>
        /// Points dt and dv at the bound table and its view, then refills the field list. A data
        /// source that is neither a DataTable nor a DataView leaves dt and dv unchanged.
        /// </summary>
        private void dgv_DataSourceChanged(object sender, EventArgs e)
        {
            if (this.dgv == null) return;

            object o = this.dgv.DataSource;
            if (o is DataTable)
            {
                this.dt = (DataTable)o;
                this.dv = this.dt.DefaultView;
            }
            else if (o is DataView)
            {
                this.dv = (DataView)o;
                this.dt = this.dv.Table;
            }

            this.tsrCmbField.ComboBox.DisplayMember = "HeaderText";
            if (this.tsrCmbField.Items.Count > 0) this.tsrCmbField.Items.Clear();
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                DataGridViewColumn column = this.dgv.Columns[i];
                string strTag = String.Empty;
                // A combo-box column is listed through the column named in its Tag, and that
                // column is listed even when hidden. Combo columns with no Tag, or with a Tag that
                // names no column, are skipped.
                if (column is DataGridViewComboBoxColumn)
                {
                    if (column.Tag != null)
                    {
                        strTag = column.Tag.ToString();
                        if (this.dgv.Columns.Contains(strTag))
                            column = this.dgv.Columns[strTag];
                        else continue;
                    }
                    else continue;
                }

                // Only String, Int32, Double and Float value types are offered, which are the
                // kinds of clause tsrTxtKey_TextChanged can build.
                if ((column.Visible || strTag.Length > 0) &&
                    column.ValueType != null &&
                    (column.ValueType.Name.Equals("String") || column.ValueType.Name.Equals("Int32") ||
                     column.ValueType.Name.Equals("Double") || column.ValueType.Name.Equals("Float")))
                {
                    tsrCmbField.Items.Add(column);
                }
            }
            // Selecting the first field fires SelectedIndexChanged, which applies the first
            // filter.
            if (this.tsrCmbField.Items.Count > 0) this.tsrCmbField.SelectedIndex = 0;
        }

        /// <summary>
        /// Turning on AllowUserToAddRows fires AllowUserToAddRowsChanged, which enters the edit
        /// state. The current cell then moves to the same column of the last row, which is the
        /// new-row placeholder.
        /// </summary>
        private void tsrBtnAdd_Click(object sender, EventArgs e)
        {
            DataGridViewCell cell = this.dgv.CurrentCell;
            this.dgv.AllowUserToAddRows = true;
            if (cell != null)
                this.dgv.CurrentCell = this.dgv.Rows[this.dgv.RowCount - 1].Cells[cell.ColumnIndex];
        }
        private void tsrBtnModify_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts only when the state changes, judged by the cancel button's Enabled flag. True
        /// enables save and cancel and disables export, search, the key box, the field combo and
        /// the key combo; false reverses all of these. needSave follows the flag.
        /// </summary>
        private void ChangeEnabled(bool flag)
        {
            if (this.tsrBtnCancel.Enabled != flag)
            {
                this.tsrBtnCancel.Enabled = this.tsrBtnSave.Enabled = flag;

                bool g;
                this.tsrBtnExport.Enabled = g = !flag;
                this.tsrBtnSearch.Enabled = this.tsrTxtKey.Enabled = this.tsrCmbField.Enabled = g;
                this.tsrCmbKey.Enabled = this.tsrTxtKey.Enabled;

                needSave = flag;
            }
        }
        private void tsrBtnDelete_Click(object sender, EventArgs e)
        {
            // Enters the edit state before any removal whenever rows are selected, even if the
            // only selected row is the new-row placeholder.
            if (this.dgv.SelectedRows.Count > 0) ChangeEnabled(true);
            int count = this.dgv.SelectedRows.Count;
            // The count is taken once and the same index is reread on each pass because removing a row
            // shrinks SelectedRows; the new-row placeholder is skipped rather than removed.
            int idx = 0;
            for (int i = 0; i < count; i++)
            {
                if (!this.dgv.SelectedRows[idx].IsNewRow)
                    this.dgv.Rows.Remove(this.dgv.SelectedRows[idx]);
                else idx++;
            }
        }

        #endregion

        #region DataGridView事件

        /// <summary>
        /// Only the switch to true counts, so cancel's switch back to false does not re-enter the
        /// edit state.
        /// </summary>
        private void dgv_AllowUserToAddRowsChanged(object sender, EventArgs e)
        {
            if (this.dgv.AllowUserToAddRows) ChangeEnabled(true);
        }
        private void dgv_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            ChangeEnabled(true);
        }

        /// <summary>
        /// Any pending cell edit counts as a change, even before its value is committed.
        /// </summary>
        private void dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            ChangeEnabled(true);
        }

        /// <summary>
        /// CancelEdit first drops the uncommitted cell value, then RejectChanges reverts the
        /// table's added, modified and deleted rows. After that the new-row line is hidden and the
        /// edit state is left.
        /// </summary>
        private void tsrBtnCancel_Click(object sender, EventArgs e)
        {
            this.dgv.CancelEdit();
            this.dt.RejectChanges();
            if (this.dgv.AllowUserToAddRows) this.dgv.AllowUserToAddRows = false;
            ChangeEnabled(false);
        }
        private void tsrBtnSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Format and data exceptions from the grid are shown through ShowMgr.SException; other
        /// exception types get no message here.
        /// </summary>
        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception is System.FormatException)
            {
                ShowMgr.SException(e.Exception.Message);
            }
            else if (e.Exception is System.Data.DataException)
            {
                ShowMgr.SException(e.Exception.Message);
            }
        }

        /// <summary>
        /// Opens the multi-edit dialog on the grid only when cells are selected, and enters the
        /// edit state when the dialog returns OK.
        /// </summary>
        private void tsrBtnEdit_Click(object sender, EventArgs e)
        {
            if (this.dgv.SelectedCells.Count > 0)
            {
                frmMultiEdit frm = new frmMultiEdit();
                frm.Dgv = this.dgv;
                frm.TopMost = true;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ChangeEnabled(true);
                }
            }
        }

        /// <summary>
        /// The dialog receives an enumerator over the selected cells. On OK, EndEdit commits the
        /// current cell before the edit state is entered.
        /// </summary>
        private void tsrBtnReplace_Click(object sender, EventArgs e)
        {
            if (this.dgv.SelectedCells.Count > 0)
            {
                frmReplace frm = new frmReplace();
                frm.Cells = this.dgv.SelectedCells.GetEnumerator();
                frm.TopMost = true;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.dgv.EndEdit();
                    ChangeEnabled(true);
                }
            }
        }

        #endregion

        /// <summary>
        /// The searchFilter clause builds up across searches. Answering Yes to the prompt strips it
        /// from the filter and stops; answering No goes on to add another clause.
        /// </summary>
        private void tsrBtnSearch_Click(object sender, EventArgs e)
        {
            if (this.searchFilter.Length > 0)
            {
                string strMsg = "删除当前高级搜索条件请按\"是\"，继续高级搜索请按\"否\"。";
                DialogResult dr = ShowMgr.STwoChoice(strMsg);
                if (dr == DialogResult.Yes)
                {
                    dv.RowFilter = this.dv.RowFilter.Replace(searchFilter, "");
                    this.searchFilter = String.Empty;
                    this.tsrLblCount.Text = this.dv.Count.ToString();
                    return;
                }
            }
            frmSearch frm = new frmSearch();
            frm.CmbField = this.tsrCmbField.ComboBox;
            frm.TopMost = true;
            DialogResult res = frm.ShowDialog();
            if (res == DialogResult.OK)
            {
                string rowFilter = this.dv.RowFilter;
                // Strips the old clause from the end before appending the longer one, so it is not
                // added twice. For example, RowFilter "A=1" with dialog filter "B>2" gives "A=1
                // and (B>2)", and a second search with "C<3" gives "A=1 and (B>2) and (C<3)".
                if (this.searchFilter.Length > 0 && rowFilter.EndsWith(this.searchFilter))
                {
                    rowFilter = rowFilter.Replace(this.searchFilter, "");
                }

                this.searchFilter = String.Format(
                    "{0}{1}{2}",
                    this.searchFilter,
                    (String.IsNullOrEmpty(frm.StrFilter) ? "" : " and "),
                    (String.IsNullOrEmpty(frm.StrFilter) ? "" : "(" + frm.StrFilter + ")"));
                // The 5 is the length of " and ", which is dropped when no other filter comes
                // before it, so "(B>2)" stands alone.
                if (String.IsNullOrEmpty(rowFilter) && this.searchFilter.StartsWith(" and "))
                {
                    this.searchFilter = this.searchFilter.Substring(5);
                }

                dv.RowFilter = rowFilter + this.searchFilter;
                this.tsrLblCount.Text = this.dv.Count.ToString();
            }
        }

        /// <summary>
        /// Counts rows before ExcelToDgv, so only a table that grows enters the edit state. Added
        /// rows with a blank BaseTypeID get the selected tree node's Name, parsed as an int.
        /// </summary>
        private void tsrBtnImport_Click(object sender, EventArgs e)
        {
            int iCountBeforeImport = dt.Rows.Count;
            ExDataGridView.ExDataGridView.ExcelToDgv(this.dgv);
            if (dt.Rows.Count > iCountBeforeImport)
            {
                if (dt.Columns.Contains("BaseTypeID"))
                    foreach (DataRow dr in dt.Rows)
                        if (dr.RowState == DataRowState.Added && (dr["BaseTypeID"] == DBNull.Value || dr["BaseTypeID"].ToString().Length == 0) && this.tvw.SelectedNode != null)
                            dr["BaseTypeID"] = int.Parse(this.tvw.SelectedNode.Name);

                ChangeEnabled(true);
            }
        }
    }
}
