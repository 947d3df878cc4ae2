/*
 * Helpers for WinForms DataGridView grids: building columns from XML column definitions or a grid
 * configuration, rebinding data while keeping the current row, and drawing row numbers. They also
 * write visible columns to an .xls sheet through Jet OLE DB, read sheets back in, and build a
 * query-condition grid whose cells are joined into filter text. The column builders set each
 * column's Name and DataPropertyName to the same field name. The import methods rely on that when
 * they write sheet values into the bound table by column name. The only shared state is the static
 * cache of header definitions, and BindDgFind must build the condition grid before SetComBoxValue
 * and SetTxtFind use its cells by fixed column positions.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using System.Text;
using System.Drawing;
using PELRADOR.Common.DAL;
using PELRADOR.Common.DAL.Xml;
using PELRADOR.Common.DAL.Xml.Model;
using PELRADOR.Common.REP;

namespace PELRADOR.Common.UC.ExDataGridView
{
    /// <summary>
    /// Holds no state apart from htHeaderTable; every member is static except SetDoubleBuffered,
    /// which needs an instance.
    /// </summary>
    public class ExDataGridView
    {
        /// <summary>
        /// Cache from header class name to its column-style array, filled on first request; later
        /// grids with the same class get the same array object, and edits to the XML file are not
        /// read again while the process runs.
        /// </summary>
        static Hashtable htHeaderTable = new Hashtable();
       /// <summary>
       /// 根据列头样式绑定列头
       /// </summary>
       /// <param name="dgv"></param>
       /// <param name="cols"></param>
        public static void BindDgvHeader(DataGridView dgv, DgvBase.DgvColumnStyle[] cols)
        {
            // Rebuilds the grid's columns from scratch: old columns and any data source are
            // dropped first, then ColumnCount creates one text-box column per style in array
            // order. Name and DataPropertyName both take the style's DataField, so a later
            // DataSource binds each column to the field of that name.
            if (dgv.ColumnCount > 0)
            {
                dgv.Columns.Clear();
            }
            if (dgv.DataSource != null)
            {
                dgv.DataSource = null;
            }
            dgv.ColumnCount = cols.Length;
            for(int i=0;i<cols.Length;i++)
            {
                dgv.Columns[i].HeaderText = cols[i].Text;
                dgv.Columns[i].Name=dgv.Columns[i].DataPropertyName = cols[i].DataField;
                dgv.Columns[i].Width = cols[i].Width;
                dgv.Columns[i].SortMode = cols[i].AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                dgv.Columns[i].Visible = cols[i].Visible;
                dgv.Columns[i].ReadOnly = cols[i].ReadOnly;
            }
            // With AutoGenerateColumns on, binding would add extra columns for every source field
            // not already matched, on top of the configured ones.
            if (dgv.AutoGenerateColumns)
            {
                dgv.AutoGenerateColumns = false;
            }
        }
        /// <summary>
        /// 根据列头样式类型绑定列头
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="headerClass">列头类型</param>
        public static void BindDgvHeader(DataGridView dgv, string headerClass)
        {
            DgvBase.DgvColumnStyle[] cols;
            // The first request for a class reads the XML and stores the result; a class whose
            // definition has no Column nodes caches an empty array and yields a grid with no
            // columns.
            if (htHeaderTable.ContainsKey(headerClass))
                cols = (DgvBase.DgvColumnStyle[])htHeaderTable[headerClass];
            else
            {
                cols = GetDgvColumnStyle(headerClass);
                htHeaderTable.Add(headerClass, cols);
            }
            BindDgvHeader(dgv, cols);
        }
        /// <summary>
        /// 获取列头样式
        /// </summary>
        /// <param name="headerClass"></param>
        /// <returns></returns>
        private static DgvBase.DgvColumnStyle[] GetDgvColumnStyle(string headerClass)
        {
            // Each Column node under /Tables/{headerClass} in Config\DgvHeader.xml comes back as a
            // Hashtable of its values, in document order, which becomes the column order.
            List<Hashtable> lstHt = XmlMgr.GetTable(LoginInfo.SetupPath + @"\Config\DgvHeader.xml",string.Format("/Tables/{0}/Column", headerClass));
            DgvBase.DgvColumnStyle[] cols = new DgvBase.DgvColumnStyle[lstHt.Count];
            for (int i = 0; i < lstHt.Count; i++)
            {
                Hashtable ht = lstHt[i];
                // A missing key gives null from the Hashtable, which Convert turns into an empty
                // string, 0 or false, so an entry without Visible ends up hidden; a non-numeric
                // Width or a Boolean text other than True/False throws FormatException.
                cols[i] = new DgvBase.DgvColumnStyle(Convert.ToString(ht["HeaderText"]), Convert.ToString(ht["DataField"])
                    , Convert.ToInt32(ht["Width"]), Convert.ToBoolean(ht["Visible"]), Convert.ToBoolean(ht["AllowSort"])
                    , Convert.ToBoolean(ht["ReadOnly"]), Convert.ToString(ht["ColumnType"]));
            }
            return cols;
        }
       /// <summary>
       /// 绑定数据源
       /// </summary>
       /// <param name="dgv"></param>
       /// <param name="dataSoure"></param>
        public static void BindDgv(DataGridView dgv, object dataSoure)
        {
            // Remembers the current cell before rebinding so the selection can be put back on the
            // same row index afterwards. Example: current cell at row 5, column 2 of 10 rows; the
            // new source gives 8 rows, so 5 < 8 and 10 > 7 and row 5 is reselected; if it gives 12
            // rows, 10 > 11 fails and the last row, 11, is selected instead.
            int rowIdx = 0;
            int colInx = 1;
            int rowCount = dgv.Rows.Count;
            if (dgv.CurrentCell != null)
            {
                rowIdx = dgv.CurrentCell.RowIndex;
                colInx = dgv.CurrentCell.ColumnIndex;
            }
            dgv.DataSource = dataSoure;
            int newRowCount = dgv.Rows.Count;
            // Row 0, and a row index the new source no longer reaches, are left to the grid's own
            // default selection; colInx keeps its initial 1 only when there was no current cell,
            // and then rowIdx is 0 so it is not used.
            if (rowIdx > 0 && newRowCount > rowIdx)
            {
                dgv.ClearSelection();
                if (rowCount > newRowCount - 1)
                {
                    dgv.Rows[rowIdx].Selected = true;
                    dgv.CurrentCell = dgv.Rows[rowIdx].Cells[colInx];
                }
                else
                {
                    dgv.Rows[newRowCount - 1].Selected = true;
                    dgv.CurrentCell = dgv.Rows[newRowCount - 1].Cells[colInx];
                }
            }
        }
        /// <summary>
        /// Meant to be called from the grid's RowPostPaint handler; it writes the 1-based row
        /// number right-aligned and vertically centred in the row header, in a box 4 pixels
        /// narrower than the header so the text keeps a margin from the edge.
        /// </summary>
        public static void RowPostPaint(DataGridView dgv, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgv.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgv.RowHeadersDefaultCellStyle.Font, rectangle, dgv.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
        /// <summary>
        /// 消除DGV闪烁
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="setting">true-消闪</param>
        public void SetDoubleBuffered(DataGridView dgv, bool setting)
        {
            // DoubleBuffered is protected on Control, so it is reached by reflection with
            // NonPublic; GetType gives the runtime type, so subclasses of DataGridView are handled
            // too.
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
        /// <summary>
        /// 导出到Execl
        /// </summary>
        /// <param name="dgv">DataGridView</param>
        /// <param name="fileName">保存的execl文件名</param>
        public static bool DgvToExcel(DataGridView dgv, string fileName)
        {            
            // Returns false without any dialog when the grid is null, the name is empty or there
            // are no columns; the name becomes both the suggested file name, with the current date
            // appended as yyyyMMdd, and the sheet name in the SQL.
            if (!(dgv != null && fileName.Length != 0 && dgv.Columns.Count >= 1))
                return false;
            SaveFileDialog kk = new SaveFileDialog();
            kk.Filter = "Execl files (*.xls)|*.xls";
            kk.FilterIndex = 0;
            kk.RestoreDirectory = true;
            kk.Title = "导出Excel" + fileName;
            kk.FileName = fileName + DateTime.Now.ToString("yyyyMMdd");
            kk.CreatePrompt = false;
            if (kk.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            string name = kk.FileName;
            // An existing file is deleted so the CREATE TABLE starts from a new workbook; a delete
            // failure, such as the file being open elsewhere, is shown and ends the export with
            // false.
            if (System.IO.File.Exists(name))
            {
                try
                {
                    System.IO.File.Delete(name);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("错误：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            StringBuilder kkCreate = new StringBuilder();
            StringBuilder kkInsert = new StringBuilder();
            StringBuilder kkFild = new StringBuilder();
            // Only visible columns are exported, each as a VarChar column named by its header
            // text, in column collection order rather than display order. Example: visible headers
            // Code and Status give CREATE TABLE [name]([Code] VarChar,[Status] VarChar).
            kkCreate.Append("CREATE TABLE [" + fileName + "](");
            kkInsert.Append("INSERT INTO [" + fileName + "] VALUES(");
            foreach (DataGridViewColumn dr in dgv.Columns)
            {
                if (!dr.Visible)
                    continue;
                kkCreate.Append(string.Format("[{0}] VarChar,", dr.HeaderText));
                kkInsert.Append(string.Format("[{0}],", dr.HeaderText));
            }
            string str1 = kkCreate.ToString();
            // Drops the trailing comma left by the loop and closes the column list.
            str1 = str1.Remove(str1.LastIndexOf(",")) + ")";
            try
            {
                using (OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Excel 8.0;Data Source=" + name))
                {
                    con.Open();

                    OleDbCommand cmd = new OleDbCommand();
                    cmd.Connection = con;
                    cmd.CommandText = str1;//建表
                    cmd.ExecuteNonQuery();
                    str1 = kkInsert.ToString();
                    // OleDb binds command parameters by position, so the parameters added below,
                    // one per visible column in the same loop order as the VALUES list, line up
                    // with it.
                    str1 = str1.Remove(str1.LastIndexOf(",")) + ")";
                    cmd.CommandText = str1;//插入语句
                    OleDbParameterCollection odpc = cmd.Parameters;
                    // Parameters are created only while filling the first row; every later row
                    // reuses them and only overwrites their values, and each row is written with
                    // its own ExecuteNonQuery.
                    bool first = true;
                    foreach (DataGridViewRow datarow in dgv.Rows)
                    {
                        int pc = 0;
                        for (int i = 0; i < dgv.Columns.Count; i++)
                        {
                            if (!dgv.Columns[i].Visible)
                                continue;
                            if (first)
                            {
                                odpc.Add(new OleDbParameter("@" + dgv.Columns[i].HeaderText, System.Data.OleDb.OleDbType.VarChar));//加入表头所有列的参数
                            }
                            // pc counts visible columns only, so it stays aligned with the
                            // parameters even when hidden columns are skipped. An empty cell is
                            // written as DBNull, as a parameter without a value fails the insert.
                            odpc[pc++].Value = datarow.Cells[i].Value ?? DBNull.Value;//为表头列设置参数
                        }
                        if (first) first = false;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception err)
            {
                // Any failure while opening the file, creating the sheet or inserting is shown and
                // returns false; rows inserted before the failure stay in the file.
                MessageBox.Show("错误：" + err.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
       /// <summary>
       /// 从Excel获取
       /// </summary>
       /// <returns></returns>
        public static DataTable GetTableFromExcel()
        {
            // Lets the user pick an .xls file and reads one sheet into a DataTable; cancelling
            // returns null.
            OpenFileDialog kk = new OpenFileDialog();
            kk.Filter = "Execl files (*.xls)|*.xls";
            kk.FilterIndex = 0;
            kk.RestoreDirectory = true;
            kk.Title = "Excel导入";
            if (kk.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            string filepath = kk.FileName;

            try
            {
                // HDR=Yes takes the first sheet row as column names, and IMEX=1 reads columns with
                // mixed content as text.
                using (OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties='Excel 8.0;HDR=Yes;IMEX=1';Data Source=" + filepath))
                {
                    DataTable dtResult = new DataTable();
                    conn.Open();
                    // The schema table's third column is TABLE_NAME, and its first row decides
                    // which sheet is read; a workbook with no tables makes Rows[0] throw, which is
                    // reported and returns null.
                    dtResult = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    string tableName = dtResult.Rows[0][2].ToString().Trim();
                    dtResult.TableName = tableName;
                    OleDbDataAdapter odda = new OleDbDataAdapter();
                    odda.SelectCommand = new OleDbCommand();
                    // A worksheet is queried by its name ending in $, so the suffix is added when
                    // the schema returned a name without it.
                    string table = (tableName.EndsWith("$") ? tableName : tableName + "$");
                    odda.SelectCommand.CommandText = "SELECT * FROM [" + table + "]";
                    odda.SelectCommand.Connection = conn;
                    // dtResult still holds the schema rows and columns, so both are cleared before
                    // Fill builds the sheet's own columns into the same table.
                    dtResult.Clear();
                    dtResult.Columns.Clear();
                    odda.Fill(dtResult);
                    return dtResult;
                }
            }
            catch (Exception e)
            {
                ShowMgr.SException("Excel导入失败！\n\n" + e.Message);
                return null;
            }
        }
        /// <summary>
        /// 将Excel的数据导入到DataGridView
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public static bool ExcelToDgv(DataGridView dgv)
        {
            // Appends every row of a chosen sheet to the table behind the grid, matching sheet
            // columns to grid columns by header text; returns false on cancel, on a grid without
            // columns, or on any error.
            DataTable dt = GetTableFromExcel();
            if (!(dgv != null && dgv.Columns.Count >= 1&&dt!=null))
                return false;
            try
            {
                // Two grid columns with the same header text make Add throw, which ends the import
                // with false before any row is added.
                Dictionary<string, DataGridViewColumn> dicDgvCols = new Dictionary<string, DataGridViewColumn>();
                Dictionary<DataGridViewComboBoxColumn, DataTable> dicCombox = new Dictionary<DataGridViewComboBoxColumn, DataTable>();
                foreach (DataGridViewColumn col in dgv.Columns)
                {
                    dicDgvCols.Add(col.HeaderText, col);
                }
                // The grid must be bound to a DataTable or a DataView; new rows go to the
                // underlying table, so they show up there as added rows.
                DataTable dtDgvSource = (dgv.DataSource as DataTable);
                if (dtDgvSource == null)
                {
                    dtDgvSource = ((DataView)dgv.DataSource).Table;
                }
                // A failure part-way, such as a sheet value that does not convert to the table
                // column's type, leaves the rows added so far in the table and returns false.
                foreach (DataRow dr in dt.Rows)
                {
                    DataRow newRow = dtDgvSource.NewRow();
                    foreach (string s in dicDgvCols.Keys)
                    {
                        if (dt.Columns.Contains(s))
                        {
                            // For a combo column with a data source and ValueMember, the sheet
                            // holds the displayed text, which is looked up by DisplayMember to
                            // store the matching value. Example: sheet text Open finds the lookup
                            // row displayed as Open and stores its value, say 1; no match leaves
                            // the field at its default, and continue skips the plain copy.
                            if (dicDgvCols[s] is DataGridViewComboBoxColumn)
                            {
                                DataGridViewComboBoxColumn comboBoxCol = dicDgvCols[s] as DataGridViewComboBoxColumn;
                                if (comboBoxCol.DataSource != null && comboBoxCol.ValueMember.Length > 0)
                                {
                                    DataTable dtKeySource;
                                    // Each combo column's lookup table is resolved once per import
                                    // and reused for later rows.
                                    if (dicCombox.ContainsKey(comboBoxCol))
                                    {
                                        dtKeySource = dicCombox[comboBoxCol];
                                    }
                                    else
                                    {
                                        dtKeySource = comboBoxCol.DataSource as DataTable;
                                        if (dtKeySource == null)
                                        {
                                            dtKeySource = ((DataView)comboBoxCol.DataSource).Table;
                                        }
                                        dicCombox.Add(comboBoxCol, dtKeySource);
                                    }
                                    // Single quotes are doubled so the sheet text stays a valid
                                    // string literal in the Select filter expression; when several
                                    // rows match, the first one is used.
                                    DataRow[] drs = dtKeySource.Select(string.Format("{0} = '{1}'", comboBoxCol.DisplayMember, Convert.ToString(dr[s]).Replace("'", "''")));
                                    if (drs.Length > 0)
                                    {
                                        newRow[dicDgvCols[s].Name] = drs[0][comboBoxCol.ValueMember];
                                    }
                                    continue;
                                }
                            }
                            // Plain columns, and combo columns without a usable lookup, copy the
                            // sheet value as is, addressed by the grid column's Name, which the
                            // column builders make equal to the table field name.
                            newRow[dicDgvCols[s].Name] = dr[s];
                        }
                    }
                    dtDgvSource.Rows.Add(newRow);
                }
            }
            catch (Exception err)
            {
                ShowMgr.SException(err.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set列头根据配置文件
        /// </summary>
        /// <param name="gridName">表格名称</param>
        public static bool SetGridConfig(string gridName,DataGridView dgv)
        {
            // Rebuilds the grid's columns from the named grid configuration, like BindDgvHeader
            // but also applying colours, font size, frozen state and display order; an empty name
            // or a configuration without columns returns false before the columns are touched.
            if (string.IsNullOrEmpty(gridName))
            {
                return false;
            }
            // A DataGridViewEx without a TableName takes the grid name; an existing TableName is
            // kept.
            if (dgv is DgvBase.DataGridViewEx)
            {
                DgvBase.DataGridViewEx dgvEx = dgv as DgvBase.DataGridViewEx;
                if (string.IsNullOrEmpty(dgvEx.TableName))
                {
                    dgvEx.TableName = gridName;
                }
            }
            XMLGridConfig gridConfig = new XMLGridConfig(gridName);
            GridConfigModel gridConfigModel = gridConfig.GetGridConfig(gridName);
            if (gridConfigModel == null || gridConfigModel.Columns == null)
            {
                return false;
            }
            // Header and row sizes and the header colour are only changed when the configuration
            // does not ask for the default style.
            if (!gridConfigModel.DefaultStyle)
            {
                dgv.RowHeadersWidth = gridConfigModel.RowHeaderWidth;
                dgv.ColumnHeadersHeight = gridConfigModel.HeaderHeight;
                dgv.ColumnHeadersDefaultCellStyle.BackColor = gridConfigModel.HeaderBackColor;
                dgv.RowTemplate.Height = gridConfigModel.RowHeight;
            }            
            if (dgv.ColumnCount > 0)
            {
                dgv.Columns.Clear();
            }
            if (dgv.DataSource != null)
            {
                dgv.DataSource = null;
            }
            dgv.ColumnCount = gridConfigModel.Columns.Count;
            for (int i = 0; i < gridConfigModel.Columns.Count; i++)
            {
                // Each column has its own try with an empty catch, so an exception, such as a font
                // size of 0 or less in the Font constructor or a DisplayIndex out of range, skips
                // only the remaining settings of that column and the loop goes on; the method
                // still returns true.
                try
                {                    
                    Column dcColumn = gridConfigModel.Columns[i];
                    dgv.Columns[i].DefaultCellStyle.BackColor = dcColumn.BackColor;
                    dgv.Columns[i].DefaultCellStyle.Font = new System.Drawing.Font("Arial", dcColumn.FontSize);
                    dgv.Columns[i].HeaderText = dcColumn.HeaderText;
                    dgv.Columns[i].Name = dgv.Columns[i].DataPropertyName = dcColumn.FieldName;
                    dgv.Columns[i].Width = dcColumn.Width;
                    dgv.Columns[i].SortMode = dcColumn.Sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                    dgv.Columns[i].Visible = dcColumn.IsVisibly;
                    dgv.Columns[i].ReadOnly = dcColumn.IsReadOnly;
                    dgv.Columns[i].Frozen = dcColumn.IsFrozen;
                    dgv.Columns[i].DisplayIndex = dcColumn.DisplayIndex;
                }
                catch
                {
                }
            }

            //按顺序重新赋值下显示顺序
            for (int i = 0; i < gridConfigModel.Columns.Count; i++)
            {
                // Setting one column's DisplayIndex shifts the display indices of the others, so a
                // value set earlier can be moved by a later assignment; each repeated pass assigns
                // every configured value again on top of the previous result.
                try
                {
                    Column dcColumn = gridConfigModel.Columns[i];
                    dgv.Columns[i].DisplayIndex = dcColumn.DisplayIndex;
                }
                catch
                {
                }
            }
            for (int i = 0; i < gridConfigModel.Columns.Count; i++)
            {
                try
                {
                    Column dcColumn = gridConfigModel.Columns[i];
                    dgv.Columns[i].DisplayIndex = dcColumn.DisplayIndex;
                }
                catch
                {
                }
            }
            for (int i = 0; i < gridConfigModel.Columns.Count; i++)
            {
                try
                {
                    Column dcColumn = gridConfigModel.Columns[i];
                    dgv.Columns[i].DisplayIndex = dcColumn.DisplayIndex;
                }
                catch
                {
                }
            }
            if (dgv.AutoGenerateColumns)
            {
                dgv.AutoGenerateColumns = false;
            }
            return true;
        }
        /// <summary>
        /// 进测试设置只读用的
        /// </summary>
        /// <param name="gridName"></param>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public static bool SetReadOnlyByGridConfig(string gridName,DataGridView dgv)
        {
            // Only the ReadOnly flag is taken from the configuration, for grid columns whose Name
            // equals a configured FieldName; other columns and all other settings are left as they
            // are.
            XMLGridConfig gridConfig = new XMLGridConfig(gridName);
            GridConfigModel gridConfigModel = gridConfig.GetGridConfig(gridName);
            if (gridConfigModel == null || gridConfigModel.Columns == null)
            {
                return false;
            }
            for (int i = 0; i < gridConfigModel.Columns.Count; i++)
            {
                Column column = gridConfigModel.Columns[i];
                if (dgv.Columns.Contains(column.FieldName))
                {
                    dgv.Columns[column.FieldName].ReadOnly = column.IsReadOnly;
                }
            }
            return true;
        }

        /// <summary>
        /// 将DataGridView设置为CheckBoxColumn
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="chkColName"></param>
        public static void SetCheckBoxColumn(DataGridView dgv, string chkColName)
        {
            // Swaps the named column for a check box column at the same index and display
            // position, keeping header, name, bound field, width, visibility, frozen state and
            // back colour; settings such as ReadOnly and sort mode take the new column's defaults.
            // A name not in the grid leaves col null, and the next line throws.
            DataGridViewColumn col=dgv.Columns[chkColName];
            // Index, display index and colour are read before Remove, since the removed column no
            // longer has a place in the grid.
            int colIdx=col.Index;
            int colDisplayIdx=col.DisplayIndex;
            Color backColor=col.DefaultCellStyle.BackColor;
            DataGridViewCheckBoxColumn chkCol = new DataGridViewCheckBoxColumn();
            chkCol.HeaderText = col.HeaderText;
            chkCol.Name = col.Name;
            chkCol.DataPropertyName = col.DataPropertyName;
            chkCol.Width = col.Width;
            chkCol.Visible = col.Visible;
            chkCol.Frozen = col.Frozen;
            dgv.Columns.Remove(chkColName);
            dgv.Columns.Insert(colIdx, chkCol);
            dgv.Columns[colIdx].DisplayIndex = colDisplayIdx;
            dgv.Columns[colIdx].DefaultCellStyle.BackColor = backColor;
        }
        /// <summary>
        /// 入excel文件到dg
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="key"></param>
        public static void ExcelIn(DataGridView dg, string key)
        {
            // A grid bound to a DataTable or DataView goes through the merge overload with the
            // same key for both key arguments and both flags true; with any other source,
            // including none, the chosen sheet simply becomes the data source, and a cancelled
            // dialog leaves the grid unchanged.
            DataView dvAll = null;
            if(dg.DataSource is DataTable)
            {
                dvAll = (dg.DataSource as DataTable).DefaultView;
            }
            else if(dg.DataSource is DataView)
            {
                dvAll = dg.DataSource as DataView;
            }
            else
            {
                DataTable newDt = GetDtExcel();
                if (newDt != null)
                {
                    dg.DataSource = newDt;
                }
                return;
            }
            ExcelIn(dg, dvAll, key,key,true,true);
        }
        /// <summary>
        /// 入excel文件到dg
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="key"></param>
        public static void ExcelIn(DataGridView dg, DataView dvAllData, string _key1, string _key2, bool _isDelRow, bool _isExcelIn)
        {
            // Cancelling the file dialog returns before the grid is touched; TransTable then
            // renames the sheet's columns to grid column names so its rows can be copied into a
            // table with the grid's schema.
            DataTable newDt = GetDtExcel();
            if (newDt == null) { return; }
            TransTable(newDt, dg);  //解决两张表格式不同，用datasource.columns配置表头列

            #region 数据源不变这样处理
            // ToTable copies only the rows the current RowFilter lets through, and this copy is
            // passed on as the state before import; dtInput has the same columns but starts empty
            // and receives the converted sheet rows.
            DataTable dtSrc = dvAllData.ToTable();
            string oldRowFilter = dvAllData.RowFilter;
            DataTable dtInput = dtSrc.Clone();
            foreach (DataRow dr in newDt.Rows)
            {
                dtInput.Rows.Add(DtCompre.GetNewRow(dtInput, dr));
            }
            // The parameter now refers to the imported rows; the caller's own DataView object is
            // not changed, but the grid is rebound below to the imported table, so the earlier
            // source is no longer displayed.
            dvAllData = dtInput.DefaultView;
            #endregion
            List<string> lstIgnore = new List<string>();
            int curStatus, oldStatus, oldAlready,edtStatus;
            DgvAddUpdateDelInSet dgvAddUpdateDelInSet = new DgvAddUpdateDelInSet();
            dgvAddUpdateDelInSet.IsFOpeStateAdd = true;
            dgvAddUpdateDelInSet.GetColorConfig(out curStatus, out oldStatus, out oldAlready, out edtStatus);    
            dg.DataSource = dvAllData.Table.DefaultView;//解决显示的是excel的多表
            // The filter in force before the import is put back on the imported view.
            dvAllData.RowFilter = oldRowFilter;
            dgvAddUpdateDelInSet.ReSetDgData(dg, dtSrc, dvAllData, _key1, _key2, lstIgnore, false, curStatus, oldStatus, oldAlready, _isDelRow, _isExcelIn);
            // When the helper's isUpdateVolumeCode flag is set after the merge, a warning is
            // shown; the imported data stays in the grid.
            if (dgvAddUpdateDelInSet.isUpdateVolumeCode)
            {
                ShowMgr.SException("导入数据修改了卷册号，请检查修改后再保存");
            }
        }
        /// <summary>
        /// 从excel取datatable
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDtExcel()
        {
            // FilterIndex is 1-based, so 1 preselects the .xls filter; cancel returns null,
            // otherwise the DtData table from OpeExcel.GetMExcel for the chosen path is returned.
            OpeExcel so = new OpeExcel();
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            d.FilterIndex = 1;
            d.DefaultExt = "xls";
            if (d.ShowDialog() != DialogResult.OK) return null;
            string path = d.FileName;
            DataTable newDt = so.GetMExcel(path).DtData;
            return newDt;
        }
        /// <summary>
        /// 根据dgv的headertext to dgv DataPropertyname
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        private static void TransTable(DataTable dt, DataGridView dgv)
        {
            // Renames, in place, every sheet column whose name equals a grid column's header text
            // to that column's Name. Example: a grid column with header Quantity and Name Qty
            // turns sheet column Quantity into Qty; sheet columns with no matching header keep
            // their names.
            Dictionary<string, string> dc = new Dictionary<string, string>();//返回dgv的列头及对应的DataPropertyName
            foreach (DataGridViewColumn gvrColumns in dgv.Columns)
            {
                // When two grid columns share a header text, the first one in collection order
                // wins.
                if (!dc.ContainsKey(gvrColumns.HeaderText))
                {
                    dc[gvrColumns.HeaderText] = gvrColumns.Name;
                }
            }
            foreach (DataColumn dataCol in dt.Columns)
            {
                if (dc.ContainsKey(dataCol.ColumnName))
                {
                    // Renaming to a name that another sheet column already has throws
                    // DuplicateNameException.
                    dataCol.ColumnName = dc[dataCol.ColumnName];
                }
            }
        }
        /// <summary>
        /// 数据绑定查询组合框并组装查询语句
        /// </summary>
        /// <param name="dgFind"></param>
        /// <param name="dicColNameLstValue"></param>
        public static void BindDgFind(DataGridView dgFind, Dictionary<string, List<string>> dicColNameLstValue)
        {
            // Adds four combo box columns in a fixed order: OR/AND connector, column name,
            // comparison operator and value; SetComBoxValue and SetTxtFind rely on the name column
            // being index 1 and the value column index 3. The value column starts without items
            // until SetComBoxValue fills a row's value cell.
            DataGridViewComboBoxColumn dtColLogic = new DataGridViewComboBoxColumn();
            dtColLogic.Items.Add("OR");
            dtColLogic.Items.Add("AND");
            dgFind.Columns.Add(dtColLogic);
            dtColLogic.Name = "或者并且";
            // The first row's connector cell is made read-only, and SetTxtFind skips read-only
            // cells, so the text never starts with OR or AND; row 0 must already exist here, for
            // example as the new-row placeholder.
            dgFind[0, 0].ReadOnly = true;
            DataGridViewComboBoxColumn dtColName = new DataGridViewComboBoxColumn();
            // The dictionary keys become the column names offered in every row; their value lists
            // are used only by SetComBoxValue.
            foreach (string key in dicColNameLstValue.Keys)
            {
                dtColName.Items.Add(key);
            }
            dtColName.Name = "列名";
            dgFind.Columns.Add(dtColName);
            DataGridViewComboBoxColumn dtOp = new DataGridViewComboBoxColumn();
            dtOp.Items.Add("=");
            dtOp.Items.Add(">");
            dtOp.Items.Add("<");
            dtOp.Items.Add(">=");
            dtOp.Items.Add("<=");
            dtOp.Items.Add("<>");
            dtOp.Name = "条件";
            dgFind.Columns.Add(dtOp);
            DataGridViewComboBoxColumn dvCol = new DataGridViewComboBoxColumn();
            dvCol.Name = "值";
            dgFind.Columns.Add(dvCol);
        }
        /// <summary>
        /// 列名变值名称
        /// </summary>
        /// <param name="e"></param>
        /// <param name="dgFind"></param>
        /// <param name="dicColNameLstValue"></param>
        public static void SetComBoxValue(DataGridViewCellEventArgs e, DataGridView dgFind, Dictionary<string, List<string>> dicColNameLstValue)
        {
            // Runs on a cell event and acts only on the column-name column; the row's value cell
            // is replaced by a new combo cell listing the values stored for the chosen name, and a
            // name not in the dictionary leaves the value cell as it was.
            if (e.ColumnIndex == 1)
            {
                DataGridViewComboBoxCell cbc = new DataGridViewComboBoxCell();
                string str = dgFind[e.ColumnIndex, e.RowIndex].Value.ToString();
                if (dicColNameLstValue.ContainsKey(str))
                {
                    for (int i = 0; i < dicColNameLstValue[str].Count; i++)
                    {
                        cbc.Items.Add(dicColNameLstValue[str][i]);
                    }
                    dgFind[3, e.RowIndex] = cbc;
                }
            }
        }
        /// <summary>
        /// 输出查询条件
        /// </summary>
        /// <param name="dgFind"></param>
        /// <param name="txtTxt"></param>
        public static void SetTxtFind(DataGridView dgFind, TextBox txtTxt)
        {
            // Joins every editable cell of every row, row by row and left to right, into one
            // condition string; empty cells add nothing. Example: row 0 with Status, = and Open,
            // and row 1 with AND, Qty, > and 5 give " [Status] = 'Open' AND [Qty] > '5'", with a
            // leading space and every value quoted as text.
            txtTxt.Text = "";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dgFind.Rows.Count; i++)
            {
                for (int j = 0; j < dgFind.Columns.Count; j++)
                {
                    if (dgFind[j, i].ReadOnly)
                    {
                        continue;
                    }
                    string str = dgFind[j, i].Value == null ? "" : dgFind[j, i].Value.ToString();
                    // Column names are bracketed so a name containing spaces stays a single
                    // identifier in the condition.
                    if (j == 1)                    {
                        if(!str.Equals(string.Empty))
                        str = "[" + str + "]";
                    }
                    if (j == 3)
                    {
                        str = str == "" ? "" : " '" + str + "'";
                    }
                    else
                    {
                        str = str == "" ? "" : " " + str;
                    }
                    sb.Append(str);
                }
            }
            txtTxt.Text = sb.ToString();

        }
    }
}
