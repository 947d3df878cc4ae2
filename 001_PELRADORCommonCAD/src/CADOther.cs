/*
 * Gathers small drawing utilities. GetTextL measures how wide a text string renders. ChangeCADVer
 * resaves every drawing in a chosen folder in another DWG format while showing a progress window.
 * DimPt labels both ends of the selected lines on a layer with their rounded X,Y coordinates.
 * DimPt keeps a list of points already labelled and passes it to DimPt_dwg on each call, so an end
 * point shared by several lines gets only one label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELRADOR.Common.CAD.UI;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
namespace PELRADOR.Common.CAD
{
    public class CADOther
    {
        /// <summary>
        /// 获得指定字符的长度
        /// </summary>
        /// <param name="strText">指定字符</param>
        /// <param name="height">指定文字高度</param>
        /// <returns>字符长度</returns>
        public static double GetTextL(Database db, string strText, double height, double w)
        {
            // The text sits at the origin, so the right edge of its extents is its length from the
            // insertion point.
            Point3d pt = new Point3d(0, 0, 0);
            DBText dbt = new DBText();

            // The DBText is never added to the database, and the transaction ends without a
            // commit, so nothing in the drawing changes.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                dbt.TextString = strText;
                dbt.Height = height;
                dbt.Position = pt;
                dbt.WidthFactor = w;
                return dbt.GeometricExtents.MaxPoint.X - pt.X;
            }
        }
        /// <summary>
        /// 转换Cad版本
        /// </summary>
        public static void ChangeCADVer()
        {
            // Cancelling the folder dialog or getting an empty path returns before any file is
            // touched.
            FolderBrowserDialog fd = new FolderBrowserDialog();
            if (fd.ShowDialog() == DialogResult.Cancel)
                return;
            string dir = fd.SelectedPath;
            if (dir == "")
                return;
            List<string> list = new List<string>();
            // GetFileList fills the list that drives both the progress count and the loop.
            CADDwgOps.GetFileList(dir, list);
            using (frmWaiting frm = new frmWaiting())
            {
                frm.Count = list.Count;
                frm.Fun = "请等待";
                // The progress form is modeless, so DoEvents and Update in the loop are what let
                // it repaint while files are processed on this thread.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(frm);
                int idx = 0;
                foreach (string item in list)
                {
                    frm.Index = ++idx;
                    frm.FileName = item;
                    System.Windows.Forms.Application.DoEvents();
                    frm.Update();
                    if (!frm.TopMost)
                    {
                        frm.TopMost = true;
                    }
                    // Each file is opened, locked while saving, then closed without a further save
                    // prompt, because its save has already been written.
                    Document doc = CADFile.OpenFile(item, false);
                    Database db;
                    using (DocumentLock l = doc.LockDocument())
                    {
                        db = doc.Database;

                        // The file is saved over itself under its own name in the
                        // DwgVersion.AC1021 format.
                        db.SaveAs(db.Filename, DwgVersion.AC1021);

                    }
                    // With no files in the folder, the loop does nothing and the completion
                    // message still appears.
                    doc.CloseAndDiscard();
                    doc.Dispose();
                }

            }
            System.Windows.Forms.MessageBox.Show("转换版本完成");
        }

        /// <summary>
        /// 给所选的直线两端标注坐标
        /// </summary>
        /// <param name="height">文字高度</param>
        public static void DimPt(string sorusLayerName, double height)
        {
            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Editor ed = doc.Editor;
                Database db = doc.Database;
                List<Point3d> lstPts = new List<Point3d>();

                ObjectId[] ids;
                // If no set of lines is obtained, the method returns inside the try, so neither
                // the error box nor the completion message is shown.
                if (!CADSSet.TryGetSSetByType(ed, sorusLayerName, "LINE", "LINE", out ids))
                    return;
                using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt;
                    BlockTableRecord btr;
                    RegAppTable rat;
                    // GetBtBtr opens the block table record for write, so DimPt_dwg can append
                    // text to it.
                    CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out rat, OpenMode.ForWrite);
                    foreach (ObjectId id in ids)
                    {
                        Line line = tr.GetObject(id, OpenMode.ForRead) as Line;
                        // Both ends pass through the same lstPts, so a point shared with an
                        // earlier line is skipped.
                        DimPt_dwg(tr, btr, lstPts, line.StartPoint, height,sorusLayerName);
                        DimPt_dwg(tr, btr, lstPts, line.EndPoint, height,sorusLayerName);

                    }
                    tr.Commit();
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            // This message also appears after an exception's message box, because the catch does
            // not return.
            System.Windows.Forms.MessageBox.Show("指定层上直线两端点坐标标注完成");
        }
        /// <summary>
        /// 给点添加文字标注
        /// </summary>
        /// <param name="tr">当事务管理器</param>
        /// <param name="btr">当前文档块表记录</param>
        /// <param name="lstPts">已经标注的点</param>
        /// <param name="pt">要标注的点</param>
        /// <param name="height">文字高度</param>
        private static void DimPt_dwg(Transaction tr, BlockTableRecord btr, List<Point3d> lstPts, Point3d pt, double height, string sorusLayerName)
        {
            // A point already in the list is skipped. A new point is recorded first, then
            // labelled.
            if (!lstPts.Contains(pt))
            {
                lstPts.Add(pt);
                // Coordinates are rounded by Convert.ToInt32, which rounds halves to even. For
                // example, (12.6, 7.5) becomes "13,8" and (12.5, 6.5) becomes "12,6". Values
                // beyond the Int32 range throw.
                string txt = Convert.ToInt32(pt.X).ToString() + "," + Convert.ToInt32(pt.Y).ToString();
                CADEntAdd.AddTextEray(tr, btr, pt, txt, Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 0), height, 0, TextHorizontalMode.TextMid, pt, sorusLayerName);
            }
        }
    }
}
