/*
 * Adds AutoCAD toolbars through the COM interop API. AddToolBar stores the running application and
 * an icon folder path in static fields, then runs the toolbar builders that read those fields.
 * Only AddToolBarDefine creates anything: a toolbar with two buttons.
 */
using System;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.ApplicationServices;
using PELRADOR.Common.DAL;

namespace PELRADOR.Design.CADEx
{
    public class ToolBar
    {
        private const char ESC = (char)3;
        private static AcadApplication acadApp = null;
        private static string tempPath = null;

        public static void AddToolBar()
        {
            // Any exception from any step is caught and discarded, so the remaining toolbars are
            // skipped without notice.
            try
            {
                //获取当前应用程序对象
                acadApp = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as AcadApplication;
                // This must be set before the builders run, because they join it with the icon
                // file names.
                tempPath = LoginInfo.SetupPath + "ICO\\";

                //定义
                AddToolBarDefine();

                //设计
                AddToolBarDesign();

                //窗口
                AddToolBarWindown();

                //工具
                AddToolBarTools();

                //帮助
                AddToolBarHelp();
            }
            catch (System.Exception)
            {
            }
        }

        private static void AddToolBarDefine()
        {
            // Each button macro is this ESC pair, then the command name, then a newline that
            // submits it.
            string rep = ESC.ToString() + ESC;
            int cnt = 0;
            AcadToolbar m_Tlb = acadApp.MenuGroups.Item(0).Toolbars.Add("定义");
            // cnt++ places the buttons at indices 0 and 1, and both SetBitmaps calls use the same
            // icon for the small and large images.
            AcadToolbarItem m_TlbItem = m_Tlb.AddToolbarButton(cnt++, "电缆编号库", "", rep + "TransDwgsVersion" + "\n", null);
            m_TlbItem.SetBitmaps(tempPath + "BData.ico", tempPath + "BData.ico");
            AcadToolbarItem m_TlbItem2 = m_Tlb.AddToolbarButton(cnt++, "电ddd缆编号库", "", rep + "TransDwgdfsadsVersion" + "\n", null);
            m_TlbItem2.SetBitmaps(tempPath + "BData.ico", tempPath + "BData.ico");
        }

        private static void AddToolBarDesign()
        {
        }

        private static void AddToolBarWindown()
        {
        }

        private static void AddToolBarTools()
        {
        }

        private static void AddToolBarHelp()
        {
        }
    }
}
