using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
namespace PELRADOR.Tools.CAD.UI {
    /// <summary>
    /// Chooses the text style VTAT edits, the height, width factor and fonts it gets, and whether
    /// every text in model space or only a selection is changed. Height and width factor start
    /// from the personal configuration.
    /// </summary>
    public partial class frmFontStyles : Form {
        /// <summary>
        /// 文字样式名称集合
        /// </summary>
        public List<string> LstFontStyleName {
            get { return lstFontStyleName; }
            set { lstFontStyleName = value; }
        }
        private List<string> lstFontStyleName = new List<string>();

        public string FontStyleName {
            get { return cmbFontStyle.Text; }
        }
        public int THeight {
            get { return (int)numTHeight.Value; }
        }
        public double WidthFactor {
            get { return (double)numWidthFactor.Value; }
        }
        public string UniFont {
            get { return txtUniFont.Text; }
        }
        public string BigFont {
            get { return txtBigFont.Text; }
        }
        /// <summary>
        /// True changes every text in model space; false asks for a selection.
        /// </summary>
        public bool IsEditAll {
            get { return chkEditAll.Checked; }
        }
        /// <summary>
        /// True also gives each text the style's height and width factor.
        /// </summary>
        public bool IsEditHeightWidthFactor {
            get { return chkEditHeightWidthFactor.Checked; }
        }

        public frmFontStyles() {
            InitializeComponent();
        }

        private void frmFontStyles_Load(object sender, EventArgs e) {
            cmbFontStyle.Items.AddRange(lstFontStyleName.ToArray());
            if (cmbFontStyle.Items.Count > 0)
                cmbFontStyle.SelectedIndex = 0;
            numTHeight.Value = ConfigInfo.THeight;
            numWidthFactor.Value = (decimal)ConfigInfo.WidthFactor;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
