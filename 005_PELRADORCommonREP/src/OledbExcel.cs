/*
 * Reads worksheets of an Excel workbook into DataTables whose columns are all strings, and writes
 * DataTable or DataGridView contents into .xls files. Two mechanisms are used side by side. The
 * GetTable overloads and toOutExcel drive Excel itself through COM: they start an Excel instance,
 * move cell data as one 2-D array through Range.Value2, and the readers end the process with
 * KillExcel, which finds it through its main window handle. The other methods use the Jet 4.0 OLE
 * DB provider, which treats a worksheet as a table for SELECT, INSERT and CREATE TABLE. The COM
 * readers report errors in a message box and return null, while the OLE DB writers return -1 or a
 * status string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Text;
using System.Runtime.InteropServices;

namespace PELRADOR.Common.REP
{
    /// <summary>
    /// Has no fields: each method opens its own Excel instance or OLE DB connection and releases it
    /// before returning, so calls do not depend on one another.
    /// </summary>
    public class OledbExcel
    {
        /// <summary>
        /// Win32 call that writes the id of the process owning a window into ID; KillExcel uses it
        /// because the interop Application exposes a window handle (Hwnd) but no process id.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        /// <summary>
        /// 这样才可以对Excel进行保护
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public DataTable GetTable(string filePath, string sheetName)
        {
            // Every call starts its own Excel process, and the finally block passes it to
            // KillExcel, so the process is ended on the success path and after a caught exception
            // alike.
            Excel.Application excelApp = new Excel.ApplicationClass();
            try
            {
                excelApp.Visible = false;
                // Every optional Open argument is Missing, so the workbook opens with Excel's
                // defaults for all of them.
                Excel.Workbook wb = excelApp.Workbooks._Open(filePath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                DataTable dt = new DataTable();
                // GetWorksheet falls back to the first sheet when no name matches, so an unknown
                // sheet name reads the first sheet instead of failing.
                Worksheet myws = GetWorksheet(wb, sheetName);
                if (myws != null)
                {
                    // The counts are the size of the used range, but the block that is read is
                    // anchored at A1; a used range 8 rows high and 3 columns wide reads A1:C8.
                    int row = myws.UsedRange.EntireRow.Count;
                    int column = myws.UsedRange.EntireColumn.Count;
                    Excel.Range m_objRange = myws.get_Range("A1", myws.Cells[row, column]);
                    object[,] objArry = new object[row, column];
                    // For a multi-cell range Value2 returns a 1-based object[,], which is why the
                    // header loop starts at 1 and data cells are read at j + 1. A one-cell range
                    // yields a scalar, the cast gives null, and the resulting exception ends in
                    // the catch below.
                    objArry = m_objRange.Value2 as object[,];
                 
                    DataRow dr = null;
                    for (int j = 1; j < column + 1; j++)
                    {
                        // Row 1 supplies the column names. Convert.ToString turns an empty cell
                        // into "", for which DataTable generates a default name such as Column1,
                        // and a repeated header throws DuplicateNameException, which the catch
                        // turns into a message box and null.
                        dt.Columns.Add(Convert.ToString(objArry[1, j]), typeof(string));
                    }
                    // Rows 2 to row become data rows. Empty cells become "", and numbers and dates
                    // are stored as their raw Value2 text, with dates appearing as OLE automation
                    // doubles.
                    for (int i = 2; i < row + 1; i++)
                    {
                        dr = dt.NewRow();
                        for (int j = 0; j < column; j++)
                        {
                            dr[j] = Convert.ToString(objArry[i, j + 1]);
                        }
                        dt.Rows.Add(dr);
                    }
                    // The worksheet wrapper is released before the workbook, whose wrapper is
                    // released below.
                    if (Marshal.IsComObject(myws)) Marshal.ReleaseComObject(myws);
                }

                if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
                wb = null;
                // Quit runs before the finally block's KillExcel, so the process gets a normal
                // shutdown request before it is killed.
                excelApp.Quit();
               
                return dt;
            }
            catch (Exception ex)
            {
                // Callers must expect null whenever opening or reading fails; the error text
                // reaches the user only through this dialog.
                MessageBox.Show(ex.Message, "读取Excel出错");
                return null;
            }
            finally
            {
                KillExcel(excelApp);
            }
        }

        /// <summary>
        /// The first pass looks for an exact, case-sensitive name match. The second pass returns
        /// the first sheet in Worksheets order. Null is returned only when the workbook has no
        /// worksheets.
        /// </summary>
        private Worksheet GetWorksheet(Excel.Workbook wb, String sheetName)
        {
            foreach (Worksheet ws in wb.Worksheets)
            {
                if (ws.Name == sheetName)
                {
                    return ws;
                }
            }
            // Returns on its first iteration, so this loop picks the first sheet.
            foreach (Worksheet ws in wb.Worksheets)
            {
                return ws;
            }
            return null;
        }

        /// <summary>
        /// 这样才可以对Excel进行保护
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="sheetIndex"></param>
        /// <returns></returns>
        public DataTable GetTable(string filePath, int sheetIndex)
        {
            // Same COM read as the name-based overload, but the sheet is chosen by its Excel
            // Index, which is its 1-based position among the tabs.
            Excel.Application excelApp = new Excel.ApplicationClass();
            try
            {
                excelApp.Visible = false;
                Excel.Workbook wb = excelApp.Workbooks._Open(filePath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                DataTable dt = new DataTable();
         
                foreach (Worksheet ws in wb.Worksheets)
                {
                    // With sheetIndex 1 the first tab is read. If no sheet matches, for example
                    // with 0, the loop ends without reading, and an empty DataTable with no
                    // columns is returned instead of null.
                    if (ws.Index == sheetIndex)
                    {
                        int row = ws.UsedRange.EntireRow.Count;
                        int column = ws.UsedRange.EntireColumn.Count;
                        Excel.Range m_objRange = ws.get_Range("A1", ws.Cells[row, column]);
                        object[,] objArry = new object[row, column];
                        objArry = m_objRange.Value2 as object[,];
      
                        DataRow dr = null;
                        for (int j = 1; j < column + 1; j++)
                        {
                            dt.Columns.Add(Convert.ToString(objArry[1, j]), typeof(string));
                        }
                        for (int i = 2; i < row + 1; i++)
                        {
                            dr = dt.NewRow();
                            for (int j = 0; j < column; j++)
                            {
                                dr[j] = Convert.ToString(objArry[i, j + 1]);
                            }
                            dt.Rows.Add(dr);
                        }
                        if (Marshal.IsComObject(ws)) Marshal.ReleaseComObject(ws);
                        // Only the matching sheet is read; the loop stops without touching the
                        // sheets after it.
                        break;
                    }
                }
                // Reached whether or not a sheet matched, so the workbook is released and Excel is
                // asked to quit on both paths.
                if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
                wb = null;
                excelApp.Quit();
            
                return dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "读取Excel出错");
                return null;
            }
            finally
            {
                KillExcel(excelApp);
            }
        }

        /// <summary>
        /// 读取第一个Sheet
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public DataTable GetTable(string filePath)
        {
            // Reads the first worksheet with the same COM steps as the other overloads.
            Excel.Application excelApp = new Excel.ApplicationClass();
            try
            {
                excelApp.Visible = false;
                Excel.Workbook wb = excelApp.Workbooks._Open(filePath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                DataTable dt = new DataTable();
       
                // The body returns on its first iteration, so only the first worksheet is read.
                // The null after the loop is reached only if the workbook has no worksheets.
                foreach (Worksheet ws in wb.Worksheets)
                {
                    int row = ws.UsedRange.EntireRow.Count;
                    int column = ws.UsedRange.EntireColumn.Count;
                    Excel.Range m_objRange = ws.get_Range("A1", ws.Cells[row, column]);
                    object[,] objArry = new object[row, column];
                    objArry = m_objRange.Value2 as object[,];
          
                    DataRow dr = null;
                    for (int j = 1; j < column + 1; j++)
                    {
                        dt.Columns.Add(Convert.ToString(objArry[1, j]), typeof(string));
                    }
                    for (int i = 2; i < row + 1; i++)
                    {
                        dr = dt.NewRow();
                        for (int j = 0; j < column; j++)
                        {
                            dr[j] = Convert.ToString(objArry[i, j + 1]);
                        }
                        dt.Rows.Add(dr);
                    }
                    if (Marshal.IsComObject(ws)) Marshal.ReleaseComObject(ws);
                    // Cleanup happens inside the loop here because the method returns from inside
                    // it.
                    if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
                    wb = null;
                    excelApp.Quit();
               
                    return dt;
                }
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "读取Excel出错");
                return null;
            }
            finally
            {
                KillExcel(excelApp);
            }
        }

        /// <summary>
        /// Ends the Excel process outright: the main window handle is turned into a process id and
        /// that process is killed, with nothing saved. When Hwnd is 0 there is no window to map,
        /// and the method returns without killing anything.
        /// </summary>
        public void KillExcel(Excel.Application excelApp)
        {
            //关闭Excel.  
            if (excelApp.Hwnd == 0) return;
            IntPtr ip = new IntPtr(excelApp.Hwnd);
            int ipid = 0;
            // Only the process id written to ipid is used; the returned thread id is ignored.
            GetWindowThreadProcessId(ip, out ipid);
            System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(ipid);
            p.Kill();
        }


        /// <param name="filePath">excel文件路径</param>
        ///   只取前两行
        public DataTable GetTableTop(string filePath, string sheetName)
        {
            // Reads a sheet through Jet with the default header setting, so the sheet's first row
            // becomes the column names and at most two rows below it are returned.
            OleDbConnection conn = new OleDbConnection();
            OleDbDataAdapter myda = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            string node;
            node = sheetName; //sheet名
            // Jet addresses a worksheet as Name$, so "Sheet1" becomes [Sheet1$]. A name that
            // already contains $ anywhere is used unchanged.
            if (!node.Contains("$"))
            {
                node = node + "$";
            }
            // The Jet 4.0 provider with Excel 8.0 handles the 97-2003 .xls format and is available
            // only to 32-bit processes.
            string strConn = "";
            //用于2003  最简单配置环境 
            strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties=Excel 8.0;";
            conn.ConnectionString = strConn;
            myda.SelectCommand = new OleDbCommand();
            myda.SelectCommand.CommandText = "SELECT top 2 * FROM [" + node + "]";
            myda.SelectCommand.Connection = conn;
            DataTable src2 = new DataTable();
            try
            {
                // Fill opens and closes the connection itself. Any failure, such as a missing file
                // or an unknown sheet, makes the method return null instead of throwing.
                myda.Fill(src2);
            }
            catch
            {
                src2 = null;
            }
            // Fill has usually closed the connection already, so this check normally finds it
            // closed.
            if (conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
            return src2;
        }

        #region  插入一行记录
        /// <param name="sheetName">sheet名</param>
        ///<param name="arrValue">插入数值</param>
        /// <returns>影响行数，失败返回-1</returns>
        public int InsertValue(string filePath, string sheetName, ArrayList arrValue)
        {
            // HDR=NO makes Jet treat the first sheet row as data and name the columns F1, F2 and
            // so on by position, so values are inserted by column position rather than by header
            // text.
            OleDbConnection conn = new OleDbConnection();
            OleDbCommand command = new OleDbCommand();
            string strConn = "";
            strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties='Excel 8.0;HDR=NO';";
            conn.ConnectionString = strConn;
            command.Connection = conn;

            if (conn.State != ConnectionState.Open)
            {
                // The connection is opened before the try block, so a failure to open propagates
                // to the caller instead of producing -1.
                conn.Open();
            }

            string values = string.Empty;
            string fValues = string.Empty;
            {
                if (arrValue != null && arrValue.Count > 0)
                {
                    // All but the last value get a trailing comma; the last one is added after the
                    // loop. For {"a","b","c"} the result is "insert into [Sheet1$] (F1,F2,F3)
                    // values(?,?,?)".
                    for (int i = 0; i < arrValue.Count - 1; i++)
                    {
                        values += "?,";
                        // OleDb binds ? markers by position, so the order of these Add calls, not
                        // the @F names, decides which value goes to which column.
                        command.Parameters.AddWithValue("@F" + (i + 1).ToString(), arrValue[i].ToString());
                        fValues += "F" + (i + 1).ToString();//sheet中 字段 命令现在F开始
                        fValues += ",";
                    }
                    values += "?";
                    command.Parameters.AddWithValue("@F" + (arrValue.Count).ToString(), arrValue[arrValue.Count - 1].ToString());
                    fValues += "F" + (arrValue.Count).ToString();
                }
            }
            string strSql = "insert into [" + sheetName + "$] (" + fValues + ") values(" + values + ")";

            command.CommandText = strSql;

            int Rows = 0;
            try
            {
                // A successful insert reports its affected row count. Any execution error returns
                // -1, and the finally block closes the connection on both paths.
                Rows = command.ExecuteNonQuery();
            }
            catch
            {
                return -1;
            }
            finally
            {
                conn.Close();
            }
            return Rows;
        }

        #endregion

        #region DataTable 导出到Excel文件中
        /// <summary>
        /// DataTable 导出到Excel文件中
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="excelPath"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public String DataTableToExcel(DataTable dt, String excelPath, String sheetName)
        {
            // Inserts every row into [sheetName] exactly as given, without the $ suffix that
            // GetTableTop and DataTableToExcel1 add. With the default header setting, the
            // DataTable's column names have to match the target's header row.
            if (dt == null)
                return "DataTable不能为空";
            Int32 rowNum = dt.Rows.Count;
            Int32 columnNum = dt.Columns.Count;
            // Side effect: when the caller's table has an empty TableName, it is overwritten with
            // sheetName, even though this method builds its SQL from sheetName.
            if (dt.TableName == string.Empty)
            {
                dt.TableName = sheetName;
            }
            // A table with no rows returns before any connection is opened, so the file is left
            // untouched.
            if (rowNum == 0)
                return "没有数据";
            StringBuilder strSql = new StringBuilder();
            String strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelPath + ";Extended Properties=Excel 8.0;";
            // The using block disposes the connection on every return path, including the error
            // strings returned from inside it.
            using (OleDbConnection conn = new OleDbConnection(strConn))
            {
                #region　Insert

                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO [");
                strSql.Append(sheetName + "] ([");

                // With columns Name and Age and sheet Data, these two loops build "INSERT INTO
                // [Data] ([Name],[Age]) values (@Name,@Age)".
                for (int i = 0; i < columnNum; i++)
                {
                    if (i < columnNum - 1)
                        strSql.Append(dt.Columns[i].ColumnName + "],[");
                    else
                        strSql.Append(dt.Columns[i].ColumnName + "]) values (");
                }
                for (int i = 0; i < columnNum; i++)
                {
                    if (i < columnNum - 1)
                        strSql.Append(("@" + dt.Columns[i].ColumnName + ","));
                    else
                        strSql.Append(("@" + dt.Columns[i].ColumnName + ")"));
                }
                cmd.CommandText = strSql.ToString();
                OleDbParameterCollection param = cmd.Parameters;
                for (int i = 0; i < columnNum; i++)
                {
                    // OleDb binds parameters by position, so adding them in column order is what
                    // pairs each value with its column. Every parameter is VarChar.
                    param.Add(new OleDbParameter(("@" + dt.Columns[i].ColumnName), OleDbType.VarChar));
                }
                // One prepared command is reused for every row, and only the parameter values
                // change. Convert.ToString turns DBNull into "".
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < param.Count; i++)
                    {
                        param[i].Value = Convert.ToString(row[i]);
                    }
                    try
                    {
                        // A row that fails to insert stops the export and its error is returned
                        // as text; earlier rows may already be written.
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        return "在Excel中插入数据失败，错误信息：" + ex.Message;
                    }
                }
                #endregion

                // Reached only after every row has been inserted.
                return "数据已成功导入Excel";


            }

        }
        /// <summary>
        /// Exports the grid's visible columns through Excel COM into a new workbook and saves it to
        /// a path chosen by the user. Cancelling the dialog returns false before Excel is started.
        /// The Excel window is made visible and is not quit afterwards, so it stays open for the
        /// user.
        /// </summary>
        public bool toOutExcel(System.Windows.Forms.DataGridView dg, string fileName)
        {
            //初始化文件对话框
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            sfd.FilterIndex = 1;
            sfd.DefaultExt = "xls";
            sfd.FileName = fileName + ".xls";
            if (sfd.ShowDialog() != DialogResult.OK)
                return false;

            try
            {
                //创建EXCEL对象
                Excel.Application app = new Excel.ApplicationClass();
                if (app == null)
                {
                    MessageBox.Show("EXCEL无法启动！", "信息提示",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                app.Visible = true;
                Excel.Workbooks workbooks = app.Workbooks;
                // Passing Missing creates a new workbook from Excel's default template, and its
                // first sheet receives the data.
                Excel._Workbook workbook = workbooks.Add(System.Type.Missing);
                Excel.Sheets sheets = workbook.Worksheets;
                Excel._Worksheet worksheet = (Excel._Worksheet)sheets.get_Item(1);
                Excel.Range range = worksheet.get_Range("A1", System.Type.Missing);
                // The range is grown to one header row plus all grid rows; the width counts only
                // visible columns, matching the exported column count.
                range = range.get_Resize(dg.RowCount + 1, dg.Columns.Cast<DataGridViewColumn>().Count(c => c.Visible));
                range.HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;
                range.Font.Size = 10;
                // The cells are formatted as text before values are written, so a value such as
                // "007" keeps its leading zeros.
                range.NumberFormatLocal = "@";//数字格式 
                //跳过datagridview隐藏的列
                List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
                for (int i = 0; i < dg.ColumnCount; i++)
                {
                    DataGridViewColumn dc = dg.Columns[i];
                    if (dc.Visible == true)
                    {
                        // Only visible columns are exported; the caller's grid keeps its hidden
                        // columns.
                        cols.Add(dc);
                    }
                }
                //取得表头和数据
                Object[,] os = new object[dg.RowCount + 1, cols.Count];
                // Row 0 of the array holds the headers and row i holds grid row i - 1. Three grid
                // rows and two visible columns fill a 4 x 2 block, A1:B4. When the grid lets users
                // add rows, RowCount includes the empty new row, which becomes a blank last line.
                for (int i = 0; i < dg.RowCount + 1; i++)
                {
                    for (int j = 0; j < cols.Count; j++)
                    {
                        if (i == 0)
                        {
                            os[i, j] = cols[j].HeaderText;
                        }
                        else
                        {
                            // cols[j].Index maps the j-th visible column back to its index in the
                            // grid. If column 0 is hidden, cols[0].Index is 1.
                            os[i, j] = dg[cols[j].Index, i - 1].Value;
                        }
                    }
                }

                // The whole block is written in one COM call instead of one call per cell.
                range.Value2 = os;
                range.Columns.AutoFit();
                {
                    object nothing = System.Reflection.Missing.Value;
                    // An existing file is deleted first so that SaveAs writes to a fresh path. If
                    // the file is locked, Delete throws, and the catch shows the message and
                    // returns false.
                    if (System.IO.File.Exists(sfd.FileName))
                    {
                        System.IO.File.Delete(sfd.FileName);
                    }
                    workbook.SaveAs(sfd.FileName, nothing, nothing, nothing, nothing, nothing, Excel.XlSaveAsAccessMode.xlNoChange, nothing, nothing, nothing, nothing, nothing);
                }
                return true;

            }
            catch (Exception ex)
            {
                // Any COM or IO error is shown and false is returned; the Excel instance started
                // above keeps running.
                MessageBox.Show(ex.Message);
                return false;
            }

        }
        #endregion

        /// <summary>
        /// DataTable 导出到Excel文件中  使用工作表名为数据表名
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="excelPath"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public String DataTableToExcel2(DataTable dt, String excelPath, String sheetName)
        {
            // Creates a new table named after dt.TableName, with every column as VarChar, and then
            // inserts all rows into it. sheetName matters only when TableName is empty.
            if (dt == null)
                return "DataTable不能为空";
            Int32 rowNum = dt.Rows.Count;
            Int32 columnNum = dt.Columns.Count;
            if (dt.TableName == string.Empty)
            {
                dt.TableName = sheetName;
            }
            if (rowNum == 0)
                return "没有数据";
            StringBuilder strSql = new StringBuilder();
            String strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelPath + ";Extended Properties=Excel 8.0;";
            #region Create Table
            // For TableName Orders with columns Id and Name this builds "CREATE TABLE [Orders] (
            // [Id] VarChar,[Name] VarChar)".
            strSql.Append("CREATE TABLE [");
            strSql.Append(dt.TableName + "] ( ");
            for (int i = 0; i < columnNum; i++)
            {
                if (i < columnNum - 1)
                    strSql.Append(String.Format("[{0}] VarChar,", dt.Columns[i].ColumnName));
                else
                    strSql.Append(String.Format("[{0}] VarChar)", dt.Columns[i].ColumnName));
            }
            #endregion
            using (OleDbConnection conn = new OleDbConnection(strConn))
            {
                #region Create Table
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                OleDbCommand cmd_create = new OleDbCommand();
                cmd_create.Connection = conn;
                cmd_create.CommandText = strSql.ToString();
                try
                {
                    // If the table already exists or the file cannot take it, the error text is
                    // returned before any row is inserted.
                    cmd_create.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    String errorMessage = "在Excel中创建表失败，错误信息：" + ex.Message;
                    return errorMessage;
                }
                #endregion
                #region　Insert
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO [");
                // Rows are inserted into dt.TableName, the table created above.
                strSql.Append(dt.TableName + "] ([");

                for (int i = 0; i < columnNum; i++)
                {
                    if (i < columnNum - 1)
                        strSql.Append(dt.Columns[i].ColumnName + "],[");
                    else
                        strSql.Append(dt.Columns[i].ColumnName + "]) values (");
                }
                for (int i = 0; i < columnNum; i++)
                {
                    if (i < columnNum - 1)
                        strSql.Append(("@" + dt.Columns[i].ColumnName + ","));
                    else
                        strSql.Append(("@" + dt.Columns[i].ColumnName + ")"));
                }
                // The CREATE command object is reused for the INSERT. It had no parameters, so the
                // collection holds only the ones added below.
                cmd_create.CommandText = strSql.ToString();
                OleDbParameterCollection param = cmd_create.Parameters;
                for (int i = 0; i < columnNum; i++)
                {
                    param.Add(new OleDbParameter(("@" + dt.Columns[i].ColumnName), OleDbType.VarChar));
                }
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < param.Count; i++)
                    {
                        param[i].Value = Convert.ToString(row[i]);
                    }
                    try
                    {
                        cmd_create.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        return "在Excel中插入数据失败，错误信息：" + ex.Message;
                    }
                }
                #endregion

                return "数据已成功导入Excel";


            }

        }


        /// <summary>
        /// 使用的方法
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="excelPath"></param>
        /// <returns></returns>
        public String DataTableToExcel1(DataTable dt, String excelPath, String sheetName)
        {
            // Inserts into an existing worksheet like DataTableToExcel, but targets the sheet
            // itself through the $ suffix and names the parameters by position as @F1 to @Fn, so
            // the markers do not depend on the column names. The column list still uses dt's
            // column names, which have to match the sheet's header row.
            if (dt == null)
                return "DataTable不能为空";
            Int32 rowNum = dt.Rows.Count;
            Int32 columnNum = dt.Columns.Count;
            if (dt.TableName == string.Empty)
            {
                dt.TableName = sheetName;
            }
            // "Sheet1" becomes "Sheet1$" and "Sheet1$" is left as is. Unlike GetTableTop, only a
            // trailing $ counts.
            if (!sheetName.EndsWith("$"))
                sheetName = sheetName + "$";

            if (rowNum == 0)
                return "没有数据";
            StringBuilder strSql = new StringBuilder();
            String strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelPath + ";Extended Properties=Excel 8.0;";
            using (OleDbConnection conn = new OleDbConnection(strConn))
            {
                #region　Insert
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO [");
                strSql.Append(sheetName + "] ([");

                for (int i = 0; i < columnNum; i++)
                {
                    if (i < columnNum - 1)
                        strSql.Append(dt.Columns[i].ColumnName + "],[");
                    else
                        strSql.Append(dt.Columns[i].ColumnName + "]) values (");
                }
                for (int i = 0; i < columnNum; i++)
                {
                    if (i < columnNum - 1)
                        strSql.Append(("@F" + (i + 1).ToString() + ","));
                    else
                        strSql.Append(("@F" + (i + 1).ToString() + ")"));
                }
                cmd.CommandText = strSql.ToString();
                OleDbParameterCollection param = cmd.Parameters;
                // Parameters are bound by position, so @F1 carries column 0 and each following
                // parameter carries the next column.
                for (int i = 0; i < columnNum; i++)
                {
                    param.Add(new OleDbParameter(("@F" + (i + 1).ToString()), OleDbType.VarChar));
                }
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < param.Count; i++)
                    {
                        param[i].Value = Convert.ToString(row[i]);
                    }
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        return "在Excel中插入数据失败，错误信息：" + ex.Message;
                    }
                }
                #endregion

                return "数据已成功导入Excel";


            }
        }
        /// <summary>
        /// datagridview 导出到Excel文件中
        /// </summary>
        /// <param name="dtg"></param>
        /// <param name="sheetName"></param>
        /// <param name="excelPath"></param>
        /// <param name="index"></param>
        /// <param name="b">是否去掉最后一条空行</param>
        /// <returns></returns>
        public String DataGridViewToExcel(DataGridView dtg, String sheetName, String excelPath, Int32[] index, Boolean b)
        {

            // Creates a new sheet whose columns are the header texts of the grid columns listed in
            // index, in that order, and inserts the grid's cell values as strings. With index
            // {0,2} the sheet gets two columns, taken from grid columns 0 and 2.
            if (dtg == null)
                return "没有找到可以导出的数据！";
            Int32 rowNum;
            // When b is true the last grid row is skipped, so 5 rows export as 4. If the grid has
            // no rows, rowNum becomes -1, passes the zero check, no row is inserted, and the
            // success text is still returned after the table is created.
            if (b == true)
                rowNum = dtg.Rows.Count - 1;
            else
                rowNum = dtg.Rows.Count;
            Int32 columnNum = index.Length;
            // Only an empty string falls back to Sheet1; the name is used without a $ suffix
            // because CREATE TABLE names a new table.
            if (sheetName == string.Empty)
            {
                sheetName = "Sheet1";
            }
            if (rowNum == 0)
                return "没有数据";
            StringBuilder strSql = new StringBuilder();
            String strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelPath + ";Extended Properties=Excel 8.0;";
            strSql.Append("Create TABLE [");
            strSql.Append(sheetName + "] ( ");
            for (int i = 0; i < columnNum; i++)
            {
                if (i < columnNum - 1)
                    strSql.Append(String.Format("[{0}] VarChar,", dtg.Columns[index[i]].HeaderText));
                else
                    strSql.Append(String.Format("[{0}] VarChar)", dtg.Columns[index[i]].HeaderText));
            }

            using (OleDbConnection conn = new OleDbConnection(strConn))
            {
                #region Create Table
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;
                cmd.CommandText = strSql.ToString();
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    String errorMessage = "在Excel中创建表失败，错误信息：" + ex.Message;
                    return errorMessage;
                }
                #endregion
                #region　Insert
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO [");
                strSql.Append(sheetName + "] ([");
                for (int i = 0; i < columnNum; i++)
                {
                    if (i < columnNum - 1)
                        strSql.Append(dtg.Columns[index[i]].HeaderText + "],[");
                    else
                        strSql.Append(dtg.Columns[index[i]].HeaderText + "]) values (");
                }
                // Parameter names here start at @F0, unlike DataTableToExcel1, which starts at
                // @F1. Binding is positional, so parameter j carries grid column index[j].
                for (int i = 0; i < columnNum; i++)
                {
                    if (i < columnNum - 1)
                        strSql.Append(("@F" + i.ToString() + ","));
                    else
                        strSql.Append(("@F" + i.ToString() + ")"));
                }
                cmd.CommandText = strSql.ToString();
                OleDbParameterCollection param = cmd.Parameters;
                for (int i = 0; i < columnNum; i++)
                {
                    param.Add(new OleDbParameter(("@F" + i.ToString()), OleDbType.VarChar));
                }
                for (int i = 0; i < rowNum; i++)
                {
                    for (int j = 0; j < param.Count; j++)
                    {
                        param[j].Value = Convert.ToString(dtg.Rows[i].Cells[index[j]].Value);
                    }
                    // Insert failures are not caught here, unlike the DataTable exporters. The
                    // exception propagates to the caller after the using block disposes the
                    // connection, and the rows inserted before it remain in the sheet.
                    cmd.ExecuteNonQuery();
                }
                #endregion
                // Reached only after all rowNum rows have been inserted.
                return "数据已成功导出到Excel";


            }

        }

    }
}
