/*
 * Turns the rows of dgSort, each holding a column title and an order, into a DataView.Sort string.
 * Titles are mapped to column names through dicCols. SortString is set only when OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    /// <summary>
    /// 排序：按行选择排序列及升序/降序，SortString为DataView.Sort的写法
    /// </summary>
    public partial class frmSort : Form
    {
        private Dictionary<string, string> dicCols;
        private string sortString = string.Empty;

        /// <param name="dicCols">列标题 - 列名</param>
        public frmSort(Dictionary<string, string> dicCols)
        {
            InitializeComponent();
            this.dicCols = dicCols;
            // The dictionary keys are unique, so each title appears only once in the combo list.
            foreach (string headerText in dicCols.Keys)
            {
                colName.Items.Add(headerText);
            }
            colOrder.Items.Add("升序");
            colOrder.Items.Add("降序");
        }

        public string SortString
        {
            get { return sortString; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            dgSort.EndEdit();
            List<string> lstSort = new List<string>();
            foreach (DataGridViewRow row in dgSort.Rows)
            {
                string headerText = Convert.ToString(row.Cells[colName.Index].Value);
                // Skips the new-row placeholder and any row whose title is empty or not in
                // dicCols; a null cell becomes "".
                if (row.IsNewRow || !dicCols.ContainsKey(headerText))
                {
                    continue;
                }
                // For example, 金额 mapped to Amount with 降序 gives "[Amount] DESC". Any other order
                // value, including blank, gives ASC. Two rows for the same title are both added.
                lstSort.Add("[" + dicCols[headerText] + "]" + ("降序".Equals(row.Cells[colOrder.Index].Value) ? " DESC" : " ASC"));
            }
            // Two rows join as "[A] ASC, [B] DESC". With no valid rows the result is "".
            sortString = string.Join(", ", lstSort.ToArray());
            this.DialogResult = DialogResult.OK;
        }
    }
}
