/*
 * Lets a user edit how a data grid is laid out for one table name, then saves that layout as a
 * grid config model. The caller sets TableName and DgvSource before showing the form, because Load
 * reads the saved config for that name and also reads widths and display order from the live grid.
 * Load copies the saved values into the header controls and into one row per column of
 * dgvColumnConfig, which also serves as a preview of the header colour and sizes. The button
 * handlers edit those rows, and GetConfig reads them back into a new model that is either saved
 * through XMLGridConfig or passed to the detail form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
using PELRADOR.Common.DAL.Xml;
using PELRADOR.Common.DAL.Xml.Model;


namespace PELRADOR.Common.UC.DgvBase
{
    public partial class frmGridConfig : Form
    {
        /// <summary>
        /// Config key used both to build XMLGridConfig and to look up or store the model; the empty
        /// default is used as is if the caller never sets it.
        /// </summary>
        private string tableName = string.Empty;
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        /// <summary>
        /// Write-only handle on the live grid being configured. Load and btnDetail_Click
        /// dereference it, so it must be set before the form is shown.
        /// </summary>
        public DataGridView DgvSource
        {
            set { this.dgv = value; }
        }

        public frmGridConfig()
        {
            InitializeComponent();
        }

        #region 事件
        /// <summary>
        /// Setting DialogResult on a modally shown form closes it, so Exit discards every edit made
        /// in the grid.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Draws a 1-based row number, centred in the row header, so row 0 shows "1".
        /// </summary>
        private void dtgColumnConfig_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            //显示最左侧列标题行号
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.dgvColumnConfig.RowHeadersWidth, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgvColumnConfig.RowHeadersDefaultCellStyle.Font, rectangle, dgvColumnConfig.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
        }

        /// <summary>
        /// The preview header colour is reassigned even when the dialog is cancelled, which just
        /// reapplies the label's current colour.
        /// </summary>
        private void btnBackColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog cd = new ColorDialog())
            {
                cd.Color = this.lblBackColor.BackColor;
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    this.lblBackColor.BackColor = cd.Color;
                }
            }
            this.dgvColumnConfig.ColumnHeadersDefaultCellStyle.BackColor = this.lblBackColor.BackColor;
        }

        /// <summary>
        /// Filling the numeric boxes raises their ValueChanged handlers, which already resize the
        /// preview before the explicit styling further down. A stored value above 1000, the Maximum
        /// set on each box, or below 0 makes the Value setter throw.
        /// </summary>
        private void frmGridConfig_Load(object sender, EventArgs e)
        {
            XMLGridConfig xmlGridConfig = new XMLGridConfig(this.tableName);
            GridConfigModel model = xmlGridConfig.GetGridConfig(this.tableName);
            // With no saved model the form opens with designer defaults and an empty column list.
            if (model == null)
                return;

            this.lblBackColor.BackColor = model.HeaderBackColor;
            this.numHeaderHeight.Value = model.HeaderHeight;
            this.numRowHeaderWidth.Value = model.RowHeaderWidth;
            this.numRowHeight.Value = model.RowHeight;
            this.chkDefaultStyle.Checked = model.DefaultStyle;

            // Returning here skips the preview styling and the non-admin lock below.
            if (model.Columns == null || model.Columns.Count <= 0)
                return;
            // Rows are created in bulk first and then filled in the model's order, using a running
            // row index.
            this.dgvColumnConfig.RowCount = model.Columns.Count;

            int index = 0;
            foreach (Column col in model.Columns)
            {
                DataGridViewRow dgvR = this.dgvColumnConfig.Rows[index++];
                dgvR.Cells["FFieldName"].Value = col.FieldName;
                dgvR.Cells["FHeaderText"].Value = col.HeaderText;
                // A column's colour is kept on the FHeaderText cell style rather than in the
                // FBackColor button cell, and GetConfig reads it back from there.
                dgvR.Cells["FHeaderText"].Style.BackColor = col.BackColor;
                dgvR.Cells["FFontSize"].Value = col.FontSize;
                dgvR.Cells["FVisible"].Value = col.IsVisibly;
                dgvR.Cells["FReadOnly"].Value = col.IsReadOnly;
                dgvR.Cells["FFrozen"].Value = col.IsFrozen;
                dgvR.Cells["FDefaultStyle"].Value = col.DefaultStyle;
                dgvR.Cells["FSortable"].Value = col.Sortable;

                // Width and position come from the live grid when it has a column with this field
                // name, so the editor shows what is on screen. Otherwise it falls back to the
                // saved values.
                DataGridViewColumn dgvc = this.dgv.Columns[col.FieldName];

                if (dgvc != null)
                {
                    dgvR.Cells["FWidth"].Value = dgvc.Width;
                    dgvR.Cells["FDisplayIndex"].Value = dgvc.DisplayIndex;
                }
                else
                {
                    dgvR.Cells["FWidth"].Value = col.Width;
                    dgvR.Cells["FDisplayIndex"].Value = col.DisplayIndex;
                }
            }

            // Rows are ordered by display position. The column is then marked not sortable so
            // header clicks cannot reorder it; only the up and down buttons change the order.
            this.dgvColumnConfig.Sort(this.dgvColumnConfig.Columns["FDisplayIndex"], ListSortDirection.Ascending);
            this.dgvColumnConfig.Columns["FDisplayIndex"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //通用
            if (!this.chkDefaultStyle.Checked)
            {
                foreach (DataGridViewRow drv in this.dgvColumnConfig.Rows)
                {
                    drv.Height = (int)this.numRowHeight.Value;
                }

                this.dgvColumnConfig.ColumnHeadersDefaultCellStyle.BackColor = this.lblBackColor.BackColor;
                this.dgvColumnConfig.ColumnHeadersHeight = (int)this.numHeaderHeight.Value;
                this.dgvColumnConfig.RowHeadersWidth = (int)this.numRowHeaderWidth.Value;
                this.dgvColumnConfig.Refresh();
            }

            // The comparison is case-sensitive, so only the exact user name "admin" keeps these
            // rows editable.
            if (!LoginInfo.userName.Equals("admin"))
                ReadOnly();
        }

        /// <summary>
        /// For the five listed field names, greys out the row and locks its visible, read-only and
        /// frozen checkboxes. Width, font size, colour and sort flags stay editable.
        /// </summary>
        private void ReadOnly()
        {
            for (int i = 0; i < dgvColumnConfig.Rows.Count; i++)
            {
                if (dgvColumnConfig.Rows[i].Cells["FFieldName"].Value.ToString() == "FCode"
                    || dgvColumnConfig.Rows[i].Cells["FFieldName"].Value.ToString() == "FName"
                    || dgvColumnConfig.Rows[i].Cells["FFieldName"].Value.ToString() == "FDwgNO"
                    || dgvColumnConfig.Rows[i].Cells["FFieldName"].Value.ToString() == "FVolumeCode"
                    || dgvColumnConfig.Rows[i].Cells["FFieldName"].Value.ToString() == "FDeviceType")
                {
                    dgvColumnConfig.Rows[i].DefaultCellStyle.BackColor = Color.LightGray;
                    dgvColumnConfig.Rows[i].Cells["FVisible"].ReadOnly = true;
                    dgvColumnConfig.Rows[i].Cells["FReadOnly"].ReadOnly = true;
                    dgvColumnConfig.Rows[i].Cells["FFrozen"].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Applies the value to existing rows only. Rows added later keep the template height set
        /// in the designer.
        /// </summary>
        private void numRowHeight_ValueChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow drv in this.dgvColumnConfig.Rows)
            {
                drv.Height = (int)this.numRowHeight.Value;
            }
        }

        private void numRowHeaderWidth_ValueChanged(object sender, EventArgs e)
        {
            this.dgvColumnConfig.RowHeadersWidth = (int)this.numRowHeaderWidth.Value;
        }

        private void numHeaderHeight_ValueChanged(object sender, EventArgs e)
        {
            this.dgvColumnConfig.ColumnHeadersHeight = (int)this.numHeaderHeight.Value;
        }

        /// <summary>
        /// Only the three button columns react. Clicks on the header row (index -1) and on checkbox
        /// or text cells do nothing here.
        /// </summary>
        private void dgvColumnConfig_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= this.dgvColumnConfig.Rows.Count)
                return;

            if (this.dgvColumnConfig.Columns[e.ColumnIndex].Name == "FBackColor")
            {
                using (ColorDialog cd = new ColorDialog())
                {
                    cd.Color = this.dgvColumnConfig.Rows[e.RowIndex].Cells["FHeaderText"].Style.BackColor;
                    if (cd.ShowDialog() == DialogResult.OK)
                    {
                        this.dgvColumnConfig.Rows[e.RowIndex].Cells["FHeaderText"].Style.BackColor = cd.Color;
                    }
                }
            }
            else if (this.dgvColumnConfig.Columns[e.ColumnIndex].Name == "FWidth")
            {
                // The current cell value goes through Convert.ToInt32, so an empty cell starts the
                // editor at 0. The new value is written back only when the dialog returns OK.
                using (frmIntValue fiv = new frmIntValue(500))
                {
                    fiv.IntValue = Convert.ToInt32(this.dgvColumnConfig.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    if (fiv.ShowDialog() == DialogResult.OK)
                    {
                        this.dgvColumnConfig.Rows[e.RowIndex].Cells["FWidth"].Value = fiv.IntValue;
                    }
                }
            }
            else if (this.dgvColumnConfig.Columns[e.ColumnIndex].Name == "FFontSize")
            {
                // Same flow as width, but the editor is built with 20 instead of 500.
                using (frmIntValue fiv = new frmIntValue(20))
                {
                    fiv.IntValue = Convert.ToInt32(this.dgvColumnConfig.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    if (fiv.ShowDialog() == DialogResult.OK)
                    {
                        this.dgvColumnConfig.Rows[e.RowIndex].Cells["FFontSize"].Value = fiv.IntValue;
                    }
                }
            }
        }

        /// <summary>
        /// 统一设置背景色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBackColorColumn_Click(object sender, EventArgs e)
        {
            // Overwrites every column's colour, including rows that are locked for non-admin
            // users.
            using (ColorDialog cd = new ColorDialog())
            {
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    foreach (DataGridViewRow drv in this.dgvColumnConfig.Rows)
                    {
                        drv.Cells["FHeaderText"].Style.BackColor = cd.Color;
                    }
                }
            }
        }

        /// <summary>
        /// 统一设置字体大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFontSize_Click(object sender, EventArgs e)
        {
            // Sets one font size on every row at once. Cancelling leaves all rows as they were.
            using (frmIntValue fiv = new frmIntValue(20))
            {
                if (fiv.ShowDialog() == DialogResult.OK)
                {
                    foreach (DataGridViewRow drv in this.dgvColumnConfig.Rows)
                    {
                        drv.Cells["FFontSize"].Value = fiv.IntValue;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh model from the current controls and grid rows, in the grid's row order.
        /// It does not save anything, so btnOK_Click and btnDetail_Click both use it as a snapshot.
        /// </summary>
        private GridConfigModel GetConfig()
        {
            GridConfigModel model = new GridConfigModel();
            model.DefaultStyle = this.chkDefaultStyle.Checked;
            model.HeaderBackColor = this.lblBackColor.BackColor;
            model.HeaderHeight = (int)this.numHeaderHeight.Value;
            model.RowHeaderWidth = (int)this.numRowHeaderWidth.Value;
            model.RowHeight = (int)this.numRowHeight.Value;

            model.Columns = new List<Column>();
            int i = 0;
            foreach (DataGridViewRow drv in this.dgvColumnConfig.Rows)
            {
                Column col = new Column();
                col.BackColor = drv.Cells["FHeaderText"].Style.BackColor;
                col.DefaultStyle = Convert.ToBoolean(drv.Cells["FDefaultStyle"].Value);
                col.DisplayIndex = Convert.ToInt32(drv.Cells["FDisplayIndex"].Value);
                col.FieldName = Convert.ToString(drv.Cells["FFieldName"].Value);
                col.FontSize = Convert.ToInt32(drv.Cells["FFontSize"].Value);
                col.HeaderText = Convert.ToString(drv.Cells["FHeaderText"].Value);
                col.IsFrozen = Convert.ToBoolean(drv.Cells["FFrozen"].Value);
                col.IsReadOnly = Convert.ToBoolean(drv.Cells["FReadOnly"].Value);
                col.IsVisibly = Convert.ToBoolean(drv.Cells["FVisible"].Value);
                col.Sortable = Convert.ToBoolean(drv.Cells["FSortable"].Value);
                col.Width = Convert.ToInt32(drv.Cells["FWidth"].Value);

                // Frozen rows have their saved position replaced by their rank among frozen rows
                // in grid order. For example, rows A (frozen, 5), B (not frozen, 1) and C (frozen,
                // 7) save as A=0, B=1 and C=1.
                if (col.IsFrozen)
                {
                    col.DisplayIndex = i++;
                }
                model.Columns.Add(col);
            }

            return model;
        }

        /// <summary>
        /// If SetGridConfig returns false, the form stays open and shows no message from this
        /// handler.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            GridConfigModel model = this.GetConfig();
            XMLGridConfig xmlGridConfig = new XMLGridConfig(this.tableName);
            bool flag = xmlGridConfig.SetGridConfig(this.tableName, model);
            if (flag)
            {
                ShowMgr.SInfor("表格样式信息配置成功！请重新打开界面刷新格式");
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 原始字段信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDetail_Click(object sender, EventArgs e)
        {
            frmDgvConfigOriginal fm = new frmDgvConfigOriginal();
            DataTable dtBase = null;
            // Finds the underlying DataTable from one of three data source shapes. A BindingSource
            // whose own source is not a DataTable yields null, and any other source type goes
            // through a direct cast.
            if (this.dgv.DataSource is BindingSource)
            {
                dtBase = (this.dgv.DataSource as BindingSource).DataSource as DataTable;
            }
            else if (this.dgv.DataSource is DataView)
            {
                dtBase = (this.dgv.DataSource as DataView).Table;
            }
            else
            {
                dtBase = (DataTable)this.dgv.DataSource;
            }

            // Passes the unsaved edits, not the stored config. The detail form is opened
            // modelessly, so this form stays usable while it is open.
            fm.ConfigForDgv = this.GetConfig();
            fm.DtSource = dtBase;
            fm.ConfigName = this.tableName;
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.Show();
        }

        private void btnDownRow_Click(object sender, EventArgs e)
        {
            // Needs exactly one row selected through its row header, but it moves the row that
            // holds the current cell.
            if (this.dgvColumnConfig.SelectedRows.Count == 1)
            {
                int index = this.dgvColumnConfig.CurrentCell.RowIndex;

                // The last row has no row below it, so the click does nothing there.
                if (index < this.dgvColumnConfig.Rows.Count - 1)
                {
                    // Raises this row's position by one and lowers the next row's by one, then
                    // re-sorts. With positions 3 and 4 they become 4 and 3 and the two rows trade
                    // places.
                    int val = Convert.ToInt32(dgvColumnConfig.Rows[index].Cells["FDisplayIndex"].Value.ToString());
                    dgvColumnConfig.Rows[index].Cells["FDisplayIndex"].Value = val + 1;
                    int val1 = Convert.ToInt32(dgvColumnConfig.Rows[index + 1].Cells["FDisplayIndex"].Value.ToString());
                    
                    dgvColumnConfig.Rows[index + 1].Cells["FDisplayIndex"].Value = val1 - 1;
                    
                    this.dgvColumnConfig.Sort(this.dgvColumnConfig.Columns["FDisplayIndex"], ListSortDirection.Ascending);
                    this.dgvColumnConfig.Columns["FDisplayIndex"].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            else
            {
                ShowMgr.SInfor("请点行头选中一行执行");
            }
        }

        private void btnUpRow_Click(object sender, EventArgs e)
        {
            if (this.dgvColumnConfig.SelectedRows.Count == 1)
            {
                int index = this.dgvColumnConfig.CurrentCell.RowIndex;

                // Mirror of the move-down handler: this row's position goes down by one and the
                // row above goes up by one. With 4 above 5 they become 5 and 4, and the first row
                // cannot move.
                if (index != 0)
                {
                    int val = Convert.ToInt32(dgvColumnConfig.Rows[index].Cells["FDisplayIndex"].Value.ToString());
                    dgvColumnConfig.Rows[index].Cells["FDisplayIndex"].Value = val - 1;
                    int val1 = Convert.ToInt32(dgvColumnConfig.Rows[index - 1].Cells["FDisplayIndex"].Value.ToString());

                    dgvColumnConfig.Rows[index - 1].Cells["FDisplayIndex"].Value = val1 + 1;

                    this.dgvColumnConfig.Sort(this.dgvColumnConfig.Columns["FDisplayIndex"], ListSortDirection.Ascending);
                    this.dgvColumnConfig.Columns["FDisplayIndex"].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            else
            {
                ShowMgr.SInfor("请点行头选中一行执行");
            }
        }
        #endregion
    }
}
