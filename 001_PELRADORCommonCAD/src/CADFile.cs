/*
 * Manages drawing files through AutoCAD's document manager by creating a drawing from a template
 * file, opening or reusing a drawing, and closing drawings by path. Open drawings are found by
 * comparing each document's Name with the given path, ignoring case, so a path in a different
 * form, such as a relative one, will not match. NewFile and OpenFile both rely on the out overload
 * of IsFileOpend to reuse or close a drawing that is already open.
 */
using System;
using System.Linq;

using System.IO;
using System.Windows.Forms;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using System.Management;

namespace PELRADOR.Common.CAD
{
    public class CADFile
    {
        //判断文件是否存在，不存在新建
        public static bool NewFile(string filePath, string typeFilePath)
        {
            bool bResult = true;

            // A freshly created folder cannot already hold the file, so the existence check is
            // needed only when the folder exists.
            string strFileDir = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(strFileDir))
            {
                Directory.CreateDirectory(strFileDir);
            }
            else
            {
                if (File.Exists(filePath))
                {
                    DialogResult dlgResult = MessageBox.Show(filePath + "  已经存在，是否替换？",
                            "AutoCAD",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                    if (dlgResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        Autodesk.AutoCAD.ApplicationServices.Document openedDoc = null;
                        // Any open copy of the drawing is closed with its changes discarded before
                        // the file on disk is deleted.
                        bool bOpenDoc = CADFile.IsFileOpend(filePath, out openedDoc);
                        if (bOpenDoc)
                            openedDoc.CloseAndDiscard();

                        File.Delete(filePath);
                    }
                    else
                    {
                        // A No answer leaves the existing file untouched and skips the template
                        // copy.
                        bResult = false;
                    }
                }
            }

            if (bResult)
            {
                // File.Copy without overwrite throws if the target exists, so this step depends on
                // the deletion above having run.
                File.Copy(typeFilePath, filePath);
            }
            return bResult;
        }

        //打开CAD文件
        public static Autodesk.AutoCAD.ApplicationServices.Document OpenFile(string filePath,bool bReadonly)
        {
            Autodesk.AutoCAD.ApplicationServices.Document openedDocument = null;

            if (File.Exists(filePath))
            {
                //判断当前文件是否已经打开
                bool bOpen = CADFile.IsFileOpend(filePath, out openedDocument);
                // An already open drawing is returned as is, maximized, and bReadonly is ignored
                // for it.
                if (bOpen)
                {
                    openedDocument.Window.WindowState = Window.State.Maximized;

                    return openedDocument;
                }

                //打开新图
                try
                {
                    openedDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.Open(filePath,bReadonly);
                    openedDocument.Window.WindowState = Window.State.Maximized;
                }
                catch (System.Exception e)
                {
                    // The original exception is wrapped and rethrown, so callers get a generic
                    // Exception carrying its message.
                    throw new System.Exception("打开文件失败！ " + e.Message);
                }
            }

            // Null when the file does not exist.
            return openedDocument;
        }

        public static bool IsFileOpend(string filePath)
        {
            DocumentCollection documentManager = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            foreach (Document document in documentManager)
            {
                // ToUpper on both sides makes the match case-insensitive, for example C:\A.DWG
                // equals c:\a.dwg.
                if (document.Name.ToUpper().Equals(filePath.ToUpper()))
                {
                    return true;
                }
            }

            return false;
        }

        public static void CloseFile(string filePath,bool isSave)
        {
            DocumentCollection documentManager = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            // The collection is copied to a list first because closing a document removes it from
            // the manager during the loop; every matching document is closed.
            foreach (Document document in documentManager.Cast<Document>().ToList())
            {
                if (document.Name.ToUpper().Equals(filePath.ToUpper()))
                {
                    if (isSave)
                    {
                        document.CloseAndSave(filePath);
                    }
                    else
                    {
                        document.CloseAndDiscard();
                    }
                }
            }
        }

        //判断文件是否打开，并获取图纸
        public static bool IsFileOpend(string filePath, out Autodesk.AutoCAD.ApplicationServices.Document openDoc)
        {
            try
            {
                DocumentCollection documentManager = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
                foreach (Document document in documentManager)
                {
                    if (document.Name.ToUpper().Equals(filePath.ToUpper()))
                    {
                        openDoc = document;
                        return true;
                    }
                }

                openDoc = null;
                return false;
            }
            catch
            {
                openDoc = null;
                return false;
            }
        }
    }
}
