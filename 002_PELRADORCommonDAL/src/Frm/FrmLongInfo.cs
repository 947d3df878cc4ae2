/*
 * Shows a long read-only text in a dialog with one or two buttons and maps those buttons to dialog
 * results. The constructor only stores the text, and the Load handler puts it into the text box.
 * ShowOK or ShowYes, set before showing, decide whether the second button appears and what each
 * button returns.
 */
using System;
using System.Windows.Forms;

namespace PELRADOR.Common.DAL.Frm
{
    /// <summary>
    /// 长信息显示界面（默认只有确定；ShowOK：确定、取消；ShowYes：是、否）
    /// </summary>
    public partial class FrmLongInfo : FrmBase
    {
        public FrmLongInfo(string title, string strInfo)
        {
            InitializeComponent();
            this.Text = title;
            this._strInfo = strInfo;
        }
        string _strInfo = string.Empty;
        DialogResult _okResult = DialogResult.OK;
        DialogResult _cancelResult = DialogResult.Cancel;

        /// <summary>
        /// 显示确定、取消按钮
        /// </summary>
        public bool ShowOK
        {
            set { this.btnCancel.Visible = value; }
        }

        /// <summary>
        /// 显示是、否按钮
        /// </summary>
        public bool ShowYes
        {
            set
            {
                this.btnCancel.Visible = value;
                // Setting false only hides the second button; labels and results changed by an
                // earlier true remain.
                if (value)
                {
                    this.btnOK.Text = "是";
                    this.btnCancel.Text = "否";
                    _okResult = DialogResult.Yes;
                    _cancelResult = DialogResult.No;
                }
            }
        }

        private void FrmLongInfo_Load(object sender, EventArgs e)
        {
            this.txtInfo.Text = _strInfo;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The result is set before closing, so after ShowYes = true, ShowDialog returns Yes
            // here instead of OK.
            this.DialogResult = _okResult;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = _cancelResult;
            this.Close();
        }
    }
}
