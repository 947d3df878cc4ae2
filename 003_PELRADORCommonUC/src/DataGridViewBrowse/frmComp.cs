/*
 * Lets the user enter formula rows in dgComp and build them by double-clicking entries in lstCol,
 * which lists the column titles from DtColNames. Set DtColNames before the dialog is shown. Both
 * buttons commit the grid and close the dialog with OK; the caller then reads IsCheck to choose
 * between check and compute, and reads DgSelectRowComp to get the formula rows.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    /// <summary>
    /// 公式计算：每行一个条件(If)和计算公式(Value)，列以[列标题]写入；
    /// 验证只检查，计算写入选中的行
    /// </summary>
    public partial class frmComp : Form
    {
        private DataTable dtColNames;
        private string tableNameForComp = string.Empty;
        private bool isCheck = false;

        public frmComp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 可用的列：ColName 列名，ColTxt 列标题
        /// </summary>
        public DataTable DtColNames
        {
            get { return dtColNames; }
            // The setter clears lstCol and refills it with the ColTxt value of each row. A null
            // table throws here, and the table must have a ColTxt column.
            set
            {
                dtColNames = value;
                lstCol.Items.Clear();
                foreach (DataRow row in dtColNames.Rows)
                {
                    lstCol.Items.Add(row["ColTxt"]);
                }
            }
        }

        public string TableNameForComp
        {
            get { return tableNameForComp; }
            set
            {
                tableNameForComp = value;
                this.Text = "公式计算 " + value;
            }
        }

        /// <summary>
        /// Finish sets this value: true after the check button, false after the compute button.
        /// </summary>
        public bool IsCheck
        {
            get { return isCheck; }
        }

        /// <summary>
        /// This returns the grid's live selection, so the caller reads it after ShowDialog returns.
        /// </summary>
        public DataGridViewSelectedRowCollection DgSelectRowComp
        {
            get { return dgComp.SelectedRows; }
        }

        /// <summary>
        /// 双击列标题，将[列标题]加入当前单元格
        /// </summary>
        private void lstCol_DoubleClick(object sender, EventArgs e)
        {
            if (lstCol.SelectedItem == null || dgComp.CurrentCell == null)
            {
                return;
            }
            // The text is always appended to the end of the cell and is never inserted at the
            // caret. For example, a cell holding "[数量]*" with 单价 selected becomes "[数量]*[单价]". A
            // null cell counts as "".
            dgComp.CurrentCell.Value = Convert.ToString(dgComp.CurrentCell.Value) + "[" + lstCol.SelectedItem + "]";
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            Finish(true);
        }

        private void btnComp_Click(object sender, EventArgs e)
        {
            Finish(false);
        }

        private void Finish(bool check)
        {
            // Commits any text still being typed, so the last edit is in the cell before the
            // caller reads the rows.
            dgComp.EndEdit();
            // The new-row placeholder is dropped so that only filled rows can be selected.
            dgComp.AllowUserToAddRows = false;
            isCheck = check;
            this.DialogResult = DialogResult.OK;
        }
    }
}
