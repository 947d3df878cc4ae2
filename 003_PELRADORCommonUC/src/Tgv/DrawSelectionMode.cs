/*
 * Lists four modes for drawing node selection, one of them full-row selection.
 */
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Tgv
{
    public enum DrawSelectionMode
    {
        None,
        Active,
        Inactive,
        FullRowSelect,
    }
}
