using System;
using System.Data;
using System.Windows.Forms;
namespace PELRADOR.Tools.CAD.UI {
    /// <summary>
    /// Lists the attributes of the chosen blocks (Tag, Prompt, TextString, IsHide, ObjectId) and
    /// lets only IsHide be ticked or cleared. dtDataRe is the same table, edited.
    /// </summary>
    public partial class frmAttHideShow : Form {
        private DataTable dtData;

        /// <summary>
        /// Set on OK; HideShowAtt matches its rows back to blocks by the ObjectId column.
        /// </summary>
        public DataTable dtDataRe {
            get { return dtDataReturn; }
        }
        private DataTable dtDataReturn = null;

        public frmAttHideShow(DataTable dtData) {
            InitializeComponent();
            this.dtData = dtData;
        }

        private void frmAttHideShow_Load(object sender, EventArgs e) {
            dgvAtt.DataSource = dtData;
            foreach (DataGridViewColumn col in dgvAtt.Columns) {
                col.ReadOnly = !col.Name.Equals("IsHide");
            }
            dgvAtt.Columns["ObjectId"].Visible = false;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            dgvAtt.EndEdit();
            this.BindingContext[dtData].EndCurrentEdit();
            dtDataReturn = dtData;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
