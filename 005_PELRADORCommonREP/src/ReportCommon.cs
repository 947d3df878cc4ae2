/*
 * Turns the cell comments of a template worksheet into data. ToWriteExcel reads each comment's
 * text and picks one rule: a fixed value from dicOneWrite, a running number, one grid column
 * copied downward, or a pattern of bracketed column keys. GetColKeys extracts those keys and
 * GetFormatString turns the pattern into a composite format string. Each handled comment is
 * deleted once its cells are written, and progress is reported per comment through the
 * BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELRADOR.Common.REP
{
    public  class ReportCommon
    {
        #region 生成Excel

        /// <summary>
        /// 得到comment中的字段[CL1] [CL2]
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static List<string> GetColKeys(string text)
        {
            List<string> lstText = new List<string>();
            // Splitting on ']' leaves each key after the last '[' of its piece: [CL1]A[CL2]B
            // splits into [CL1, A[CL2 and B, giving CL1 and CL2; pieces without '[' are dropped.
            foreach (string s in text.Split(']'))
            {
                int pos = s.LastIndexOf('[');
                if (pos > -1)
                {
                    lstText.Add(s.Substring(pos + 1));
                }
            }
            return lstText;
        }

        /// <summary>
        /// 批注转str(除去列标示)
        /// </summary>
        /// <param name="text"></param>
        /// <param name="lstKey"></param>
        /// <returns></returns>
        public static string GetFormatString(string text, List<string> lstKey)
        {
            string formatString = text;
            int i = 0;
            foreach (string key in lstKey)
            {
                // Keys are numbered in list order, so [CL1]A[CL2]B becomes {0}A{1}B; a repeated
                // key is replaced everywhere on the first pass, so [X]-[X] becomes {0}-{0}.
                formatString = formatString.Replace("[" + key + "]", "{" + i++ + "}");
            }
            return formatString;
        }

        /// <summary>
        /// 写入Excel，dicOnewrite:单个单元格填写的###和值
        /// </summary>
        /// <param name="myWorkSheet"></param>
        /// <param name="bw"></param>
        /// <param name="dicOneWrite"></param>
        /// <param name="dicDgvCols"></param>
        /// <param name="dgv"></param>
        public static void ToWriteExcel(Excel.Worksheet myWorkSheet, BackgroundWorker bw, Dictionary<string, string> dicOneWrite, Dictionary<string, int> dicDgvCols, DataGridView dgv)
        {

            int i = 0;
            // n is the grid's RowCount, so every rule that fills downward writes n cells, starting
            // at the comment's own cell.
            int n = dgv.RowCount;
            int count = myWorkSheet.Comments.Count;
            //遍历该Sheet中的每一个批注信息
            foreach (Excel.Comment comment in myWorkSheet.Comments)
            {
                string commentText = comment.Text(Type.Missing, Type.Missing, Type.Missing).Trim();
                //获取批注的Rang（cell）
                Excel.Range range = (Excel.Range)comment.Parent;
                int percent;
                // Percent of comments handled so far; with 4 comments it runs 25, 50, 75, 100. The
                // body never runs when count is 0, so there is no division by zero.
                percent = (++i) * 100 / count;
                // bw must have WorkerReportsProgress enabled, otherwise ReportProgress throws.
                bw.ReportProgress(percent);
                // Rules are tried in this order, so a dicOneWrite key wins over the numbering
                // texts and over grid header names.
                if (dicOneWrite.ContainsKey(commentText))
                {
                    // Writes only the commented cell.
                    myWorkSheet.Cells[range.Row, range.Column] = dicOneWrite[commentText];
                    comment.Delete();
                }
                else if (commentText.Equals("No.") || commentText.Equals("NO"))
                {
                    int m = 1;
                    // Numbers 1 to n down the column, starting in the commented cell.
                    for (int j = range.Row; j < n + range.Row; j++)
                    {
                        myWorkSheet.Cells[j, range.Column] = Convert.ToString(m++);
                    }
                    comment.Delete();
                }
                else if (dicDgvCols.ContainsKey(commentText))
                {
                    for (int j = range.Row; j < n + range.Row; j++)
                    {
                        // A null cell value is written as an empty string.
                        string s = Convert.ToString(dgv[dicDgvCols[commentText], j - range.Row].Value);
                        // %%C in a value is shown as φ, and a pipe becomes a line break in the
                        // cell.
                        if (s.Contains("%%C"))
                        {
                            s = s.Replace("%%C", "φ");
                        }
                        if (s.Contains("|"))
                        {
                            s = s.Replace("|", "\n");
                        }
                        myWorkSheet.Cells[j, range.Column] = s;
                    }
                    comment.Delete();
                }

                else
                {
                    List<string> lstText = GetColKeys(commentText);//the "CL1,CL2" in comment[CL1]A[CL2]B
                    // Comments with no bracketed key, or naming a key that is not a visible grid
                    // header, are left on the sheet untouched.
                    if (lstText.Count > 0)
                    {
                        bool keyIsExsit = false; //no [df] in comment
                        foreach (string s in lstText)
                        {
                            // Stops at the first missing key, so keyIsExsit ends true only when
                            // every key is a visible grid header.
                            keyIsExsit = dicDgvCols.ContainsKey(s);
                            if (!keyIsExsit)
                            {
                                break;
                            }
                        }
                        if (keyIsExsit)
                        {
                            string formatString = GetFormatString(commentText, lstText); //the string except '[' & ']'
                            for (int j = range.Row; j < n + range.Row; j++)
                            {
                                object[] valueArr = new object[lstText.Count];
                                for (int iCol = 0; iCol < lstText.Count; iCol++)
                                {
                                    // Raw cell values go to string.Format, which writes a null as
                                    // an empty string.
                                    valueArr[iCol] = dgv[dicDgvCols[lstText[iCol]], j - range.Row].Value;
                                }
                                string s = string.Format(formatString, valueArr);//s即替换好的值
                                if (s.Contains("%%C"))
                                {
                                    s = s.Replace("%%C", "φ");
                                }
                                if (s.Contains("|"))
                                {
                                    s = s.Replace("|", "\n");
                                }
                                bool isEmptString = IsStringEmpty(valueArr);
                                // One trailing line break is dropped: pattern [A]| with A = x
                                // gives x followed by a line break, which becomes x.
                                if (s.Length > 0 && s.Substring(s.Length - 1) == "\n")
                                {
                                    s = s.Substring(0, s.Length - 1);
                                }
                                // When every referenced value is blank the cell is cleared even if
                                // the pattern has literal text; [A] kg with A empty writes nothing
                                // rather than " kg".
                                if (isEmptString)//如果写入值为空
                                {
                                    myWorkSheet.Cells[j, range.Column] = string.Empty;
                                }
                                else
                                {
                                    myWorkSheet.Cells[j, range.Column] = s;
                                }
                            }
                            comment.Delete();//delete this comment
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when every value is empty or whitespace, and also for an empty array.
        /// A null value counts as empty.
        /// </summary>
        private static bool IsStringEmpty(object[] valueArr)
        {
            for (int i = 0; i < valueArr.Length; i++)
            {
                if (!Convert.ToString(valueArr[i]).Trim().Equals(string.Empty))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
