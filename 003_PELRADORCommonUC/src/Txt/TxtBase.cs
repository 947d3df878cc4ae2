/*
 * Defines another bare TextBox subclass whose empty constructor only runs the base constructor.
 */
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Txt
{
    public class TxtBase : TextBox
    {
        public TxtBase() { }
    }
}
