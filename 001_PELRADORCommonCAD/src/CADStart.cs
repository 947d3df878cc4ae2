/*
 * Three RunCAD overloads each create an application object with AcadApplicationClass instead of
 * looking for a running AutoCAD. Each makes it visible and NETLOADs one or more DLLs from the
 * program's startup folder, with FILEDIA switched off around the load. The first two retry the
 * loading commands in a loop and then send an optional command; the third tries once and returns
 * the document. AddSupportPath appends a folder to AutoCAD's support path when it is not already
 * listed.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.ApplicationServices;

namespace PELRADOR.Common.CAD
{
    public class CADStart
    {
        /// <summary>
        /// 向CAD发送命令
        /// </summary>
        /// <param name="dllName">加载的dll模块</param>
        /// <param name="strInfo">传入的dll模块入口类名及指定的方法</param>
        public static void RunCAD(string dllName, string strInfo)
        {
            try
            {
                // The object's Application property is read back as the AcadApplication interface
                // used for the rest of the method.
                AcadApplicationClass cadApplication = new AcadApplicationClass();
                AcadApplication cadApp = cadApplication.Application;
                cadApp.Visible = true;

                AcadDocument cadDoc = cadApp.ActiveDocument;

                // Exceptions from SendCommand are swallowed and the same three commands are sent
                // again, with no delay, for up to 300001 tries (i from 0 to 300000); the loop ends
                // at the first try in which all three succeed.
                for (int i = 0; i <= 300000; i++)
                {
                    try
                    {
                        cadDoc.SendCommand("filedia\n0\n");
                        cadDoc.SendCommand("netload\n\"" + System.Windows.Forms.Application.StartupPath + "\\" + dllName + "\"\n");
                        cadDoc.SendCommand("filedia\n1\n");
                        break;
                    }
                    catch (Exception e)
                    {
                        // Only the try with i equal to 300000 throws; the outer catch wraps that
                        // exception again, so its message carries the prefix twice.
                        if (i >= 300000)
                        {
                            throw new Exception("启动AutoCAD2007失败!\n" + e.Message);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(strInfo))
                    cadDoc.SendCommand(strInfo.EndsWith("\n") ? strInfo : strInfo + "\n");
            }
            catch (Exception e)
            {
                throw new Exception("启动AutoCAD2007失败!\n" + e.Message);
            }
        }

        /// <summary>
        /// 支持多个Dll模块加载
        /// </summary>
        /// <param name="lstDllName"></param>
        /// <param name="strInfo"></param>
        public static void RunCAD(List<string> lstDllName, string strInfo)
        {
            try
            {
                AcadApplicationClass cadApplication = new AcadApplicationClass();
                AcadApplication cadApp = cadApplication.Application;
                cadApp.Visible = true;

                AcadDocument cadDoc = cadApp.ActiveDocument;

                for (int i = 0; i <= 300000; i++)
                {
                    try
                    {
                        cadDoc.SendCommand("filedia\n0\n");
                        // All DLLs are sent inside one try, so a failure partway through repeats
                        // the whole list, resending NETLOAD for the DLLs that went through before
                        // the failure.
                        for (int k = 0; k < lstDllName.Count;k++ )
                        {
                            cadDoc.SendCommand("netload\n\"" + System.Windows.Forms.Application.StartupPath + "\\" + lstDllName[k] + "\"\n");
                        }
                        cadDoc.SendCommand("filedia\n1\n");
                        break;
                    }
                    catch (Exception e)
                    {
                        if (i >= 300000)
                        {
                            throw new Exception("启动AutoCAD2007失败!\n" + e.Message);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(strInfo))
                    cadDoc.SendCommand(strInfo.EndsWith("\n") ? strInfo : strInfo + "\n");
            }
            catch (Exception e)
            {
                throw new Exception("启动AutoCAD2007失败!\n" + e.Message);
            }
        }

        /// <summary>
        /// 启动CAd运行指定模块
        /// </summary>
        /// <param name="dllName">运行的dll文件</param>
        public static AcadDocument RunCAD(string dllName)
        {
            try
            {
                // No retry here: the first failing command goes straight to the catch.
                AcadApplicationClass cadApplication = new AcadApplicationClass();
                AcadApplication cadApp = cadApplication.Application;
                cadApp.Visible = true;
                AcadDocument cadDoc = cadApp.ActiveDocument;
                cadDoc.SendCommand("filedia\n0\n");
                cadDoc.SendCommand("netload\n\"" + System.Windows.Forms.Application.StartupPath + "\\" + dllName + "\"\n");
                cadDoc.SendCommand("filedia\n1\n");
                return cadDoc;
            }
            catch (Exception e)
            {
                throw new Exception("启动AutoCAD2007失败!\n" + e.Message);
            }
        }

        /// <summary>
        /// SupportPath is a semicolon-separated list; the folder is appended only when no entry
        /// matches it.
        /// </summary>
        private static void AddSupportPath(AcadApplication cadApp, string path)
        {
            bool exist = false;
            string supportPathList = cadApp.Preferences.Files.SupportPath;
            string[] strSupportPaths = supportPathList.Split(';');
            for (int i = 0; i < strSupportPaths.Length; i++)
            {
                // The match is on the whole entry and ignores case: with entries A;B, path b is
                // found, but b followed by a backslash is not.
                if (strSupportPaths[i].ToUpper() == path.ToUpper())
                {
                    exist = true;
                    break;
                }
            }
            if (exist == false)
            {
                // Writes the preference back on the application, appending a semicolon and the
                // path to the existing list.
                cadApp.Preferences.Files.SupportPath = cadApp.Preferences.Files.SupportPath + ";" + path;
            }
        }
    }
}
