/*
 * Declares a contract that returns tooltip text for a given tree grid node.
 */
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Tgv
{
    public interface IToolTipProvider
    {
        string GetToolTip(TreeGridViewNode node);
    }
}
