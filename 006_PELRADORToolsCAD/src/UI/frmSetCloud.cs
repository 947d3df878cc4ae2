using System;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
namespace PELRADOR.Tools.CAD.UI {
    /// <summary>
    /// Edits the cloud settings DRC reads: arc spacing, colour index and arc angle in degrees.
    /// OK writes them to the personal configuration; cancel leaves it unchanged.
    /// </summary>
    public partial class frmSetCloud : Form {
        public frmSetCloud() {
            InitializeComponent();
        }

        private void frmSetCloud_Load(object sender, EventArgs e) {
            numR.Value = ConfigInfo.CloudR;
            numColor.Value = ConfigInfo.CloudColor;
            numAngle.Value = ConfigInfo.CloudAngle;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            ConfigInfo.CloudR = (int)numR.Value;
            ConfigInfo.CloudColor = (short)numColor.Value;
            ConfigInfo.CloudAngle = (int)numAngle.Value;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
