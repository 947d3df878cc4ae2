using System;
using System.Windows.Forms;
namespace PELRADOR.Tools.CAD.UI {
    /// <summary>
    /// Edits the note written beside a revision cloud. Line breaks are kept as typed.
    /// </summary>
    public partial class frmWriteCloudData : Form {
        /// <summary>
        /// 云线备注
        /// </summary>
        public string StrInfo {
            get { return txtInfo.Text; }
            set { txtInfo.Text = value; }
        }

        public frmWriteCloudData() {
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
