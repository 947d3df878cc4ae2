/*
 * Merges several DWG files into the active drawing, laying them out in a grid that starts at a
 * picked point. ToJoinDwg() asks whether to gather drawings from a folder tree (GetFileList) or
 * from a multi-select file dialog, then passes the paths to ToJoinDwg(string[]). That overload
 * asks for an insertion point, keeps one transaction open on the active drawing, and calls
 * FileEntIdsToCurrentDwg for each file. That method copies the file's entities in with their
 * lower-left corner on the current point and returns their bounds. The bounds set where the next
 * file goes: beside the last one while the folder stays the same, or on a new row below when it
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using PELRADOR.Common.CAD;
using System.Windows.Forms;
using System.IO;
using PELRADOR.Common.CAD.UI;

namespace PELRADOR.Tools.CAD
{
    public class JoinDwg
    {
        Document doc = null;
        public JoinDwg()
        {
            // Captured once at construction, so every prompt, message and insertion later goes to
            // the drawing that was active when the object was created.
            doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        }

        /// <summary>
        /// 合并图纸，确定是文件夹或文件
        /// 做法：选择任意点，依次插入文件，因为是同比例的，用图形X差作为水平间距
        /// </summary>
        public void ToJoinDwg()
        {
            PromptStringOptions pStrOpt = new PromptStringOptions("\n\n是选择文件夹合并图纸(D),还是选择文件合并图纸(F)");
            pStrOpt.DefaultValue = "D";
            PromptResult pStrRes = doc.Editor.GetString(pStrOpt);
            // Only D or F, in either case, leads anywhere; any other answer ends the command
            // without doing anything.
            if (pStrRes.StringResult.ToUpper().Equals("D"))
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                if (dlg.ShowDialog() == DialogResult.Cancel) return;
                string path = dlg.SelectedPath;
                // An empty selection is ignored, so no search or prompt follows.
                if (path != string.Empty)
                {
                    List<string> fileList = new List<string>();
                    // The list is filled depth-first: a folder's own drawings come before those of
                    // its subfolders. This keeps files from one folder next to each other, which
                    // the row logic relies on.
                    GetFileList(path, fileList);
                    string[] files = new string[fileList.Count];
                    fileList.CopyTo(files);
                    ToJoinDwg(files);
                    doc.Editor.UpdateScreen();
                }
            }
            else if (pStrRes.StringResult.ToUpper().Equals("F"))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Multiselect = true;
                dlg.Filter = "图形(*.dwg)|*dwg";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string[] files = dlg.FileNames;
                    ToJoinDwg(files);
                    doc.Editor.UpdateScreen();
                }
            }
        }

        /// <summary>
        /// 从小到大排序
        /// </summary>
        /// <param name="files"></param>
        private void SortFiles(string[] files)
        {
            if (files.Length > 1)
            {
                for (int i = 0; i < files.Length-1; i++)
                {
                    for (int j = i + 1; j < files.Length; j++)
                    {
                        if (files[i].CompareTo(files[j])>0)
                        {
                            string temp = files[i];
                            files[i] = files[j];
                            files[j] = temp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 文件检索(递归)
        /// </summary>
        /// <param name="dicPath"></param>
        /// <param name="fileList"></param>
        public static void GetFileList(string dicPath, List<string> fileList)
        {
            // Only the files directly in this folder; subfolders are handled by the recursion
            // below.
            string[] strFiles = System.IO.Directory.GetFiles(dicPath);
            foreach (string file in strFiles)
            {
                // Tests the last three characters of the whole path without regard to case, so
                // both plan.dwg and PLAN.DWG are collected.
                if (file.Substring(file.Length - 3).ToUpper().Equals("DWG"))
                {
                    fileList.Add(file);
                }
            }

            DirectoryInfo front = new DirectoryInfo(dicPath);
            DirectoryInfo[] dirs = front.GetDirectories();
            foreach (DirectoryInfo dir in dirs) //递归
            {
                GetFileList(dir.FullName,fileList);
            }
        }

        /// <summary>
        /// 多个文件插入为一个文件中
        /// </summary>
        /// <param name="files"></param>
        private void ToJoinDwg(string[] files)
        {
            Point3d ptOri = new Point3d();
            // If no point is picked, nothing is inserted and no summary is printed.
            if (CADInteract.SelectPt(doc.Editor, "\n请选择插入点", out ptOri))
            {
                // Keeps the starting X so that each new row can return to the left edge.
                Point3d ptSave = ptOri;
                // Starts at the lowest double so the first measured height always replaces it. It
                // is never reset, so row spacing only grows over the run.
                double maxYSpace = double.MinValue;
                int count = 0;

                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    BlockTable bt = null;
                    BlockTableRecord btr = null;
                    RegAppTable rat = null;
                    // The returned records are not used here. Opening them for write within this
                    // transaction comes before any drawing is inserted.
                    CADEntAdd.GetBtBtr(doc.Database, tr, out bt, out btr, out rat, OpenMode.ForWrite);

                    using (frmWaiting frm = new frmWaiting())
                    {
                        frm.Count = files.Length;
                        frm.Fun = "拆图";
                        frm.Show();
                        for (int i = 0; i < files.Length; i++)
                        {
                            // Updates the progress window, and DoEvents handles pending Windows
                            // messages so the window repaints while the loop blocks the UI thread.
                            frm.Index = i;
                            frm.FileName = files[i];
                            frm.Update();
                            if (!frm.TopMost) frm.TopMost = true;
                            System.Windows.Forms.Application.DoEvents();
                            Point3d ptMin, ptMax;
                            // A failed file returns false, so ptOri stays where it is and the next
                            // file takes its place.
                            if (FileEntIdsToCurrentDwg(files[i], ptOri, out ptMin, out ptMax))
                            {
                                if (ptMax.Y - ptMin.Y > maxYSpace) maxYSpace = ptMax.Y - ptMin.Y;
                                if (i + 1 < files.Length)
                                {
                                    string fileName1 = Path.GetFileName(files[i]);
                                    string fileName2 = Path.GetFileName(files[i + 1]);
                                    // Compares the folder parts of the two paths by removing each
                                    // file name. For example, a\1.dwg followed by b\2.dwg starts a
                                    // new row, while a\1.dwg followed by a\2.dwg stays on the same
                                    // row.
                                    if (!files[i].Replace(fileName1, string.Empty).Equals(files[i + 1].Replace(fileName2, string.Empty)))
                                    {
                                        // A new row returns to the starting X and drops by the
                                        // tallest drawing seen so far, its own drawings included
                                        // (each rises from its insertion point), plus a 30-unit
                                        // gap. For example, with heights of 200 and 300 placed and
                                        // 100 to come, the next row starts 330 below the current one.
                                        for (int j = i + 1; j < files.Length
                                            && files[j].Replace(Path.GetFileName(files[j]), string.Empty).Equals(files[i + 1].Replace(fileName2, string.Empty)); j++)
                                        {
                                            // Files that cannot be opened are skipped and do not
                                            // count toward the height. UpdateExt(true) recomputes
                                            // Extmin and Extmax so they reflect the file's actual
                                            // contents.
                                            using (Database dbNext = CADEntAdd.Getdb(files[j], FileShare.Read, true))
                                            {
                                                if (dbNext == null) continue;
                                                dbNext.UpdateExt(true);
                                                if (dbNext.Extmax.Y - dbNext.Extmin.Y > maxYSpace) maxYSpace = dbNext.Extmax.Y - dbNext.Extmin.Y;
                                            }
                                        }
                                        ptOri = new Point3d(ptSave.X, ptOri.Y - maxYSpace - 30, 0);
                                    }
                                    else
                                    {
                                        // Moves to the right by this drawing's width plus a
                                        // 30-unit gap. For example, a drawing 500 wide placed at
                                        // X=0 puts the next one at X=530.
                                        ptOri = new Point3d(ptOri.X + (ptMax.X - ptMin.X) + 30, ptOri.Y, 0);
                                    }
                                }
                                else
                                {
                                    // The last file still moves the point, but nothing more is
                                    // placed after it.
                                    ptOri = new Point3d(ptOri.X + (ptMax.X - ptMin.X) + 30, ptOri.Y, 0);
                                }
                                count++;
                            }
                        }
                        // A single commit after the loop covers every insertion made while the
                        // transaction was open.
                        tr.Commit();
                    }
                }
                // Reports how many files were chosen and how many were actually inserted. Files
                // that failed make up the difference.
                doc.Editor.WriteMessage("\n选择文件 " + files.Length + " 张，插入图中 " + count + " 张");
            }
        }

        /// <summary>
        /// 某个图中的图形，以选定点插入当前图中
        /// </summary>
        /// <param name="filePathName"></param>
        /// <param name="pt"></param>
        /// <param name="ptMinOut"></param>
        /// <param name="ptMaxOut"></param>
        /// <returns></returns>
        private bool FileEntIdsToCurrentDwg(string filePathName, Point3d pt, out Point3d ptMinOut, out Point3d ptMaxOut)
        {
            // Both out values must be set before the try, because the catch path returns without
            // setting them again.
            ptMinOut = new Point3d();
            ptMaxOut = new Point3d();
            try
            {
                Database db = CADEntAdd.Getdb(filePathName, FileShare.Read, false);
                using (db)
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = null;
                    BlockTableRecord btr = null;
                    RegAppTable rat = null;
                    // Opened for read only, since the source file is only measured and copied,
                    // never changed.
                    CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out rat, OpenMode.ForRead);
                    ObjectIdCollection idsForamtCopy = new ObjectIdCollection();
                    double xMin = double.MaxValue;
                    double yMin = double.MaxValue;
                    double xMax = double.MinValue;
                    double yMax = double.MinValue;

                    //获取图最外侧的点
                    foreach (ObjectId id in btr)
                    {
                        idsForamtCopy.Add(id);
                        Point3d ptMinTemp, ptMaxTemp;
                        Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                        CADEntEdit.GetMinMaxPt(ent, out ptMinTemp, out ptMaxTemp);
                        if (ptMinTemp.X < xMin) xMin = ptMinTemp.X;
                        if (ptMinTemp.Y < yMin) yMin = ptMinTemp.Y;
                        if (ptMaxTemp.X > xMax) xMax = ptMaxTemp.X;
                        if (ptMaxTemp.Y > yMax) yMax = ptMaxTemp.Y;
                    }
                    ptMinOut = new Point3d(xMin, yMin, 0);
                    ptMaxOut = new Point3d(xMax, yMax, 0);
                    // Writes the collected objects into a new in-memory database with its base
                    // point at the origin.
                    Database dbEntCopy = db.Wblock(idsForamtCopy, new Point3d());
                    // Moves the lower-left corner of the bounds onto pt. For example, bounds
                    // starting at (100,50) inserted at (0,0) give a displacement of (-100,-50).
                    Vector3d vector = new Vector3d(-ptMinOut.X + pt.X, -ptMinOut.Y + pt.Y, 0);
                    Matrix3d mt = Matrix3d.Displacement(vector);
                    // Copies the temporary database's contents into the active drawing with the
                    // displacement applied. The true argument leaves dbEntCopy itself intact, so
                    // it still has to be disposed below.
                    doc.Database.Insert(mt, dbEntCopy, true);
                    dbEntCopy.Dispose();
                    return true;
                }
            }
            catch (System.Exception er)
            {
                doc.Editor.WriteMessage("\n" + filePathName + " " + er.Message);
                return false;
            }
        }
    }
}
