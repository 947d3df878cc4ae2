/*
 * Collects the settings for a position-based text replacement. The caller reads the public fields
 * once the dialog returns OK. Until OK is clicked, the fields keep their defaults or the values
 * from an earlier OK.
 */
using System;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    /// <summary>
    /// 按指定位置替换字符：起止位置从1起算，可从末尾数起
    /// </summary>
    public partial class frmTxtRep : Form
    {
        public string repBeforeTxt = string.Empty;
        public string repAfterTxt = string.Empty;
        /// <summary>
        /// Both positions start at 1, and so do the spin boxes they are read back from on OK.
        /// </summary>
        public int iStart = 1;
        public int iEnd = 1;
        public bool isEndStart = false;
        public bool isEndEnd = false;
        public bool isAssoRep = false;

        public frmTxtRep()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The casts drop any fractional part of the NumericUpDown decimal values.
            iStart = (int)numStart.Value;
            iEnd = (int)numEnd.Value;
            isEndStart = chkEndStart.Checked;
            isEndEnd = chkEndEnd.Checked;
            isAssoRep = chkAssoRep.Checked;
            repBeforeTxt = txtBefore.Text;
            repAfterTxt = txtAfter.Text;
            // Every field is filled before DialogResult is set, so the values are in place when
            // ShowDialog returns.
            this.DialogResult = DialogResult.OK;
        }
    }
}
