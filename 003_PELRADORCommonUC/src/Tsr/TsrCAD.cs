/*
 * A ToolStrip that hides its move grip and turns off tooltips for its items.
 */
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace PELRADOR.Common.UC.Tsr
{
    public class TsrCAD : ToolStrip
    {
        public TsrCAD()
        {
            this.GripStyle = ToolStripGripStyle.Hidden;
            this.ShowItemToolTips = false;
        }
    }
}
