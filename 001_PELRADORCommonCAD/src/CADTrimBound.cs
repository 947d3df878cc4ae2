/*
 * Collects the model-space entities that lie inside an outline given as points, and copies a
 * chosen set of entities into another drawing file. ToTrimBound turns the points into a closed
 * polyline saved in model space, then walks model space in a second transaction. BindLstEnt keeps
 * each entity whose extents corners both fall inside the points. Other curves go to BindTrimEnts,
 * which splits them at the outline through ToTrim, PtnsAddPt and SortPoint3d and appends the kept
 * pieces to the entity's own space. The returned ids can then be handed to OpeEntsToOtherDwg,
 * which copies a template file and inserts those entities into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
/**
  * 根据输入的边界，获取边界中的图元元素。
  */
namespace PELRADOR.Common.CAD
{
    public class CADTrimBound
    {
        /// <summary>
        /// Padding added to each side of the outline's rectangle in ToTrim, so a piece that ends
        /// exactly on the outline still passes the strict less-than tests there.
        /// </summary>
        private const double DIST = 0.1;

        /// <summary>
        /// 1 点集转边界
        /// 2 再通过相交选择为原来的活动图形中的元素。
        /// </summary>
        /// <param name="db">[in]</param>
        /// <param name="lstPt">[in]通过点集创建的边界。</param>
        /// <returns>[out]可侵占的块集合（即被lstPt查到的元素的ObjectId）。</returns>
        public static List<ObjectId> ToTrimBound(Database db , List<Point3d> lstPt)
        {

            List<ObjectId> lstEntId = new List<ObjectId>();//待返回的数据（即被lstPt查到的元素的ObjectId）

            //1 点集转边界
            List<Point2d> lstPt2d = new List<Point2d>();
            // Z is dropped for the polyline, while lstPt keeps its 3D points for the inside test
            // made later in BindLstEnt.
            for (int i = 0; i < lstPt.Count; i++)
            {
                lstPt2d.Add(new Point2d(lstPt[i].X, lstPt[i].Y));
            }
            //new Polyline()；必须要new一个，否则后面报错
            Polyline curBound = new Polyline();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)
                    as BlockTableRecord;
                for (int i = 0; i < lstPt2d.Count; i++)
                {
                    // Each vertex is inserted at index 0, so the polyline's vertices are lstPt in
                    // reverse: for points p0, p1, p2, p3 they become p3, p2, p1, p0. This matters
                    // to ToTrim, which reads vertices 0 and 2 as the rectangle's corners.
                    curBound.AddVertexAt(0, lstPt2d[i], 0, 0, 0);
                }
                curBound.Closed = true;
                // The outline is committed into model space and stays in the drawing after this
                // method returns.
                btr.AppendEntity(curBound);
                tr.AddNewlyCreatedDBObject(curBound, true);
                tr.Commit();
            }



