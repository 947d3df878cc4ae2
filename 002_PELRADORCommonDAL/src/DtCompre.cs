/*
 * Provides static helpers for comparing and checking DataTables. CompareDt matches rows of two
 * tables on one key column and splits them into added, changed (old and new copies) and deleted
 * rows, showing a progress form during each of its two passes. CompareUpdate decides whether a
 * matched pair differs. GetNewRow builds a row for one table from a row of another, converting
 * values by column type. CheckDataIsOnly and CheckDataIsNull scan a column for repeated or empty
 * values, skipping deleted rows.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PELRADOR.Common.DAL.Frm;


namespace PELRADOR.Common.DAL {
    /// <summary>
    /// Every member is static and keeps no state between calls; CompareDt does change the RowFilter
    /// of both tables' default views.
    /// </summary>
    public class DtCompre {
        /// <summary>
        /// 比较表 dt1 与 dt2 的差异
        /// </summary>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <param name="dtRetAdd">dt2 新增 dt1 没有的行</param>
        /// <param name="dtRetDif1">dt1 与 dt2 共同存在，但数据有修改的行（dt1 中的数据）</param>
        /// <param name="dtRetDif2">dt1 与 dt2 共同存在，但数据有修改的行（dt2 中的数据）</param>
        /// <param name="dtRetDel">dt2 删除 dt1 存在的行</param>
        public static void CompareDt(DataTable dt1, DataTable dt2, string keyField, out DataTable dtRetAdd,
            out DataTable dtRetDif1, out DataTable dtRetDif2, out DataTable dtRetDel, List<string> lstNoEqusCol) {
    
            // All four result tables share dt1's schema, because dtRetAdd and the others are
            // clones of dtRetDel, which is itself a clone of dt1.
            dtRetDel = dt1.Clone();
            dtRetAdd = dtRetDel.Clone();
            dtRetDif1 = dtRetDel.Clone();
            dtRetDif2 = dtRetDel.Clone();

            int iWidth = dt1.Columns.Count;
            int iIndex = 0;
                
            DataView dv1 = dt1.DefaultView;
            DataView dv2 = dt2.DefaultView;
            #region 修改or删除
            using (FrmWaitingConfirm frm = new FrmWaitingConfirm()) {
                frm.Count = dv1.Count;
                frm.Fun = "检查";
                frm.FileName = "最新数据与数据库数据比较,最新数据修改和删除的属性";
                frm.Show();
                // The first pass sends dt1 rows with no key match in dt2 to dtRetDel, and rows
                // that match but differ go into both Dif tables.
                foreach (DataRowView drv1 in dv1) {
                    frm.Index = ++iIndex;
                    System.Windows.Forms.Application.DoEvents();
                    frm.Update();
                    if (!frm.TopMost) {
                        frm.TopMost = true;
                    }
                    // For example, keyField "Code" and value "A1" give the filter "[Code] = 'A1'";
                    // only dv2[0] is compared, so keys need to be unique.
                    dv2.RowFilter = "[" + keyField + "] = '" + ExString.DvRowFilter(drv1[keyField].ToString()) + "'";
                    if (dv2.Count > 0) {
                        // Here the new-side copy keeps dt2's own values, including any ID column,
                        // and an add that fails stops the whole comparison.
                        if (!CompareUpdate(drv1, dv2[0], lstNoEqusCol)) {
                            dtRetDif1.Rows.Add(drv1.Row.ItemArray);
                            dtRetDif2.Rows.Add(dv2[0].Row.ItemArray);
                        }
                    } else {
                        dtRetDel.Rows.Add(drv1.Row.ItemArray);
                    }
                }
            }
            #endregion
            #region 新增
            iIndex = 0;
            // Clearing is needed because dv2 still filters on the last key from the first pass.
            dv2.RowFilter = "";   // 这里必须清空
            using (FrmWaitingConfirm frm = new FrmWaitingConfirm()) {
                frm.Count = dv2.Count;
                frm.Fun = "检查";
                frm.FileName = "最新数据与数据库数据比较,最新数据新增的属性";
                frm.Show();
                foreach (DataRowView drv2 in dv2) {
                    frm.Index = ++iIndex;
                    System.Windows.Forms.Application.DoEvents();
                    frm.Update();
                    if (!frm.TopMost) {
                        frm.TopMost = true;
                    }
                    // The filter on dt1's default view is cleared once this loop ends, so the
                    // caller's dt1.DefaultView is not left filtered.
                    dv1.RowFilter = "[" + keyField + "] = '" + ExString.DvRowFilter(drv2[keyField].ToString()) + "'";
                    // A dt2 row whose key is absent from dt1 is copied by position into dtRetAdd.
                    if (dv1.Count == 0) {
                        dtRetAdd.Rows.Add(drv2.Row.ItemArray);
                    }
                }
            }
            dv1.RowFilter = "";
            #endregion

        }



        // 判断对比某行是否有修改
        private static bool CompareUpdate(DataRowView dr1, DataRowView dr2,List<string> lstNoEqusCol) {                      
            // Index 0 is skipped. Columns named in lstNoEqusCol are ignored by name without
            // touching either row. For example, with ["Remark"], rows that differ only in Remark
            // count as equal.
            for (int i = 1; i < dr1.Row.ItemArray.Length; i++) {
                object str1 = dr1[i];
                object str2 = dr2[i];              
                str1 = str1 is DBNull ? "" : str1;
                str2 = str2 is DBNull ? "" : str2;
                if (lstNoEqusCol.Contains(dr1.Row.Table.Columns[i].ColumnName) ||str1.Equals(str2)) {
                    continue;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 根据给定的参考数据行获取一个新行，其中改行的属性大多数据从参考行中获取，没有则实用预设值
        /// </summary>
        /// <param name="dtSource"></param>
        /// <param name="drTarget"></param>
        /// <returns></returns>
        public static DataRow GetNewRow(DataTable dtSource, DataRow drTarget) {
            // NewRow only creates a row with dtSource's schema and defaults; the caller has to add
            // it to the table.
            DataRow drRet = dtSource.NewRow();
            foreach (System.Data.DataColumn column in dtSource.Columns) {
                // Columns missing from drTarget, or holding null or DBNull there, keep the new
                // row's default value.
                if (drTarget.Table.Columns.Contains(column.ColumnName) && 
                    drTarget[column.ColumnName]!=null && drTarget[column.ColumnName] != DBNull.Value) {
                    // Values are converted by the column type's name. An empty string becomes 0,
                    // false, or today's date. A failed conversion is rethrown with the column name
                    // put in front of the message.
                    switch (column.DataType.Name) {
                        case "Int32":
                            try {
                                drRet[column.ColumnName] = (string.Empty.Equals(drTarget[column.ColumnName].ToString())) ? 0 : Convert.ToInt32(drTarget[column.ColumnName]);
                            } catch (Exception e) {
                                if (e != null) {
                                    throw new Exception(column.ColumnName + "列 " + e.Message);
                                }
                            }    
                            break;
                        case "Boolean":
                            try {
                                drRet[column.ColumnName] = (string.Empty.Equals(drTarget[column.ColumnName].ToString())) ? false : Convert.ToBoolean(drTarget[column.ColumnName]);
                            } catch (Exception e) {
                                if (e != null) {
                                    throw new Exception(column.ColumnName + "列 " + e.Message);
                                }
                            }                           
                            break;
                        // When the value is not a date, it is read as a day serial counted from
                        // 1900/1/1 minus 2. For example, 2 gives 1900/1/1. If that also fails,
                        // today's date is used, so this case never throws.
                        case "DateTime":
                            try {
                                drRet[column.ColumnName] = string.Empty.Equals(drTarget[column.ColumnName].ToString()) ? DateTime.Now.Date : Convert.ToDateTime(drTarget[column.ColumnName]);
                            } catch {
                                try {
                                    Double d = Convert.ToDouble(drTarget[column.ColumnName]);
                                    drRet[column.ColumnName] =Convert.ToDateTime("1900/1/1").AddDays(d - 2).Date;
                                } catch {
                                    drRet[column.ColumnName] = DateTime.Now.Date;
                                }                              
                            }                           
                            break;
                        case "Double":
                            try {
                                drRet[column.ColumnName] = (string.Empty.Equals(drTarget[column.ColumnName].ToString())) ? 0 : Convert.ToDouble(drTarget[column.ColumnName]);
                            } catch (Exception e) {
                                if (e != null) {
                                    throw new Exception(column.ColumnName + "列 " + e.Message);
                                }
                            }                          
                            break;
                        case "Single":
                            try {
                                drRet[column.ColumnName] = (string.Empty.Equals(drTarget[column.ColumnName].ToString())) ? 0 : Convert.ToSingle(drTarget[column.ColumnName]);
                            } catch (Exception e) {
                                if (e != null) { 
                                    throw new Exception(column.ColumnName + "列 " + e.Message);
                                }
                            }                           
                            break;
                        // Other types store the source value as it is, with an empty string kept
                        // as string.Empty.
                        default:
                            drRet[column.ColumnName] = string.Empty.Equals(drTarget[column.ColumnName].ToString()) ? string.Empty : drTarget[column.ColumnName];
                            break;
                    }
                }
            }
            return drRet;
        }

        /// <summary>
        /// 检查字段值是否唯一，返回重复出现的值
        /// </summary>
        public static string CheckDataIsOnly(System.Data.DataTable dtChange,string field) {
            // The result lists each repeated value followed by "\n", and is empty when there are
            // no repeats.
            string ok = string.Empty;
            try {
                List<string> containStrings = new List<string>();
                
                foreach (DataRow drTem in dtChange.Rows) {
                    if (drTem.RowState == DataRowState.Deleted) {
                        continue;
                    }
               
                    string str = Convert.ToString(drTem[field]);
                    // Only the text after the last backslash is compared, so "A\\B\\x" and "C\\x"
                    // both count as x and are reported as a repeat.
                    if (str.Contains("\\")) {
                        str = str.Substring(str.LastIndexOf('\\') + 1);
                    }

                    // A value that appears three times is listed twice, once for each repeat after
                    // the first.
                    if (containStrings.Contains(str)) {
                        ok = ok + str + "\n";
                    }
                    containStrings.Add(str);
                }
            } catch {
                // Any exception, such as a missing column, also yields an empty string, the same
                // result as no duplicates.
                ok = string.Empty;
            }
            return ok;
        }

        /// <summary>
        /// 检查表中是否存在属性项为Null的记录
        /// </summary>
        public static bool CheckDataIsNull(System.Data.DataTable dtChange, string field) {
            // Returns true only when every non-deleted row has a non-empty value in field; DBNull
            // converts to an empty string and so counts as empty.
            try {              
                foreach (DataRow drTem in dtChange.Rows) {
                    if (drTem.RowState == DataRowState.Deleted) {
                        continue;
                    }
                    if (Convert.ToString(drTem[field]) == "") {
                        return false;
                    }
                }
                return true;
            } catch {
                // An exception, such as an unknown column name, returns false, the same as finding
                // an empty value.
                return false;
            }
        }
    }
}
