/*
 * Fills a template worksheet from a grid according to the text of its cell comments, handing the
 * writing itself to ReportCommon.ToWriteExcel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using PELRADOR.Common.DAL;

namespace PELRADOR.Common.REP
{
    /// <summary>
    /// 用来通过excel的“批注”来完成报表的数据生成
    /// </summary>
    class ReportByComments : ReportBase
    {
        /// <summary>
        /// 把dgv中数据按照Excel的批注转入并输出
        /// </summary>
        /// <param name="para">
        /// para[0]:要输出的dgv
        /// para[1]:制单时自制Excel的批注和不自动生成的dgv列名的对应字典
        /// para[2]:backgroundWorker
        /// </param>
        /// <returns></returns>
        public override bool WriteExcel(Excel.Workbook myWorkBook, params object[] paras)
        {
            Excel.Worksheet worksheet = (Excel.Worksheet)myWorkBook.Worksheets[1];
            // Every cell of the first worksheet is set to text format, so written values are
            // stored as text rather than turned into numbers or dates.
            worksheet.Cells.NumberFormat = "@";
            // Needs at least three parameters; otherwise nothing is written and false is returned.
            if (paras != null && paras.Length > 2)
            {
                DataGridView dgv=paras[0] as DataGridView;
                BackgroundWorker backgroundWorker=paras[2] as BackgroundWorker;
                Dictionary<string, string> dicOneWrite=paras[1]as Dictionary<string,string> ;
                Dictionary<string,int> dicDgvCols=new Dictionary<string,int>();
                foreach (DataGridViewColumn dc in dgv.Columns)
                {
                    if (dc.Visible)
                    {
                        // Only visible columns can be targeted by comments; if two share a header,
                        // the later column's index wins.
                        dicDgvCols[dc.HeaderText] = dc.Index;
                    }
                }
                ReportCommon.ToWriteExcel(worksheet, backgroundWorker, dicOneWrite, dicDgvCols, dgv);
                return true;
            }
            else return false;
        }

       
    }
}
