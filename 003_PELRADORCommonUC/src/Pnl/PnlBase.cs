using System.Windows.Forms;

namespace PELRADOR.Common.UC.Pnl
{
    /// <summary>
    /// 面板基类
    /// </summary>
    public class PnlBase : Panel
    {
    }
}
