/*
 * Provides a dialog that writes the visible columns of a DataGridView into a new Excel workbook
 * through Office interop, opens that workbook for editing, and reads the edited sheet back into
 * the grid. ExportDataOnly stops after the export, and ImportDataOnly only reads a chosen file.
 * With neither flag set, the export button gives way to the import button once the export is done.
 * dicColIndex maps sheet columns to grid columns; both Load and the export build it, and the
 * import depends on it. Read-only columns are shaded in the sheet and never written back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Excel = Microsoft.Office.Interop.Excel;

#region References
using PELRADOR.Common.DAL;
#endregion
 
namespace PELRADOR.Common.REP
{
    public class frmExcel : Form
    {
        /// <summary>
        /// These are created anew on each export run; that run closes the workbook and ends the
        /// Excel process before it returns.
        /// </summary>
        private Excel.Application appExcel;
        private Excel.Workbook wBook;
        private Excel.Worksheet wSheet;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Label lblTips;
        private System.Windows.Forms.Button btnQuit;
        #region properties
        /// <summary>
        /// Parallel lists indexed by sheet column minus one: entry 0 is the sequence-number column
        /// (white, width 40), and one entry follows for each visible grid column.
        /// </summary>
        private List<Color> lstBackColor = new List<Color>();
        /// <summary>
        /// 列宽
        /// </summary>
        private List<int> lstWidth = new List<int>();
        /// <summary>
        /// Header texts in sheet order; the count of entries sets how many sheet columns are
        /// formatted and filled.
        /// </summary>
        private List<string> lstHeaderText = new List<string>();
        /// <summary>
        /// 只读的列
        /// </summary>
        public List<string> lstReadonlyCol = new List<string>();
        private string excelVersion = string.Empty;
        /// <summary>
        /// The key is the 1-based sheet column, starting at 2 because column 1 holds the row
        /// number; the value is DataGridViewColumn.Index. Example: if only grid columns 0 and 3 are
        /// visible, the map is {2→0, 3→3}.
        /// </summary>
        private Dictionary<int,int> dicColIndex = new Dictionary<int,int>(); 
        #endregion
        public string filePath = string.Empty;
        public string sheetName = "Sheet1";
        //是否允许新增记录
        private bool allowAddData = true;

        public bool AllowAddData
        {
            get { return allowAddData; }
            set { allowAddData = value; }
        }
        /// <summary>
        /// Set only by the constructors that take a grid; Load, the export and the import all read
        /// its columns.
        /// </summary>
        DataGridView dgv = null;

        /// <summary>
        /// 仅导出Excel数据，不包括通过Excel将数据导入DataTable的错做
        /// </summary>
        private bool exportDataOnly =false;
        /// <summary>
        /// 是否仅导出Excel数据，不包括通过Excel将数据导入DataTable的错做
        /// </summary>
        public bool ExportDataOnly
        {
            get { return exportDataOnly; }
            set { exportDataOnly = value; }
        }

        /// <summary>
        /// 是否仅仅是从Excel表格中导入数据 到DataTable中
        /// </summary>
        private bool importDataOnly = false;       
        /// <summary>
        /// 是否仅仅是从Excel表格中导入数据 到DataTable中
        /// </summary>
        public bool ImportDataOnly
        {
            get { return importDataOnly; }
            set { importDataOnly = value; }
        }


        /// <summary>
        /// 数据是否已经导出过了
        /// </summary>
        private bool dataExported = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Win32 call used after the export: for Excel's window handle it writes the owning process
        /// id to ID, and that id is used to kill the process.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);


        public frmExcel()
        {
            InitializeComponent();
        }

 
        public frmExcel(DataGridView dgv, string sheetName)
        {
            InitializeComponent();
            this.dgv = dgv;
            this.sheetName = sheetName;
        }
        public frmExcel(DataGridView dgv, string sheetName, List<string> lstReadonlyCol)
        {
            InitializeComponent();
            this.lstReadonlyCol = lstReadonlyCol;
            this.dgv = dgv;
            this.sheetName = sheetName;
        }

        /// <summary>
        /// 选择导出Excel文件的路径
        /// </summary>
        private void SelectFilePath()
        {
            // Import needs an existing file, so an open dialog with CheckFileExists is used;
            // otherwise a save dialog picks the target. A cancel in either branch clears filePath
            // and disables btnOK, and setting txtFilePath.Text afterwards fires TextChanged, which
            // resets dataExported.
            if (importDataOnly)
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Title = "选择文件";
                    dialog.CheckFileExists = true;
                    dialog.Filter = "Excel 97-03工作簿(*.xls)|*.xls|Excel 2007 工作簿(*.xlsx)|*.xlsx";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        filePath = dialog.FileName;
                        btnOK.Enabled = true;
                    }
                    else
                    {
                        filePath = string.Empty;
                        btnOK.Enabled = false;
                    }
                }
            }
            else
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Title = "文件保存为";
                    dialog.CheckPathExists = true;
                    dialog.DefaultExt = ".xls";
                    dialog.AddExtension = true;
                    dialog.Filter = "Excel 97-03工作簿(*.xls)|*.xls|Excel 2007 工作簿(*.xlsx)|*.xlsx";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        filePath = dialog.FileName;
                        btnOK.Enabled = true;
                    }
                    else
                    {
                        filePath = string.Empty;
                        btnOK.Enabled = false;
                    }
                }
            }

            txtFilePath.Text = filePath;
        }
        private void webExcel_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }
        /// <summary>
        /// 导出DataGridView的数据到Excel中
        /// </summary>
        /// <param name="dgv">要导出的DataGridView控件</param>
        /// <param name="sheetName">Excel工作表名称</param>
        private void DataGridViewToExcel(DataGridView dgv,string sheetName)
        {
            // The header list and column map are rebuilt below from the same grid columns, so a
            // later import uses the mapping from this export.
            lstHeaderText = new List<string>();
            dicColIndex = new Dictionary<int, int>();
            //启动Excel应用程序
            appExcel = new Excel.ApplicationClass();
            excelVersion = appExcel.Version;

            try
            {
                this.UseWaitCursor = true;

                //如果文件不存在，则新建文件，否则保存 17-05-08 add 以防测试人员直接点击报错
                if (!System.IO.File.Exists(filePath))
                {
                    // Creates an empty file when none exists at the path; SaveAs later writes the
                    // workbook over it, because alerts are turned off.
                    System.IO.FileStream fs = System.IO.File.Open(filePath, System.IO.FileMode.OpenOrCreate);
                    fs.Close();
                }
                //不显示Excel窗口
                appExcel.Visible = false;
                //添加工作簿
                wBook = appExcel.Workbooks.Add(true);
                //添加工作表
                wSheet = wBook.Worksheets[1] as Excel.Worksheet;
                wSheet.Name = sheetName;//
                
                #region 初始化相关的集合名称等

                lstHeaderText.Add("序号");
                lstBackColor.Add(Color.White);//序号列，别为白色
                lstWidth.Add(40);
                //开始列号为2，因为第一列为行号
                int colIndex = 2;
                foreach (DataGridViewColumn col in dgv.Columns)
                {
                    //只有可见的列需要导出
                    if (col.Visible)
                    {
                        // lstReadonlyCol is compared against the upper-cased column name, so its
                        // entries must be upper case to match.
                        if (lstReadonlyCol.Contains(col.Name.ToUpper()))
                        {
                            lstBackColor.Add(Color.Yellow);
                        }
                        else
                        {
                            lstBackColor.Add(Color.White);
                        }
                        lstHeaderText.Add(col.HeaderText);
                        //17-09-15 add适应单元格宽度，避免当设备名称过长时，影响Excel排版问题
                        lstWidth.Add(col.Width);
                        // Only visible columns get a key, so hidden columns leave no gap in the
                        // sheet: keys run 2, 3, 4… whatever grid indexes they point to.
                        dicColIndex.Add(colIndex++, col.Index);
                    }
                }
                #endregion

                #region 单元格的样式，包括字体，字号，对齐方式，边框、背景色等

                for (int i = 0; i < lstHeaderText.Count; i++)
                {
                    Excel.Range headerRange = wSheet.Cells[1, i + 1] as Excel.Range;
                    headerRange.Font.Name = "宋体";//11-21 17-08-20
                    headerRange.Font.Size = 10;
                    headerRange.Value2 = lstHeaderText[i];
                    headerRange.Font.Bold = true;
                    //20170907新增
                    headerRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    headerRange.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    headerRange.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    headerRange.Borders.Weight = Excel.XlBorderWeight.xlThin;
                    // Integer division of the grid's pixel width: a 100-pixel column gives 12, and
                    // the 40 set for the sequence column gives 5.
                    headerRange.ColumnWidth = lstWidth[i]/8;//换算关系！！！
                }
                int rowCount = dgv.Rows.Count;
                Color rowBackColor = new Color();
                for (int i = 0; i < rowCount; i++)
                {
                    // A row whose DefaultCellStyle has a back colour gets that colour across all
                    // exported columns of sheet row i+2, because row 1 is the header.
                    rowBackColor = dgv.Rows[i].DefaultCellStyle.BackColor;
                    if (!rowBackColor.IsEmpty)
                    {
                        Excel.Range rowRange = wSheet.get_Range(wSheet.Cells[i + 2, 1], wSheet.Cells[i + 2, lstHeaderText.Count]);
                        rowRange.Interior.Color = ColorTranslator.ToOle(rowBackColor);
                    }
                }

                //只读列的背景设置为黄色
                for (int i = 0; i < lstHeaderText.Count; i++)
                {
                    //防止删除此行后 导致全为黑色
                    Excel.Range bgRange = wSheet.get_Range(wSheet.Cells[2, i + 1], wSheet.Cells[rowCount + 1, i + 1]);
                    bgRange.Font.Name = "宋体";//11-21
                    bgRange.Font.Size = 10;
                    bgRange.Font.Bold = false;
                    //20170907新增
                    bgRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    bgRange.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    bgRange.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    bgRange.Borders.Weight = Excel.XlBorderWeight.xlThin;
                    //20170907文本格式 如123456789012，不然后面会出现  (E+15)科学计数法的错误
                    bgRange.NumberFormatLocal = "@";
                    // Read-only columns get a fixed interior colour index over all data rows,
                    // which replaces any row colour the previous loop set on those cells.
                    if (lstBackColor[i] == Color.Yellow)
                        bgRange.Interior.ColorIndex = 6;
                }
                #endregion

                #region 获取数据导出表的行列数据
                //17-06-27二维数组 列要多一列
                object[,] rowsAndColumns = new object[dgv.Rows.Count, dicColIndex.Keys.Count+1];
                //循环取出dgv中的行，列数据存入二维数组，多一维存储行序号
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    // Array column 0 holds the 1-based sequence number, and each mapped grid value
                    // goes to array column key-1, so sheet column 2 lands in array column 1. For 3
                    // rows and 2 visible columns the array is 3×3, written in one assignment to
                    // rows 2–4.
                    rowsAndColumns[row.Index, 0] = row.Index + 1; //添加序号
                    foreach (int index in dicColIndex.Keys)//不从0开始
                    {
                        rowsAndColumns[row.Index, index - 1] = row.Cells[dicColIndex[index]].Value;
                    }
                }
                //取得行列的Range范围
                Excel.Range range = wSheet.get_Range(wSheet.Cells[2, 1], wSheet.Cells[rowCount + 1, lstHeaderText.Count]);

                //将二维数组转换为Excel文件
                range.Value2 = rowsAndColumns;
                #endregion

                //关闭Excel警告
                appExcel.DisplayAlerts = false;
                // With both alerts off, SaveAs replaces the placeholder file created earlier
                // without asking.
                appExcel.AlertBeforeOverwriting = false;
                //将Excel文件另存为文件                
                wBook.SaveAs(this.filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                

                wBook.Close(true, null, null);//close 不是必须的 但在任务管理器里就会出现一个EXCEL进程，dispose 不了

                ShowMgr.SInfor("导出数据完成。");

                //以下代码用以关闭评EXCEL进程，但会杀死该进程打开的所有文件，影响其他EXCEL文件进程
                if (appExcel.Hwnd != 0)
                {
                    IntPtr t = new IntPtr(appExcel.Hwnd);
                    int k = 0;
                    // k receives the process id; the call's return value, a thread id, is not
                    // used.
                    GetWindowThreadProcessId(t, out k);
                    System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(k);
                    p.Kill();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including creating the placeholder or saving, is only reported
                // here; btnOK_Click still switches the buttons and tries to open the file.
                ShowMgr.ShowExMessage("导出数据失败！", ex.ToString());
            }

            finally
            {
                this.UseWaitCursor = false;
                GC.Collect();
            }
        }
        /// <summary>
        /// Excel导入到DataGridView控件中
        /// </summary>
        /// <param name="filePath">Excel文件的路径</param>
        /// <param name="sheetName">导出为DataGridView数据源的Excel表名</param>
        /// <param name="dgv">目标DataGridView控件</param>
        /// <returns>操作是否成功，如果出现异常，均返回false</returns>
        public bool ExcelToDataGridView(string filePath,string sheetName, DataGridView dgv)
        {
            //将Excel文件读入到DataTable中
            OledbExcel odExcel = new OledbExcel();
            // A null table ends the import with false, and this method shows no message.
            DataTable dtExcel = odExcel.GetTable(filePath,sheetName);

            if (dtExcel == null)
            {
                return false;
            }

            //用一个datatable承接dgv的数据
            DataTable dtGrid = null;
            // The grid may be bound to a DataTable directly or through a BindingSource; either way
            // dtGrid is the table that new rows are added to.
            if (dgv.DataSource is BindingSource)
                dtGrid = (dgv.DataSource as BindingSource).DataSource as DataTable;
            else
                dtGrid = (DataTable)dgv.DataSource;
            // Three cases by row count: equal counts update grid cells in place, more sheet rows
            // update the existing table rows and append the rest, and fewer sheet rows match
            // neither branch, so nothing changes before the success message.
            if (dtExcel.Rows.Count == dgv.Rows.Count)//行数一样，则修改原有数据
            {
                for (int i = 0; i < dtExcel.Rows.Count; i++)
                {
                    DataRow curExcelRow = dtExcel.Rows[i];
                    #region sheetName == 热控设备清册  需重新取得编码
                    DataGridViewRow gridRow = dgv.Rows[i];
                    // For this one sheet name, FCode is refreshed from sheet table column 1, the
                    // first exported data column, before and regardless of the read-only check
                    // below.
                    if (sheetName == "热控设备清册")
                    {
                        gridRow.Cells["FCode"].Value = curExcelRow[1];
                    } 
                    #endregion

                    // Sheet value key-1 is compared with the cell as strings, and only differing
                    // values are written; an empty string becomes DBNull. Example: cell value 5
                    // and sheet text "5" compare equal and are left alone.
                    foreach (int index in dicColIndex.Keys)
                    {
                        //只读的列不允许重新赋值
                        if (lstReadonlyCol.Contains(dgv.Columns[dicColIndex[index]].Name.ToUpper())) 
                            continue;
                        //原来行的值有所不同
                        if (Convert.ToString(gridRow.Cells[dicColIndex[index]].Value) != Convert.ToString(curExcelRow[index - 1]))
                        {
                            //空字符串，则赋值为空
                            if (Convert.ToString(curExcelRow[index - 1]) == "")
                            {
                                gridRow.Cells[dicColIndex[index]].Value = DBNull.Value;
                            }
                            else
                            {
                                gridRow.Cells[dicColIndex[index]].Value = curExcelRow[index - 1];
                            }                            
                        }
                    }
                }
            }
            else if (dtExcel.Rows.Count > dgv.Rows.Count)//excel运行行数多，需要给dgv新增行
            {
                // When adding rows is not allowed, even the existing rows are left unchanged, and
                // false is returned.
                if (allowAddData)
                {
                    int rowCount = dgv.Rows.Count;
                    for (int i = 0; i < rowCount; i++)//更新已有行
                    {
                        DataRow curExcelRow = dtExcel.Rows[i];
                        // Here existing rows are updated through dtGrid by each column's
                        // DataPropertyName, matching table row i to sheet row i by position rather
                        // than through grid cells.
                        DataRow gridRow = dtGrid.Rows[i];
                        foreach (int index in dicColIndex.Keys)
                        {
                            //只读的列不允许重新赋值
                            if (lstReadonlyCol.Contains(dgv.Columns[dicColIndex[index]].Name.ToUpper())) 
                                continue;
                            //原来行的值有所不同
                            if (Convert.ToString(gridRow[dgv.Columns[dicColIndex[index]].DataPropertyName]) != Convert.ToString(curExcelRow[index - 1]))
                            {
                                //空字符串，则赋值为空
                                if (Convert.ToString(curExcelRow[index - 1]) == "")
                                {
                                    gridRow[dgv.Columns[dicColIndex[index]].DataPropertyName] = DBNull.Value;
                                }
                                else
                                {
                                    gridRow[dgv.Columns[dicColIndex[index]].DataPropertyName] = curExcelRow[index - 1];
                                }                                
                            }
                        }
                    }
                    //更新新增行
                    for (int j = rowCount; j < dtExcel.Rows.Count; j++)
                    {
                        // New rows start from NewRow, so the read-only columns skipped below keep
                        // the table's default values.
                        DataRow newGridRow = dtGrid.NewRow();
                        DataRow curExcelRow = dtExcel.Rows[j];
                        foreach (int index in dicColIndex.Keys)
                        {
                            //只读的列不允许重新赋值
                            if (lstReadonlyCol.Contains(dgv.Columns[dicColIndex[index]].Name.ToUpper())) 
                                continue;
                            //比如字符串与bool类型之间转换，是一样的结果，但字符串不相等。
                            //解决Excel带过来的 “真”、“假”
                            string value = Convert.ToString(curExcelRow[index - 1]);
                            if (value == "真")
                            {
                                newGridRow[dgv.Columns[dicColIndex[index]].DataPropertyName] = true;
                            }
                            else if (value == "假")
                            {
                                newGridRow[dgv.Columns[dicColIndex[index]].DataPropertyName] = false;
                            }
                            //空字符串，则赋值为空
                            else if (value == "")
                            {
                                newGridRow[dgv.Columns[dicColIndex[index]].DataPropertyName] = DBNull.Value;
                            }
                            else
                            {
                                newGridRow[dgv.Columns[dicColIndex[index]].DataPropertyName] = curExcelRow[index - 1];
                            }
                        }
                        dtGrid.Rows.Add(newGridRow);
                    }
                }
                else
                {

                    ShowMgr.SException("该功能不允许新增记录！");
                    return false;
                }

            }

            
            
            ShowMgr.SInfor("导入数据完成。");
            return true;
        }

        private void frmExcel_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        //导出Excel
        private void btnOK_Click(object sender, EventArgs e)
        {
            // filePath stays empty until a dialog is confirmed, and a cancel empties it again.
            if (filePath == string.Empty)
            {
                ShowMgr.SInfor("请先选择文件保存路径！");

                return;
            }
            // The export handles its own errors, so the button changes and the file opening below
            // run whether or not it succeeded.
            DataGridViewToExcel(dgv, sheetName);

            // Export-only mode disables both buttons after one export; otherwise the form switches
            // to import and locks the path, so the file just written is the one read back.
            if (exportDataOnly == true)
            {
                btnSelectPath.Enabled = false;
                btnOK.Enabled = false;
            }
            else
            {
                dataExported = true;
                btnOK.Visible = false;
                btnImport.Visible = true;
                btnSelectPath.Enabled = false;
            }
            OpenExcelFile();
        }

        private void OpenExcelFile()
        {
            // .xls and .xlsx paths, the two formats the save dialog offers, are opened.
            if (filePath == string.Empty || !(filePath.EndsWith(".xls") || filePath.EndsWith(".xlsx")))
            {
                ShowMgr.SException("您要打开的文件不是Excel文件，无法继续！");
                return;
            }
            Process process = new Process();//通过这个可以启动或终止一个进程
            try
            {
                // Starting a document path hands it to the program the shell associates with its
                // extension.
                process.StartInfo = new ProcessStartInfo(filePath);//开始该进程提供一个参数指定进程名称引用
                process.Start();
            }
            catch (Exception ex)
            {
                ShowMgr.ShowExMessage("打开文件时出现未知错误！", ex.ToString());
            }
        }

        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            SelectFilePath();
        }

        private void txtFilePath_TextChanged(object sender, EventArgs e)
        {
            // A new path means the earlier export no longer applies, so the import is blocked
            // until a fresh export.
            dataExported = false;
        }

        private void frmExcel_Load(object sender, EventArgs e)
        {
            btnOK.Visible = true;
            btnImport.Visible = false;
            btnSelectPath.Enabled = true;


            #region 初始化
            // Both mode flags are read here, so callers must set them before showing the form.
            if (exportDataOnly == true)
                this.Text = "导出数据";
            if (importDataOnly == true)
            {
                lblTips.Text = "文件位置";
                this.Text = "导入数据";
                btnOK.Visible = false;
                btnImport.Visible = true;
            }

            // The path dialog opens as soon as the form loads.
            SelectFilePath();
            // The lists and column map are filled here as well, so the import has a column map in
            // import-only mode, where no export runs first.
            lstHeaderText.Add("序号");
            lstBackColor.Add(Color.White);
            lstWidth.Add(40);
            int colIndex = 2;
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if (col.Visible)
                {
                    if (lstReadonlyCol.Contains(col.Name.ToUpper()))
                    {
                        lstBackColor.Add(Color.Yellow);
                    }
                    else
                    {
                        lstBackColor.Add(Color.White);
                    }
                    lstHeaderText.Add(col.HeaderText);
                    lstWidth.Add(col.Width);    
                    dicColIndex.Add(colIndex++, col.Index);
                }
            }
            #endregion
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            //目前是导出，马上要导入，所以这两个参数必须有，否则等导出再来导入
            if (!dataExported && !importDataOnly || !System.IO.File.Exists(filePath))
            {
                ShowMgr.SException("文件：" + filePath + "不存在，请检查！");
                return;
            }
            if (ExcelToDataGridView(filePath, sheetName, dgv))
            {
                // DialogResult.OK is set only after a successful import, so a caller can tell an
                // import from a quit.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }

        }
        private void btnQuit_Click(object sender, EventArgs e)
        {
            // Quit disposes the form without setting a DialogResult.
            Dispose();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// btnOK and btnImport share one location; Load and the click handlers show only one of
        /// them at a time.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.lblTips = new System.Windows.Forms.Label();
            this.btnQuit = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(179, 114);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(128, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "导出并打开Excel文件";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(179, 114);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(131, 23);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "导入Excel数据并关闭";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSelectPath);
            this.groupBox1.Controls.Add(this.txtFilePath);
            this.groupBox1.Controls.Add(this.lblTips);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 88);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.Location = new System.Drawing.Point(347, 47);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(32, 23);
            this.btnSelectPath.TabIndex = 6;
            this.btnSelectPath.Text = "...";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtFilePath.Location = new System.Drawing.Point(16, 48);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Size = new System.Drawing.Size(328, 21);
            this.txtFilePath.TabIndex = 5;
            this.txtFilePath.TextChanged += new System.EventHandler(this.txtFilePath_TextChanged);
            // 
            // lblTips
            // 
            this.lblTips.AutoSize = true;
            this.lblTips.Location = new System.Drawing.Point(16, 24);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new System.Drawing.Size(167, 12);
            this.lblTips.TabIndex = 4;
            this.lblTips.Text = "Excel文件将保存至如下目录：";
            // 
            // btnQuit
            // 
            this.btnQuit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuit.Location = new System.Drawing.Point(325, 114);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(75, 23);
            this.btnQuit.TabIndex = 5;
            this.btnQuit.Text = "退出";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // frmExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 144);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmExcel";
            this.Text = "Excel中编辑";
            this.Load += new System.EventHandler(this.frmExcel_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExcel_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
