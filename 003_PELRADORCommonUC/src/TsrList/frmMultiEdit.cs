/*
 * Writes the typed text into each selected cell of the grid passed in through Dgv, skipping
 * read-only cells and the new-row placeholder. Dgv must be set before OK is clicked.
 */
using System;
using System.Windows.Forms;
using PELRADOR.Common.DAL;

namespace PELRADOR.Common.UC.TsrList
{
    /// <summary>
    /// 批量修改：将输入的值写入表格中选中的可写单元格
    /// </summary>
    public partial class frmMultiEdit : Form
    {
        private DataGridView dgv;

        public frmMultiEdit()
        {
            InitializeComponent();
        }

        public DataGridView Dgv
        {
            set { dgv = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Cells are written in SelectedCells order. If one fails partway, the cells
                // written before it keep the new text.
                foreach (DataGridViewCell cell in dgv.SelectedCells)
                {
                    if (!cell.ReadOnly && !cell.OwningRow.IsNewRow)
                    {
                        // The text is assigned as a string whatever the column's type.
                        cell.Value = txtValue.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                // A value the column cannot take leaves the dialog open.
                ShowMgr.SException(ex.Message);
                return;
            }
            // Reached only when every eligible cell has taken the value.
            this.DialogResult = DialogResult.OK;
        }
    }
}
