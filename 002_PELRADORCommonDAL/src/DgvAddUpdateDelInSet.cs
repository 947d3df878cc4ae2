/*
 * Compares a database snapshot table with newly loaded data, keyed by two columns, and colours
 * DataGridView rows as new, changed or gone. It also sets each bound DataRow's RowState to match.
 * ReSetDgData drives the work: CompareDt fills four result tables, rows found only in the database
 * are appended to the new table so they can be shown, and the grid is rebound. The four result
 * tables are kept in the public DataView fields that SetAddDifDelRowsColor reads, so that method
 * depends on an earlier comparison having filled them. CompareUpdate sets isUpdateVolumeCode when
 * the first differing column it meets is FVolumeCode. GetColorConfig supplies ARGB colours, either
 * defaults or values read from a config file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using PELRADOR.Common.DAL.Frm;

namespace PELRADOR.Common.DAL {
    
    /// <summary>
    /// DataGridView记录颜色显示(改变颜色业务实现与数据表比较后实现)
    /// </summary>
    public class DgvAddUpdateDelInSet {
        //新增部分
        public DataView dvAdd = null;
        //减表1部分
        public DataView dvDif1 = null;
        //减表2部分
        public DataView dvDif2 = null;
        //减表3部分
        public DataView dvDel = null;

        //记录是否在新增时，变动 FOpeState 状态
        public bool IsFOpeStateAdd = false;
        //被删除的行
        public List<DataGridViewRow> lstDelRow = new List<DataGridViewRow>();

        /// <summary>
        /// 表示体积编号是否被修改过
        /// </summary>
        public bool isUpdateVolumeCode = false;

        /// <summary>
        /// 表示是否往体积编号表里加数据
        /// </summary>
        public bool isAddFiffVolumeCode = false;
        
        /// <summary>
        /// 重新装配DataGridView的数据
        /// </summary>
        public void ReSetDgData(DataGridView dgData, DataTable dtAllDB, DataView dvAllNew, 
            string blockPath, string attTag, List<string> lstNoEqusCol, bool isDBTable, int iColorAdd, int iColorUpdate, int iColorDel, bool isDelRow, bool isExcelIn) {
            // When isDBTable is true no comparison runs; the grid is only rebound, and the
            // DataView fields keep whatever an earlier call left in them.
            if (!isDBTable) {
                DataTable dtRetAdd;
                DataTable dtRetDif1;
                DataTable dtRetDif2;
                DataTable dtRetDel;

                // blockPath and attTag serve as the two key columns, so a row of dtAllDB and a row
                // of the new table are taken as the same record when both column values match.
                CompareDt(dtAllDB, dvAllNew.Table, blockPath, attTag,
                    out dtRetAdd, out dtRetDif1, out dtRetDif2, out dtRetDel, lstNoEqusCol, isExcelIn);

                // Rows that exist only in the database table are copied into the new table so the
                // grid can still show them, coloured as deleted; they stay in dvAllNew.Table after
                // this call.
                for (int i = 0; i < dtRetDel.Rows.Count; i++) {
                    dvAllNew.Table.Rows.Add(dtRetDel.Rows[i].ItemArray);
                }


                // Rebinding keeps the grid's kind of source: a grid bound to a DataTable gets the
                // table, and any other source gets the view.
                if (dgData.DataSource is DataTable) {
                    dgData.DataSource = dvAllNew.Table;
                } else {
                    dgData.DataSource = dvAllNew;
                }

                // Kept in fields so SetAddDifDelRowsColor, now or in a later call, can look up
                // each grid row against these results.
                dvAdd = dtRetAdd.DefaultView;
                dvDif1 = dtRetDif1.DefaultView;
                dvDif2 = dtRetDif2.DefaultView;
                dvDel = dtRetDel.DefaultView;

                SetAddDifDelRowsColor(dgData, blockPath, attTag, iColorAdd, iColorUpdate, iColorDel, isDelRow);

            } else {
                // In this branch a source that is neither a DataTable nor a DataView is left as it
                // is.
                if (dgData.DataSource is DataTable) {
                    dgData.DataSource = dvAllNew.Table;
                } else if (dgData.DataSource is DataView) {
                    dgData.DataSource = dvAllNew;
                }
            }

        }

        /// <summary>
        /// 设置 Add Dif Del Row 的颜色
        /// </summary>
        /// <param name="dgData"></param>
        /// <param name="iColorAdd"></param>
        /// <param name="iColorUpdate"></param>
        /// <param name="iColorDel"></param>
        public void SetAddDifDelRowsColor(DataGridView dgData, string blockPath, string attTag, int iColorAdd, int iColorUpdate, int iColorDel, bool isDelRow) {

            // Cleared first so the list holds only the rows matched during this call.
            lstDelRow.Clear();
            // AcceptChanges first puts every row into the Unchanged state, which DataRow.SetAdded
            // and SetModified require. Afterwards only the rows matched below end up marked Added
            // or Modified.
            if (dgData.DataSource is DataTable) {
                (dgData.DataSource as DataTable).AcceptChanges();
            } else {
                (dgData.DataSource as DataView).Table.AcceptChanges();
            }

            // Each grid row is tested against the added, changed and deleted results in that
            // order; the first match sets the colour and moves on to the next row.
            foreach (DataGridViewRow row in dgData.Rows) {
                if (row.IsNewRow) {
                    continue;
                }
                // A DBNull cell gives an empty string here, so it matches only key values that are
                // also empty.
                string blocl_ReferName1 = row.Cells[blockPath].Value.ToString();
                string att_PropertyValue = row.Cells[attTag].Value.ToString();


                //颜色上 新增项
                if (dvAdd != null) {
                    // The filter has the form "blockPath = 'value' and attTag = 'value'", with
                    // each value passed through ExString.DvRowFilter before it is quoted.
                    DataRow[] drsAdd = dvAdd.Table.Select(blockPath + " = '" + ExString.DvRowFilter(blocl_ReferName1) +
                        "' and " + attTag + " = '" + ExString.DvRowFilter(att_PropertyValue) + "'");
                    if (drsAdd.Length > 0) {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(iColorAdd);

                        DataRowView drv = row.DataBoundItem as DataRowView;
                        // Marks the bound row as Added in its table, which works because
                        // AcceptChanges above left it Unchanged.
                        drv.Row.SetAdded();
                        #region 差别
                        // New rows get FOpeState "Man" only when IsFOpeStateAdd is set and the
                        // table has that column.
                        if (IsFOpeStateAdd && drv.Row.Table.Columns.Contains("FOpeState")) {
                            drv.Row["FOpeState"] = "Man";
                        }
                        #endregion
                        continue;
                    }
                }
                //颜色上 修改项
                if (dvDif2 != null) {
                    // dvDif2 holds the new-side copies of changed rows, so the whole row is
                    // painted with iColorUpdate when its key is there.
                    DataRow[] drsDif = dvDif2.Table.Select(blockPath + " = '" + ExString.DvRowFilter(blocl_ReferName1) +
                        "' and " + attTag + " = '" + ExString.DvRowFilter(att_PropertyValue) + "'");

                    if (drsDif.Length > 0) {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(iColorUpdate);
                        //冲刷单元格
                        DataRow[] drsDif1 = dvDif1.Table.Select(blockPath + " = '" +
                          ExString.DvRowFilter(blocl_ReferName1) + "' and " + attTag + " = '" + ExString.DvRowFilter(att_PropertyValue) + "'");
                        // Single cells are highlighted only when exactly one old-side row matches
                        // the key; with zero or several matches only the row colour is set.
                        if (drsDif1.Length == 1) {
                            ChangeDgEditCellColor(row, drsDif1[0]);
                        }

                        DataRowView drv = row.DataBoundItem as DataRowView;
                        drv.Row.SetModified();
                        continue;
                    }
                }
                //颜色上 删除项
                if (dvDel != null) {
                    DataRow[] drsDel = dvDel.Table.Select(blockPath + " = '" + ExString.DvRowFilter(blocl_ReferName1) +
                        "' and " + attTag + " = '" + ExString.DvRowFilter(att_PropertyValue) + "'");
                    // Deleted rows are only collected here, because removing rows from dgData.Rows
                    // while the foreach walks that collection would change it mid-loop.
                    if (drsDel.Length > 0) {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(iColorDel);
                        DataRowView drv = row.DataBoundItem as DataRowView;
                        lstDelRow.Add(row);
                        continue;
                    }
                }

            }
            // lstDelRow is cleared at the start of each call, so only rows collected in this call
            // are removed.
            if (isDelRow) {
                // Removal runs after the loop, and only when isDelRow asks for it; the rows stay
                // in the underlying table.
                for (int i = 0; i < lstDelRow.Count; i++) {
                    dgData.Rows.Remove(lstDelRow[i]);
                }
            }
        }       


        
        // 方法1：比较两个内存表生成3个（仅有新的，修改的，删除的）
        // 请注意：
        // 1、不能存在相同的记录，即保证基本字段的唯一性。
        // 2、2个内存表的基本字段列名称相同
        // 3、如果有空值的话，要进行替换，不能为null
        private void CompareDt(DataTable dt1, DataTable dt2, string keyField1, string keyField2,
            out DataTable dtRetAdd, out DataTable dtRetDif1, out DataTable dtRetDif2, out DataTable dtRetDel, List<string> lstNoEqusCol, bool isExcelIn) {
            #region 表复制
            // With isExcelIn, the comparison works on copies. The lstNoEqusCol write-back in
            // CompareUpdate and the RowFilter changes then leave the caller's tables untouched.
            if (isExcelIn) {
                dt1 = dt1.Copy();
                dt2 = dt2.Copy();
            }

            #endregion
            // All four results get dt1's schema and no rows. Rows from dt2 are later added by
            // position through ItemArray, so the column order has to line up.
            dtRetDel = dt1.Clone();
            dtRetAdd = dt1.Clone();
            dtRetDif1 = dt1.Clone();
            dtRetDif2 = dt1.Clone();
            int iWidth = dt1.Columns.Count;
            int iIndex = 0;

            // The default views are used so that RowFilter can find each row's partner by key.
            DataView dv1 = dt1.DefaultView;
            DataView dv2 = dt2.DefaultView;
            #region 修改or删除
            // The first pass classifies every dt1 row: no key match in dt2 means deleted, and a
            // match that differs puts the old and new copies into Dif1 and Dif2.
            using (FrmWaitingConfirm frm = new FrmWaitingConfirm()) {
                frm.Count = dv1.Count;
                frm.Fun = "检查";
                frm.FileName = "本地与数据库记录相比较,本地修改和删除的属性";
                frm.Show();
                foreach (DataRowView drv1 in dv1) {
                    // DoEvents and Update let the progress form repaint while the loop keeps the
                    // UI thread busy.
                    frm.Index = ++iIndex;
                    System.Windows.Forms.Application.DoEvents();
                    frm.Update();
                    if (!frm.TopMost) {
                        frm.TopMost = true;
                    }
                    // Column names are bracketed so names with spaces still parse. For example,
                    // keys Path and Tag with values X and Y give "[Path] = 'X' and  [Tag] = 'Y'".
                    dv2.RowFilter = "[" + keyField1 + "] = '"
                        + ExString.DvRowFilter(drv1[keyField1].ToString()) + "' and  [" + keyField2 + "] = '"
                        + ExString.DvRowFilter(drv1[keyField2].ToString()) + "'";
                    // Only the first match is compared, which relies on the keys being unique as
                    // the notes above require.
                    if (dv2.Count > 0) {
                        if (!CompareUpdate(drv1, dv2[0], lstNoEqusCol)) {
                            try {
                                dtRetDif1.Rows.Add(drv1.Row.ItemArray);
                                dtRetDif2.Rows.Add(dv2[0].Row.ItemArray);
                                #region 差异
                                // The new-side copy takes the old row's ID, or FID when there is
                                // no ID column, so the changed row carries the database row's
                                // identifier. Any exception in this block is swallowed and the
                                // loop goes on with the next row.
                                if (dtRetDif2.Columns.Contains("ID") && drv1.Row.Table.Columns.Contains("ID")) {
                                    dtRetDif2.Rows[dtRetDif2.Rows.Count - 1]["ID"] = drv1.Row["ID"];
                                } else {//对于废弃菜单的ID名为："FID"
                                    dtRetDif2.Rows[dtRetDif2.Rows.Count - 1]["FID"] = drv1.Row["FID"];
                                }
                                #endregion
                            }
                            catch {

                            }
                        }
                    } else {
                        dtRetDel.Rows.Add(drv1.Row.ItemArray);
                    }
                    
                }
            }
            #endregion
            #region 新增
            // The second pass looks for dt2 rows whose key has no match in dt1.
            iIndex = 0;
            // dv2 still holds the filter from the last row of the first pass, so without clearing
            // it this loop would only visit that one key.
            dv2.RowFilter = "";   // 这里必须清空
            using (FrmWaitingConfirm frm = new FrmWaitingConfirm()) {
                frm.Count = dv2.Count;
                frm.Fun = "检查";
                frm.FileName = "本地与原记录相比较,本地新增的数据";
                frm.Show();
                foreach (DataRowView drv2 in dv2) {
                    frm.Index = ++iIndex;
                    System.Windows.Forms.Application.DoEvents();
                    frm.Update();
                    if (!frm.TopMost) {
                        frm.TopMost = true;
                    }
                    dv1.RowFilter = "[" + keyField1 + "] = '"
                        + ExString.DvRowFilter(drv2[keyField1].ToString()) + "' and  [" + keyField2 + "] = '"
                        + ExString.DvRowFilter(drv2[keyField2].ToString()) + "'";
                    if (dv1.Count == 0) {
                        try {
                            // An added row copies dt2's values by position into dt1's schema; rows
                            // that fail to add are skipped.
                            dtRetAdd.Rows.Add(drv2.Row.ItemArray);
                        }
                        catch {
                        }
                    }
                }
            }
            // Cleared so dt1's default view is not left filtered on the last key.
            dv1.RowFilter = "";
            #endregion
        }


        // 判断对比某行是否有修改
        private bool CompareUpdate(DataRowView dr1, DataRowView dr2, List<string> lstNoEqusCol) {
            #region 不区分的项目仍用老的保存
            // Columns in lstNoEqusCol are first copied from the old row into the new one, so they
            // never count as changes and the new row keeps the old values there.
            for (int i = 0; i < lstNoEqusCol.Count; i++) {
                dr2[lstNoEqusCol[i]] = dr1[lstNoEqusCol[i]];
            }
            #endregion

            // Comparison starts at index 1, so the first column is never compared. DBNull is
            // treated as an empty string.
            for (int i = 1; i < dr1.Row.ItemArray.Length; i++) {
                object str1 = dr1[i];
                object str2 = dr2[i];
                str1 = str1 is DBNull ? "" : str1;
                str2 = str2 is DBNull ? "" : str2;
                // object.Equals also compares types, so the integer 5 and the string "5" count as
                // different.
                if (!str1.Equals(str2)) {
                    // Only the first differing column is checked, and isUpdateVolumeCode is set
                    // here but never reset by this class.
                    if (dr1.Row.Table.Columns[i].ColumnName.Equals("FVolumeCode")) {
                        isUpdateVolumeCode = true;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取颜色配置
        /// </summary>
        /// <param name="iColorAdd"></param>
        /// <param name="iColorUpdate"></param>
        /// <param name="iColorDel"></param>
        public void GetColorConfig(out int iColorAdd, out int iColorUpdate, out int iColorDel, out int iColorMan) {
            // The defaults are set first so they stand when the file is missing or a read or parse
            // fails.
            iColorAdd = Color.FromArgb(113, 187, 135).ToArgb();
            iColorUpdate = Color.FromArgb(209, 202, 112).ToArgb();
            iColorDel = Color.FromArgb(192, 192, 192).ToArgb();
            iColorMan = Color.FromArgb(230, 210, 230).ToArgb();
            try {
                string path = LoginInfo.SetupPath + "\\Config\\AddUpdateDelColorSet.Config";
                if (System.IO.File.Exists(path)) {
                    System.IO.StreamReader sr = new System.IO.StreamReader(path, Encoding.Default);
                    string streamString = sr.ReadToEnd();
                    sr.Close();

                    // After line endings are normalised, the first three lines are read as ARGB
                    // integers and a fourth line is optional. If the second line fails to parse,
                    // iColorAdd keeps the file's value, while the update, delete and Man colours
                    // keep their defaults because the catch swallows the error.
                    streamString = streamString.Replace("\r\n", "\n");
                    string[] hhtemp = streamString.Split('\n');
                    iColorAdd = Convert.ToInt32(hhtemp[0]);
                    iColorUpdate = Convert.ToInt32(hhtemp[1]);
                    iColorDel = Convert.ToInt32(hhtemp[2]);

                    if (hhtemp.Length > 3) {
                        iColorMan = Convert.ToInt32(hhtemp[3]);
                    }
                }
            } catch {
            }
        }


        /// <summary>
        /// 比较单元格是否有修改过的内容
        /// </summary>
        /// <param name="dgRow">正编辑的DataGridViewRow</param>
        private void ChangeDgEditCellColor(DataGridViewRow dgRow, DataRow drUpdateData) {

            // Every grid column whose name also exists in the old row is compared as text, and
            // differing cells are painted YellowGreen; grid columns missing from the table are
            // skipped.
            for (int cellCrt = 0; cellCrt < dgRow.DataGridView.ColumnCount; cellCrt++) {
                DataGridViewCell dgCel = dgRow.Cells[cellCrt];
                string strColumnName = dgCel.DataGridView.Columns[cellCrt].Name;
                if (drUpdateData.Table.Columns.Contains(strColumnName) &&
                    !dgCel.Value.ToString().Equals(drUpdateData[strColumnName].ToString())) {
                    dgCel.Style.BackColor = Color.YellowGreen;
                }
            }
        }
    }
}
