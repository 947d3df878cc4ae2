/*
 * Shows the caller's DataTable in a grid so the user can tick the visibility column. Edits go
 * straight into that bound table, and the caller applies it after OK.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    /// <summary>
    /// 显示/隐藏列：勾选表中“列显示”一列，确定后由调用者按表设置列
    /// </summary>
    public partial class frmShowHideCol : Form
    {
        public frmShowHideCol(DataTable dtCols)
        {
            InitializeComponent();
            dgCols.DataSource = dtCols;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only the visibility column is editable.
            foreach (DataGridViewColumn col in dgCols.Columns)
            {
                // Every column that is not bool is read-only. If the table has several bool
                // columns, all of them stay editable.
                col.ReadOnly = col.ValueType != typeof(bool);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a checkbox that is still in edit mode, so the table holds the tick before it
            // is returned.
            dgCols.EndEdit();
            this.DialogResult = DialogResult.OK;
        }
    }
}
