/*
 * Exports regions of the active drawing into separate drawing files in a folder the user picks.
 * Boundaries tagged with the SPLIT app name are processed first, then those tagged FRAMEDATA. For
 * each boundary, its extents select the entities within and a new file is made from a template.
 * OpeEntToOtherDwg then copies that selection across, shifted so the boundary's minimum corner
 * lands at the origin. One transaction spans both groups and is never committed, and each group
 * ends with a message giving the boundary count and the number of files written.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;

using PELRADOR.Common.CAD;
using PELRADOR.Common.CAD.UI;
using PELRADOR.Common.DAL;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcWin = Autodesk.AutoCAD.Windows;


namespace PELRADOR.Tools.CAD
{
    public class SplitDwg
    {
        /// <summary>
        /// Captured at construction; every selection and transaction below uses this document.
        /// </summary>
        Document doc = null;
        public SplitDwg()
        {
            doc = AcApp.DocumentManager.MdiActiveDocument;
        }
        #region splitDwg
        #region ToSplitDwg
        public void ToSplitDwg()
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                ToOpeSplitDwg(fd.SelectedPath);
            }
        }
        #endregion
        #region ToOpeSplitDwg
        private void ToOpeSplitDwg(string filePath)
        {
            // The source drawing is only read, so the transaction is disposed without a commit.
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                #region SPLIT
                ObjectId[] idsSplit;
                if (CADSSet.TryGetSSetByAppName(doc.Editor, "SPLIT", out idsSplit))
                {
                    ToOpeSplitDwg(tr, filePath, idsSplit, true);
                }
                #endregion
                #region FRAMEDATA
                ObjectId[] idsFrameData;
                if (CADSSet.TryGetSSetByAppName(doc.Editor, "FRAMEDATA", out idsFrameData))
                {
                    ToOpeSplitDwg(tr, filePath, idsFrameData, false);
                }
                #endregion
            }
        }
        #endregion
        /// <summary>
        /// A boundary counts as a success only when the window finds entities, the new file is
        /// created and the copy is saved; isLog only chooses the message prefix, true for SPLIT
        /// markers and false for frames.
        /// </summary>
        private void ToOpeSplitDwg(Transaction tr, string filePath, ObjectId[] entIds, bool isLog)
        {
            Point3d ptMin, ptMax; int count = 0;
            ObjectId[] ids;
            using (frmWaiting frm = new frmWaiting())
            {
                frm.Count = entIds.Length;
                frm.Fun = "拆图";
                frm.Show();
                for (int i = 0; i < entIds.Length; i++)
                {
                    Entity ent = tr.GetObject(entIds[i], OpenMode.ForRead) as Entity;
                    CADEntEdit.GetMinMaxPt(ent, out ptMin, out ptMax);
                    // The name is built from the text of the two extents corners, so two
                    // boundaries with equal extents map to the same file name.
                    string filePathName = filePath + "\\" + ptMin.ToString() + " " + ptMax.ToString() + ".dwg";
                    frm.Index = i;
                    frm.FileName = filePathName;
                    frm.Update();
                    if (!frm.TopMost) frm.TopMost = true;
                    // Pumps pending window messages so the progress form repaints while this loop
                    // holds the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    if (CADSSet.TryGetSSetByCW(doc.Editor, ptMin, ptMax, out ids))
                    {
                        if (CADFile.NewFile(filePathName, LoginInfo.SetupPath + "\\Template\\NewFile\\NewFile.dwg"))
                        {
                            if (OpeEntToOtherDwg(tr, filePathName, ids, ptMin))
                            {
                                count++;
                            }
                        }
                    }
                }
            }
            if (isLog)
            {
                doc.Editor.WriteMessage("\n完成！拆图标记拆图得到" + entIds.Length + "张,成功" + count + "张");
            }
            else
            {
                doc.Editor.WriteMessage("\n完成！图框拆图得到" + entIds.Length + "张,成功" + count + "张");
            }
        }
        #region OpeEntToOtherDwg
        /// <summary>
        /// entIds--addEnt
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="filePathName"></param>
        /// <param name="entIds"></param>
        /// <returns></returns>
        private bool OpeEntToOtherDwg(Transaction tr, string filePathName, ObjectId[] entIds, Point3d ptMin)
        {
            try
            {
                Database db = CADEntAdd.Getdb(filePathName, System.IO.FileShare.Read, true);
                BlockTable bt; BlockTableRecord btr; RegAppTable regTable;
                CADEntAdd.GetBtBtr(doc.Database, tr, out bt, out btr, out regTable, OpenMode.ForRead);
                ObjectIdCollection ids = new ObjectIdCollection();
                foreach (ObjectId id in entIds)
                {
                    ids.Add(id);
                }
                // Wblock copies the entities into a temporary database based at the origin. Insert
                // then merges it into the target after moving it by the negated minimum corner;
                // for example, a ptMin of (1000, 500) shifts everything by (-1000, -500).
                Database dbBlock = doc.Database.Wblock(ids, new Point3d());
                #region 改为变换列表
                Vector3d vec = new Vector3d(-ptMin.X, -ptMin.Y, 0);
                Matrix3d mat = Matrix3d.Displacement(vec);
                #endregion
                db.Insert(mat, dbBlock, true);
                dbBlock.Dispose();

                // Overwrites the file the database was opened from, in the AC1021 format.
                db.SaveAs(db.OriginalFileName, DwgVersion.AC1021);
                db.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                // A failure is reported with the file name and counted as unsuccessful; the caller
                // moves on to the next boundary.
                doc.Editor.WriteMessage("\n" + filePathName + " " + ex.Message);
                return false;
            }
        }
        #endregion
        #endregion
    }
}
