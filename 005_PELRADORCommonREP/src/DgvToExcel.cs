/*
 * Exports a DataGridView to an .xls report by copying a template file to a target path, then
 * handing the path, the grid and the dicOneWrite dictionary to a modal frmProgress form. The first
 * overload asks the user for the template and then calls the second. The third overload also
 * passes a report type. GetTargetFullName either takes reportName as the full path or asks for a
 * save location, and an empty result means the user cancelled. ReOpeDt passes selected rows on to
 * ReportStatistics.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;


using PELRADOR.Common.DAL;

namespace PELRADOR.Common.REP
{
    public class DgvToExcel
    {
        //dicOneWrite 用来一次性写入单元格，中文描述信息
        public static bool OutToExcel(DataGridView dgv, string reportName, Dictionary<string,string> dicOneWrite,bool isFullName)
        {
            // The template is picked with an open dialog; cancelling it returns false before the
            // target path is ever asked for.
            OpenFileDialog saveDialog = new OpenFileDialog();
            saveDialog.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            saveDialog.FilterIndex = 1;
            saveDialog.DefaultExt = "xls";
            saveDialog.Title = "请选择模板文件";
            if (saveDialog.ShowDialog() != DialogResult.OK)
                return false;
            return OutToExcel(dgv, reportName, dicOneWrite, isFullName, saveDialog.FileName);
        }
        //dicOneWrite 用来一次性写入单元格，中文描述信息
        public static bool OutToExcel(DataGridView dgv, string reportName, Dictionary<string, string> dicOneWrite, bool isFullName,string templateFileFullName)
        {
            // An empty result means the save dialog was cancelled; with isFullName true an empty
            // reportName gives the same result, so nothing is copied and false is returned.
            string ExcelName = GetTargetFullName(isFullName, reportName);

            if (!ExcelName.Equals(string.Empty))
            {
                try
                {

                    // Overwrite is true, so an existing report at the target path is replaced by a
                    // fresh copy of the template before anything is written into it.
                    System.IO.File.Copy(templateFileFullName, ExcelName, true);

                    // frmProgress receives the list in this order through ArrParas: path, grid,
                    // dictionary; reordering changes what each slot holds for that form.
                    ArrayList arrPara = new ArrayList();
                    arrPara.Add(ExcelName);
                    arrPara.Add(dgv);
                    arrPara.Add(dicOneWrite);

                    using (frmProgress frm = new frmProgress())//显示进度条
                    {
                        frm.ArrParas = arrPara;
                        frm.StartPosition = FormStartPosition.CenterParent;
                        frm.ShowDialog();
                    }
                    // True means the copy succeeded and the progress dialog has closed; an
                    // exception from either is shown in a message box and the method falls through
                    // to false.
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            return false;
        }
        public static bool OutToExcel(DataGridView dgv, string reportName, Dictionary<string, string> dicOneWrite, bool isFullName, string templateFileFullName,int iReportType)
        {
            string ExcelName = GetTargetFullName(isFullName, reportName);

            if (!ExcelName.Equals(string.Empty))
            {
                try
                {

                    System.IO.File.Copy(templateFileFullName, ExcelName, true);

                    ArrayList arrPara = new ArrayList();
                    arrPara.Add(ExcelName);
                    arrPara.Add(dgv);
                    arrPara.Add(dicOneWrite);
                    // The report type goes into slot 3, after the same three items that the other
                    // overload passes.
                    arrPara.Add(iReportType);

                    using (frmProgress frm = new frmProgress())//显示进度条
                    {
                        frm.ArrParas = arrPara;
                        frm.StartPosition = FormStartPosition.CenterParent;
                        frm.ShowDialog();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            return false;
        }
        /// <summary>
        /// Hands the selected rows to ReportStatistics.ReOpeDt and returns its table as is.
        /// </summary>
        public static DataTable ReOpeDt(DataGridViewSelectedRowCollection dgRows)
        {
            ReportStatistics report = new ReportStatistics();

            return report.ReOpeDt(dgRows);
        }
        /// <summary>
        /// 取得报表存放的完整路径
        /// </summary>
        private static string GetTargetFullName(bool isFullName, string reportName)
        {
            string ExcelName = string.Empty;

            if (isFullName)
            {
                ExcelName = reportName;
            }
            else
            {
                // With reportName "Daily" the save dialog starts at Daily.xls; the returned path
                // is whatever the user confirms.
                string fileName = string.Format("{0}.xls", reportName);
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
                saveDialog.FilterIndex = 1;
                saveDialog.DefaultExt = "xls";
                saveDialog.FileName = fileName;
                saveDialog.Title = "请选择报表存放路径";
                if (saveDialog.ShowDialog() != DialogResult.OK)
                {
                    return string.Empty;
                }
                ExcelName = saveDialog.FileName;
            }
            return ExcelName;
        }
    }
}
