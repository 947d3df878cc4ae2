/*
 * Base form that, once loaded, walks its control tree and colours tool strips: status strips
 * become WhiteSmoke and other tool strips Silver. Because the constructor hooks Load, strips that
 * derived forms create in their own initialisation are coloured too. Strips added after Load are
 * not touched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PELRADOR.Common.DAL.Frm
{
    /// <summary>
    /// 基础界面(ed3.0新加)
    /// </summary>
    public partial class FrmBase : Form
    {
        public FrmBase()
        {
            InitializeComponent();
            this.Load += new EventHandler(FrmBase_Load);
        }

        void FrmBase_Load(object sender, EventArgs e)
        {
            SetToolStrip(this.Controls);
        }

        /// <summary>
        /// 添加工具条时同时设置其背景色
        /// </summary>
        /// <param name="controls">要设置的控件集合</param>
        private void SetToolStrip(Control.ControlCollection controls)
        {
            if (controls != null)
            {
                foreach (Control control in controls)
                {
                    // StatusStrip derives from ToolStrip, which is why it is tested inside this
                    // branch. Recursion stops at any strip, so controls inside a tool strip are
                    // not searched.
                    if (control is ToolStrip)
                    {
                        if (control is StatusStrip)
                        {
                            control.BackColor = Color.WhiteSmoke;
                        }
                        else
                        {
                            control.BackColor = Color.Silver;
                        }
                    }
                    else SetToolStrip(control.Controls);
                }
            }
        }

    }
}