            //添加lstEntId 过程
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // 得到BlockTable对象
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                // 以写方式打开模型空间的BlockTableRecord对象
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)
                                    as BlockTableRecord;
                // The ids are listed first, so fragments added to model space below are not
                // visited again.
                foreach (ObjectId entId in btr.Cast<ObjectId>().ToList())
                {
                    Entity ent = tr.GetObject(entId, OpenMode.ForRead) as Entity;
                    // Every entity is tested, including the outline just added; an entity with
                    // empty or unavailable extents is passed over.
                    BindLstEnt(lstEntId, tr, lstPt, ent, curBound);
                }
                tr.Commit();
            }
            // The list may mix ids of untouched entities with ids of newly appended pieces; an
            // entity that was split is left in the drawing, but its own id is not added.
            return lstEntId;
        }

        /// <summary>
        /// 绑定lstEntId，主方法
        /// </summary>
        /// <param name="lstEntId"></param>[out]
        /// <param name="tr"></param>
        /// <param name="lstPt"></param>[in]
        /// <param name="ent"></param>
        /// <param name="curBound"></param>
        private static void BindLstEnt(List<ObjectId> lstEntId, Transaction tr
            , List<Point3d> lstPt, Entity ent, Curve curBound)
        {
            // Only the two extents corners are tested, so an entity counts as fully inside when
            // both corners of its bounding box fall inside the outline points. An entity without
            // extents (an xline, an empty text) is neither.
            Extents3d ext;
            try { ext = ent.GeometricExtents; }
            catch { return; }
            // Both corners are checked against the raw point list rather than against the
            // polyline.
            bool isMinInPL = CADDwg.IsPtInPL(ext.MinPoint, lstPt);
            bool isMaxInPL = CADDwg.IsPtInPL(ext.MaxPoint, lstPt);
            if (isMinInPL && isMaxInPL)//图元实体全部在边界中。
            {
                lstEntId.Add(ent.ObjectId);
            }
            else
            {
                // Entities not fully inside are split against the outline and only fragments
                // inside the outline's clip rectangle are kept.
                BindTrimEnts(lstEntId, tr, lstPt, ent, curBound);
            }
        }

        /// <summary>
        /// 绑定lstEntId，用于辅助图元相交
        /// </summary>
        /// <param name="lstEntId"></param>[out]
        /// <param name="tr"></param>
        /// <param name="lstPt"></param>[in]
        /// <param name="ent"></param>
        /// <param name="curBound"></param>
        private static void BindTrimEnts(List<ObjectId> lstEntId,Transaction tr
            , List<Point3d> lstPt,Entity ent,Curve curBound)
        {
            //获得了 与边界相交了的  图元碎片 的集合
            List<Curve> lstCurSplit = new List<Curve>();//被边界截断的碎片

            // The return value is ignored; an empty list simply adds nothing. Only curves are split.
            if (ent is Curve)
                ToTrim(lstCurSplit, tr, curBound, (Curve)ent, DIST);

            // The pieces go into the block table record that owns ent, so that record is opened
            // for write; it is opened even when no piece was kept.
            BlockTableRecord btr = tr.GetObject(ent.OwnerId, OpenMode.ForWrite) as BlockTableRecord;
            for (int i = 0; i < lstCurSplit.Count; i++)
            {
                // The pieces join the entity's space, so their ObjectIds are real.
                lstEntId.Add(btr.AppendEntity(lstCurSplit[i]));
                tr.AddNewlyCreatedDBObject(lstCurSplit[i], true);
            }
        }

        /// <summary>
        /// 将lstEntId图元，生成到filePathName的另一个图形文件（.dwg）中。
        /// </summary>
        /// <param name="db"></param>
        /// <param name="lstEntId"></param>
        /// <param name="tempFilePathName"></param>
        /// <param name="filePathName"></param>
        /// <returns></returns>
        public static bool OpeEntsToOtherDwg(Database db, List<ObjectId> lstEntId,string tempFilePathName
            , string filePathName)
        {
            // Any exception is shown to the user and reported as false, with the working database
            // pointed back at db.
            try
            {
                // The template overwrites any file already at filePathName, so each call starts
                // from a fresh copy instead of adding to an earlier export.
                System.IO.File.Copy(tempFilePathName, filePathName, true);//重新生成dwg，再打开
                Database writeTmpDb = CADEntAdd.Getdb(filePathName, System.IO.FileShare.Read, true);
                // WorkingDatabase is switched while the side database is written, and restored
                // after it or in the catch.
                Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = writeTmpDb;

                ObjectIdCollection objIds = new ObjectIdCollection();
                foreach (ObjectId s in lstEntId)
                {
                    objIds.Add(s);
                }
                Point3d basePoint = new Point3d(0, 0, 0);
                // Block扩散 要分解的实体  基点
                Database blk = db.Wblock(objIds, basePoint);
                // Block插入当前绘图中
                Vector3d pos = new Vector3d(0, 0, 0);
                // A zero vector gives an identity displacement, so the entities land at the same
                // coordinates in the target file.
                Matrix3d mat = Matrix3d.Displacement(pos);
                // Insert merges blk into writeTmpDb; the true argument preserves blk, which is
                // then disposed right after.
                writeTmpDb.Insert(mat, blk, true);
                blk.Dispose();
                // The target is saved over its own file name in the AC1018 DWG format.
                writeTmpDb.SaveAs(writeTmpDb.Filename, DwgVersion.AC1018);
                writeTmpDb.Dispose();

                Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = db;
                return true;
            }
            catch (System.Exception ex)
            {
                Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = db;
                MessageBox.Show(ex.Message);
                return false;
            }
            
        }


        #region 边界切割子图元方法

        /// <summary>
        /// Splits cur at its intersections with ent (the outline) and keeps the pieces whose ends
        /// both lie inside ent's padded rectangle.
        /// </summary>
        private static bool ToTrim(List<Curve> lstCurSplit
            ,Transaction tr, Entity ent , Curve cur, double dist)
        {
            bool isSucc = false;
            Point3dCollection ptns = new Point3dCollection();
            // Crossings are gathered with the outline as ent and the entity being split as cur,
            // then ordered along cur, because GetSplitCurves expects its points in curve order.
            PtnsAddPt(tr, cur, ent, ptns);
            SortPoint3d(cur, ptns);
            if (ptns.Count != 0)
            {
                // GetSplitCurves returns new curves that are not in any database; pieces that fail
                // the box test below are dropped and never added.
                DBObjectCollection dbojts = cur.GetSplitCurves(ptns);
                foreach (Curve curSplit in dbojts)
                {
                    // Vertex 0 is read as the upper-left corner and vertex 2 as the lower-right
                    // one, and pieces are admitted only when vertex 0 is left of and above vertex
                    // 2. For sP = (0,10), eP = (10,0) and dist 0.1, a piece passes when both of
                    // its ends have X and Y strictly between -0.1 and 10.1.
                    Polyline pl = ent as Polyline;
                    Point3d sP = pl.GetPoint3dAt(0);
                    Point3d eP = pl.GetPoint3dAt(2);
                    sP = new Point3d(sP.X - dist, sP.Y + dist, 0);
                    eP = new Point3d(eP.X + dist, eP.Y - dist, 0);
                    if (curSplit.StartPoint.X < eP.X && curSplit.StartPoint.X > sP.X
                        && curSplit.StartPoint.Y > eP.Y && curSplit.StartPoint.Y < sP.Y
                        && curSplit.EndPoint.X < eP.X && curSplit.EndPoint.X > sP.X
                        && curSplit.EndPoint.Y > eP.Y && curSplit.EndPoint.Y < sP.Y)
                    {
                        lstCurSplit.Add(curSplit);
                        isSucc = true;
                    }
                }
            }
            // True when at least one piece was kept.
            return isSucc;
        }

        /// <summary>
        /// Tells whether both ends of curSplit lie within dist of points where ent meets curSplit
        /// extended past its ends. A block reference is exploded first, and its parts must give at
        /// least two such points in total before the ends are tested.
        /// </summary>
        private static bool IsSPtEPtInRefEnt(Curve curSplit, Entity ent,double dist)
        {

            Point3dCollection ptns_ent = new Point3dCollection();
            Point3dCollection ptns_dbj = new Point3dCollection();
            if (ent is BlockReference)
            {
                BlockReference block = ent as BlockReference;
                DBObjectCollection dbojts = new DBObjectCollection();
                // The exploded parts serve only for intersection and are not added to the
                // database.
                block.Explode(dbojts);
                foreach (DBObject dbojt in dbojts)
                {
                    //AttributeDefinition和Hatch不参与求交
                    if (GetIsInWithByEnt(dbojt as Entity, curSplit, out ptns_dbj))
                    {
                        foreach (Point3d pt in ptns_dbj)
                        {
                            ptns_ent.Add(pt);
                        }
                    }
                }
                if (ptns_ent.Count > 1)
                {
                    if (IsInEnt(curSplit, ptns_ent, dist))
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (GetIsInWithByEnt(ent,curSplit, out ptns_dbj))
                {
                    if (IsInEnt(curSplit, ptns_dbj, dist))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断curSplit的起点和终点均与points中的某个点距离在dist能容忍的误差范围之内
        /// </summary>
        /// <param name="curSplit"></param>
        /// <param name="points"></param>
        /// <param name="dist"></param>
        /// <returns></returns>
        private static bool IsInEnt(Curve curSplit, Point3dCollection points, double dist)
        {
            // Each end needs its own match; one point can satisfy both ends when the piece is
            // shorter than 2*dist. With dist 0 no distance is below it, so the result is false.
            bool isInS=false,isInE=false;
            foreach (Point3d pt_ent in points)
            {
                if (!isInS)
                {
                    if (curSplit.StartPoint.DistanceTo(pt_ent) < dist)
                    {
                        isInS = true;
                    }
                }
                if (!isInE)
                {
                    if (curSplit.EndPoint.DistanceTo(pt_ent) < dist)
                    {
                        isInE = true;
                    }
                }
            }
            if (isInS && isInE) return true;
            return false;
        }

        private static bool GetIsInWithByEnt(Entity ent, Curve cur, out Point3dCollection points)
        {
            points = new Point3dCollection();
            // Attribute definitions and hatches give an empty point set and false.
            if (!(ent is AttributeDefinition)
                && !(ent is Hatch))
            {
                ent.IntersectWith(cur, Intersect.ExtendArgument, points, IntPtr.Zero, IntPtr.Zero);
                if (points.Count > 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Orders the crossings by distance along cur with a pairwise exchange sort. Points at
        /// cur's start, or points where GetDistAtPoint throws, both keep distance 0 and are
        /// removed. For distances 5, 2, 8, the first pass swaps 5 and 2 and gives 2, 5, 8.
        /// </summary>
        private static void SortPoint3d(Curve cur, Point3dCollection ptns)
        {
            if (ptns.Count > 1)
            {
                List<Point3d> pns = new List<Point3d>();
                for (int c = 0; c < ptns.Count - 1; c++)
                {
                    for (int i = c + 1; i < ptns.Count; i++)
                    {
                        double dist1 = 0;
                        double dist2 = 0;
                        try
                        {
                            if (!cur.StartPoint.Equals(ptns[c]))
                            {
                                dist1 = cur.GetDistAtPoint(ptns[c]);
                            }
                        }
                        catch { }
                        // Zero-distance points are only marked here; removing them inside the
                        // loops would shift the indexes being compared.
                        if (dist1 == 0)
                        {
                            if (!pns.Contains(ptns[c])) pns.Add(ptns[c]);
                        }
                        try
                        {
                            if (!cur.StartPoint.Equals(ptns[i]))
                            {
                                dist2 = cur.GetDistAtPoint(ptns[i]);
                            }
                        }
                        catch { }
                        if (dist2 == 0)
                        {
                            if (!pns.Contains(ptns[i])) pns.Add(ptns[i]);
                        }
                        if (dist1 > dist2)
                        {
                            Point3d pne = ptns[c];
                            ptns[c] = ptns[i];
                            ptns[i] = pne;
                        }
                    }
                }
                // Removal happens after sorting, so the remaining points stay in curve order.
                foreach (Point3d pn in pns)
                {
                    ptns.Remove(pn);
                }
            }
        }

        /// <summary>
        /// Gathers the points where cur crosses ent and recurses into the parts of exploded block
        /// references. Nothing is added when ent's layer is off.
        /// </summary>
        private static void PtnsAddPt(Transaction tr, Curve cur, Entity ent, Point3dCollection ptns)
        {
            //用IntersectWith来求实体之间的交点
            LayerTableRecord ltr = tr.GetObject(ent.LayerId, OpenMode.ForWrite) as LayerTableRecord;
            if (!ltr.IsOff)
            {
                //AttributeDefinition和Hatch不参与求交
                if (ent is AttributeDefinition || ent is Hatch)
                {
                    return;
                }
                if (ent is BlockReference)
                {
                    BlockReference block = ent as BlockReference;
                    DBObjectCollection dbojts = new DBObjectCollection();
                    block.Explode(dbojts);
                    foreach (DBObject dbojt in dbojts)
                    {
                        PtnsAddPt(tr, cur, dbojt as Entity, ptns);
                    }
                }
                else
                {
                    Point3dCollection ptns_c = new Point3dCollection();
                    // OnBothOperands keeps only crossings that lie on both the actual curve and
                    // the outline, with no extension of either one.
                    cur.IntersectWith(ent, Intersect.OnBothOperands, ptns_c, IntPtr.Zero, IntPtr.Zero);
                    if (ptns_c.Count != 0)
                    {
                        foreach (Point3d pt in ptns_c)
                        {
                            // Points at the split curve's own ends are skipped because splitting
                            // there would yield zero-length pieces.
                            if (!ptns.Contains(pt)
                                && !cur.StartPoint.Equals(pt)
                                && !cur.EndPoint.Equals(pt)
                                )
                            {
                                ptns.Add(pt);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
