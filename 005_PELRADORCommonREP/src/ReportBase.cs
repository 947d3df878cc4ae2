/*
 * Base of the template-driven reports. CreateReport opens an existing workbook at the given path
 * in a hidden Excel instance and lets the subclass fill it through WriteExcel. It then saves the
 * workbook in place and closes Excel. Subclasses supply only WriteExcel, and the meaning of paras
 * is theirs.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using PELRADOR.Common.DAL;

namespace PELRADOR.Common.REP
{
    /// <summary>
    /// 报表类的基类，使用了模板方法模式。
    /// 模板方法模式，定义一个操作的算法的部分骨架，而将一些步骤延迟到子类中。模板方法使得子类可以在不改变算法结构的情况下，重新定义算法的某些步骤
    /// </summary>
    abstract class ReportBase
    {
        /// <summary>
        /// 报表类转入的参数
        /// </summary>
        /// 
        abstract public bool WriteExcel(Microsoft.Office.Interop.Excel.Workbook MyWorkBook, params object[] paras);

        /// <summary>
        /// 生成报表的总方法
        /// </summary>
        /// <param name="targetFilePath">报表生成的路径</param>
        /// <param name="paras">
        /// ComplyBLL:
        ///        DataGridView dgvCategory = (DataGridView)para[0];
        ///        int projectId = (int)para[1];
        ///        string startDate = (string)para[2];
        ///        string endDate = (string)para[3];
        ///        bool checkSub = (bool)para[4];
        /// ProRecordBLL:
        ///        DataGridView dgv = (DataGridView)para[0];
        ///        string startDate = (string)para[1];
        ///        string endDate = (string)para[2];
        /// </param>
        /// <returns></returns>
        public bool CreateReport(string targetFilePath, params object[] paras)
        {
            // Both are declared outside the try so the finally block can save and close whatever
            // was opened before a failure.
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Microsoft.Office.Interop.Excel.Workbook MyWorkBook = null;
            try
            {
                excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                excelApp.Visible = false;
                // With alerts off, Save and Close don't stop on dialogs in the invisible instance.
                excelApp.DisplayAlerts = false;
                MyWorkBook = excelApp.Workbooks.Open(targetFilePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The bool WriteExcel returns is not checked; CreateReport returns true whenever
                // no exception is thrown.
                WriteExcel(MyWorkBook, paras);
                GC.Collect();
                return true;
            }
            catch
            {
                // Any exception from opening or writing becomes false; the workbook is still saved
                // below if it was opened, so partial output stays in the file.
                return false;
            }
            finally
            {
                try
                {
                    if (MyWorkBook != null)
                    {
                        MyWorkBook.Save();
                    }
                }
                finally
                {
                    // The nested finally makes CloseExcel run even when Save throws.
                    this.CloseExcel(excelApp, MyWorkBook);
                }
            }
        }

        /// <summary>
        /// 关闭excel程序
        /// </summary>
        /// <returns></returns>
        protected bool CloseExcel(Microsoft.Office.Interop.Excel.Application excelApp, Microsoft.Office.Interop.Excel.Workbook MyWorkBook)
        {
            // Closes the workbook, quits Excel and releases both COM references; any COM error
            // returns false instead of throwing.
            try
            {
                if (MyWorkBook != null)
                {
                    MyWorkBook.Close(Type.Missing, Type.Missing, Type.Missing);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(MyWorkBook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(MyWorkBook);
                    MyWorkBook = null;
                }
                if (excelApp != null)
                {
                    excelApp.Quit();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(excelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                    excelApp = null;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
