/*
 * Builds pull-down menus in the host's main menu bar through the COM menu API. AddMenu only
 * captures the COM application object into the shared static field. Each AddMenu* builder reads
 * that field and creates a popup in the first menu group. It fills the popup with items whose
 * macros start with ESC, so any running command is cancelled before the named command is sent, and
 * then appends the popup at the right end of the menu bar.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using PELRADOR.Common.DAL;


namespace PELRADOR.Design.CADEx
{
    public class Menu
    {
        /// <summary>
        /// 取消符
        /// </summary>
        const char ESC = (char)3;
        /// <summary>
        /// Shared by every builder; it stays null if AddMenu has not run or failed, and any builder
        /// called then would throw on first use.
        /// </summary>
        private static AcadApplication acadApp = null;

        public static void AddMenu()
        {
            // A failure is shown in a message box and swallowed, so plugin start-up continues.
            try
            {
                acadApp = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as AcadApplication;
            }
            catch (Exception ex)
            {
                ShowMgr.SInfor(ex.Message);

            }
        }

        /// <summary>
        /// 定义
        /// </summary>
        static void AddMenuDefine()
        {
            // index is incremented inside each call, giving item positions 1, 2, 3 and so on;
            // moving a line changes where its item appears.
            int index = 0;
            AcadPopupMenu pop = acadApp.MenuGroups.Item(0).Menus.Add("【定义】");
            pop.AddMenuItem((index = index + 1), @"设备库(&A)", ESC + "pltolinefg\n");
            pop.AddMenuItem((index = index + 1), @"功能回路库(&B)", ESC + "ck\n");
            pop.AddMenuItem((index = index + 1), @"电缆/光缆/尾缆型号库(&C)", ESC + "dsl\n");
            pop.AddMenuItem((index = index + 1), @"电缆/光缆/尾缆库(&D)", ESC + "checkre\n");
            pop.AddMenuItem((index = index + 1), @"厂家虚端子库(&D)", ESC + "checkre\n");
            pop.AddMenuItem((index = index + 1), @"虚端子功能定义库(&D)", ESC + "checkre\n");
            // Passing the current MenuBar.Count as the position appends the popup after every
            // existing menu.
            pop.InsertInMenuBar(acadApp.MenuBar.Count);
        }


        /// <summary>
        /// 设计
        /// </summary>
        static void AddMenuDesign()
        {
            int index = 0;
            AcadPopupMenu pop = acadApp.MenuGroups.Item(0).Menus.Add("【设计】");
            pop.AddMenuItem((index = index + 1), @"图框(&A)", ESC + "pltolinefg\n");
            pop.AddMenuItem((index = index + 1), @"设备(&A)", ESC + "pltolinefg\n");
            pop.AddMenuItem((index = index + 1), @"端子(&B)", ESC + "ck\n");
            pop.AddMenuItem((index = index + 1), @"光口(&B)", ESC + "ck\n");
            pop.AddMenuItem((index = index + 1), @"芯线(&C)", ESC + "dsl\n");
            pop.InsertInMenuBar(acadApp.MenuBar.Count);
        }

        /// <summary>
        /// 窗口
        /// </summary>
        static void AddMenuWindown()
        {
            int index = 0;
            AcadPopupMenu pop = acadApp.MenuGroups.Item(0).Menus.Add("【窗口】");
            pop.AddMenuItem((index = index + 1), @"显示面板(&P)", ESC + "pltolinefg\n");
            pop.AddMenuItem((index = index + 1), @"工具条显示位置(&P)", ESC + "pltolinefg\n");
            pop.InsertInMenuBar(acadApp.MenuBar.Count);
        }

        /// <summary>
        /// 工具
        /// </summary>
        static void AddMenuTools()
        {
            int index = 0;
            AcadPopupMenu pop = acadApp.MenuGroups.Item(0).Menus.Add("【工具】");
            // These macros run this plugin's own RRA, VA and TT commands, defined in Cmd.
            pop.AddMenuItem((index = index + 1), @"属性压缩(&R)", ESC + "RRA\n");
            pop.AddMenuItem((index = index + 1), @"属性移动(&V)", ESC + "VA\n");
            pop.AddMenuItem((index = index + 1), @"表格转换(CAD-EXCEL)(&T)", ESC + "TT\n");
            pop.AddMenuItem((index = index + 1), @"CAD版本转换(&D)", ESC + "checkre\n");

            pop.InsertInMenuBar(acadApp.MenuBar.Count);
        }
        /// <summary>
        /// 帮助
        /// </summary>
        static void AddMenuHelp()
        {
            int index = 0;
            AcadPopupMenu pop = acadApp.MenuGroups.Item(0).Menus.Add("【帮助】");
            pop.AddMenuItem((index = index + 1), @"帮助(&H)", ESC + "Help\n");
            pop.AddMenuItem((index = index + 1), @"关于(&A)", ESC + "About\n");

            // Like the other builders, this appends the popup last, so the menus appear in the
            // order the builders are called.
            pop.InsertInMenuBar(acadApp.MenuBar.Count);
        }

    }
}
