using System;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.DgvBase
{
    /// <summary>
    /// 输入一个0到max之间的整数
    /// </summary>
    public partial class frmIntValue : Form
    {
        public frmIntValue(int max)
        {
            InitializeComponent();
            numValue.Maximum = max;
        }

        /// <summary>
        /// A value above the maximum shows as the maximum.
        /// </summary>
        public int IntValue
        {
            get { return (int)numValue.Value; }
            set { numValue.Value = Math.Max(numValue.Minimum, Math.Min(numValue.Maximum, value)); }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
    }
}
