/*
 * Translates between a DataGridView's column names and header texts, and lists the distinct values
 * of each visible column. The translation builds a lookup over all columns in the direction asked
 * for. It then replaces the whole text when the text matches a column, or otherwise rewrites each
 * bracketed column reference inside it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    /// <summary>
    /// 表格列标题与列名互换
    /// </summary>
    public static class DgColNameTextTrans
    {
        /// <summary>
        /// 转换一段文字：整段等于某列时换成对应名称，文中的[列]换成[对应名称]
        /// </summary>
        /// <param name="isToText">false：列标题换成列名；true：列名换成列标题</param>
        public static string ToDgColNameTextTrans(DataGridView dg, string txt, bool isToText)
        {
            return ToDgColNameTextTrans(dg, txt, isToText, false);
        }

        /// <param name="isBracketOnly">true：只转换方括号中的列，整段文字不转换</param>
        public static string ToDgColNameTextTrans(DataGridView dg, string txt, bool isToText, bool isBracketOnly)
        {
            // e.g. with a column named Qty whose header is 数量 and isToText false, "[数量]*2" becomes
            // "[Qty]*2"; brackets holding unknown names are left as they are.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (DataGridViewColumn col in dg.Columns)
            {
                string from = isToText ? col.Name : col.HeaderText;
                // When two columns share the same source text, the first column in order wins.
                if (!dic.ContainsKey(from))
                {
                    dic[from] = isToText ? col.HeaderText : col.Name;
                }
            }
            // The whole-text match trims the input first, so " 数量 " becomes "Qty" in the example
            // above; isBracketOnly skips this step.
            if (!isBracketOnly && dic.ContainsKey(txt.Trim()))
            {
                return dic[txt.Trim()];
            }
            // One pass over the text, so a replaced name is never translated again.
            return Regex.Replace(txt, @"\[([^\[\]]+)\]", m => dic.ContainsKey(m.Groups[1].Value) ? "[" + dic[m.Groups[1].Value] + "]" : m.Value);
        }

        /// <summary>
        /// 可见列的列标题及该列不重复的值(按文字排序)；表格无列时为null
        /// </summary>
        public static Dictionary<string, List<string>> GetDicColTexteLstValue(DataGridView dg)
        {
            if (dg.Columns.Count == 0)
            {
                return null;
            }
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
            foreach (DataGridViewColumn col in dg.Columns)
            {
                // Hidden columns and columns whose header text has already appeared are skipped,
                // so each header is listed only once.
                if (!col.Visible || dic.ContainsKey(col.HeaderText))
                {
                    continue;
                }
                List<string> lstValue = new List<string>();
                foreach (DataGridViewRow row in dg.Rows)
                {
                    // Convert.ToString turns null and DBNull cells into empty strings, which the
                    // length test then drops along with the new-row placeholder.
                    string value = Convert.ToString(row.Cells[col.Index].Value);
                    if (!row.IsNewRow && value.Length > 0 && !lstValue.Contains(value))
                    {
                        lstValue.Add(value);
                    }
                }
                lstValue.Sort();
                dic.Add(col.HeaderText, lstValue);
            }
            return dic;
        }
    }
}
