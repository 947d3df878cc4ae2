/*
 * Runs a batch font check over every DWG file under a folder the user picks, then shows a text
 * report. RcFonts collects the paths with the recursive GetFileList, fills the frmFont dialog with
 * font lists from CADFonts, and takes the chosen settings back as a CFont. Each file's Database is
 * made the working database while CADFonts.CheckFonts runs, the active document's database is
 * restored, and the file is saved over itself. CFont is a plain holder for the dialog settings.
 */
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using System.Collections.Generic;
using System.Text;
using PELRADOR.Common.CAD.UI;
using Autodesk.AutoCAD.DatabaseServices;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using System.Windows.Forms;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// Holds the font names and replace flag set through the font form; it has no logic of its own.
    /// </summary>
    public class CFont
    {
        #region 属性
        public string BigFont//大字体
        {
            get { return _bigFont; }
            set { _bigFont = value; }
        }
        public string UniFont//true type字体
        {
            get { return _uniFont; }
            set { _uniFont = value; }
        }
        public bool IsRep//是否替换
        {
            get { return _isRep; }
            set { _isRep = value; }
        }
        public string FontSty {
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

        private string _bigFont;
        private string _uniFont;
        private bool _isRep;
        private string _fontSty;
        private string _bigFontRep;
        private string _uniFontRep;
        #endregion
    }
   public class CADFonts_Ope
    {

       public static void RcFonts()//字体替换
       {
           StringBuilder res = new StringBuilder();
           // The report starts with the current time and a title, and each file's non-empty
           // CheckFonts result is appended after it.
           res.Append(System.DateTime.Now.ToString() + "  字体检查替换报告： \r\n");
           FolderBrowserDialog f = new FolderBrowserDialog();
          
                   if (f.ShowDialog() == DialogResult.Cancel)
                   {
                       return;
                   }
               string dicPath = f.SelectedPath;//获取路径

               // An empty selection ends the run without doing anything.
               if (dicPath == "")
                   return;
           
           //获取文件
           List<string> lstPath = new List<string>();
           GetFileList(dicPath, lstPath);

          
           Autodesk.AutoCAD.Interop.AcadApplication AcadApp = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as Autodesk.AutoCAD.Interop.AcadApplication;
           CADFonts cadF = new CADFonts(AcadApp);

           frmFont p_frm = new frmFont();
           p_frm.lstBigFont = CADFonts.lstBigFont;
           p_frm.lstUniFont = CADFonts.lstUniFont;
           p_frm.lstSuPath = CADFonts.lstFontSuPath;
           // Any result other than OK from the font dialog ends the run before any file is opened.
           if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(p_frm) != DialogResult.OK)
               return;
           CFont fontSty = p_frm.cfont as CFont;

           using (PELRADOR.Common.CAD.UI.frmWaiting frmW = new PELRADOR.Common.CAD.UI.frmWaiting())
           {
               // Count and the 1-based Index drive the progress dialog; with 5 files, Index goes
               // from 1 to 5.
               frmW.Count = lstPath.Count;
               frmW.Fun = "转字体";
               Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(frmW);
               Document doc1 = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;//活动文档
               int k = 0;
               foreach (string menu in lstPath)
               {
                   frmW.Index = ++k;
                   frmW.FileName = menu;
                   // DoEvents lets the modeless progress dialog repaint between files while this
                   // loop keeps the UI thread busy.
                   System.Windows.Forms.Application.DoEvents();


                   frmW.Update();
                   Database db = CADEntAdd.Getdb(menu, FileShare.ReadWrite, false);//打开CAD文件
                   try
                   {
                       // The active document stays locked while the working database is switched
                       // to the file's database.
                       using (DocumentLock dockLock = doc1.LockDocument())//锁定当前文档
                       {
                           HostApplicationServices.WorkingDatabase = db;//工作数据库为db
                           try
                           {
                               string sle = CADFonts.CheckFonts(db, fontSty);
                               if (!sle.Equals(""))
                               {
                                   res.Append(sle);
                               }
                           }
                           finally
                           {
                               // Restored in finally so that a throw from CheckFonts does not
                               // leave another file as the working database.
                               HostApplicationServices.WorkingDatabase = doc1.Database;
                           }
                       }
                       // Saved under its own file name in the AC1021 DWG format, after the working
                       // database has been restored and the lock released.
                       db.SaveAs(db.Filename, DwgVersion.AC1021);
                   }
                   finally
                   {
                       // Disposed even if the check or the save throws; that exception still ends
                       // the whole run.
                       db?.Dispose();
                   }

               }
           }
           
           // The report is shown modeless once every file has been handled.
           PELRADOR.Common.CAD.UI.frmLongShowInfo  show = new PELRADOR.Common.CAD.UI.frmLongShowInfo("字体检查替换报告",res.ToString());
            show.Show();
       }


       /// <summary>
       /// Adds paths to the caller's list: the folder's own files first, then each subfolder,
       /// depth-first.
       /// </summary>
       public static void GetFileList(string dicPath, List<string> fileList)
       {//获取全部 dwg文件
           string[] files = Directory.GetFiles(dicPath);
           foreach (string s in files)
           {

               // Matches on the last three characters, case-insensitively, so both "plan.dwg" and
               // "PLAN.DWG" pass.
               if (s.Substring(s.Length - 3).ToUpper().Equals("DWG"))
               {
                   fileList.Add(s);
               }


           }

           DirectoryInfo di = new DirectoryInfo(dicPath);
           DirectoryInfo[] dirs = di.GetDirectories();//获取所有文件夹
           foreach (DirectoryInfo dir in dirs)
           {
               GetFileList(dir.FullName, fileList);


           }

       }



    }
}
