/*
 * Moves data between DataGridView grids and .xls workbooks through Excel COM automation. Export
 * runs CreateApp, SetFormat, AddData, SetWidthColor and SaveExit in that order on one MExcel
 * holder. A hidden Excel instance gets a new workbook, row 1 takes the column headers, rows 2
 * onward take the cell values, row colours are copied, and the workbook is saved to the chosen
 * path before the Excel process is killed. Import opens a file in another hidden instance and
 * turns its first worksheet into a string DataTable whose first row supplies the column names.
 * Those columns can then be renamed from grid header texts to grid column names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Drawing;
using System.Runtime.InteropServices;

using Excel=Microsoft.Office.Interop.Excel;
using PELRADOR.Common.DAL;

namespace PELRADOR.Common.REP
{
    /// <summary>
    /// Holds no state of its own; each export or import builds a fresh MExcel, so separate calls
    /// share no Excel objects.
    /// </summary>
    public class OpeExcel
    {
        /// <summary>
        /// 另存为excel
        /// </summary>
        /// <param name="dg"></param>
        public void OutExcel(DataGridView dg,string fileName)
        {
            
            // The dialog is disposed in the finally block whether the user saves, cancels or the
            // export throws.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            try
            {
                saveFileDialog.Title = "保存为";
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.DefaultExt = ".xls";
                saveFileDialog.AddExtension = true;
                saveFileDialog.FileName = fileName;
                saveFileDialog.Filter = "Excel 工作簿(*.xls)|*.xls";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = saveFileDialog.FileName;
                    // Uses the overload without a progress bar; export errors are caught inside
                    // it, so control always goes on to OpenFile.
                    DataGridViewToExcel(dg, filePath, "Sheet1");
                    OpenFile(filePath);
                }
            }
            finally
            {
                if (saveFileDialog != null) saveFileDialog.Dispose();
            }
        }

        /// <summary>
        /// 获取处理后的DataTable
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public DataTable GetDtNew(DataGridView dg,DataTable dtData)
        {
            // Lets the user pick a file; null means the dialog was cancelled or reading failed,
            // and the caller then gets null too.
            DataTable dtExcel = GetDtExcel();
            if (dtExcel == null)
            {
                return null;
            }
            // Renames imported columns in place, from header text to grid column name, before any
            // rows are copied.
            TransTable(dtExcel, dg);
            // Clone copies dtData's schema without its rows; each imported row becomes one row of
            // that schema through DtCompre.GetNewRow, so the result has one row per sheet data
            // row.
            DataTable NewDataTable = dtData.Clone();
            foreach (DataRow row in dtExcel.Rows)
            {
                NewDataTable.Rows.Add(DtCompre.GetNewRow(NewDataTable, row));
            }
            return NewDataTable;
        }

        /// <summary>
        /// 处理表头，将所有表头转成dg的name
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        private void TransTable(DataTable dt,DataGridView dgv)
        {
            // Maps header text to column name; when two grid columns share a header, the first in
            // column order wins because later duplicates are skipped.
            Dictionary<string,string> dicExcel=new Dictionary<string,string>();
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if (!dicExcel.ContainsKey(col.HeaderText))
                {
                    dicExcel[col.HeaderText] = col.Name;
                }
            }
            foreach (DataColumn col in dt.Columns)
            {
                // Imported columns whose header matches no grid header keep their Excel name.
                if (dicExcel.ContainsKey(col.ColumnName))
                {
                    col.ColumnName = dicExcel[col.ColumnName];
                }
            }
        }


        /// <summary>
        /// 生成Excel，不显示
        /// </summary>
        /// <param name="dgv">dgv实体</param>
        /// <param name="filePath">保存的路径名</param>
        /// <param name="sheetName">sheet的名称</param>
        public void DataGridViewToExcel(DataGridView dgv, string filePath, string sheetName,ToolStripProgressBar tsprSave)
        {
            // The progress bar moves through fixed milestones (0, 20, 50, 80, 90, 100) after each
            // export step; DoEvents lets it repaint before the blocking COM work starts.
            try
            {tsprSave.Value = 0;
            tsprSave.Visible = true;
                Application.DoEvents();
                // One MExcel carries the application, workbook and sheet between the steps, so
                // they must run in this order: CreateApp sets the objects the later steps use, and
                // SaveExit ends the Excel process.
                MExcel mExcel= new MExcel();
                CreateApp(mExcel, filePath, sheetName);
                tsprSave.Value =20;
                SetFormat(mExcel, dgv);
                tsprSave.Value = 50;
                AddData(mExcel, dgv);
                tsprSave.Value = 80;
                SetWidthColor(mExcel, dgv);
                tsprSave.Value = 90;
                SaveExit(mExcel, filePath);
                tsprSave.Value = 100;
                tsprSave.Visible = false;
            }
            catch (Exception ex)
            {
                // On failure the bar stays visible at the last milestone reached and the message
                // goes to ShowMgr.SException; nothing is rethrown.
                ShowMgr.SException(ex.Message);
            }
            
        }

        /// <summary>
        /// 从Excel文件中获取数据
        /// </summary>
        public DataTable GetDtExcel()
        {
            
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.DefaultExt = "xls";
            // Cancelling returns null without starting Excel.
            if (dlg.ShowDialog() != DialogResult.OK) return null;
            string path = dlg.FileName;
            // Only the DataTable is kept; GetMExcel returns null on a read error, which the
            // null-conditional operator turns into a null result.
            DataTable dtRe = GetMExcel(path)?.DtData;
            return dtRe;
        }


        /// <summary>
        /// 生成Excel，不显示
        /// </summary>
        /// <param name="dgv">dgv实体</param>
        /// <param name="filePath">保存的路径名</param>
        /// <param name="sheetName">sheet的名称</param>
        public void DataGridViewToExcel(DataGridView dgv, string filePath, string sheetName)
        {
            // Same steps as the progress-bar overload without any progress updates; exceptions are
            // reported through ShowMgr.SException and swallowed.
            try
            {
                Application.DoEvents();
                MExcel mExcel = new MExcel();
                CreateApp(mExcel, filePath, sheetName);
                SetFormat(mExcel, dgv);
                AddData(mExcel, dgv);
                SetWidthColor(mExcel, dgv);
                SaveExit(mExcel, filePath);
            }
            catch (Exception ex)
            {
                ShowMgr.SException(ex.Message);
            }

        }


        /// <summary>
        /// 设置颜色和列宽
        /// </summary>
        /// <param name="mExcel"></param>
        /// <param name="dgv"></param>
        private void SetWidthColor(MExcel mExcel, DataGridView dgv)
        {
            // Copies each grid row's DefaultCellStyle.BackColor onto its Excel row.
            if (dgv.Rows.Count > 0)
            {
                Excel.Range valuelRange;
                int startRow = 0;
                // The trailing new-row placeholder of an editable grid is left out, so the count
                // matches the rows AddData wrote.
                if (dgv.Rows[dgv.Rows.Count - 1].IsNewRow)
                {
                    startRow = dgv.Rows.Count - 1;
                }
                else
                {
                    startRow = dgv.Rows.Count;
                }
                for (int i = 0; i < startRow; i++)
                {
                    Color color = dgv.Rows[i].DefaultCellStyle.BackColor;
                    // Rows without an explicit background colour keep Excel's default fill.
                    if (!color.IsEmpty)
                    {
                        // Grid row i sits on sheet row i + 2 because row 1 holds the headers; the
                        // range spans columns 1 to the grid's column count, hidden columns
                        // included.
                        valuelRange = mExcel.WSheet.get_Range(mExcel.WSheet.Cells[i + 2, 1], mExcel.WSheet.Cells[i + 2, dgv.Columns.Count]);
                        // ColorTranslator.ToOle turns the .NET colour into the OLE colour value
                        // that Interior.Color takes.
                        valuelRange.Interior.Color = ColorTranslator.ToOle(color);
                    }
                    
                }
            }
        }


        /// <summary>
        /// 保存并退出程序
        /// </summary>
        /// <param name="mExcel"></param>
        /// <param name="filePath"></param>
        private void SaveExit(MExcel mExcel, string filePath)
        {
            // Alerts are off so SaveAs replaces the file at filePath, which CreateApp may just
            // have created empty, without a prompt.
            mExcel.AppExcel.DisplayAlerts = false;
            mExcel.AppExcel.AlertBeforeOverwriting = false;
            // Only the access mode is given; every other SaveAs argument is left at Excel's
            // default through Missing.Value.
            mExcel.WBook.SaveAs(filePath,
                  Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,Excel.XlSaveAsAccessMode.xlExclusive, Missing.Value, Missing.Value, 
                  Missing.Value, Missing.Value, Missing.Value);
            mExcel.WBook.Close(true, null, null);
            // The Excel process is ended through its process id instead of through Quit.
            KillExcel(mExcel.AppExcel);
        }


        /// <summary>
        /// 强制杀掉进程
        /// </summary>
        /// <param name="excelApp"></param>
        public void KillExcel(Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // A window handle of 0 gives no process to look up, so nothing is killed.
            if (excelApp.Hwnd == 0) return;
            IntPtr hwnd = new IntPtr(excelApp.Hwnd);
            int processId = 0;

            // The Win32 call fills processId with the id of the process that owns Excel's main
            // window.
            GetWindowThreadProcessId(hwnd, out processId);

            Process excelp = Process.GetProcessById(processId);

            // Kills the whole Excel process, which closes every workbook it holds without saving.
            excelp.Kill();
        }


        /// <summary>
        /// 全部插入数据
        /// </summary>
        /// <param name="mExcel"></param>
        /// <param name="dgv"></param>
        private void AddData(MExcel mExcel, DataGridView dgv)
        {
            // Nothing is written for a grid with no rows or no columns.
            if (dgv.RowCount == 0 || dgv.ColumnCount == 0)
            {
                return;
            }
            int rowCnt = 0;
            // The new-row placeholder is excluded; for example, a grid showing 3 data rows plus
            // the placeholder reports 4 rows and gives rowCnt 3.
            if (dgv.Rows[dgv.Rows.Count - 1].IsNewRow)
            {
                rowCnt = dgv.Rows.Count - 1;
            }
            else
            {
                rowCnt = dgv.Rows.Count;
            }
            // All values go into one array, so the sheet is filled by a single Value2 assignment
            // instead of one COM call per cell.
            object[,] arr = new object[rowCnt, dgv.Columns.Count];
            for (int r = 0; r < dgv.Rows.Count; r++)
            {
                if (!dgv.Rows[r].IsNewRow)
                {
                    for (int c = 0; c < dgv.Columns.Count; c++)
                    {
                        object obj = dgv[c, r].Value;
                        // A pipe in a string value becomes a line break inside the cell; for
                        // example, a|b shows as two lines.
                        if (obj is string && obj.ToString().Contains("|"))
                        {
                            obj = obj.ToString().Replace("|", "\n");
                        }

                        // Nulls become empty strings, and every other value is written as its
                        // ToString text.
                        arr[r, c] = obj == null ? "" : obj.ToString();
                    }
                }
            }
            // The block starts at row 2, under the headers; 3 rows by 4 columns covers A2:D4.
            mExcel.ValuelRange = mExcel.WSheet.get_Range(mExcel.WSheet.Cells[2, 1], mExcel.WSheet.Cells[rowCnt + 1, dgv.Columns.Count]);

            mExcel.ValuelRange.Value2 = arr;
        }


        /// <summary>
        /// Builds a string DataTable of the grid's visible columns, named by header text and kept
        /// in column order. Each grid row, the new-row placeholder included, becomes one table row.
        /// colIndex advances only on visible columns, so each value lands under its own column.
        /// </summary>
        private DataTable GetDataByDg(DataGridView dgv)
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                DataGridViewColumn item = dgv.Columns[i];
                if (item.Visible)
                {
                    // Two visible columns with the same header text make Columns.Add throw.
                    dt.Columns.Add(dgv.Columns[i].HeaderText);
                }
            }
            for (int row = 0; row < dgv.Rows.Count; row++)
            {
                DataRow rowItem = dt.NewRow();
                object[] values = new object[dt.Columns.Count];
                int colIndex = 0;
                for (int i = 0; i < dgv.Columns.Count; i++)
                {
                    DataGridViewColumn item = dgv.Columns[i];
                    if (item.Visible)
                    {
                        // A null cell value is written as an empty string.
                        values[colIndex++] = Convert.ToString(dgv[i, row].Value);
                    }
                }
                rowItem.ItemArray = values;
                dt.Rows.Add(rowItem);
            }
            return dt;
        }

        /// <summary>
        /// 设置格式（字体，列宽度）
        /// </summary>
        /// <param name="mExcel"></param>
        /// <param name="dgv"></param>
        private void SetFormat(MExcel mExcel, DataGridView dgv)
        {
            // Formats one sheet column per grid column, hidden ones included, so sheet column i +
            // 1 matches grid column i as AddData assumes.
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                Excel.Range range = mExcel.WSheet.Cells[1, i + 1] as Excel.Range;
                range.Font.Name = "宋体";
                range.Font.Size = 10;
                range.Value2 = dgv.Columns[i].HeaderText;
                range.Font.Bold = true;
                range.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                range.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                range.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                range.Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;
                if (!dgv.Columns[i].Visible)
                {
                    range.ColumnWidth = 0;
                }
                else
                {
                    // Pixel width is turned into Excel's character-unit width by dividing by 7.5;
                    // for example, 150 pixels gives 20. Hidden grid columns get width 0, so they
                    // are hidden in Excel while their data is still written.
                    range.ColumnWidth = dgv.Columns[i].Width / 7.5;
                }
                // Data-cell formatting needs at least one row; the row count leaves out the
                // new-row placeholder, as AddData does.
                if(dgv.RowCount>0)
                {
                int rowCnt=0;
                if (dgv.Rows[dgv.Rows.Count - 1].IsNewRow)
                {
                    rowCnt = dgv.Rows.Count-1;
                }
                else
                {
                    rowCnt = dgv.Rows.Count;
                }
                Excel.Range rangedata = mExcel.WSheet.get_Range(mExcel.WSheet.Cells[2, i + 1], mExcel.WSheet.Cells[rowCnt + 1, i + 1]);
                rangedata.Font.Name = "宋体";
                rangedata.Font.Size = 10;
                rangedata.Font.Bold = false;
                rangedata.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                rangedata.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                rangedata.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                rangedata.Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin;
                DataGridViewColumn dc = dgv.Columns[i];
                if (typeof(string).Equals(dc.ValueType))
                {
                    // String-typed columns are set to text format before AddData writes, so digit
                    // strings such as 007 keep their leading zeros.
                    rangedata.NumberFormatLocal = "@";
                }
            }

            }
        }


        /// <summary>
        /// 创建excel实例
        /// </summary>
        /// <param name="mExcel"></param>
        /// <param name="filePath"></param>
        /// <param name="sheetName"></param>
        private void CreateApp(MExcel mExcel, string filePath, string sheetName)
        {

            // Starts a new, hidden Excel instance for each export; SaveExit later kills it.
            mExcel.AppExcel = new Excel.ApplicationClass();

            // If no file exists at filePath, an empty one is created and closed right away; the
            // workbook itself is new and reaches that path only through SaveAs.
            if (!File.Exists(filePath))
            {
                FileStream fs = File.Open(filePath, FileMode.OpenOrCreate);
                fs.Close();
            }
            mExcel.AppExcel.Visible = false;
            // The new workbook's first worksheet receives the export and is renamed to sheetName.
            mExcel.WBook = mExcel.AppExcel.Workbooks.Add(true);
            mExcel.WSheet = mExcel.WBook.Worksheets[1] as Excel.Worksheet;
            mExcel.WSheet.Name = sheetName;
        }

        #region 读取Excel文件
        /// <summary>
        /// 从Excel文件中获取数据
        /// </summary>
        /// <param name="filePath">Excel文件路径</param>
        /// <param name="dg"></param>
        public MExcel GetMExcel(string filePath, DataGridView dg)
        {
            // Reads the first worksheet, then renames its columns from grid header text to grid
            // column name.
            MExcel mExcel = GetMExcel(filePath);
            OpeDtColHarder(mExcel, dg);
            return mExcel;
        }


        /// <summary>
        /// oexcel表头的改变
        /// </summary>
        /// <param name="mExcel"></param>
        /// <param name="dg"></param>
        private void OpeDtColHarder(MExcel mExcel, DataGridView dg)
        {
            for (int i = 0; i < mExcel.DtData.Columns.Count; i++)
            {
                if (IsDgColumnsHarderContains(dg, mExcel.DtData.Columns[i].ColumnName))
                {
                    // When several grid columns share the header text, First picks the earliest;
                    // columns without a matching header keep their Excel names.
                    mExcel.DtData.Columns[i].ColumnName = dg.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText.Equals(mExcel.DtData.Columns[i].ColumnName)).Name;
                }
            }
        }


        /// <summary>
        /// 判断dataGridview列列头是否包含buildTable列名
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="dtColName"></param>
        /// <returns></returns>
        private bool IsDgColumnsHarderContains(DataGridView dg, string dtColName)
        {
            for (int i = 0; i < dg.Columns.Count; i++)
            {
                // string.Equals compares header text and column name ordinally and
                // case-sensitively.
                if (dg.Columns[i].HeaderText.Equals(dtColName))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 获取OExcel
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public MExcel GetMExcel(string filePath)
        {
            MExcel mExcel = new MExcel();
            // A separate hidden Excel instance is started for reading; the finally block kills its
            // process whatever the outcome.
            Excel.Application excelApp=new Excel.ApplicationClass();
            try
            {
                excelApp.Visible = false;

                Excel.Workbook book = excelApp.Workbooks._Open(filePath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                DataTable dt = new DataTable();
                foreach (Excel.Worksheet sheet in book.Worksheets)
                {
                    mExcel.WSheet = sheet;
                    // Row and column counts come from the used range, while the range that is read
                    // always starts at A1.
                    int rowCont = sheet.UsedRange.EntireRow.Count;
                    int colCont = sheet.UsedRange.EntireColumn.Count;
                    Excel.Range range = sheet.get_Range("A1", sheet.Cells[rowCont, colCont]);
                    mExcel.DicRowColor = new Dictionary<int, int>();
                    mExcel.DicColumnWidth = new Dictionary<int, double>();
                    // DicRowColor is rebuilt per sheet; key i holds the Interior.Color of sheet
                    // row i + 2 across all used columns.
                    for (int i = 0; i < rowCont; i++)
                    {
                        Excel.Range rangeRow = mExcel.WSheet.get_Range(mExcel.WSheet.Cells[i + 2, 1], mExcel.WSheet.Cells[i + 2, colCont]);
                        mExcel.DicRowColor.Add(i, Convert.ToInt32(rangeRow.Interior.Color));
                    }
                    object[,] values = new object[rowCont, colCont];
                    // Value2 of a multi-cell range is a 1-based two-dimensional array, so
                    // values[1, i] is row 1, column i.
                    values = range.Value2 as object[,];
                    DataRow dr = null;
                    for (int i = 1; i < colCont + 1; i++)
                    {
                        // Row 1 provides the column names and every column is typed string; a
                        // repeated header name makes Columns.Add throw, which ends in the catch.
                        dt.Columns.Add(Convert.ToString(values[1, i]), typeof(string));
                    }
                    // Rows 2 to rowCont become data rows, and DataRow indexes are 0-based, hence j
                    // + 1 on the array side; a sheet with 5 used rows gives 4 DataTable rows.
                    for (int i = 2; i < rowCont + 1; i++)
                    {
                        dr = dt.NewRow();
                        for (int j = 0; j < colCont; j++)
                        {
                            dr[j] = Convert.ToString(values[i, j + 1]);
                        }
                        dt.Rows.Add(dr);
                    }
                    if (Marshal.IsComObject(sheet)) Marshal.ReleaseComObject(sheet);
                    if (Marshal.IsComObject(book)) Marshal.ReleaseComObject(book);
                    book = null;
                    excelApp.Quit();
                    mExcel.DtData = dt;
                    // Returning inside the loop means only the first worksheet is read.
                    return mExcel;//只读取第一个sheet  
                }
                // Reached only when the workbook has no worksheets.
                return null;
            }
            catch (Exception e)
            {
                // Errors are shown in a message box and become a null result instead of an
                // exception.
                MessageBox.Show(e.Message, "读取Excel出错");
                return null;
            }
            finally{
                KillExcel(excelApp);
            }
        }


        /// <summary>
        /// Shared holder passed through the export steps and returned by the import. Export steps
        /// set and read AppExcel, WBook, WSheet and ValuelRange, while GetMExcel fills WSheet,
        /// DicRowColor and DtData.
        /// </summary>
        public class MExcel
        {
            private Excel.Application appExcel;
            private Excel.Workbook wBook;
            private Excel.Worksheet wSheet;
            private Excel.Range valuelRange;
            private Dictionary<int, double> dicColumnWidth;
            private Dictionary<int, int> dicRowColor;
            private DataTable dtData;

            public Excel.Application AppExcel
            {
                get { return appExcel; }
                set { appExcel = value; }
            }

            public Excel.Workbook WBook
            {
                get { return wBook; }
                set { wBook = value; }
            }

            public Excel.Worksheet WSheet
            {
                get { return wSheet; }
                set { wSheet = value; }
            }

            public Excel.Range ValuelRange
            {
                get { return valuelRange; }
                set { valuelRange = value; }
            }

            public Dictionary<int, double> DicColumnWidth
            {
                get { return dicColumnWidth; }
                set { dicColumnWidth = value; }
            }

            public Dictionary<int, int> DicRowColor
            {
                get { return dicRowColor; }
                set { dicRowColor = value; }
            }

            public DataTable DtData
            {
                get { return dtData; }
                set { dtData = value; }
            }
        }

        /// <summary>
        /// Win32 call that returns the id of the thread that created the window and writes the
        /// owning process id to ID; KillExcel uses only the process id.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);      

        #endregion

        public void OpenFile(string filePath)
        {
            // Starts a process for the given file path; a failure is shown in a message box and
            // not rethrown.
            Process pro = new Process();
            try
            {
                pro.StartInfo = new ProcessStartInfo(filePath); //要打开的文件物理路径
                pro.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("不能打开文件！" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
    }
}
