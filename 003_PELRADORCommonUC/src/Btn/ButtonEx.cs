/*
 * Plain Button subclass; its constructor adds nothing beyond the base.
 */
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Btn
{
    public class ButtonEx : Button
    {
        public ButtonEx() : base()
        {
        }
    }
}
