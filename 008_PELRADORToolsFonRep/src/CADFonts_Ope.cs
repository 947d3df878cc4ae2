/*
 * Runs the font check and replacement either over every drawing under a chosen folder or over the
 * open drawing. Each run rescans the font folders, shows the font dialog, and keeps its choice in
 * a CFont. It then passes each drawing database to CADFonts.CheckFonts and shows the joined
 * reports in a window. In batch mode, drawings are loaded into background databases, edited while
 * the active document is locked, and saved back over their own files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.EditorInput;
using PELRADOR.Tools.FonRep.UI;
using PELRADOR.Common.CAD.UI;
using PELRADOR.Common.DAL.Frm;

namespace PELRADOR.Tools.FonRep
{
    /// <summary>
    /// Holds the fonts picked in the font dialog. UniFont and BigFont replace missing fonts in any
    /// style, while UniFontRep and BigFontRep are forced onto the one style named FontSty when
    /// IsRep is set.
    /// </summary>
    public class CFont
    {
        private string _bigFont;
        private string _uniFont;
        private bool _isRep;
        private string _fontSty;
        private string _bigFontRep;
        private string _uniFontRep;
        public string BigFont
        {
            get { return _bigFont; }
            set { _bigFont = value; }
        }
        public string UniFont
        {
            get { return _uniFont; }
            set { _uniFont = value; }
        }
        public bool IsRep
        {
            get { return _isRep; }
            set { _isRep = value; }
        }
        public string FontSty
        {
            get { return _fontSty; }
            set { _fontSty = value; }
        }
        public string BigFontRep
        {
            get { return _bigFontRep; }
            set { _bigFontRep = value; }
        }
        public string UniFontRep
        {
            get { return _uniFontRep; }
            set { _uniFontRep = value; }
        }
    }
    public class CADFonts_Ope
    {
        /// <summary>
        /// Batch mode: asks for a folder and gathers its drawings recursively. It asks for fonts
        /// once, applies CheckFonts to each drawing loaded in the background, then shows the
        /// combined report.
        /// </summary>
        public static void RcFonts()
        {
            StringBuilder sRt = new StringBuilder();
            sRt.Append(DateTime.Now.ToString() + "  字体检查替换报告： \r\n");
            FolderBrowserDialog fbDlg = new FolderBrowserDialog();
            // Cancel, or an empty path from the folder picker, ends the command before any font
            // scan.
            if (fbDlg.ShowDialog() == DialogResult.Cancel) return;
            string dic = fbDlg.SelectedPath;
            if (dic == "") return;
            List<string> fileList = new List<string>();
            GetFileList(dic, fileList);

            AcadApplication cadApp = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as AcadApplication;
            // Constructing CADFonts fills the static lists the dialog reads next; the instance
            // itself is not used.
            CADFonts cadFonts = new CADFonts(cadApp);

            frmFont fFont = new frmFont();
            fFont.lstBigFont = CADFonts.lstBigFont;
            fFont.lstUniFont = CADFonts.lstUniFont;
            fFont.lstSuPath = CADFonts.lstFontSuPath;
            if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(fFont) != DialogResult.OK)
                return;
            CFont cfont = fFont.cfont;
            // Stored in the static field so the last choice stays available after the command
            // ends.
            CADFonts.CFont = cfont;

            using (frmWaiting fWait = new frmWaiting())
            {
                fWait.Count = fileList.Count;
                fWait.Fun = "转字体";
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(fWait);
                // Background databases have no document of their own, so the active document is
                // locked around each edit.
                Document dwgDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                int index = 0;
                foreach (string item in fileList)
                {
                    // The progress index is one-based here.
                    fWait.Index = ++index;
                    fWait.FileName = item;
                    System.Windows.Forms.Application.DoEvents();
                    fWait.Update();
                    // A drawing that fails to load is skipped without a report entry.
                    Database dwg = Getdb(item, FileShare.ReadWrite, false);
                    if (dwg == null) continue;
                    try
                    {
                        using (DocumentLock dLock = dwgDoc.LockDocument())
                        {
                            // The loaded drawing becomes the working database while its styles are
                            // edited. The finally block restores the active document's database,
                            // even if CheckFonts throws, before the lock is released.
                            HostApplicationServices.WorkingDatabase = dwg;
                            try
                            {
                                string strFontRt = CADFonts.CheckFonts(dwg, cfont);
                                if (!strFontRt.Equals(""))
                                {
                                    sRt.Append(strFontRt);
                                }
                            }
                            finally
                            {
                                HostApplicationServices.WorkingDatabase = dwgDoc.Database;
                            }
                        }
                        // Every loaded drawing is saved back over its own path in the AC1021
                        // format, whether or not a style changed. If the save fails, the outer
                        // finally still disposes the database.
                        dwg.SaveAs(dwg.Filename, DwgVersion.AC1021);
                    }
                    finally
                    {
                        dwg.Dispose();
                    }
                }
            }
            // The report is shown modeless, after the progress dialog has been disposed.
            FrmLongInfo fInfo = new FrmLongInfo("字体检查替换报告", sRt.ToString());
            fInfo.Show();
        }

        /// <summary>
        /// 只检查当前打开的文件
        /// </summary>
        public static void RcCurrentFileFonts()
        {
            StringBuilder sRt = new StringBuilder();
            sRt.Append(DateTime.Now.ToString() + "  字体检查替换报告： \r\n");
            AcadApplication cadApp = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as AcadApplication;
            CADFonts cadFonts = new CADFonts(cadApp);

            frmFont fFont = new frmFont();
            fFont.lstBigFont = CADFonts.lstBigFont;
            fFont.lstUniFont = CADFonts.lstUniFont;
            fFont.lstSuPath = CADFonts.lstFontSuPath;
            if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(fFont) != DialogResult.OK)
                return;
            CFont cfont = fFont.cfont;
            CADFonts.CFont = cfont;
            Document dwgDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Works on the open drawing's database in place: nothing is saved, and the changes
            // stay in the document.
            Database dwg = dwgDoc.Database;
            using (DocumentLock dLock = dwgDoc.LockDocument())
            {
                string strFontRt = CADFonts.CheckFonts(dwg, cfont);
                if (!strFontRt.Equals(""))
                {
                    sRt.Append(strFontRt);
                }
            }
            // Redraws the screen so text using replaced fonts shows the new fonts at once.
            dwgDoc.Editor.UpdateScreen();
            FrmLongInfo fInfo = new FrmLongInfo("字体检查替换报告", sRt.ToString());
            fInfo.Show();
        }

        /// <summary>
        /// Loads a drawing into a new database that has no document. Any exception while reading
        /// yields null, so callers must check for it. isCloseFile is passed to CloseInput, which
        /// reads all objects in and decides whether the file stays open.
        /// </summary>
        public static Database Getdb(string sourceFileName, FileShare rwType, bool isCloseFile)
        {
            try
            {
                // The false argument means no default drawing contents, since ReadDwgFile fills
                // the database; the true argument means no document is attached.
                Database db = new Database(false, true);
                // Code page conversion is not allowed, and an empty password is passed.
                db.ReadDwgFile(sourceFileName, rwType, false, "");
                db.CloseInput(isCloseFile);
                return db;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 递归查询所有文件夹的图纸
        /// </summary>
        /// <param name="dicPath"></param>
        /// <param name="fileList"></param>
        public static void GetFileList(string dicPath, List<string> fileList)
        {
            // The current folder's files are added before its subfolders are searched, so the list
            // runs folder by folder, depth-first.
            string[] curDicFileList = Directory.GetFiles(dicPath);
            foreach (string filePath in curDicFileList)
            {
                // Only the last three characters are compared, case-insensitively, so both "a.DWG"
                // and "a.dwg" count.
                if (filePath.Substring(filePath.Length - 3).ToUpper().Equals("DWG"))
                {
                    fileList.Add(filePath);
                }
            }

            DirectoryInfo curDic = new DirectoryInfo(dicPath);
            // An exception from a folder that cannot be read is not caught and ends the whole
            // search.
            DirectoryInfo[] subDics = curDic.GetDirectories();
            foreach (DirectoryInfo dic in subDics)
                GetFileList(dic.FullName, fileList);
        }
    }
}
