/*
 * Finds the next visible cell whose displayed text contains the search text. It numbers the cells
 * row by row as one sequence and wraps from the last cell back to the first. The match becomes the
 * grid's current cell, so repeated clicks step through the matches.
 */
using System;
using System.Windows.Forms;
using PELRADOR.Common.DAL;

namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    /// <summary>
    /// 查找：从当前单元格之后按行查找含有查找内容的可见单元格，到末尾后从头接着找
    /// </summary>
    public partial class frmFind : Form
    {
        private DataGridView dg;

        public frmFind(DataGridView dg)
        {
            InitializeComponent();
            this.dg = dg;
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            int colCount = dg.Columns.Count;
            int cellCount = dg.Rows.Count * colCount;
            if (txtFind.Text.Length == 0 || cellCount == 0)
            {
                return;
            }
            // With no current cell, start is -1 and the search begins at cell 0. With 3 columns
            // and the current cell at row 1, column 2, start is 5; i = 1 gives pos 6, which is row
            // 2, column 0.
            int start = dg.CurrentCell == null ? -1 : dg.CurrentCell.RowIndex * colCount + dg.CurrentCell.ColumnIndex;
            // There are exactly cellCount steps, so each cell is visited once and the current cell
            // is checked last.
            for (int i = 1; i <= cellCount; i++)
            {
                int pos = (start + i) % cellCount;
                DataGridViewCell cell = dg[pos % colCount, pos / colCount];
                // String.Contains is an ordinal, case-sensitive match, and it compares the
                // formatted display text rather than the raw value.
                if (cell.Visible && Convert.ToString(cell.FormattedValue).Contains(txtFind.Text))
                {
                    dg.CurrentCell = cell;
                    return;
                }
            }
            ShowMgr.SInfor("未找到“" + txtFind.Text + "”");
        }
    }
}
