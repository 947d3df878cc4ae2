/*
 * Manages one palette set shared through the static m_ps field, so every PIDPalette instance works
 * on the same window. Init creates the set on first use under this instance's name, or just shows
 * the existing one. AddControls then adds each control as a palette under its Name. Init must run
 * first, because AddControls uses m_ps without checking it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Windows;
using acWinForms = System.Windows.Forms;
using System.Drawing;

namespace PELRADOR.Common.CAD
{
    public class PIDPalette
    {
        #region -----私有变量-----
        // 面板集
        public static PaletteSet m_ps = null;

        // PID要加载的内容控件状态
        private bool isControlsOn = false;

        /// <summary>
        /// 面板集的名称
        /// </summary>
        private string psName = null;

        #endregion
        #region -----公有方法和属性-----
        /// <summary>
        /// 构造函数
        /// </summary>
        public PIDPalette(string name)
        {
            // The name matters only if this instance's Init is the one that creates the shared
            // set.
            psName = name;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        public int Init()
        {
            // The return code tells the caller which path ran: 1 means a new set was created, 2
            // means the existing one was shown again.
            if (m_ps == null)
            {
                m_ps = new PaletteSet(psName);
                m_ps.MinimumSize = new System.Drawing.Size(150, 10);
                m_ps.Visible = true;

                // MinimumSize is set only at creation, so later Init calls keep whatever size the
                // user has chosen.
                return 1;
            }
            else
            {
                // Reusing the set ignores this instance's psName; the set keeps the name it was
                // created with.
                m_ps.Visible = true;
                return 2;
            }

        }

        /// <summary>
        /// 加载面板内容
        /// </summary>
        /// <param name="controls">要加载的控件</param>
        public void AddControls(List<acWinForms.Control> controls)
        {
            // A null list throws here, because Count is read before any null check.
            if (isControlsOn || controls.Count < 1)
            {
                // 如果已经执行加载过，或控件列表为空直接返回
                return;
            }

            // Null entries are skipped. An exception from Add is rethrown unchanged, leaving the
            // controls added before it in place.
            foreach (acWinForms.Control control in controls)
            {
                // 加载
                try
                {
                    if (control != null)
                    {
                        // The control's Name becomes the palette title, so controls with empty or
                        // repeated names give tabs that cannot be told apart.
                        m_ps.Add(control.Name, control);

                    }
                }
                catch
                {
                    // 如果失败则重新抛出异常
                    throw;
                }
            }
        }
        #endregion

    }
}
