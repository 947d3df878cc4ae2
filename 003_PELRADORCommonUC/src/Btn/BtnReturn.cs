/*
 * BtnCancel variant that keeps the inherited click-to-close-form behaviour, and whose Text setter
 * applies the Exit image and the &Q caption.
 */
using System.ComponentModel.Design;
using PELRADOR.Common.UC.Properties;
using System.Drawing;

namespace PELRADOR.Common.UC.Btn
{
    public class BtnReturn : BtnCancel
    {
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // This must come before base.Text, because BtnCancel's setter checks UpdateText
                // when it picks the caption and also sets the alignment.
                UpdateText = true;
                this.Image = Resources.Exit;
                base.Text = "退出(&Q)";
            }
        }

    }
}
