/*
 * Gives a position relative to a node: inside it, before it or after it.
 */
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Tgv
{
    public enum NodePosition
    {
        Inside,
        Before,
        After
    }
}
