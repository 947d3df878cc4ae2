/*
 * Runs a caller-supplied delegate over a batch of DWG files, either a given list of paths or every
 * DWG found recursively under a folder the user picks. Each method shows a modeless frmWaiting
 * progress dialog and makes sure an editor document exists to lock. It then opens each drawing as
 * a side database or as an editor document, starts a transaction and passes the block table and
 * model space to the delegate. The Set methods commit and write changes back. The Get methods open
 * the tables read-only and build one result through a ref object shared across files. The ReString
 * methods gather the delegate's returned text and per-file error messages into one string, while
 * GetFileList and CopyDir are the recursive helpers that collect paths and duplicate a folder
 * tree.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using System.Windows.Forms;
using System.Text;
using PELRADOR.Common.CAD.UI;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// Has only static methods and no fields, so nothing carries over between calls except the
    /// AutoCAD state these methods touch: the active document, its lock and the working database
    /// that the Set methods switch and restore.
    /// </summary>
    public class CADDwgOps
    {
        // 指定多个文件操作
        public static void SetDwgsData(string cationOpenDlg, string cationWait, string msgFinish, List<string> files, DelegateSet Op)
        {
            // Files are handled in list order, one at a time, and the dialog is disposed only
            // after the last one. Its Count is the total, so Index can show progress such as 3 of
            // 10.
            using (frmWaiting dlgWaiting = new frmWaiting())
            {
                // An empty list gives a Count of zero and the loop body never runs, so the only
                // visible effect is the finish message.
                dlgWaiting.Count = files.Count;
                dlgWaiting.Fun = cationWait;
                // The dialog is modeless, so this method keeps running on the same thread. The
                // dialog only repaints when the loop below pumps messages and calls Update.
                Application.ShowModelessDialog(dlgWaiting);

                // MdiActiveDocument needs at least one open document. With none open, a blank
                // drawing is created from acadiso.dwt so there is a document to lock.
                if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                Document doc = Application.DocumentManager.MdiActiveDocument;
                // One lock on the active document is held for the whole batch, while the side
                // databases are read, changed and saved.
                using (DocumentLock docLock = doc.LockDocument())
                {
                    int index = 0;

                    foreach (var item in files)
                    {
                        // Pre-increment makes the first file show as 1, not 0, so the last file
                        // shows Index equal to Count.
                        dlgWaiting.Index = ++index;
                        dlgWaiting.FileName = item;
                        // Pumps pending window messages so the modeless dialog can redraw between
                        // files. Without it the dialog would stay frozen until the batch ends.
                        System.Windows.Forms.Application.DoEvents();
                        dlgWaiting.Update();
                        // TopMost is forced once, on the first file, so the dialog stays above the
                        // AutoCAD window during the batch.
                        if (!dlgWaiting.TopMost)
                        {
                            dlgWaiting.TopMost = true;
                        }



                        // Each path is read into its own Database that is not shown in the editor.
                        // It is disposed at the end of the iteration, so only one file is held at
                        // a time.
                        Database db = CADEntAdd.Getdb(item, FileShare.ReadWrite, false);
                        // New entities take defaults such as the current layer and text style from
                        // the working database. Pointing it at the file being edited keeps the
                        // delegate's new objects consistent with that file.
                        HostApplicationServices.WorkingDatabase = db; // 设置工作数据库为db
                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            CADLayer.ReLockLayer(db, trans); // 释放所有锁定层
                            // The block table and model space are both opened for write, so the
                            // delegate can add block definitions and entities without upgrading
                            // their open mode.
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                            BlockTableRecord btr =
                                trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)
                                as BlockTableRecord;

                            // Op shares this transaction, so whatever it opens through trans is
                            // committed together with these tables. If Op throws, the using block
                            // aborts the transaction and the exception leaves the loop, so later
                            // files are not processed and the finish message is not shown.
                            Op(db, trans, bt, btr);

                            // The commit comes before the save, so the file written below contains
                            // the delegate's changes.
                            trans.Commit();
                        }
                        // The working database is restored before SaveAs, so a failure while
                        // saving does not leave the host pointing at a side database that is about
                        // to be disposed.
                        HostApplicationServices.WorkingDatabase = doc.Database; // 恢复工作数据库
                        // The file is saved over its own path in the current DWG format. Each file
                        // is therefore overwritten in place and, if it was older, raised to the
                        // current version.
                        db.SaveAs(db.Filename, DwgVersion.Current);
                        db.Dispose();
                        // A full collection after each file keeps memory from piling up across a
                        // large batch of drawings.
                        GC.Collect();
                    }
                }
            }
            // This runs after the dialog is disposed, and it also runs when the list was empty.
            MessageBox.Show(msgFinish);
        }

        // 弹出窗口选择目录下所有文件操作
        public static void SetDwgsData(string cationOpenDlg, string cationWait,
            string msgFinish, DelegateSet Op)
        {
            //1选择目录
            FolderBrowserDialog dlgDir = new FolderBrowserDialog();
            // Cancel returns at once: no dialog, no files touched and no finish message.
            if (dlgDir.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            string dir = dlgDir.SelectedPath;
            // An empty selection is treated like Cancel.
            if (dir == "")
            {
                return;
            }

            //2获取目录下所有图文件
            List<string> files = new List<string>();
            // GetFileList descends into subfolders. The list therefore holds each folder's own DWG
            // files first, then those of its subfolders, depth first.
            GetFileList(dir, files);

            using (frmWaiting dlgWaiting = new frmWaiting())
            {
                dlgWaiting.Count = files.Count;
                dlgWaiting.Fun = cationWait;
                // This runs the same per-file cycle as the list overload: lock once, open a side
                // database, swap the working database, run Op in a transaction, restore, save in
                // place.
                Application.ShowModelessDialog(dlgWaiting);

                //3根据指定的操作方法进行文件操作
                if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                Document doc = Application.DocumentManager.MdiActiveDocument;
                using (DocumentLock docLock = doc.LockDocument())
                {
                    int index = 0;

                    foreach (var item in files)
                    {
                        dlgWaiting.Index = ++index;
                        dlgWaiting.FileName = item;
                        System.Windows.Forms.Application.DoEvents();
                        dlgWaiting.Update();
                        if (!dlgWaiting.TopMost)
                        {
                            dlgWaiting.TopMost = true;
                        }

                        // The path comes from the folder scan, so these files are edited in place,
                        // not copied first.
                        Database db = CADEntAdd.Getdb(item, FileShare.ReadWrite, false);
                        HostApplicationServices.WorkingDatabase = db; // 设置工作数据库为db
                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            CADLayer.ReLockLayer(db, trans); // 释放所有锁定层
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                            BlockTableRecord btr =
                                trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)
                                as BlockTableRecord;

                            // An exception from Op ends the whole batch here. Files before it have
                            // already been saved; the rest are left unchanged.
                            Op(db, trans, bt, btr);

                            trans.Commit();
                        }
                        HostApplicationServices.WorkingDatabase = doc.Database; // 恢复工作数据库
                        // db.Filename is the path the database was read from, so this overwrites
                        // the scanned file.
                        db.SaveAs(db.Filename, DwgVersion.Current);
                        db.Dispose();
                        GC.Collect();
                    }
                }
            }
            MessageBox.Show(msgFinish);
        }
        // 弹出窗口选择目录下所有文件操作(省略事物代码)
        public static void SetDwgsDataForDb(string cationOpenDlg, string cationWait,
            string msgFinish, DelegateSetForDb Op)
        {
            //1选择目录
            FolderBrowserDialog dlgDir = new FolderBrowserDialog();
            if (dlgDir.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            string dir = dlgDir.SelectedPath;
            if (dir == "")
            {
                return;
            }

            //2获取目录下所有图文件
            List<string> files = new List<string>();
            // This variant hands Op only the database, so Op must start and commit its own
            // transactions.
            GetFileList(dir, files);

            using (frmWaiting dlgWaiting = new frmWaiting())
            {
                dlgWaiting.Count = files.Count;
                dlgWaiting.Fun = cationWait;
                Application.ShowModelessDialog(dlgWaiting);

                //3根据指定的操作方法进行文件操作
                if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                Document doc = Application.DocumentManager.MdiActiveDocument;
                using (DocumentLock docLock = doc.LockDocument())
                {
                    int index = 0;

                    foreach (var item in files)
                    {
                        // Progress handling matches the other batch methods; only the work done
                        // per file differs.
                        dlgWaiting.Index = ++index;
                        dlgWaiting.FileName = item;
                        System.Windows.Forms.Application.DoEvents();
                        dlgWaiting.Update();
                        if (!dlgWaiting.TopMost)
                        {
                            dlgWaiting.TopMost = true;
                        }
                        Database db = CADEntAdd.Getdb(item, FileShare.ReadWrite, false);
                        HostApplicationServices.WorkingDatabase = db; // 设置工作数据库为db

                        // Nothing here starts or commits a transaction. Only changes that Op
                        // commits itself reach the file saved two lines below.
                        Op(db);

                        HostApplicationServices.WorkingDatabase = doc.Database; // 恢复工作数据库
                        // The file is saved in place in the current DWG format, as in the other
                        // Set methods.
                        db.SaveAs(db.Filename, DwgVersion.Current);
                        db.Dispose();
                        GC.Collect();
                    }
                }
            }
            MessageBox.Show(msgFinish);
        }
        // 弹出窗口选择目录下所有文件操作
        public static void SetDwgsDataHide(string cationOpenDlg, string cationWait,
            string msgFinish, DelegateSet Op)
        {
            //1选择目录
            FolderBrowserDialog dlgDir = new FolderBrowserDialog();
            if (dlgDir.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            string dir = dlgDir.SelectedPath;
            if (dir == "")
            {
                return;
            }

            //2获取目录下所有图文件
            List<string> files = new List<string>();
            GetFileList(dir, files);

            using (frmWaiting dlgWaiting = new frmWaiting())
            {
                dlgWaiting.Count = files.Count;
                dlgWaiting.Fun = cationWait;
                Application.ShowModelessDialog(dlgWaiting);
                // Pumping messages right after showing the dialog lets it paint before the first
                // file is opened.
                System.Windows.Forms.Application.DoEvents();
                if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                Document doc = Application.DocumentManager.MdiActiveDocument;
                using (DocumentLock docLock = doc.LockDocument())
                {
                    int index = 0;

                    foreach (var item in files)
                    {
                        dlgWaiting.Index = ++index;
                        dlgWaiting.FileName = item;
                        System.Windows.Forms.Application.DoEvents();
                        // Unlike the other Set methods, TopMost is not forced here, so the dialog
                        // can drop behind other windows.
                        dlgWaiting.Update();

                        Database db = CADEntAdd.Getdb(item, FileShare.ReadWrite, false);
                        HostApplicationServices.WorkingDatabase = db; // 设置工作数据库为db
                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            CADLayer.ReLockLayer(db, trans); // 释放所有锁定层
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                            BlockTableRecord btr =
                                trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)
                                as BlockTableRecord;

                            Op(db, trans, bt, btr);

                            trans.Commit();
                            // Here the restore and save happen inside the transaction block right
                            // after Commit. The commit comes first, so the written file still
                            // includes Op's changes.
                            HostApplicationServices.WorkingDatabase = doc.Database; // 恢复工作数据库
                            // item and db.Filename are the same scanned path, so the file is
                            // overwritten in place.
                            db.SaveAs(item, DwgVersion.Current);
                        }
                        // The database is disposed after the transaction block has closed.
                        db.Dispose();


                    }
                }
            }
            MessageBox.Show(msgFinish);
        }
        /// <summary>
        /// 弹出窗口选择目录下所有文件操作,带输出功能
        /// </summary>
        /// <param name="cationOpenDlg"></param>
        /// <param name="cationWait"></param>
        /// <param name="msgFinish"></param>
        /// <param name="Op"></param>
        /// <returns></returns>
        public static string SetDwgsDataReString(string cationOpenDlg, string cationWait,
            string msgFinish, DelegateSetReStr Op)
        {
            // One builder collects both the delegate's returned text and error lines. Whether it
            // is empty decides both the finish message and whether the caller gets an empty
            // string.
            StringBuilder sb = new StringBuilder();

            try
            {
                //1选择目录
                FolderBrowserDialog dlgDir = new FolderBrowserDialog();
                if (dlgDir.ShowDialog() == DialogResult.Cancel)
                {
                    return "";
                }
                string dir = dlgDir.SelectedPath;
                if (dir == "")
                {
                    return "";
                }


                // Finds the last backslash so the folder name can be split from its parent path.
                int nIndex = dir.LastIndexOf('\\');
                // For example, dir "D:\work\plans" gives nIndex 7, so desdir becomes "D:\work\" +
                // "升版后 " + "plans", a sibling folder whose name has that prefix.
                string desdir = dir.Substring(0, nIndex + 1) + "升版后 " + dir.Substring(nIndex + 1, dir.Length - nIndex - 1);
                // The whole tree is copied first, overwriting files already in the target. All
                // edits below are then made on the copies and the selected folder keeps its
                // original drawings.
                CopyDir(dir, desdir);

                //2获取目录下所有图文件
                List<string> files = new List<string>();
                // The scan runs on the copy, so every path in files points inside desdir.
                GetFileList(desdir, files);

                //然后依据copy过来的dwg来修改
                using (frmWaiting dlgWaiting = new frmWaiting())
                {
                    dlgWaiting.Count = files.Count;
                    dlgWaiting.Fun = cationWait;
                    Application.ShowModelessDialog(dlgWaiting);
                    System.Windows.Forms.Application.DoEvents();

                    //3根据指定的操作方法进行文件操作
                    int i = 0;
                    // doc is declared outside the loop so the error handler below can reach the
                    // document opened for the current file.
                    Document doc = null;
                    foreach (var item in files)
                    {
                        try
                        {
                            // This is checked per file because each drawing is closed after use,
                            // which can leave no document open before the next file.
                            if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                            dlgWaiting.Index = ++i;
                            dlgWaiting.FileName = item;
                            System.Windows.Forms.Application.DoEvents();
                            dlgWaiting.Update();
                            try
                            {
                                // Each copy is opened as an editor document, not as a side
                                // database. This allows the view zoom and CloseAndSave below.
                                doc = CADFile.OpenFile(item, false);
                                Database db = doc.Database;

                                using (DocumentLock docLock = doc.LockDocument())
                                {
                                    // Zooms to the drawing extents while the document is locked,
                                    // before the edit, so the view saved with the file covers the
                                    // whole drawing.
                                    CADView.ZoomExt(doc);

                                    using (Transaction trans = db.TransactionManager.StartTransaction())
                                    {

                                        CADLayer.ReLockLayer(db, trans); // 释放所有锁定层
                                        BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                                        BlockTableRecord btr =
                                            trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)
                                            as BlockTableRecord;
                                        // The registered-application table is opened for write so
                                        // the delegate can register application names before
                                        // attaching extended data.
                                        RegAppTable rate = trans.GetObject(db.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
                                        // Op's returned string is appended unchanged, so Op must
                                        // add its own separators or newlines.
                                        sb.Append(Op(db, trans, bt, btr, rate));

                                        trans.Commit();
                                    }

                                }


                                // Writes the document back to the same copied path and closes it.
                                // That closing is why the document count is checked at the top of
                                // each iteration.
                                doc.CloseAndSave(item);

                                doc.Dispose();
                                db.Dispose();
                                GC.Collect();
                            }
                            catch (System.Exception ex)
                            {
                                // The error is recorded as the path, a full-width colon and the
                                // message. The loop then moves on to the next file instead of
                                // stopping the batch.
                                sb.Append(item + "：" + ex.Message + "\n");
                                GC.Collect();
                                // If the failed document is still open, it is closed without
                                // saving so a half-edited copy is not written and the next file
                                // does not open on top of it.
                                if (CADFile.IsFileOpend(item)) doc.CloseAndDiscard();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // The outer per-file catch covers failures outside the open-and-edit
                            // block, such as creating the blank document or updating progress. The
                            // loop still continues.
                            sb.Append(item + "：" + ex.Message + "\n");
                        }
                    }
                    // Any appended text, even non-error output from Op, suppresses the finish
                    // message. The caller then sees the text in the returned string instead.
                    if (sb.Length == 0)
                        MessageBox.Show(msgFinish);
                }
            }
            catch (System.Exception ex)
            {
                // The outermost catch covers failures before the loop, such as CopyDir or the
                // folder scan. That message carries no file name.
                sb.Append(ex.Message + "\n");
            }



            return sb.ToString();
        }
        /// <summary>
        /// Copies a directory tree recursively, creating target folders as needed and overwriting
        /// files that already exist.
        /// </summary>
        private static void CopyDir(string srcPath, string aimPath)
        {
            // 检查目标目录是否以目录分割字符结束如果不是则添加之
            if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
            {
                aimPath += Path.DirectorySeparatorChar;
            }
            // 判断目标目录是否存在如果不存在则新建之
            if (!Directory.Exists(aimPath))
            {
                // CreateDirectory also creates any missing parent folders, so a deep target path
                // needs no preparation.
                Directory.CreateDirectory(aimPath);
            }
            // 得到源目录的文件列表，该里面是包含文件以及目录路径的一个数组
            string[] fileList = Directory.GetFileSystemEntries(srcPath);
            //遍历所有的文件和目录
            foreach (string file in fileList)
            {
                //先当作目录处理如果存在这个目录就递归Copy该目录下面的文件

                if (Directory.Exists(file))
                {
                    // Each subfolder is copied under the same name inside the target. The
                    // recursive call adds the trailing separator itself.
                    CopyDir(file, aimPath + Path.GetFileName(file));
                }
                //否则直接Copy文件
                else
                {
                    // The true flag overwrites an existing target file. Running twice onto the
                    // same desdir therefore refreshes the copies instead of failing.
                    File.Copy(file, aimPath + Path.GetFileName(file), true);
                }
            }
        }
        /// <summary>
        /// This list overload follows the same flow as the folder-picking ReString method but skips
        /// the copy step. The given files are opened, edited and saved at their own paths.
        /// </summary>
        public static string SetDwgsDataReString(string cationOpenDlg, string cationWait,
    string msgFinish, List<string> files, DelegateSetReStr Op)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                using (frmWaiting dlgWaiting = new frmWaiting())
                {
                    dlgWaiting.Count = files.Count;
                    dlgWaiting.Fun = cationWait;
                    Application.ShowModelessDialog(dlgWaiting);
                    System.Windows.Forms.Application.DoEvents();

                    //3根据指定的操作方法进行文件操作
                    int i = 0;
                    Document doc = null;
                    foreach (var item in files)
                    {
                        try
                        {
                            // A blank document is created when none is open, because the previous
                            // file's CloseAndSave may have closed the last one.
                            if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                            dlgWaiting.Index = ++i;
                            dlgWaiting.FileName = item;
                            System.Windows.Forms.Application.DoEvents();
                            dlgWaiting.Update();
                            try
                            {
                                doc = CADFile.OpenFile(item, false);
                                Database db = doc.Database;

                                using (DocumentLock docLock = doc.LockDocument())
                                {
                                    // As in the folder version, each document is zoomed to extents
                                    // before the delegate runs.
                                    CADView.ZoomExt(doc);

                                    using (Transaction trans = db.TransactionManager.StartTransaction())
                                    {

                                        CADLayer.ReLockLayer(db, trans); // 释放所有锁定层
                                        BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                                        BlockTableRecord btr =
                                            trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)
                                            as BlockTableRecord;
                                        RegAppTable rate = trans.GetObject(db.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
                                        sb.Append(Op(db, trans, bt, btr, rate));

                                        trans.Commit();
                                    }

                                }


                                // Unlike the folder version, item is the caller's own path, so the
                                // original file is overwritten.
                                doc.CloseAndSave(item);

                                doc.Dispose();
                                db.Dispose();
                                GC.Collect();
                            }
                            catch (System.Exception ex)
                            {
                                sb.Append(item + "：" + ex.Message + "\n");
                                GC.Collect();
                                // Closes without saving when the failure left this file open, so
                                // the original is not overwritten with partial edits.
                                if (CADFile.IsFileOpend(item)) doc.CloseAndDiscard();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            sb.Append(item + "：" + ex.Message + "\n");
                        }
                    }
                    // The finish message appears only when neither Op nor any error added text.
                    if (sb.Length == 0)
                        MessageBox.Show(msgFinish);
                }
            }
            catch (System.Exception ex)
            {
                sb.Append(ex.Message + "\n");
            }



            return sb.ToString();
        }
        /// <summary>
        /// Works like the folder-picking ReString method but on side databases read straight from
        /// the selected folder, with no copy and no editor documents opened.
        /// </summary>
        public static string SetDwgsDataHideReString(string cationOpenDlg, string cationWait,
            string msgFinish, DelegateSetReStr Op)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                //1选择目录
                FolderBrowserDialog dlgDir = new FolderBrowserDialog();
                if (dlgDir.ShowDialog() == DialogResult.Cancel)
                {
                    return "";
                }
                string dir = dlgDir.SelectedPath;
                if (dir == "")
                {
                    return "";
                }

                //2获取目录下所有图文件
                List<string> files = new List<string>();
                GetFileList(dir, files);

                using (frmWaiting dlgWaiting = new frmWaiting())
                {
                    dlgWaiting.Count = files.Count;
                    dlgWaiting.Fun = cationWait;
                    Application.ShowModelessDialog(dlgWaiting);
                    System.Windows.Forms.Application.DoEvents();

                    int i = 0;
                    Document doc = null;
                    foreach (var item in files)
                    {
                        try
                        {
                            dlgWaiting.Index = ++i;
                            dlgWaiting.FileName = item;
                            System.Windows.Forms.Application.DoEvents();
                            dlgWaiting.Update();

                            // The side database is opened before the document check. A read
                            // failure is caught below and recorded against this file.
                            Database db = CADEntAdd.Getdb(item, FileShare.ReadWrite, false);
                            if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                            // The active document is used only to take a lock while the side
                            // database is edited.
                            doc = Application.DocumentManager.MdiActiveDocument;

                            using (DocumentLock docLock = doc.LockDocument())
                            {
                                using (Transaction trans = db.TransactionManager.StartTransaction())
                                {
                                    CADLayer.ReLockLayer(db, trans); // 释放所有锁定层
                                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                                    BlockTableRecord btr =
                                        trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)
                                        as BlockTableRecord;
                                    RegAppTable rate = trans.GetObject(db.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
                                    // Op's text is appended before the commit, so text returned
                                    // before a failing commit still reaches the result.
                                    sb.Append(Op(db, trans, bt, btr, rate));

                                    trans.Commit();
                                }
                            }
                            db.Dispose();
                        }
                        catch (System.Exception ex)
                        {
                            // Per-file errors are recorded and the loop continues, so one bad
                            // drawing does not stop the rest.
                            sb.Append(item + "：" + ex.Message + "\n");
                            GC.Collect();
                            if (CADFile.IsFileOpend(item))
                                doc.CloseAndDiscard();

                        }
                    }
                    if (sb.Length == 0)
                        MessageBox.Show(msgFinish);
                }
            }
            catch (System.Exception ex)
            {
                sb.Append(ex.Message + "\n");
            }



            return sb.ToString();
        }
        /// <summary>
        /// 指定多个文件操作
        /// </summary>
        /// <param name="cationOpenDlg"></param>
        /// <param name="cationWait"></param>
        /// <param name="msgFinish"></param>
        /// <param name="files"></param>
        /// <param name="Op"></param>
        /// <returns></returns>
        public static object GetDwgsData(string cationOpenDlg, string cationWait,
             string msgFinish, List<string> files, DelegateGet Op)
        {
            // rtn starts as null and is passed by ref to every delegate call. Op can therefore
            // build on the value left by earlier files, for example by creating a list on the
            // first file and appending to it on later ones.
            object rtn = null;

            using (frmWaiting dlgWaiting = new frmWaiting())
            {
                dlgWaiting.Count = files.Count;
                dlgWaiting.Fun = cationWait;
                Application.ShowModelessDialog(dlgWaiting);

                int index = 0;

                // Each side database is disposed once the delegate has read it.
                foreach (var item in files)
                {
                    dlgWaiting.Index = ++index;
                    dlgWaiting.FileName = item;
                    System.Windows.Forms.Application.DoEvents();
                    dlgWaiting.Update();
                    if (!dlgWaiting.TopMost)
                    {
                        dlgWaiting.TopMost = true;
                    }

                    // Each file is read as a side database, so nothing is opened in the editor
                    // while data is gathered.
                    Database db = CADEntAdd.Getdb(item, FileShare.ReadWrite, false);

                    Document doc;
                    // A document is ensured only so that it can be locked around the read.
                    if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                    doc = Application.DocumentManager.MdiActiveDocument;
                    using (DocumentLock docLock = doc.LockDocument())
                    {
                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            // The tables are opened for read only, since this path gathers data
                            // and does not change the drawing.
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord btr =
                                trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead)
                                as BlockTableRecord;

                            // No Commit follows, so the transaction is aborted when the using
                            // block ends. For read-only access this discards nothing.
                            Op(db, trans, bt, btr, ref rtn);

                        }
                    }
                    db.Dispose();
                }
            }
            // The result is whatever the last Op call left in rtn. It is null when the list is
            // empty or no call assigned it.
            return rtn;
        }

        /// <summary>
        /// 指定多个文件操作
        /// </summary>
        /// <param name="cationOpenDlg"></param>
        /// <param name="cationWait"></param>
        /// <param name="files"></param>
        /// <param name="Op"></param>
        /// <returns></returns>
        public static object GetDwgsData(string cationOpenDlg, string cationWait,
            List<string> files, DelegateGet Op)
        {


            // Same flow as the overload above, without a finish message parameter.
            object rtn = null;

            using (frmWaiting dlgWaiting = new frmWaiting())
            {

                dlgWaiting.Count = files.Count;
                dlgWaiting.Fun = cationWait;


                Application.ShowModelessDialog(dlgWaiting);

                int index = 0;

                foreach (var item in files)
                {
                    dlgWaiting.Index = ++index;
                    dlgWaiting.FileName = item;
                    System.Windows.Forms.Application.DoEvents();
                    dlgWaiting.Update();
                    if (!dlgWaiting.TopMost)
                    {
                        dlgWaiting.TopMost = true;
                    }
                    // Each drawing is read into its own side database and disposed after the read.
                    Database db = CADEntAdd.Getdb(item, FileShare.ReadWrite, false);

                    Document doc;
                    if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                    doc = Application.DocumentManager.MdiActiveDocument;
                    using (DocumentLock docLock = doc.LockDocument())
                    {
                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord btr =
                                trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead)
                                as BlockTableRecord;

                            // Results accumulate through the ref argument across files, in list
                            // order.
                            Op(db, trans, bt, btr, ref rtn);

                        }
                    }
                    db.Dispose();
                }
            }

            return rtn;
        }
        /// <summary>
        /// 弹出窗口选择目录下所有文件操作
        /// </summary>
        /// <param name="cationOpenDlg"></param>
        /// <param name="cationWait"></param>
        /// <param name="msgFinish"></param>
        /// <param name="Op"></param>
        /// <returns></returns>
        public static object GetDwgsData(string cationOpenDlg, string cationWait,
            string msgFinish, DelegateGet Op)
        {
            // A cancelled or empty folder selection returns null, the same result as a scan that
            // finds no drawings.
            object rtn = null;

            //1选择目录
            FolderBrowserDialog dlgDir = new FolderBrowserDialog();
            if (dlgDir.ShowDialog() == DialogResult.Cancel)
            {
                return null;
            }
            string dir = dlgDir.SelectedPath;
            if (dir == "")
            {
                return null;
            }

            //2获取目录下所有图文件
            List<string> files = new List<string>();
            // Recursive scan of the selected folder; files from every subfolder are read.
            GetFileList(dir, files);

            using (frmWaiting dlgWaiting = new frmWaiting())
            {
                dlgWaiting.Count = files.Count;
                dlgWaiting.Fun = cationWait;
                Application.ShowModelessDialog(dlgWaiting);

                int index = 0;

                foreach (var item in files)
                {
                    dlgWaiting.Index = ++index;
                    dlgWaiting.FileName = item;
                    System.Windows.Forms.Application.DoEvents();
                    dlgWaiting.Update();
                    // Unlike the list overloads, TopMost is not forced on the dialog in this
                    // variant.
                    Database db = CADEntAdd.Getdb(item, FileShare.ReadWrite, false);

                    Document doc;
                    if (Application.DocumentManager.Count == 0) Application.DocumentManager.Add("acadiso.dwt");

                    doc = Application.DocumentManager.MdiActiveDocument;
                    using (DocumentLock docLock = doc.LockDocument())
                    {
                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord btr =
                                trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead)
                                as BlockTableRecord;

                            // Read-only pass; the transaction is never committed and each file
                            // stays unchanged on disk.
                            Op(db, trans, bt, btr, ref rtn);

                        }
                    }
                    db.Dispose();
                }
            }

            // Returns the value built up in rtn across all scanned files.
            return rtn;
        }
        /// <summary>
        /// 得到所有文件
        /// </summary>
        /// <param name="dicPath"></param>
        /// <param name="fileList"></param>
        public static void GetFileList(string dicPath, List<string> fileList)
        {
            // Only the files directly in this folder are listed here; subfolders are handled by
            // the recursion below.
            string[] filePath = Directory.GetFiles(dicPath);

            foreach (string filePaths in filePath)
            {
                // Compares the last three characters case-insensitively, so "a.dwg" and "B.DWG"
                // match but "c.dwt" and "d.bak" do not.
                if (filePaths.Substring(filePaths.Length - 3).ToUpper().Equals("DWG"))
                {
                    // Paths are appended to the caller's list, so several calls with one list
                    // accumulate results, and a repeated folder yields duplicate entries.
                    fileList.Add(filePaths);
                }
            }

            //得到目录数组
            DirectoryInfo dicInfo = new DirectoryInfo(dicPath);

            //递归得到子目录的路径
            DirectoryInfo[] subDicInfo = dicInfo.GetDirectories();
            // Each subfolder is scanned depth first after the current folder's files, which fixes
            // the order the batch methods process files in.
            foreach (DirectoryInfo subDic in subDicInfo)
            {
                GetFileList(subDic.FullName, fileList);
            }
        }
    }
}
