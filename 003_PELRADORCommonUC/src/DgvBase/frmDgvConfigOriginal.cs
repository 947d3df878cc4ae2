/*
 * Shows a read-only grid with one row per column of DtSource, giving its name and CLR type. Where
 * ConfigForDgv has a Column with the same FieldName, the row also shows that column's header text,
 * visibility and display index. DtSource, ConfigForDgv and ConfigName must be set before the form
 * loads, because OnLoad reads them only once.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PELRADOR.Common.DAL.Xml.Model;

namespace PELRADOR.Common.UC.DgvBase
{
    /// <summary>
    /// 原始字段信息：数据源的每个字段及其在(未保存的)表格配置中的列标题、可见和显示位置
    /// </summary>
    public partial class frmDgvConfigOriginal : Form
    {
        private GridConfigModel configForDgv;
        private DataTable dtSource;
        private string configName = string.Empty;

        public frmDgvConfigOriginal()
        {
            InitializeComponent();
        }

        public GridConfigModel ConfigForDgv
        {
            get { return configForDgv; }
            set { configForDgv = value; }
        }

        public DataTable DtSource
        {
            get { return dtSource; }
            set { dtSource = value; }
        }

        public string ConfigName
        {
            get { return configName; }
            set { configName = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Text = "原始字段信息 " + configName;
            DataTable dt = new DataTable();
            dt.Columns.Add("字段名", typeof(string));
            dt.Columns.Add("类型", typeof(string));
            dt.Columns.Add("列名", typeof(string));
            dt.Columns.Add("可见", typeof(bool));
            dt.Columns.Add("显示位置", typeof(int));
            // With no DtSource, the grid shows only the five headers.
            if (dtSource != null)
            {
                foreach (DataColumn dc in dtSource.Columns)
                {
                    // The match is on exact, case-sensitive FieldName, and Find returns the first
                    // match. A null config or a null column list gives no match.
                    Column col = configForDgv == null || configForDgv.Columns == null ? null : configForDgv.Columns.Find(c => c.FieldName == dc.ColumnName);
                    // The type column holds the short name, e.g. Int32 for an int field. Unmatched
                    // fields show blank cells; the (object) casts let each conditional mix DBNull
                    // with bool or int.
                    dt.Rows.Add(dc.ColumnName, dc.DataType.Name, col == null ? null : col.HeaderText,
                        col == null ? (object)DBNull.Value : col.IsVisibly, col == null ? (object)DBNull.Value : col.DisplayIndex);
                }
            }
            dgvOriginal.DataSource = dt;
        }
    }
}
