/*
 * Defines a TextBox subclass with an empty constructor and no behaviour of its own.
 */
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Txt
{
    public class TextBoxEx : TextBox
    {
        public TextBoxEx() { }
    }
}
