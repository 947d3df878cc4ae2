/*
 * A DataGridView that keeps a row filter applied to its bound data and reapplies it when the data
 * source changes. It checks listed columns for blank values each time the user leaves a row. It
 * can also draw row numbers after each row is painted. The row check only ever sets HasError to
 * true. A later valid row does not clear it; it goes back to false only through its property
 * setter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.DgvBase
{
    /// <summary>
    /// 扩展表格：表名、类名、行过滤、必填列检查和行号
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        private string tableName = string.Empty;
        private string className = null;
        private string filter = string.Empty;
        private bool hasError = false;
        private List<string> lstNotNullCol = new List<string>();
        private bool showRowHeader = false;

        /// <summary>
        /// 表格配置名称
        /// </summary>
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        /// <summary>
        /// 类名
        /// </summary>
        public string ClassName
        {
            get { return className; }
            set { className = value; }
        }

        /// <summary>
        /// 行过滤条件，作用于绑定的DataTable或DataView
        /// </summary>
        public string Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                SetFilter();
            }
        }

        /// <summary>
        /// 必填列为空时为true
        /// </summary>
        public bool HasError
        {
            get { return hasError; }
            set { hasError = value; }
        }

        /// <summary>
        /// 不能为空的列名
        /// </summary>
        public List<string> LstNotNullCol
        {
            get { return lstNotNullCol; }
            set { lstNotNullCol = value; }
        }

        /// <summary>
        /// 是否在行头显示行号
        /// </summary>
        public bool ShowRowHeader
        {
            get { return showRowHeader; }
            set { showRowHeader = value; }
        }

        private void SetFilter()
        {
            // A DataView source is filtered directly and a DataTable source through its
            // DefaultView. Any other source, or a null one, leaves dv null and gets no filter.
            DataView dv = DataSource as DataView;
            if (DataSource is DataTable)
            {
                dv = (DataSource as DataTable).DefaultView;
            }
            if (dv != null)
            {
                // The text uses DataColumn expression syntax. An expression the view cannot parse
                // throws here, out of the Filter setter or OnDataSourceChanged.
                dv.RowFilter = filter;
            }
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            // Only a non-empty filter is pushed to the new source. An empty filter leaves any
            // RowFilter already set on that view untouched.
            if (!string.IsNullOrEmpty(filter))
            {
                SetFilter();
            }
            // The filter is set before base raises DataSourceChanged, so handlers of that event
            // already see the filtered rows.
            base.OnDataSourceChanged(e);
        }

        /// <summary>
        /// 离开行时检查必填列：有空值则标记HasError并在行头显示错误
        /// </summary>
        protected override void OnRowLeave(DataGridViewCellEventArgs e)
        {
            // Skips negative indexes and the new-row placeholder. A null list turns the check off.
            if (lstNotNullCol != null && e.RowIndex >= 0 && !Rows[e.RowIndex].IsNewRow)
            {
                List<string> lstEmpty = new List<string>();
                foreach (string colName in lstNotNullCol)
                {
                    // Names missing from Columns are ignored. Convert.ToString turns null and
                    // DBNull into "", so null, DBNull and whitespace-only values all count as
                    // empty.
                    if (Columns.Contains(colName) && Convert.ToString(this[colName, e.RowIndex].Value).Trim().Length == 0)
                    {
                        lstEmpty.Add(Columns[colName].HeaderText);
                    }
                }
                // Example: if the headers 名称 and 编码 are blank, the text is "名称,编码 不能为空". A row
                // with nothing blank has any earlier error text cleared.
                Rows[e.RowIndex].ErrorText = lstEmpty.Count == 0 ? string.Empty : string.Join(",", lstEmpty.ToArray()) + " 不能为空";
                if (lstEmpty.Count > 0)
                {
                    hasError = true;
                }
            }
            base.OnRowLeave(e);
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (showRowHeader)
            {
                // Numbering runs after the base painting of the row.
                ExDataGridView.ExDataGridView.RowPostPaint(this, e);
            }
        }
    }
}
