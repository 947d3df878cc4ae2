/*
 * Adds the plugin's ribbon tab at start-up. AddRibbon wraps AddTab, so any failure becomes a
 * message box instead of breaking plugin load. AddTab creates the tab, adds it to the ribbon, lets
 * RibbonTool fill it and then activates it.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using Autodesk.AutoCAD.Ribbon;

using PELRADOR.Common.DAL;

namespace PELRADOR.Design.CADEx.Ribbon
{
    public class Ribbon
    {
        internal static void AddRibbon()
        {
            try
            {
                AddTab();
            }
            catch (System.Exception ex)
            {
                ShowMgr.SInfor(ex.Message);
            }
        }

        /// <summary>
        /// 加载工具选项卡
        /// </summary>
        static void AddTab()
        {

            //获取ribbon控件对象  
            RibbonControl ribCtrl = RibbonServices.RibbonPaletteSet?.RibbonControl;

            // The palette set or its control is null when no ribbon has been created, for example
            // in a workspace without one; the user is told to switch workspace and restart.
            if (ribCtrl == null)
            {
                ShowMgr.SInfor("不能加载Ribbon，请在CAD右下角选择“初始设置工作空间”,并重启软件");
                return;
            }

            RibbonTab ribTab = new RibbonTab();
            ribTab.Title = "【工具】";
            ribTab.Id = "ID_Tool";
            // The tab is added to the control before RibbonTool fills it and before IsActive is
            // set.
            ribCtrl.Tabs.Add(ribTab);

            new RibbonTool().BindRibTab(ribTab);

            ribTab.IsActive = true;

        }

        /// <summary>
        /// 选项卡变化事件 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void m_RibTab_1ELEC_Activated(object sender, EventArgs e)
        {
            // Passes the electrical-primary discipline label to ActivateProf, and the handler
            // below passes the electrical-secondary one.
            ActivateProf("电气一次");
        }

        static void m_RibTab_2ELEC_Activated(object sender, EventArgs e)
        {
            ActivateProf("电气二次");
        }

        static void ActivateProf(string strProf)
        {
        }

    }
}
