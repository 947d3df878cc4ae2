/*
 * Builds a query condition in a grid of combo cells. BindDgFind fills dgFind from the dictionary
 * of column titles and their values. Each committed cell change passes through SetComBoxValue and
 * then SetTxtFind, which rewrites txtTxt from the grid. On OK, the text in txtTxt, including any
 * hand edits, is copied to the public txtFind field for the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    /// <summary>
    /// 高级查找：按行组合“或者并且/列名/条件/值”，txtFind为以列标题写成的查询条件
    /// </summary>
    public partial class frmFindData : Form
    {
        private Dictionary<string, List<string>> dicColValues;
        private string gridName = string.Empty;
        /// <summary>
        /// This field changes only on OK, so Cancel leaves its earlier value unchanged.
        /// </summary>
        public string txtFind = string.Empty;

        /// <param name="dicColValues">列标题 - 该列的值</param>
        public frmFindData(Dictionary<string, List<string>> dicColValues)
        {
            InitializeComponent();
            this.dicColValues = dicColValues;
            PELRADOR.Common.UC.ExDataGridView.ExDataGridView.BindDgFind(dgFind, dicColValues);
        }

        public string GridName
        {
            get { return gridName; }
            set { gridName = value; }
        }

        private void dgFind_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Combo cells change their value only when committed.
            if (dgFind.IsCurrentCellDirty)
            {
                // Committing immediately makes CellValueChanged fire on each combo pick, not only
                // when focus leaves the cell.
                dgFind.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgFind_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header events (row -1) and cleared cells are ignored, so the helpers only see rows
            // that have a value.
            if (e.RowIndex < 0 || dgFind[e.ColumnIndex, e.RowIndex].Value == null)
            {
                return;
            }
            PELRADOR.Common.UC.ExDataGridView.ExDataGridView.SetComBoxValue(e, dgFind, dicColValues);
            PELRADOR.Common.UC.ExDataGridView.ExDataGridView.SetTxtFind(dgFind, txtTxt);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The value is copied from the text box, so hand edits made after the grid last
            // rebuilt it are kept.
            txtFind = txtTxt.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
