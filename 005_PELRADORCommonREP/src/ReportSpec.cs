/*
 * Fills the first worksheet of an Excel template from a DataGridView, using cell comments as
 * placeholders. The first pass reads comments holding "{column}". It writes successive distinct
 * values of that grid column into those cells and records, per sheet column, which value each cell
 * now stands for. The second pass reads "^column" comments and writes that grid column down the
 * sheet, only in rows whose grid row holds the recorded value. Handled comments are deleted. The
 * "{…}" pass must run before the "^" pass, and both run before ReportCommon.ToWriteExcel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using PELRADOR.Common.DAL;
using System.Windows.Forms;
using System.ComponentModel;

namespace PELRADOR.Common.REP
{
    class ReportSpec : ReportBase
    {
        /// <summary>
        /// Expects paras as [0] DataGridView, [1] Dictionary&lt;string,string&gt; and [2]
        /// BackgroundWorker; with fewer than three entries it returns false.
        /// </summary>
        public override bool WriteExcel(Workbook myWorkBook, params object[] paras)
        {
            Excel.Worksheet myWorkSheet = myWorkBook.Worksheets[1] as Excel.Worksheet;
            // Text format "@" keeps written values as strings rather than letting Excel convert
            // them; it is set before the argument check, so it applies even when false is
            // returned.
            myWorkSheet.Cells.NumberFormat = "@";
            if (paras == null || paras.Length <= 2) return false;
            DataGridView dgv = paras[0] as DataGridView;
            BackgroundWorker bw = paras[2] as BackgroundWorker;
            Dictionary<string, string> dic = paras[1] as Dictionary<string, string>;
            // Both passes resolve placeholder names through this map, so a name that matches no
            // visible header is ignored.
            Dictionary<string, int> dicDgvCols = GetDicDgvCols(dgv);
            Dictionary<int, CObjSPec> dicColIndexSpec = GetDicColIndexSpec(myWorkSheet, dicDgvCols, dgv, bw);
            OpeSpecSumCell(myWorkSheet, bw, dicDgvCols, dgv, dicColIndexSpec);//处理对应格子
            ReportCommon.ToWriteExcel(myWorkSheet, bw, dic, dicDgvCols, dgv);//执行默认数据行录入
            return true;
        }

        /// <summary>
        /// 处理对应格子
        /// </summary>
        private void OpeSpecSumCell(Excel.Worksheet myWorkSheet, BackgroundWorker bw, Dictionary<string, int> dicDgvCols, DataGridView dgv, Dictionary<int, CObjSPec> dicColIndexSpec)
        {
            try
            {
                int index = 0;
                int dataRowCount = dgv.RowCount;
                // The total is read before matched comments are deleted inside the loop, so
                // progress is measured against the starting count.
                int count = myWorkSheet.Comments.Count;
                foreach (Excel.Comment comment in myWorkSheet.Comments)
                {
                    int progressPercentage = (++index) * 100 / count;
                    bw.ReportProgress(progressPercentage);
                    string comments = comment.Text(Type.Missing, Type.Missing, Type.Missing).Trim();
                    if (comments.Contains("^"))
                    {
                        comments = comments.Replace("^", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                        Excel.Range ra = comment.Parent as Excel.Range;
                        if (dicDgvCols.ContainsKey(comments))
                        {
                            // Without a spec in this column nothing is written, but the comment is
                            // still deleted below because the header matched.
                            if (dicColIndexSpec.ContainsKey(ra.Column))
                            {
                                //按从上到下顺序 填数据
                                int r = ra.Row;
                                // Sheet row r maps to grid row r - ra.Row. Example: a spec for
                                // column 3 with {Type}=B and "^Qty" at row 5; grid rows with Type
                                // A,B,B and Qty 1,2,3 leave row 5 untouched and write 2 to row 6
                                // and 3 to row 7.
                                for (; r < dataRowCount + ra.Row; r++)
                                {
                                    string colText = dicColIndexSpec[ra.Column].ColText;
                                    string strText = (dgv[dicDgvCols[colText], r - ra.Row].Value == null ? string.Empty : dgv[dicDgvCols[colText], r - ra.Row].Value.ToString());
                                    string colValue = dicColIndexSpec[ra.Column].ColValue;
                                    if (strText.Equals(colValue))
                                    {
                                        string strValue = (dgv[dicDgvCols[comments], r - ra.Row].Value == null ? string.Empty : dgv[dicDgvCols[comments], r - ra.Row].Value.ToString());
                                        myWorkSheet.Cells[r, ra.Column] = strValue;
                                    }
                                }
                            }
                            comment.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("GetDicColIndexSpec：" + ex.Message);
            }
        }

        /// <summary>
        /// 设置列名和Excel对应列的关系
        /// </summary>
        private Dictionary<int, CObjSPec> GetDicColIndexSpec(Excel.Worksheet myWorkSheet, Dictionary<string, int> dicDgvCols, DataGridView dgv, BackgroundWorker bw)
        {
            Dictionary<int, CObjSPec> dicColIndexSpec = new Dictionary<int, CObjSPec>();
            try
            {
                // Records the values already handed out per placeholder name, so several "{…}"
                // comments naming one grid column receive different values.
                Dictionary<string, List<string>> dicKeyValue = new Dictionary<string, List<string>>();
                int count = dgv.Rows.Count;
                // Rows form the outer loop, and each comment is deleted once it gets a value.
                // Example: three {Type} comments and rows A,A,B,C give the first comment A (row
                // 0), the second B (row 2) and the third C (row 3).
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    // With no grid rows the loop never runs, so a zero count is never used as a
                    // divisor.
                    int progressPercentage = i * 100 / count;
                    bw.ReportProgress(progressPercentage);
                    foreach (Excel.Comment comment in myWorkSheet.Comments)
                    {
                        string comments = comment.Text(Type.Missing, Type.Missing, Type.Missing).Trim();
                        Excel.Range ra = comment.Parent as Excel.Range;
                        if (comments.Contains("{"))
                        {
                            comments = comments.Replace("{", string.Empty).Replace("}", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                            if (dicDgvCols.ContainsKey(comments))
                            {
                                int index = dicDgvCols[comments];
                                string strValue = (dgv[index, i].Value == null ? string.Empty : dgv[index, i].Value.ToString());
                                List<string> lstCountColValue;
                                if (dicKeyValue.TryGetValue(comments, out lstCountColValue))
                                {
                                    if (!lstCountColValue.Contains(strValue))
                                    {
                                        lstCountColValue.Add(strValue);
                                        AddCObjSPec(myWorkSheet, comment, dicColIndexSpec, ra, comments, strValue);
                                    }
                                }
                                else
                                {
                                    lstCountColValue = new List<string>();
                                    lstCountColValue.Add(strValue);
                                    dicKeyValue.Add(comments, lstCountColValue);
                                    AddCObjSPec(myWorkSheet, comment, dicColIndexSpec, ra, comments, strValue);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("GetDicColIndexSpec：" + ex.Message);
            }
            return dicColIndexSpec;
        }

        /// <summary>
        /// Records which grid column and value this sheet column stands for, writes the value into
        /// the commented cell and deletes the comment so later rows skip it. Each sheet column
        /// holds one spec, and a second one makes Add throw.
        /// </summary>
        private void AddCObjSPec(Excel.Worksheet myWorkSheet, Excel.Comment comment, Dictionary<int, CObjSPec> dicColIndexSpec, Excel.Range ra, string colKey, string strValue)
        {
            CObjSPec spec = new CObjSPec();
            spec.ColIndex = ra.Column;
            spec.ColText = colKey;
            spec.ColValue = strValue;
            dicColIndexSpec.Add(ra.Column, spec);
            myWorkSheet.Cells[ra.Row, ra.Column] = strValue;
            comment.Delete();
        }

        /// <summary>
        /// Only visible columns are included; when two visible columns share a header, the later
        /// index wins because the indexer overwrites.
        /// </summary>
        private Dictionary<string, int> GetDicDgvCols(DataGridView dgv)
        {
            Dictionary<string, int> dicDgvCols = new Dictionary<string, int>();
            foreach (DataGridViewColumn item in dgv.Columns)
            {
                if (item.Visible)
                {
                    dicDgvCols[item.HeaderText] = item.Index;
                }
            }
            return dicDgvCols;
        }

        /// <summary>
        /// ColText names the grid column to test, and ColValue is the value a row must hold for the
        /// "^" pass to write it.
        /// </summary>
        class CObjSPec
        {
            int _colIndex = 0;
            public int ColIndex
            {
                get { return _colIndex; }
                set { _colIndex = value; }
            }

            string _colText = string.Empty;
            public string ColText
            {
                get { return _colText; }
                set { _colText = value; }
            }

            string _colValue = string.Empty;
            public string ColValue
            {
                get { return _colValue; }
                set { _colValue = value; }
            } 
        }
    }
}
