/*
 * Attaches to or starts AutoCAD through AutoCADConnector and makes it visible. It opens a drawing
 * from the acadiso.dwt template when none is open, NETLOADs a DLL from the running program's
 * startup folder, then sends an optional command string. The active document is returned after the
 * connector's using block ends. Any failure is rethrown as a new Exception carrying a fixed prefix
 * plus the inner message.
 */
using System;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.ApplicationServices;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 说明：与cad相关类库
    /// 1.打开一个cad(未测试)
    /// 2.创建一个新的cad(未测试)
    /// </summary>
    public class CADS
    {
        /// <summary>
        /// Control character U+0003, sent doubled as one string after NETLOAD and before the
        /// optional command.
        /// </summary>
        private static readonly char _ESC = '\u0003';

        /// <summary>
        /// 向CAD发送命令
        /// </summary>
        /// <param name="dllName">加载的dll模块</param>
        /// <param name="strInfo">传入的dll模块入口类名及指定的方法</param>
        public static AcadDocument CADRun(string dllName, string strInfo)
        {
            try
            {
                string ESC = string.Format("{0}{1}", _ESC, _ESC);
                using (AutoCADConnector cacCnnector = new AutoCADConnector())
                {
                    AcadApplication cadApp = cacCnnector.Application;
                    cadApp.Visible = true;
                    if (cadApp.Documents.Count == 0)
                    {
                        cadApp.Documents.Add("acadiso.dwt");
                    }
                    AcadDocument cadDoc = cadApp.ActiveDocument;
                    // FILEDIA 0 makes NETLOAD read the file name from the command line instead of
                    // a file dialog. The path is quoted so spaces survive, and FILEDIA is set back
                    // to 1 afterwards.
                    cadDoc.SetVariable("Filedia", 0);
                    cadDoc.SendCommand("netload\n\"" + System.Windows.Forms.Application.StartupPath + "\\" + dllName + "\"\n");
                    cadDoc.SetVariable("Filedia", 1);
                    cadDoc.SendCommand(ESC);
                    if (!string.IsNullOrEmpty(strInfo))
                        cadDoc.SendCommand(strInfo.EndsWith("\n") ? strInfo : strInfo + "\n");
                    return cadDoc;

                }
            }
            catch (Exception e)
            {
                throw new Exception("启动AutoCAD2008失败!\n" + e.Message);
            }
        }

    }
}
