/*
 * ComboBox base class; its constructor only calls the base and adds no behaviour.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace PELRADOR.Common.UC.Cmb
{
    /// <summary>
    /// 下拉框基类
    /// </summary>
    public class CmbBase : ComboBox
    {
        public CmbBase() : base()
        {
        }
    }
}
