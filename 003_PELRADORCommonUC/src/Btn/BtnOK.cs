/*
 * OK button whose Text setter discards the assigned value. It sets the image left and the text
 * right, and always writes the fixed caption with the &O access key.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using PELRADOR.Common.UC.Properties;
using System.Drawing;

namespace PELRADOR.Common.UC.Btn
{
    public class BtnOK : BtnBase
    {
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                this.ImageAlign = ContentAlignment.MiddleLeft;
                this.TextAlign = ContentAlignment.MiddleRight;
                base.Text = "确定(&O)";
            }
        }
    }
}
