/*
 * Hooks plugin start-up: when AutoCAD loads the assembly, it calls Initialize, which retitles the
 * main window, runs the menu setup, adds the ribbon tab and then font support, in that order. The
 * window helpers reach the main frame through the COM application object's window handle and call
 * Win32 functions through WinAPI.
 */
using Autodesk.AutoCAD.Runtime;
using System.IO;
using PELRADOR.Common.DAL;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;
using Autodesk.Windows;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.UserInputControls;
using CADBatchPrint.BAT;

[assembly: ExtensionApplication(typeof(PELRADOR.Design.CADEx.Exten))]
namespace PELRADOR.Design.CADEx
{
    public partial class Exten : IExtensionApplication
    {
        public void Initialize()
        {
            string StrTitle = "ED For AutoCAD2013";

            SetTitle(StrTitle);
            Menu.AddMenu();

            Ribbon.Ribbon.AddRibbon();

            AddFontsSupport();
        }
        public void Terminate()
        {
        }

        /// <summary>
        /// 修改窗口标题
        /// </summary>
        /// <param name="title"></param>
        private void SetTitle(string title)
        {
            AcadApplication app = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as AcadApplication;
            // The COM handle is read as an int and passed straight to the Win32 wrappers.
            int Hwnd = app.HWND;

            WinAPI.SetWindowTextA(Hwnd, title);
        }
        /// <summary>
        /// 修改图标
        /// </summary>
        /// <param name="icoPath"></param>
        private void SetIcon(string icoPath)
        {
            AcadApplication app = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as AcadApplication;
            int Hwnd = app.HWND;
            string aFileDir = app.Path;

            string AFile = icoPath;
            if (System.IO.File.Exists(AFile))
            {
                // Flag 16 is LR_LOADFROMFILE, so the icon is read from disk at 16x16; a result of
                // zero means the load failed, and the window icon is left unchanged.
                int hIcon = WinAPI.LoadImageA(0, AFile, 1, 16, 16, 16);//IMAGE_ICON
                if (hIcon != 0)
                {
                    // A wParam of 0 is ICON_SMALL, so only the small title-bar icon is replaced.
                    WinAPI.SendMessage(Hwnd, 0x80, 0, hIcon); //0x80表示WM_SETICON
                }
            }
        }
        public Exten()
        {
        }
    }
}
