/*
 * Save button whose Text setter discards the assigned value. It applies the save image from
 * resources, sets the image left and the text right, and writes the fixed caption with the &S
 * access key.
 */
using System.ComponentModel.Design;
using PELRADOR.Common.UC.Properties;
using System.Drawing;

namespace PELRADOR.Common.UC.Btn
{
    public class BtnSave : BtnBase
    {
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                this.Image = Resources.tsrBtnSave;
                this.ImageAlign = ContentAlignment.MiddleLeft;
                this.TextAlign = ContentAlignment.MiddleRight;
                base.Text = "保存(&S)";
            }
        }
    }
}
