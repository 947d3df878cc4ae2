// Stand-in for the vendor's licence registration form (Server.Registration.UI.frmReg), which is
// not part of this repository. It never registers: GetIsReg() is always false and ShowDialog()
// never returns OK. No key file, setting or date changes that.
using System.Drawing;
using System.Windows.Forms;

namespace Server.Registration.UI
{
    public class frmReg : Form
    {
        public frmReg(string keyPath)
        {
            Text = "Registration";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 110);
            Label lbl = new Label { Text = "Registration is not available in this build (key: " + keyPath + ").", Location = new Point(12, 12), Size = new Size(336, 50) };
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(273, 72) };
            Controls.Add(lbl);
            Controls.Add(btnClose);
            AcceptButton = CancelButton = btnClose;
        }

        /// <summary>Always false: nothing is ever registered.</summary>
        public bool GetIsReg()
        {
            return false;
        }

        /// <summary>Shows the notice; the result is never OK.</summary>
        public new DialogResult ShowDialog()
        {
            base.ShowDialog();
            return DialogResult.Cancel;
        }
    }
}
