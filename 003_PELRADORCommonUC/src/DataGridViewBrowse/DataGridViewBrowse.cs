/*
 * Shows a DataView in a grid, with a grouping tree on the left and two toolbars above it: a read
 * strip for grouping, quick filtering, advanced find, sorting, export, column display and colour
 * marking, and a write strip for bulk cell edits. SetData binds the view, builds the tree and
 * applies the read-only state. The tree, the quick-filter box and advanced find all work by
 * rewriting dvAllData.RowFilter, so they share one filter string. Each bulk edit records per-cell
 * before and after values through LoopBefore, LoopAfter and EndOpe into lstUnReDos, which undo and
 * redo walk with iCurrent as the cursor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
using PELRADOR.Common.REP;
using PELRADOR.Common.UC.DgvBase;
using PELRADOR.Common.UC.Frm;

namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    public partial class DataGridViewBrowse : UserControl
    {
        /// <summary>
        /// Number of recorded edit batches that are currently applied. Undo replays batch
        /// iCurrent-1 and redo replays batch iCurrent. It starts at 0, which matches the undo and
        /// redo buttons starting disabled.
        /// </summary>
        private int iCurrent = 0;
        /// <summary>
        /// The tree node that BindTypeTree fills with child values. SetData resets it to the root
        /// and tvType_AfterSelect moves it to the clicked node, so grouping again nests the new
        /// groups under the selected value.
        /// </summary>
        private TreeNode currNode = null;
        /// <summary>
        /// Key column names passed to ReSetDgData on Excel import. If either is set to an empty
        /// string, its getter falls back to the grid's first column name.
        /// </summary>
        private string _key1 = "FID";
        private string _key2 = "FID";
        /// <summary>
        /// Both flags are only forwarded unchanged to ReSetDgData during Excel import.
        /// </summary>
        private bool _isDelRow = true;
        private bool _isExcelIn = true;
        /// <summary>
        /// The view the grid is bound to. Filtering, sorting, grouping and import all act on this
        /// object, so replacing it without rebinding dg would desynchronise them.
        /// </summary>
        public DataView dvAllData = null;
        /// <summary>
        /// When not empty, the column display button opens frmGridConfig instead of frmShowHideCol.
        /// The value is also passed to frmComp and frmFindData.
        /// </summary>
        private string _gridName = string.Empty;
        /// <summary>
        /// RowFilter saved by FindData just before advanced find adds its condition; tsbHFind_Click
        /// puts it back when the advanced find is undone.
        /// </summary>
        private string rowFilter = string.Empty;

        /// <summary>
        /// Values taken by the last copy or cut, in SelectedCells order, read back by paste and
        /// loop paste. It is static, so a copy in one instance of the control can be pasted into
        /// another.
        /// </summary>
        private static List<object> lstStaticValue = new List<object>();
        /// <summary>
        /// lstUnReDos, like iCurrent, belongs to each instance.
        /// </summary>
        private List<List<CUnReDo>> lstUnReDos = new List<List<CUnReDo>>();
        /// <summary>
        /// Static, so shared by all instances. The pair makes a multi-row delete ask once: iCount
        /// holds how many UserDeletingRow calls still belong to the current batch.
        /// </summary>
        private static bool isCanDelete = false;
        private static int iCount = 0;
        /// <summary>
        /// filterFu holds the last quick-filter clause appended to RowFilter, so the next keystroke
        /// can remove it by text before appending the new one. Like lstUnReDos, it belongs to each
        /// instance.
        /// </summary>
        private string filterFu = string.Empty;

        public DataGridViewBrowse()
        {
            InitializeComponent();
            // DoubleBuffered is not public on DataGridView, so it is set through reflection. This
            // must follow InitializeComponent, because dg is created there.
            SetDoubleBuffered(dg, true);
        }

        /// <summary>
        /// Reading Key1 while it is empty caches the first column's name in _key1, so the grid must
        /// already have columns at that point.
        /// </summary>
        public string Key1
        {
            get
            {
                if (_key1.Equals(string.Empty))
                {
                    _key1 = dg.Columns[0].Name;
                }
                return _key1;
            }
            set { _key1 = value; }
        }

        /// <summary>
        /// Same fallback as Key1: an empty value is replaced by the first column's name and then
        /// cached.
        /// </summary>
        public string Key2
        {
            get
            {
                if (_key2.Equals(string.Empty))
                {
                    _key2 = dg.Columns[0].Name;
                }
                return _key2;
            }
            set { _key2 = value; }
        }

        public bool IsDelRow
        {
            get { return _isDelRow; }
            set { _isDelRow = value; }
        }

        public bool IsExcelIn
        {
            get { return _isExcelIn; }
            set { _isExcelIn = value; }
        }

        public string GridName
        {
            get { return _gridName; }
            set { _gridName = value; }
        }

        /// <summary>
        /// 将可见列标题加入查找下拉框
        /// </summary>
        private void SetGridComBox()
        {
            tsComColName.Items.Clear();
            // Hidden columns are left out. tsTxtValue_TextChanged maps the chosen header text back
            // to a column, so only visible columns can be quick-filtered.
            for (int i = 0; i < dg.Columns.Count; i++)
            {
                if (dg.Columns[i].Visible)
                {
                    tsComColName.Items.Add(dg.Columns[i].HeaderText);
                }
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void SetData(DataView dvAllData, string strColName, bool isReadOnly)
        {
            // The filter of the previously bound view carries over to the new one. With no active
            // filter, the tree and the combo box are rebuilt. With a filter active, they are kept,
            // so the selected group stays shown.
            string filter = string.Empty;
            if (dg.DataSource != null)
            {
                filter = (dg.DataSource as DataView).RowFilter;
            }
            // The grid and the field point at the same view. AcceptChanges commits pending row
            // changes on the table, so every row starts Unchanged after binding.
            dg.DataSource = this.dvAllData = dvAllData;
            dvAllData.Table.AcceptChanges();
            if (filter.Equals(string.Empty))
            {
                tvType.Nodes.Clear();
                tvType.Nodes.Add("全部数据");
                currNode = tvType.Nodes[0];
                BindTypeTree(strColName);
                SetGridComBox();
            }
            // The filter is applied after BindTypeTree, which reads all rows of the still
            // unfiltered view to build the groups.
            dvAllData.RowFilter = filter;
            SetReadOrWrite(isReadOnly);
            SetDgRowColorAndHideUpdateBefore(dg);
        }

        /// <summary>
        /// 设置只读或可写
        /// </summary>
        public void SetReadOrWrite(bool isReakOnly)
        {
            // The splitter moves by tsWrite's height so the top panel grows or shrinks with the
            // write strip. Example with height 25: read-only turns 25 into 0. Writable turns 25
            // into 50, but only when the distance is below 30, so a second writable call leaves 50
            // alone.
            if (isReakOnly)
            {
                if (sp2.SplitterDistance - tsWrite.Height < 0)
                {
                    sp2.SplitterDistance = 0;
                }
                else
                {
                    sp2.SplitterDistance = sp2.SplitterDistance - tsWrite.Height;
                }
            }
            else
            {
                if (sp2.SplitterDistance + tsWrite.Height < 0)
                {
                    sp2.SplitterDistance = 0;
                }
                else if (sp2.SplitterDistance < 30)
                {
                    sp2.SplitterDistance = sp2.SplitterDistance + tsWrite.Height;
                }
            }
            // Each edit entry in the context menu, and its separator, is shown or hidden together
            // with the write strip.
            dg.ReadOnly = isReakOnly;
            tsWrite.Visible = !isReakOnly;
            tsItemDel.Visible = !isReakOnly;
            tsItemCut.Visible = !isReakOnly;
            tsItemCopy.Visible = !isReakOnly;
            tsItemPaste.Visible = !isReakOnly;
            tsItemLoopPaste.Visible = !isReakOnly;
            tsItemRepTxt.Visible = !isReakOnly;
            tsItemUndo.Visible = !isReakOnly;
            tsItemRedo.Visible = !isReakOnly;
            tsItemInExcel.Visible = !isReakOnly;
            tsItemComp.Visible = !isReakOnly;
            tsItemSS5.Visible = !isReakOnly;
            tsItemSS6.Visible = !isReakOnly;
            tsItemSS7.Visible = !isReakOnly;
            tsItemSS8.Visible = !isReakOnly;
            tsItemSS9.Visible = !isReakOnly;
            tsItemSS10.Visible = !isReakOnly;
        }

        /// <summary>
        /// Public overload so a host can group by the current cell's column without supplying event
        /// arguments.
        /// </summary>
        public void tsbSpltGroup_Click()
        {
            tsbSpltGroup_Click(null, null);
        }

        private void dg_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The grid raises this event once per selected row. Only the first call shows the
            // dialog, then iCount is set to the number of selected rows. Example: three rows with
            // the answer No gives iCount 3, 2, 1, 0, and all three deletions are cancelled.
            if (iCount == 0)
            {
                isCanDelete = ShowMgr.STwoChoice("确认要删除选中记录吗？") == DialogResult.Yes;
                iCount = dg.SelectedRows.Count;
            }
            if (!isCanDelete)
            {
                e.Cancel = true;
            }
            iCount--;
        }

        /// <summary>
        /// String cells become an empty string and other cells become DBNull. LoopBefore has
        /// already turned a null value into "", so null cells take the string branch.
        /// </summary>
        private void tsbDel_Click(object sender, EventArgs e)
        {
            List<CUnReDo> lstURDo = DefLstURDo();
            for (int i = 0; i < dg.SelectedCells.Count; i++)
            {
                DataGridViewCell cell = dg.SelectedCells[i];
                if (dg.Rows[cell.RowIndex].IsNewRow)
                {
                    continue;
                }
                // LoopBefore runs before the write and LoopAfter after it. Read-only cells are
                // still recorded, with equal before and after values. EndOpe stores the whole loop
                // as one undo step.
                CUnReDo urDo = LoopBefore(cell);
                if (!dg.Columns[cell.ColumnIndex].ReadOnly)
                {
                    // A value the column rejects, such as DBNull for a type that does not allow
                    // it, is ignored so the remaining cells still clear.
                    try
                    {
                        if (cell.Value != null && cell.Value.GetType().Equals(typeof(string)))
                        {
                            cell.Value = string.Empty;
                        }
                        else
                        {
                            cell.Value = DBNull.Value;
                        }
                    }
                    catch
                    {
                    }
                }
                LoopAfter(cell, urDo, lstURDo);
            }
            EndOpe(lstURDo);
        }

        private void tsgCut_Click(object sender, EventArgs e)
        {
            List<CUnReDo> lstURDo = DefLstURDo();
            // Clearing first means a paste only ever sees the values of this cut.
            lstStaticValue.Clear();
            for (int i = 0; i < dg.SelectedCells.Count; i++)
            {
                DataGridViewCell cell = dg.SelectedCells[i];
                if (dg.Rows[cell.RowIndex].IsNewRow)
                {
                    continue;
                }
                CUnReDo urDo = LoopBefore(cell);
                // Captured after LoopBefore, so a null cell is stored as "".
                lstStaticValue.Add(cell.Value);
                if (!dg.Columns[cell.ColumnIndex].ReadOnly)
                {
                    try
                    {
                        if (cell.Value != null && cell.Value.GetType().Equals(typeof(string)))
                        {
                            cell.Value = string.Empty;
                        }
                        else
                        {
                            cell.Value = DBNull.Value;
                        }
                    }
                    catch
                    {
                    }
                }
                LoopAfter(cell, urDo, lstURDo);
            }
            EndOpe(lstURDo);
            // Paste becomes available only after a copy or cut, since both fill lstStaticValue.
            tsbPaste.Enabled = true;
            tsbLoopPaste.Enabled = true;
            tsItemPaste.Enabled = true;
            tsItemLoopPaste.Enabled = true;
        }

        /// <summary>
        /// Nothing changes in the grid, so no undo step is recorded. Values are kept as objects, so
        /// a paste writes back their original types.
        /// </summary>
        private void tsbCopy_Click(object sender, EventArgs e)
        {
            lstStaticValue.Clear();
            for (int i = 0; i < dg.SelectedCells.Count; i++)
            {
                if (!dg.Rows[dg.SelectedCells[i].RowIndex].IsNewRow)
                {
                    lstStaticValue.Add(dg.SelectedCells[i].Value);
                }
            }
            tsbPaste.Enabled = true;
            tsbLoopPaste.Enabled = true;
            tsItemPaste.Enabled = true;
            tsItemLoopPaste.Enabled = true;
        }

        /// <summary>
        /// Value i goes to the i-th selected cell, one to one. Selected cells beyond the list
        /// length are left alone. Example: two copied values and three selected cells leaves the
        /// third cell unchanged.
        /// </summary>
        private void tsbPaste_Click(object sender, EventArgs e)
        {
            List<CUnReDo> lstURDo = DefLstURDo();
            for (int i = 0; i < dg.SelectedCells.Count; i++)
            {
                // This check comes before the new-row skip, so i counts the new row as well.
                if (lstStaticValue.Count <= i)
                {
                    continue;
                }
                DataGridViewCell cell = dg.SelectedCells[i];
                if (dg.Rows[cell.RowIndex].IsNewRow)
                {
                    continue;
                }
                CUnReDo urDo = LoopBefore(cell);
                if (!dg.Columns[cell.ColumnIndex].ReadOnly)
                {
                    cell.Value = lstStaticValue[i];
                }
                LoopAfter(cell, urDo, lstURDo);
            }
            EndOpe(lstURDo);
        }

        /// <summary>
        /// Cycles through the copied values. Example: values A and B over five cells gives A, B, A,
        /// B, A. valueIndex also advances on read-only cells, so such a cell uses up a value.
        /// </summary>
        private void tsbLoopPaste_Click(object sender, EventArgs e)
        {
            List<CUnReDo> lstURDo = DefLstURDo();
            int valueIndex = 0;
            for (int i = 0; i < dg.SelectedCells.Count; i++)
            {
                DataGridViewCell cell = dg.SelectedCells[i];
                if (dg.Rows[cell.RowIndex].IsNewRow)
                {
                    continue;
                }
                CUnReDo urDo = LoopBefore(cell);
                if (lstStaticValue.Count <= valueIndex)
                {
                    valueIndex = 0;
                }
                if (!dg.Columns[cell.ColumnIndex].ReadOnly)
                {
                    cell.Value = lstStaticValue[valueIndex];
                }
                valueIndex++;
                LoopAfter(cell, urDo, lstURDo);
            }
            EndOpe(lstURDo);
        }

        /// <summary>
        /// Writes tsbTxt's text, as a string, into every editable selected cell.
        /// </summary>
        private void tsbSetValueSame_Click(object sender, EventArgs e)
        {
            if (dg.Rows.Count == 0)
            {
                return;
            }
            List<CUnReDo> lstURDo = DefLstURDo();
            string value = tsbTxt.Text;
            for (int i = 0; i < dg.SelectedCells.Count; i++)
            {
                DataGridViewCell cell = dg.SelectedCells[i];
                if (dg.Rows[cell.RowIndex].IsNewRow)
                {
                    continue;
                }
                CUnReDo urDo = LoopBefore(cell);
                if (!dg.Columns[cell.ColumnIndex].ReadOnly)
                {
                    cell.Value = value;
                }
                LoopAfter(cell, urDo, lstURDo);
            }
            EndOpe(lstURDo);
        }

        /// <summary>
        /// 末尾数字升序置值
        /// </summary>
        private void tsbSetValueA_Click(object sender, EventArgs e)
        {
            // Numbers the selected cells from the text's trailing number, keeping its width.
            // Example: "AB07" gives prefix "AB" and number 7, so cells get AB07, AB08, AB09, AB10.
            // Text with no trailing digits, such as "AB", gives endNumber "1". That text does not
            // end with "1", so cells get AB1, AB2, and so on.
            if (dg.Rows.Count == 0)
            {
                return;
            }
            string txt = tsbTxt.Text;
            string endNumber = GetEndNumer(txt);
            string prefix = txt.Substring(0, Math.Max(0, txt.Length - endNumber.Length));
            int number = Convert.ToInt32(endNumber);

            List<DataGridViewCell> cells = new List<DataGridViewCell>();
            // Any change of column between neighbouring selected cells aborts before anything is
            // written.
            for (int i = 0; i < dg.SelectedCells.Count; i++)
            {
                if (i > 0 && dg.SelectedCells[i].ColumnIndex != dg.SelectedCells[i - 1].ColumnIndex)
                {
                    ShowMgr.SInfor("请选择一列中的单元格");
                    return;
                }
                cells.Add(dg.SelectedCells[i]);
            }

            // Exchange sort by row index, so numbers rise from top to bottom whatever order the
            // cells were selected in.
            if (cells.Count > 1)
            {
                for (int i = 0; i < cells.Count - 1; i++)
                {
                    for (int j = i + 1; j < cells.Count; j++)
                    {
                        if (cells[i].RowIndex > cells[j].RowIndex)
                        {
                            DataGridViewCell temp = cells[i];
                            cells[i] = cells[j];
                            cells[j] = temp;
                        }
                    }
                }
            }

            List<CUnReDo> lstURDo = DefLstURDo();
            for (int i = 0; i < cells.Count; i++)
            {
                if (dg.Rows[cells[i].RowIndex].IsNewRow)
                {
                    continue;
                }
                CUnReDo urDo = LoopBefore(cells[i]);
                // Tells a real trailing number apart from the "1" fallback that GetEndNumer
                // returns when the text has none.
                if (txt.EndsWith(endNumber))
                {
                    // The read-only check uses SelectedCells[i] rather than cells[i]. The check
                    // above ensured every selected cell is in one column, so both refer to the
                    // same column.
                    if (!dg.Columns[dg.SelectedCells[i].ColumnIndex].ReadOnly)
                    {
                        cells[i].Value = prefix + Convert.ToString(number).PadLeft(endNumber.Length, '0');
                    }
                }
                else
                {
                    if (!dg.Columns[dg.SelectedCells[i].ColumnIndex].ReadOnly)
                    {
                        cells[i].Value = txt + Convert.ToString(number);
                    }
                }
                // The number advances even when the cell is read-only or skipped, so the sequence
                // follows the sorted positions.
                number++;
                LoopAfter(cells[i], urDo, lstURDo);
            }
            EndOpe(lstURDo);
        }

        /// <summary>
        /// frmTxtRep supplies the positions and the replacement text, and GetTxtRep applies them to
        /// each editable selected cell.
        /// </summary>
        private void tsbRepTxt_Click(object sender, EventArgs e)
        {
            if (dg.SelectedCells.Count == 0)
            {
                MessageBox.Show("请选择需要替换字符的单元格");
                return;
            }
            frmTxtRep frm = new frmTxtRep();
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            List<CUnReDo> lstURDo = DefLstURDo();
            for (int i = 0; i < dg.SelectedCells.Count; i++)
            {
                DataGridViewCell cell = dg.SelectedCells[i];
                if (dg.Rows[cell.RowIndex].IsNewRow)
                {
                    continue;
                }
                CUnReDo urDo = LoopBefore(cell);
                if (!dg.Columns[cell.ColumnIndex].ReadOnly)
                {
                    // LoopBefore has already replaced a null value with "", so ToString here does
                    // not see null.
                    cell.Value = GetTxtRep(cell.Value.ToString(), frm);
                }
                LoopAfter(cell, urDo, lstURDo);
            }
            EndOpe(lstURDo);
        }

        /// <summary>
        /// Writes back the ValueBefore strings of batch iCurrent-1. Cells are addressed by the row
        /// and column indices stored at edit time, and read-only columns are skipped.
        /// </summary>
        private void tsbUndo_Click(object sender, EventArgs e)
        {
            if (iCurrent <= 0)
            {
                return;
            }
            List<CUnReDo> lstURDo = lstUnReDos[iCurrent - 1];
            for (int i = 0; i < lstURDo.Count; i++)
            {
                // Values are stored as strings, so a typed column relies on the grid converting
                // the text back when it is assigned.
                if (!dg.Columns[lstURDo[i].ColIndex].ReadOnly)
                {
                    dg[lstURDo[i].ColIndex, lstURDo[i].RowIndex].Value = lstURDo[i].ValueBefore;
                }
            }
            iCurrent--;
            tsbRedo.Enabled = true;
            tsItemRedo.Enabled = true;
            if (iCurrent == 0)
            {
                tsbUndo.Enabled = false;
                tsItemUndo.Enabled = false;
            }
        }

        /// <summary>
        /// The mirror of undo: applies ValueAfter of batch iCurrent and then advances the cursor.
        /// Redo is disabled once the cursor reaches the end of lstUnReDos.
        /// </summary>
        private void tsbRedo_Click(object sender, EventArgs e)
        {
            if (iCurrent >= lstUnReDos.Count)
            {
                return;
            }
            List<CUnReDo> lstURDo = lstUnReDos[iCurrent];
            for (int i = 0; i < lstURDo.Count; i++)
            {
                if (!dg.Columns[lstURDo[i].ColIndex].ReadOnly)
                {
                    dg[lstURDo[i].ColIndex, lstURDo[i].RowIndex].Value = lstURDo[i].ValueAfter;
                }
            }
            iCurrent++;
            tsbUndo.Enabled = true;
            tsItemUndo.Enabled = true;
            if (iCurrent == lstUnReDos.Count)
            {
                tsbRedo.Enabled = false;
                tsItemRedo.Enabled = false;
            }
        }

        /// <summary>
        /// Import flow: read the sheet, rename its headers to grid column names, snapshot the
        /// current view, and build a same-schema table from the Excel rows. The grid is then
        /// rebound and ReSetDgData compares old and new rows by Key1 and Key2.
        /// </summary>
        private void tsbExcelIn_Click(object sender, EventArgs e)
        {
            DataTable dtExcel = GetDtExcel();
            if (dtExcel == null)
            {
                return;
            }
            TransTable(dtExcel, dg);
            // ToTable copies only the rows that pass the current RowFilter, in the view's order,
            // so the comparison baseline is the filtered set.
            DataTable dtOld = dvAllData.ToTable();
            string filter = dvAllData.RowFilter;
            DataTable dtNew = dtOld.Clone();
            foreach (DataRow row in dtExcel.Rows)
            {
                // Each Excel row is converted to the old table's schema by DtCompre.GetNewRow
                // before it is added.
                dtNew.Rows.Add(DtCompre.GetNewRow(dtNew, row));
            }
            dvAllData = dtNew.DefaultView;
            List<string> lstCol = new List<string>();
            DgvAddUpdateDelInSet addUpdateDel = new DgvAddUpdateDelInSet();
            addUpdateDel.IsFOpeStateAdd = true;
            int addColor, updateColor, deleteColor, manColor;
            addUpdateDel.GetColorConfig(out addColor, out updateColor, out deleteColor, out manColor);
            // dtNew.DefaultView is the same object as dvAllData, so the filter restored on the
            // next line applies to the grid.
            dg.DataSource = dvAllData.Table.DefaultView;
            dvAllData.RowFilter = filter;
            addUpdateDel.ReSetDgData(dg, dtOld, dvAllData, Key1, Key2, lstCol, false, addColor, updateColor, deleteColor, _isDelRow, _isExcelIn);
            // ReSetDgData sets isUpdateVolumeCode, and the user is warned before saving.
            if (addUpdateDel.isUpdateVolumeCode)
            {
                ShowMgr.SException("导入数据修改了卷册号，请检查修改后再保存");
            }
        }

        /// <summary>
        /// 将Excel列标题转换为表格列名
        /// </summary>
        private void TransTable(DataTable dt, DataGridView dgv)
        {
            // Maps header text to column name. When headers repeat, the first column wins. Excel
            // columns with no matching header keep their names. Example: a grid column named FCode
            // with header Code turns an Excel column "Code" into "FCode". The passed table is
            // renamed in place.
            Dictionary<string, string> dicHeaderName = new Dictionary<string, string>();
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if (!dicHeaderName.ContainsKey(col.HeaderText))
                {
                    dicHeaderName[col.HeaderText] = col.Name;
                }
            }
            foreach (DataColumn col in dt.Columns)
            {
                if (dicHeaderName.ContainsKey(col.ColumnName))
                {
                    col.ColumnName = dicHeaderName[col.ColumnName];
                }
            }
        }

        /// <summary>
        /// Any failure while exporting or opening the file is shown in a message box instead of
        /// being thrown.
        /// </summary>
        private void tsbOutExcel_Click(object sender, EventArgs e)
        {
            try
            {
                OutExcel();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsbComp_Click(object sender, EventArgs e)
        {
            try
            {
                bool isCheck = false;
                // Commits a pending cell edit so the formulas read the edited value.
                dg.EndEdit();
                DataTable dtColNames = GetDtColNames();
                frmComp frm = new frmComp();
                frm.DtColNames = dtColNames;
                frm.TableNameForComp = GridName;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    DataGridViewSelectedRowCollection dgComps = frm.DgSelectRowComp;
                    // With isCheck true, parsing and conditions run, but SetValue skips every row,
                    // so nothing is written.
                    isCheck = frm.IsCheck;
                    CompDgTxt(dgComps, isCheck);
                    if (isCheck)
                    {
                        ShowMgr.SInfor("验证成功，可以进行计算");
                    }
                    else
                    {
                        ShowMgr.SInfor("执行计算操作完成");
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMgr.ShowExMessage("条件或计算公式格式错误", ex.Message);
            }
        }

        /// <summary>
        /// Each chosen row holds an If text and a ';'-separated Value text of assignments. Example:
        /// If "[A]&gt;1 and [B]=x" with Value "[C]=[A]*2;[D]=0" makes two SetValue calls, each with
        /// two conditions. These writes do not go through LoopBefore or EndOpe, so they add no undo
        /// step.
        /// </summary>
        private void CompDgTxt(DataGridViewSelectedRowCollection dgComps, bool isCheck)
        {
            try
            {
                for (int i = 0; i < dgComps.Count; i++)
                {
                    string strIf = dgComps[i].Cells["If"].Value.ToString();
                    string strValue = dgComps[i].Cells["Value"].Value.ToString();
                    // Blank pieces, such as the one after a trailing ';', are skipped.
                    string[] values = strValue.Split(new char[] { ';' });
                    for (int j = 0; j < values.Length; j++)
                    {
                        if (values[j].Trim().Equals(""))
                        {
                            continue;
                        }
                        object[] comps;
                        string colName, strEqus;
                        OpeComp(values[j], out comps, out colName, out strEqus);
                        // Conditions are split on the three spellings of "and" and every part must
                        // hold, as checked by GetIsEqus.
                        string conds = strIf.Replace("and", "|").Replace("AND", "|").Replace("And", "|");
                        string[] arrCond = conds.Split(new char[] { '|' });
                        List<CCond> lstCond = new List<CCond>();
                        for (int k = 0; k < arrCond.Length; k++)
                        {
                            object[] compsCond;
                            string colNameCond, strEqusCond;
                            OpeComp(arrCond[k], out compsCond, out colNameCond, out strEqusCond);
                            CCond cond = new CCond();
                            cond.ColNameCond = colNameCond;
                            cond.StrEquscond = strEqusCond;
                            cond.CompsCond = compsCond;
                            lstCond.Add(cond);
                        }
                        SetValue(colName, comps, isCheck, lstCond);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown with the same message so that tsbComp_Click shows it in its error
                // dialog.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Outputs stay null when no operator leaves exactly two parts. Otherwise colName is the
        /// left side passed through DgColNameTextTrans, and comps holds one computed value per grid
        /// row index.
        /// </summary>
        private void OpeComp(string strMsm, out object[] comps, out string colName, out string strEqus)
        {
            comps = null;
            colName = null;
            strEqus = null;
            List<string> lstOpe = new List<string>();
            lstOpe.Add("<>");
            lstOpe.Add("!=");
            lstOpe.Add("=");
            lstOpe.Add("==");
            lstOpe.Add(">");
            lstOpe.Add("<");
            lstOpe.Add("like");
            lstOpe.Add("Like");
            lstOpe.Add("LIKE");
            // Each operator in turn is rewritten to "=" in the accumulated string, and the first
            // one that leaves exactly two parts wins. For example, "a==b" splits into three parts
            // at the "=" step, then becomes "a=b" at the "==" step, so strEqus is "==". Likewise
            // "a>b" is unchanged until the ">" step. The order of lstOpe therefore decides which
            // operator is reported. An operator the string does not hold is skipped.
            for (int i = 0; i < lstOpe.Count; i++)
            {
                if (!strMsm.Contains(lstOpe[i]))
                {
                    continue;
                }
                strMsm = strMsm.Replace(lstOpe[i], "=");
                string[] parts = strMsm.Split(new char[] { '=' });
                if (parts.Length == 2)
                {
                    strEqus = lstOpe[i];
                    // The right side's bracketed column names are collected and replaced per row
                    // by GetCompsCo. The compiled result is cast to object[], and its index i
                    // matches grid row i.
                    colName = DgColNameTextTrans.ToDgColNameTextTrans(dg, parts[0].Trim(), false);
                    string comp = parts[1].Trim();
                    comp = DgColNameTextTrans.ToDgColNameTextTrans(dg, comp, false, true);
                    List<string> lstColNameForCom = GetLstColNameForCom(comp);
                    StringBuilder sbComps = GetCompsCo(lstColNameForCom, comp);
                    object result = Comp.CalculateForStr(sbComps.ToString());
                    comps = (object[])result;
                    return;
                }
            }
        }

        /// <summary>
        /// 构建每行的计算公式
        /// </summary>
        private StringBuilder GetCompsCo(List<string> lstColNameForCom, string comp)
        {
            // Builds the source text for Comp.CalculateForStr: an array sized to dg.Rows.Count,
            // one assignment per row with values substituted, then a return. Example: comp "[A]*2"
            // with A = 3 and "" over two rows gives comps[0] = 3*2 and comps[1] = 0*2.
            StringBuilder sb = new StringBuilder();
            using (FrmWaitingConfirm frmWait = new FrmWaitingConfirm())
            {
                frmWait.Count = dg.Rows.Count;
                frmWait.Fun = "正在构建公式";
                frmWait.Show();
                // The array is sized to all rows, so the slot of a skipped new row stays null.
                sb.Append("object[] comps =new object[" + dg.Rows.Count.ToString() + "] ;\n");
                for (int i = 0; i < dg.Rows.Count; i++)
                {
                    if (dg.Rows[i].IsNewRow)
                    {
                        continue;
                    }
                    frmWait.Index = i;
                    if (!frmWait.TopMost)
                    {
                        frmWait.TopMost = true;
                    }
                    // Lets the waiting form repaint during a long loop on the UI thread. TopMost
                    // is set only once, when it is still false.
                    Application.DoEvents();
                    string rowComp = RepStrComp(lstColNameForCom, comp, i);
                    sb.Append("comps[" + i.ToString() + "] = " + rowComp + ";\n");
                }
                sb.Append("return comps;\n");
            }
            return sb;
        }

        /// <summary>
        /// Writes comps[i] into colName for each row where every condition holds. A value
        /// convertible to double is rounded to 2 places, for example 3.14159 becomes 3.14. Anything
        /// else, such as "abc", is written as is.
        /// </summary>
        private bool SetValue(string colName, object[] comps, bool isCheck, List<CCond> lstCond)
        {
            using (FrmWaitingConfirm frmWait = new FrmWaitingConfirm())
            {
                frmWait.Count = dg.Rows.Count;
                frmWait.Fun = "正在计算";
                frmWait.Show();
                for (int i = 0; i < dg.Rows.Count; i++)
                {
                    if (dg.Rows[i].IsNewRow)
                    {
                        continue;
                    }
                    frmWait.Index = i;
                    if (!frmWait.TopMost)
                    {
                        frmWait.TopMost = true;
                    }
                    Application.DoEvents();
                    // Condition rows fail and check mode skips every row, before the read-only
                    // test, so a check never reports a read-only column.
                    if (!GetIsEqus(lstCond, i) || isCheck)
                    {
                        continue;
                    }
                    // colName is the same for every row, so a read-only column is reported at the
                    // first matching row, before any cell is written.
                    if (dg.Columns[colName].ReadOnly)
                    {
                        ShowMgr.SInfor(dg.Columns[colName].HeaderText + " 列为只读，不能通过该方式设置，或者由主设人设置该列为可写后再继续");
                        return false;
                    }
                    try
                    {
                        dg[colName, i].Value = Math.Round(Convert.ToDouble(comps[i]), 2);
                    }
                    catch
                    {
                        dg[colName, i].Value = comps[i];
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Conditions are joined with AND. An empty list holds for every row.
        /// </summary>
        private bool GetIsEqus(List<CCond> lstCond, int i)
        {
            for (int j = 0; j < lstCond.Count; j++)
            {
                if (!GetIsEqus(lstCond[j].StrEquscond, lstCond[j].ColNameCond, lstCond[j].CompsCond, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A condition holds if either the column-name text itself or the cell value in row i
        /// satisfies the operator. Any exception, such as a null cell or a non-numeric value,
        /// counts as false for that side. A not-equal operator holds when neither side is equal.
        /// </summary>
        private bool GetIsEqus(string strEqusCond, string colNameCond, object[] compsCond, int i)
        {
            bool isEqusText = false;
            bool isEqusValue = false;
            if (strEqusCond.Equals("=") || strEqusCond.Equals("=="))
            {
                try { isEqusText = colNameCond.Equals(compsCond[i].ToString()); }
                catch { }
                try { isEqusValue = dg[colNameCond, i].Value.Equals(compsCond[i]); }
                catch { }
            }
            else if (strEqusCond.Equals(">"))
            {
                try { isEqusText = Convert.ToDouble(colNameCond) > Convert.ToDouble(compsCond[i]); }
                catch { }
                try { isEqusValue = Convert.ToDouble(dg[colNameCond, i].Value) > Convert.ToDouble(compsCond[i]); }
                catch { }
            }
            else if (strEqusCond.Equals("<"))
            {
                try { isEqusText = Convert.ToDouble(colNameCond) < Convert.ToDouble(compsCond[i]); }
                catch { }
                try { isEqusValue = Convert.ToDouble(dg[colNameCond, i].Value) < Convert.ToDouble(compsCond[i]); }
                catch { }
            }
            else if (strEqusCond.Equals("<>") || strEqusCond.Equals("!="))
            {
                try { isEqusText = colNameCond.Equals(compsCond[i]); }
                catch { }
                try { isEqusValue = dg[colNameCond, i].Value.Equals(compsCond[i]); }
                catch { }
            }
            else if (strEqusCond.ToUpper().Equals("LIKE"))
            {
                try { isEqusText = colNameCond.Contains(compsCond[i].ToString()); }
                catch { }
                try { isEqusValue = dg[colNameCond, i].Value.ToString().Contains(compsCond[i].ToString()); }
                catch { }
            }
            // Example: ">" with compsCond[i] = 5 and cell 7 holds. "<>" with cell "x" against "y"
            // finds neither side equal and so holds. An operator matched by no branch leaves both
            // flags false.
            return strEqusCond.Equals("<>") || strEqusCond.Equals("!=") ? !(isEqusText || isEqusValue) : isEqusText || isEqusValue;
        }

        /// <summary>
        /// Groups the rows under the selected tree node by the current cell's column. dvAllData is
        /// already filtered by that node, so the new children list only its rows.
        /// </summary>
        private void tsbSpltGroup_Click(object sender, EventArgs e)
        {
            if (dg.CurrentCell != null)
            {
                string colName = dg.Columns[dg.CurrentCell.ColumnIndex].Name;
                BindTypeTree(colName);
                SetDgRowColorAndHideUpdateBefore(dg);
            }
        }

        /// <summary>
        /// With GridName set, the work goes to frmGridConfig. Otherwise a header, name and
        /// visibility table is edited by frmShowHideCol and read back from the same table.
        /// </summary>
        private void tsbHideShowCol_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_gridName))
            {
                Item_Click(sender, e);
                return;
            }
            DataTable dtCols = new DataTable();
            dtCols.Columns.Add("列标题", typeof(string));
            dtCols.Columns.Add("列名", typeof(string));
            dtCols.Columns.Add("列显示", typeof(bool));
            for (int i = 0; i < dg.Columns.Count; i++)
            {
                DataGridViewColumn col = dg.Columns[i];
                dtCols.Rows.Add(new object[] { col.HeaderText, col.Name, col.Visible });
            }
            frmShowHideCol frm = new frmShowHideCol(dtCols);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < dg.Columns.Count; i++)
                {
                    DataGridViewColumn col = dg.Columns[i];
                    // The column name is quoted for Select with GetRowFilter. Visibility changes
                    // only when exactly one row matches.
                    DataRow[] rows = dtCols.Select("列名 = '" + GetRowFilter(col.Name) + "'");
                    if (rows.Length == 1)
                    {
                        bool visible = Convert.ToBoolean(rows[0]["列显示"]);
                        if (col.Visible != visible)
                        {
                            col.Visible = visible;
                        }
                    }
                }
            }
        }

        private void Item_Click(object sender, EventArgs e)
        {
            if (dg.Columns == null || dg.Columns.Count == 0)
            {
                return;
            }
            using (frmGridConfig frm = new frmGridConfig())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.DgvSource = dg;
                // Uses the grid's own name when no GridName is set.
                frm.TableName = _gridName.Length == 0 ? dg.Name : _gridName;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Modeless, so the user can keep working in the grid while frmFind is open.
        /// </summary>
        private void tsbFind_Click(object sender, EventArgs e)
        {
            frmFind frm = new frmFind(dg);
            frm.Show();
        }

        /// <summary>
        /// The button text is the only mode flag. Undoing restores the tree panel and rowFilter,
        /// then re-runs the quick filter, which removes its saved clause by text and appends the
        /// current one.
        /// </summary>
        private void tsbHFind_Click(object sender, EventArgs e)
        {
            if (tsbHFind.Text.Equals("撤销高级查找") || tsItemHFind.Text.Equals("撤销高级查找"))
            {
                tsbHFind.Text = tsItemHFind.Text = "高级查找";
                sp1.Panel1Collapsed = false;
                dvAllData.RowFilter = rowFilter;
                tsTxtValue_TextChanged(null, null);
            }
            else
            {
                FindData();
            }
            SetDgRowColorAndHideUpdateBefore(dg);
        }

        /// <summary>
        /// Header text to column name for visible columns; when headers repeat, the first is kept.
        /// frmSort's SortString goes straight to the view's Sort.
        /// </summary>
        private void tsbSort_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dicCols = new Dictionary<string, string>();
            foreach (DataGridViewColumn col in dg.Columns)
            {
                if (col.Visible && !dicCols.ContainsKey(col.HeaderText))
                {
                    dicCols.Add(col.HeaderText, col.Name);
                }
            }
            using (frmSort frm = new frmSort(dicCols))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    dvAllData.Sort = frm.SortString;
                }
            }
        }

        private void tsbColorMark_Click(object sender, EventArgs e)
        {
            if (dg.SelectedCells.Count <= 0)
            {
                return;
            }
            ColorDialog colorDialog = new ColorDialog();
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < dg.SelectedCells.Count; i++)
                {
                    // Sets the cell's own style, which the grid prefers over the row colour set by
                    // SetDgRowColorAndHideUpdateBefore. The colour is not stored in the data.
                    dg.SelectedCells[i].Style.BackColor = colorDialog.Color;
                }
            }
        }

        /// <summary>
        /// Each parent's Name holds the column its children were grouped by, and a node's Text
        /// holds the value. Example: FType groups give child "Pipe"; grouping Pipe by FSize gives
        /// "100". Selecting "100" yields "1=1 and [FSize] = '100' and [FType] = 'Pipe'". The root
        /// alone gives "1=1".
        /// </summary>
        private void tvType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                currNode = e.Node;
                StringBuilder filter = new StringBuilder("1=1");
                TreeNode node = e.Node;
                // OpeSLineForTree strips the "|[header]" suffix that BindTypeTree appended to a
                // node that was itself grouped, leaving the raw value.
                while (node.Parent != null)
                {
                    string text = OpeSLineForTree(node.Text, node.Parent.Name.ToString(), false);
                    // An empty group value matches both '' and null; the column is compared as
                    // text, so a numeric column takes '' too.
                    if (string.IsNullOrEmpty(text))
                    {
                        filter.AppendFormat(" and (Convert([{0}], 'System.String') = '' or [{0}] is null)", node.Parent.Name);
                    }
                    else
                    {
                        filter.Append(" and [" + node.Parent.Name.ToString() + "] = '" + GetRowFilter(text) + "'");
                    }
                    node = node.Parent;
                }
                // Replaces the whole RowFilter, so any quick-filter or advanced-find clause is
                // dropped by selecting a node.
                dvAllData.RowFilter = filter.ToString();
                SetDgRowColorAndHideUpdateBefore(dg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("不能正确查询！" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 按操作状态设置行颜色
        /// </summary>
        public void SetDgRowColorAndHideUpdateBefore(DataGridView dg)
        {
            // Reads the configured colours as ARGB integers. Rows whose FOpeState matches none of
            // the states keep their current back colour.
            int addColor, updateColor, deleteColor, manColor;
            new DgvAddUpdateDelInSet().GetColorConfig(out addColor, out updateColor, out deleteColor, out manColor);
            string colName = "FOpeState";
            // A view without an FOpeState column gets no colouring.
            if (!dg.Columns.Contains(colName))
            {
                return;
            }
            for (int i = 0; i < dg.Rows.Count; i++)
            {
                string state = Convert.ToString(dg.Rows[i].Cells[colName].Value);
                if (state.Equals("Add"))
                {
                    dg.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(addColor);
                }
                else if (state.Equals("UpdateBefore"))
                {
                    dg.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(updateColor);
                }
                else if (state.Equals("UpdateAfter"))
                {
                    dg.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(updateColor);
                }
                else if (state.Equals("Delete"))
                {
                    dg.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(deleteColor);
                }
                else if (state.Equals("Man"))
                {
                    dg.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(manColor);
                }
            }
        }

        /// <summary>
        /// Right-clicking selects the node under the cursor, which raises AfterSelect and so
        /// refilters the grid before the menu is used.
        /// </summary>
        private void tvType_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = tvType.GetNodeAt(e.X, e.Y);
                if (node != null)
                {
                    tvType.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Right-clicking moves the current cell to the clicked cell so context-menu actions start
        /// there. Any exception from setting CurrentCell is ignored.
        /// </summary>
        private void dg_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    DataGridView.HitTestInfo hit = dg.HitTest(e.X, e.Y);
                    // A click on a header or on empty space gives -1, which maps to row or column
                    // 0.
                    int rowIndex = hit.RowIndex == -1 ? 0 : hit.RowIndex;
                    int colIndex = hit.ColumnIndex == -1 ? 0 : hit.ColumnIndex;
                    dg.CurrentCell = dg[colIndex, rowIndex];
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Paints a 1-based row number in each row header.
        /// </summary>
        private void dg_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            AdddgNo(dg, e);
        }

        /// <summary>
        /// 用行中的值替换公式中的列名
        /// </summary>
        private string RepStrComp(List<string> lstColNameForCom, string comp, int i)
        {
            // Copies comp character by character, tracking whether it is inside a string literal
            // and whether that literal is verbatim (@"). Example: [A]+"-"+[B] with A = 5 and B = x
            // becomes 5+"-"+"x", and "id:[A]" becomes "id:5". Brackets not in lstColNameForCom are
            // copied unchanged.
            StringBuilder sb = new StringBuilder();
            bool inString = false;
            bool verbatim = false;
            int pos = 0;
            while (pos < comp.Length)
            {
                char c = comp[pos];
                if (c == '[')
                {
                    int close = comp.IndexOf(']', pos + 1);
                    if (close > pos)
                    {
                        string colName = comp.Substring(pos + 1, close - pos - 1);
                        if (lstColNameForCom.Contains(colName))
                        {
                            // An empty cell counts as "0". Line breaks become spaces so the
                            // literal stays on one line.
                            string value = dg[colName, i].Value.ToString().Equals("") ? "0" : dg[colName, i].Value.ToString();
                            if (value.Contains("\n") || value.Contains("\r"))
                            {
                                value = value.Replace("\n", " ").Replace("\r", " ");
                            }
                            sb.Append(ToCompLiteral(value, inString, verbatim));
                            pos = close + 1;
                            continue;
                        }
                    }
                }
                else if (c == '\\' && inString && !verbatim && pos + 1 < comp.Length)
                {
                    // In a regular string, a backslash and its next character are copied as a
                    // pair, so an escaped quote does not end the string.
                    sb.Append(c).Append(comp[pos + 1]);
                    pos += 2;
                    continue;
                }
                else if (c == '"')
                {
                    // Verbatim mode is decided only at an opening quote, by checking for '@' just
                    // before it.
                    if (!inString)
                    {
                        verbatim = pos > 0 && comp[pos - 1] == '@';
                    }
                    inString = !inString;
                }
                sb.Append(c);
                pos++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// 将单元格值转换为公式中的字面量
        /// </summary>
        private string ToCompLiteral(string value, bool inString, bool verbatim)
        {
            // Inside a string, only escaping for that string kind is applied. Outside, an
            // invariant-culture number is emitted bare, for example "3.5" or "1e3". Anything else,
            // such as "1,5", becomes a quoted string literal.
            if (inString)
            {
                return verbatim ? value.Replace("\"", "\"\"") : value.Replace("\\", "\\\\").Replace("\"", "\\\"");
            }
            double number;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return value.Trim();
            }
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// 取公式中方括号内的列名
        /// </summary>
        private List<string> GetLstColNameForCom(string comp)
        {
            // Takes the text between each ']' and the latest '[' before it. Duplicates are kept.
            // Example: "[A]*[B]+[A]" gives A, B, A.
            int start = 0;
            int end = 0;
            List<string> lstColName = new List<string>();
            for (int i = 0; i < comp.Length; i++)
            {
                if (comp.Substring(i, 1).Equals("["))
                {
                    start = i;
                }
                else if (comp.Substring(i, 1).Equals("]"))
                {
                    end = i;
                    lstColName.Add(comp.Substring(start + 1, end - start - 1));
                }
            }
            return lstColName;
        }

        /// <summary>
        /// Lists visible columns as name and header pairs for frmComp.
        /// </summary>
        private DataTable GetDtColNames()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ColName");
            dt.Columns.Add("ColTxt");
            for (int i = 0; i < dg.Columns.Count; i++)
            {
                if (dg.Columns[i].Visible)
                {
                    dt.Rows.Add(new object[] { dg.Columns[i].Name, dg.Columns[i].HeaderText });
                }
            }
            return dt;
        }

        private void SetDoubleBuffered(DataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }

        /// <summary>
        /// 取末尾数字
        /// </summary>
        private string GetEndNumer(string txt)
        {
            // Tries tails from longest to shortest and returns the first that int.TryParse
            // accepts, so a leading sign or space can become part of the tail. Overflowing tails
            // are passed over: "A12345678901" returns "345678901". No numeric tail, including
            // empty text, returns "1".
            int number = 1;
            for (int i = 0; i < txt.Length; i++)
            {
                string tail = txt.Substring(i, txt.Length - i);
                if (int.TryParse(tail, out number))
                {
                    return tail;
                }
                number = 1;
            }
            return number.ToString();
        }

        private DataTable GetDtExcel()
        {
            OpeExcel opeExcel = new OpeExcel();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.DefaultExt = "xls";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            string fileName = openFileDialog.FileName;
            // Returns null on cancel, and also when GetMExcel returns null.
            return opeExcel.GetMExcel(fileName)?.DtData;
        }

        /// <summary>
        /// Writes the grid to a sheet named Sheet1 and then opens the saved file. Nothing happens
        /// if the dialog is cancelled.
        /// </summary>
        private void OutExcel()
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = "保存为";
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.DefaultExt = ".xls";
                saveFileDialog.AddExtension = true;
                saveFileDialog.Filter = "Excel 工作簿(*.xls)|*.xls";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    OpeExcel opeExcel = new OpeExcel();
                    string fileName = saveFileDialog.FileName;
                    opeExcel.DataGridViewToExcel(dg, fileName, "Sheet1");
                    opeExcel.OpenFile(fileName);
                }
            }
        }

        /// <summary>
        /// 按指定位置替换字符
        /// </summary>
        private string GetTxtRep(string value, frmTxtRep frm)
        {
            string result = value;
            try
            {
                string repBefore = frm.repBeforeTxt;
                string repAfter = frm.repAfterTxt;
                // Positions are 1-based and inclusive. From the end, position p maps to
                // length-p+1. Example: "ABCDEFG" with start 2 and end 4 gives head "A", middle
                // "BCD", tail "EFG". From the end, start 3 and end 1 give middle "EFG".
                int start = frm.isEndStart ? value.Length - frm.iStart + 1 : frm.iStart;
                int end = frm.isEndEnd ? value.Length - frm.iEnd + 1 : frm.iEnd;
                string head = value.Substring(0, start - 1);
                string tail = value.Substring(end, value.Length - end);
                string middle = value.Substring(start - 1, end - start + 1);
                if (frm.isAssoRep)
                {
                    middle = middle.Replace(repBefore, repAfter);
                }
                else
                {
                    // Replaces the whole middle with repAfter. An empty middle throws, because
                    // String.Replace rejects an empty old value.
                    middle = middle.Replace(middle, repAfter);
                }
                result = head + middle + tail;
            }
            catch (Exception ex)
            {
                // Out-of-range positions throw from Substring. The message is shown and the cell
                // keeps its original value.
                MessageBox.Show("字符串长度不足，无法得到替换字符指定位置\r\n" + value + "  " + ex.Message);
            }
            return result;
        }

        private void FindData()
        {
            // Saved first, so undoing the advanced find can put this filter back.
            rowFilter = dvAllData.RowFilter;
            Dictionary<string, List<string>> dicColValues = DgColNameTextTrans.GetDicColTexteLstValue(dg);
            if (dicColValues == null)
            {
                return;
            }
            frmFindData frm = new frmFindData(dicColValues);
            frm.GridName = _gridName;
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string txtFind = frm.txtFind;
            try
            {
                // The button texts and panel change before the filter is set. If the condition is
                // rejected, the button still offers the undo, which restores rowFilter.
                tsbHFind.Text = "撤销高级查找";
                tsItemHFind.Text = "撤销高级查找";
                sp1.Panel1Collapsed = true;
                txtFind = DgColNameTextTrans.ToDgColNameTextTrans(dg, txtFind, false);
                // Example: a saved "" and condition "X>1" give "1=1 and X>1".
                dvAllData.RowFilter = (rowFilter.Length == 0 ? "1=1" : rowFilter) + " and " + txtFind;
                tsTxtValue_TextChanged(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show("不能正确查询！" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 按列值生成分组树
        /// </summary>
        private void BindTypeTree(string colName)
        {
            // Does nothing before SetData has created the root.
            if (currNode == null)
            {
                return;
            }
            currNode.Nodes.Clear();
            currNode.Name = colName;
            string oldSort = dvAllData.Sort;
            // Sorting by the column makes equal values adjacent, so one pass comparing against
            // lastValue removes repeats. The earlier sort is restored at the end.
            dvAllData.Sort = colName;
            string lastValue = null;
            for (int i = 0; i < dvAllData.Count; i++)
            {
                string value = dvAllData[i][colName].ToString();
                // Trimmed comparison; the first untrimmed text of a run becomes the node. A null
                // value becomes an empty node, which tvType_AfterSelect matches as empty or null.
                if (lastValue != null && lastValue.Trim().Equals(value.Trim()))
                {
                    continue;
                }
                lastValue = value;
                currNode.Nodes.Add(lastValue);
            }
            currNode.ExpandAll();
            // Marks the grouped node with its column's header; regrouping the same node replaces
            // the mark.
            currNode.Text = OpeSLineForTree(currNode.Text, colName, true);
            dvAllData.Sort = oldSort;
        }

        private string OpeSLineForTree(string txt, string colName, bool isAdd)
        {
            // With isAdd, appends "|[header]" or replaces the last one: "Pipe" with Size gives
            // "Pipe|[Size]", then Length gives "Pipe|[Length]". Without isAdd, the text after the
            // last '|' is removed.
            if (isAdd)
            {
                string headerText = string.Empty;
                if (dg.Columns.Contains(colName))
                {
                    headerText = dg.Columns[colName].HeaderText;
                }
                else
                {
                    headerText = colName;
                }
                if (txt.Contains("|"))
                {
                    return txt.Substring(0, txt.LastIndexOf('|')) + "|[" + headerText + "]";
                }
                return txt + "|[" + headerText + "]";
            }
            if (txt.Contains("|"))
            {
                return txt.Substring(0, txt.LastIndexOf('|'));
            }
            return txt;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted RowFilter or Select literal:
        /// O'Neil becomes O''Neil.
        /// </summary>
        private string GetRowFilter(string key)
        {
            return key.Replace("'", "''");
        }

        /// <summary>
        /// 绘制行号
        /// </summary>
        private void AdddgNo(DataGridView dg, DataGridViewRowPostPaintEventArgs e)
        {
            // The rectangle covers the row header, and the number is right-aligned and vertically
            // centred in the header font and colour.
            Rectangle rect = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dg.RowHeadersWidth, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dg.RowHeadersDefaultCellStyle.Font, rect, dg.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Each bulk edit starts a fresh batch, which EndOpe stores as one undo step.
        /// </summary>
        private List<CUnReDo> DefLstURDo()
        {
            return new List<CUnReDo>();
        }

        private CUnReDo LoopBefore(DataGridViewCell cell)
        {
            // A null cell is set to "" before its value is captured, so undo restores "" rather
            // than null.
            if (cell.Value == null)
            {
                cell.Value = "";
            }
            CUnReDo urDo = new CUnReDo();
            urDo.RowIndex = cell.RowIndex;
            urDo.ColIndex = cell.ColumnIndex;
            urDo.ValueBefore = cell.Value.ToString();
            return urDo;
        }

        private void LoopAfter(DataGridViewCell cell, CUnReDo urDo, List<CUnReDo> lstURDo)
        {
            // Read after the write, so it holds the value the cell actually accepted.
            urDo.ValueAfter = cell.Value.ToString();
            lstURDo.Add(urDo);
        }

        /// <summary>
        /// 记录一次操作用于撤销和重复
        /// </summary>
        private void EndOpe(List<CUnReDo> lstURDo)
        {
            // A new batch ends any redo. Example: three batches and two undos leave iCurrent at 1.
            // The next edit removes the two later batches, appends, and sets iCurrent to 2. An
            // empty batch is stored as a step too.
            tsbRedo.Enabled = false;
            tsItemRedo.Enabled = false;
            if (!tsbUndo.Enabled)
            {
                tsbUndo.Enabled = true;
                tsItemUndo.Enabled = true;
            }
            while (lstUnReDos.Count > iCurrent)
            {
                lstUnReDos.RemoveAt(iCurrent);
            }
            iCurrent++;
            lstUnReDos.Add(lstURDo);
        }

        private void tsTxtValue_TextChanged(object sender, EventArgs e)
        {
            // Only the first column whose header equals the combo text is used. With no match, the
            // filter is untouched.
            string headerText = tsComColName.Text.ToString();
            string value = tsTxtValue.Text.ToString();
            for (int i = 0; i < dg.Columns.Count; i++)
            {
                if (!dg.Columns[i].HeaderText.Equals(headerText))
                {
                    continue;
                }
                string colName = dg.Columns[i].Name;
                string filterValue = GetRowFilter(value);
                // Removes the previous clause by text, then appends the new one. Example: "1=1"
                // with FName and "ab" gives "1=1 and Convert(FName, 'System.String') like '%ab%'".
                if (!filterFu.Equals(string.Empty))
                {
                    dvAllData.RowFilter = dvAllData.RowFilter.Replace(filterFu, string.Empty);
                }
                filterFu = " and Convert(" + colName + ", 'System.String') like '%" + filterValue + "%'";
                dvAllData.RowFilter = (dvAllData.RowFilter.Length == 0 ? "1=1" : dvAllData.RowFilter) + filterFu;
                return;
            }
        }

        /// <summary>
        /// One parsed condition: the column name, the operator text and one compared value per grid
        /// row.
        /// </summary>
        private class CCond
        {
            private string colNameCond = string.Empty;
            private string strEquscond = string.Empty;
            private object[] compsCond = null;

            public string ColNameCond
            {
                get { return colNameCond; }
                set { colNameCond = value; }
            }

            public string StrEquscond
            {
                get { return strEquscond; }
                set { strEquscond = value; }
            }

            public object[] CompsCond
            {
                get { return compsCond; }
                set { compsCond = value; }
            }
        }

        /// <summary>
        /// One cell's change, addressed by row and column index, with both values kept as strings.
        /// </summary>
        private class CUnReDo
        {
            private int rowIndex;
            private int colIndex;
            private string valueBefore;
            private string valueAfter;

            public int RowIndex
            {
                get { return rowIndex; }
                set { rowIndex = value; }
            }

            public int ColIndex
            {
                get { return colIndex; }
                set { colIndex = value; }
            }

            public string ValueBefore
            {
                get { return valueBefore; }
                set { valueBefore = value; }
            }

            public string ValueAfter
            {
                get { return valueAfter; }
                set { valueAfter = value; }
            }
        }
    }
}
