/*
 * Turns selected grid rows into a summary table with one row per name/type pair. ReOpeDt copies
 * the rows as text and adds SUM and code-length columns. OpeDt sorts the rows, splits them with
 * GetLstDt by name and then by type, and reduces each group to its first row. In that row KKSCODE
 * becomes the group's codes, with consecutive numbered runs shortened by OpeCodes to "first～last".
 * SUM becomes the row count, and the length column, when present, becomes the sum of its values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
using System.Collections.Generic;
using System.Text;

namespace PELRADOR.Common.REP
{
    /// <summary>
    /// 流程统计报表
    /// </summary>
    public class ReportStatistics
    {
        /// <summary>
        /// The name, type and code columns must exist for the sort, while the length column is
        /// summed only when present.
        /// </summary>
        private string NAME = "名称";
        private string TYPE = "类型";
        private string CODE = "KKSCODE";
        private string LColName = "长度或高度";

        public ReportStatistics()
        {

        }

        /// <summary>
        /// 处理所选择的datatable，使得可以对相同设备的不同设备编号进行统计
        /// </summary>
        /// <param name="dgRows">dgRows</param>
        /// <returns>dt</returns>
        public DataTable ReOpeDt(DataGridViewSelectedRowCollection dgRows)
        {
            // Assumes at least one row is selected and that the grid is bound to a DataView. Every
            // table column must also exist as a grid cell; a null value is taken as empty.
            DataTable dt = (dgRows[0].DataGridView.DataSource as System.Data.DataView).Table.Clone();//根据dataview得到datatable
            for (int i = 0; i < dgRows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    dr[dt.Columns[j].ColumnName] = Convert.ToString(dgRows[i].Cells[dt.Columns[j].ColumnName].Value);
                }
                dt.Rows.Add(dr);
            }
            //添加所对应的数量、及编号长度列
            dt.Columns.Add("SUM", typeof(int));
            // Both columns start as null and are filled in OpeDt; the second one is named
            // "len(KKSCODE)".
            dt.Columns.Add("len(" + CODE + ")", typeof(int));
            return OpeDt(dt);
        }

        /// <summary>
        /// 处理所选择的datatable，使得可以对相同设备的不同设备编号进行统计
        /// </summary>
        /// <param name="dt">dt</param>
        /// <returns>DataTable dt</returns>
        private DataTable OpeDt(DataTable dt)
        {
            DataTable newDt = dt.Clone();//预备返回的datatable
            DataView dv = dt.DefaultView;
            // The sort brings each name/type group into contiguous runs, which GetLstDt relies on.
            // The code-length column is filled first, so shorter codes sort before longer ones.
            foreach (DataRow row in dt.Rows) row["len(" + CODE + ")"] = row[CODE].ToString().Length;
            dv.Sort = NAME + "," + TYPE + ",len(" + CODE + ")," + CODE + " asc";//排序：名称、类型、KKSCODE.LENGTH、KKSCODE
            //根据dataview得到datatable
            DataTable tableSort = dv.ToTable();

            // Each name group is split again by type, so every inner group is one name/type pair,
            // in sort order.
            List<DataTable> lstDtName = GetLstDt(tableSort, NAME);
            foreach (DataTable dtName in lstDtName)
            {
                List<DataTable> lstDtType = GetLstDt(dtName, TYPE);
                foreach (DataTable dtType in lstDtType)
                {
                    StringBuilder s = new StringBuilder();
                    for (int i = 0; i < dtType.Rows.Count; i++)
                    {
                        // Shorter codes come before longer ones here, which keeps consecutive
                        // numbers next to each other for OpeCodes.
                        if (i == 0) s.Append(dtType.Rows[i][CODE].ToString());
                        else s.Append("," + dtType.Rows[i][CODE].ToString());
                    }
                    string opeResult = OpeCodes(s.ToString());
                    // The first row is reused as the summary, so every column not overwritten
                    // below keeps that row's values.
                    DataRow dtRow = dtType.Rows[0];
                    dtRow[CODE] = opeResult;
                    dtRow["SUM"] = dtType.Rows.Count;
                    if (dtType.Columns.Contains(LColName))
                    {
                        double LValue = 0;
                        for (int i = 0; i < dtType.Rows.Count; i++)
                        {
                            double len;
                            // A value that fails to parse adds 0, because TryParse leaves len at 0
                            // on failure.
                            double.TryParse(dtType.Rows[i][LColName].ToString(), out len);
                            LValue += len;
                        }
                        dtRow[LColName] = LValue;
                    }
                    // The stored length is that of the full comma-joined list, not the shortened
                    // one; for "A1,A2,A3" it is 8.
                    dtRow["len(" + CODE + ")"] = s.ToString().Length;
                    newDt.Rows.Add(dtRow.ItemArray);
                }
            }

            return newDt;
        }

        /// <summary>
        /// 处理codes规约成fX～sY
        /// </summary>
        /// <param name="codes">字符串</param>
        /// <returns>规约</returns>
        private string OpeCodes(string codes)
        {
            StringBuilder opeCodes = new StringBuilder();
            string[] s = codes.Split(',');
            bool hasStrIsContinues = false;
            bool lastStrIsContinues = false;
            string lastStrH = "";
            int lastStrContinuesNum = 0;
            // Example: for "A1,A2,A3,A5", A1 is added, A2 adds "～", A3 closes the run with no
            // comma, and A5 is added with a comma, giving "A1～A3,A5". A run of two, "A1,A2", stays
            // unchanged.
            for (int i = 0; i < s.Length; i++)
            {
                string nowStr = s[i];
                string nowStrH = "";
                int nowStrContinuesNum = 0;
                bool isContinues = GetStrAndNum(nowStr, out nowStrH, out nowStrContinuesNum);
                bool hasFindContinues = false;
                if (hasStrIsContinues && isContinues)
                {
                    // Two codes are consecutive when their prefixes match and the second's
                    // trailing number is exactly one higher.
                    if ((nowStrH.Equals(lastStrH)) && (nowStrContinuesNum - lastStrContinuesNum == 1)) hasFindContinues = true;//当前和之前连续
                }
                bool nextIsContinuse = false;
                if (i != s.Length - 1)
                {
                    string nextStr = s[i + 1];
                    string nextStrH = "";
                    int nextStrContinuesNum = 0;
                    lastStrIsContinues = GetStrAndNum(nextStr, out nextStrH, out nextStrContinuesNum);//是否数字结尾
                    if (lastStrIsContinues)
                    {
                        if ((nowStrH.Equals(nextStrH)) && (nextStrContinuesNum - nowStrContinuesNum == 1)) nextIsContinuse = true;//当前和之后连续
                    }
                }

                // Inside a run, a middle code adds "～" only once, and the run's last code follows
                // it; a code that starts a run or stands alone is added with a comma.
                if ((isContinues) && hasStrIsContinues == true && hasFindContinues)
                {
                    if (!nextIsContinuse)
                    {
                        if (!opeCodes.ToString().Substring(opeCodes.ToString().Length - 1, 1).Equals("～")) opeCodes.Append("," + nowStr);
                        else opeCodes.Append(nowStr);
                    }
                    else
                    {
                        if (!opeCodes.ToString().Substring(opeCodes.ToString().Length - 1, 1).Equals("～")) opeCodes.Append("～");
                    }
                }
                else
                {
                    if (opeCodes.ToString().Equals("")) opeCodes.Append(nowStr);//开头不添加"，"
                    else opeCodes.Append("," + nowStr);
                }

                hasStrIsContinues = isContinues;
                lastStrH = nowStrH;
                lastStrContinuesNum = nowStrContinuesNum;
            }
            return opeCodes.ToString();
        }

        /// <summary>
        /// 判断字符串数字结尾，并获取头部及该序列号
        /// </summary>
        /// <param name="code">字符串</param>
        /// <param name="strH">头部</param>
        /// <param name="num">数字序列号</param>
        /// <returns></returns>
        private bool GetStrAndNum(string code, out string strH, out int num)
        {
            strH = string.Empty;
            num = 0;
            // Suffixes are tried from longest to shortest, so the first one ExString.IsNumber
            // accepts is the longest numeric tail; for "P12", "P12" is tried before "12".
            for (int i = 0; i < code.Length; i++)
            {
                string nowString = code.Substring(i, code.Length - i);
                if (!ExString.IsNumber(nowString)) continue;
                else
                {
                    num = Convert.ToInt32(nowString);
                    // The prefix is cut by the digit count of the parsed number, so if a suffix
                    // like "007" is accepted, num is 7 and "A007" leaves "A00".
                    strH = code.Substring(0, code.Length - num.ToString().Length);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 根据列值规约成list
        /// </summary>
        /// <param name="dtSort">数据表</param>
        /// <param name="colName">列名</param>
        /// <returns>规约集合</returns>
        private List<DataTable> GetLstDt(DataTable dtSort, string colName)
        {
            List<DataTable> lstDt = new List<DataTable>();
            DataTable dtTemp = dtSort.Clone();
            // A new table starts wherever colName differs from the previous row, so only rows
            // already sorted on that column group together.
            if (dtSort.Rows.Count > 1)
            {
                for (int i = 0; i < dtSort.Rows.Count; i++)
                {
                    DataRow dr = dtSort.Rows[i];
                    if (i != 0)
                    {
                        DataRow drLast = dtSort.Rows[i - 1];
                        if (!dr[colName].Equals(drLast[colName]))
                        {
                            lstDt.Add(dtTemp.Copy());
                            dtTemp = dtSort.Clone();
                        }
                    }
                    dtTemp.Rows.Add(dr.ItemArray);
                    if (i == dtSort.Rows.Count - 1)
                    {
                        lstDt.Add(dtTemp.Copy());
                    }
                }
            }
            else
            {
                // This reads Rows[0], so the table needs at least one row; type groups come from
                // name groups that are never empty.
                dtTemp.Rows.Add(dtSort.Rows[0].ItemArray);
                lstDt.Add(dtTemp);
            }
            return lstDt;
        }
    }
}
