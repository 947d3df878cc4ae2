using System;
using System.Windows.Forms;
namespace PELRADOR.Tools.CAD.UI {
    /// <summary>
    /// Asks for the name and value that AXD stores as extended data and AEXD as an extension record.
    /// </summary>
    public partial class frmAddData : Form {
        /// <summary>
        /// 数据名称
        /// </summary>
        public string StrName {
            get { return txtName.Text; }
        }
        /// <summary>
        /// 数据值
        /// </summary>
        public string StrValue {
            get { return txtValue.Text; }
        }

        public frmAddData() {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
