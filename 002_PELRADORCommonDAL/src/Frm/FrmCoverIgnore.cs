/*
 * Dialog that lets the user cover, ignore or cancel for a message. The constructor stores the
 * title and text, and the Load handler shows the text. Each button sets DialogResult, which closes
 * the form when it is shown modally.
 */
using System;
using System.Windows.Forms;

namespace PELRADOR.Common.DAL.Frm
{
    /// <summary>
    /// 覆盖忽略取消界面
    /// </summary>
    public partial class FrmCoverIgnore : FrmBase
    {
        public FrmCoverIgnore(string title,string strInfo)
        {
            InitializeComponent();
            this.Text = title;
            this._strInfo = strInfo;
        }
        string _strInfo = string.Empty;

        private void frm3Button_Load(object sender, EventArgs e)
        {
            this.txtInfo.Text = _strInfo;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnIgnore_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Ignore;
        }

        private void btnCover_Click(object sender, EventArgs e)
        {
            // Cover is reported as DialogResult.OK, so callers test for OK to mean overwrite.
            this.DialogResult = DialogResult.OK;
        }
    }
}
