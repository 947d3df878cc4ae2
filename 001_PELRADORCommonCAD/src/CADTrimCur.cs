/*
 * Splits a curve where it meets a reference entity and keeps the pieces that are not bounded at
 * both ends by that entity. Each public trim call resets lstCurSplit and runs ToTrim_Sub, which
 * gathers crossings with PtnsAddPt using the intersect field, orders them along the curve with
 * SortPoint3d, splits the curve and filters each piece with IsSPtEPtInRefEnt. Both ToTrim
 * overloads pass a tolerance of 0, under which the filter never matches and every piece is kept;
 * ToTrimByDist supplies its own tolerance.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 获取两图形交点，并截线
    /// (该类主要用到获取交点功能)
    /// </summary>
    public class CADTrimCur
    {
        /// <summary>
        /// 相交方式
        /// </summary>
        public Intersect intersect = Intersect.ExtendArgument;

        /// <summary>
        /// 输出的截断的曲线集合
        /// </summary>
        public List<Curve> lstCurSplit;

        public bool ToTrim(Database db, Transaction tr, BlockTableRecord btr, Entity ent, ObjectId curId)
        {
            // lstCurSplit is replaced on each call, so results from an earlier call must be read
            // before the next one. Its pieces come from GetSplitCurves and are not added to any
            // database here.
            lstCurSplit = new List<Curve>();
            // The curve is opened for write inside the caller's transaction, so it must be used
            // before that transaction ends.
            Curve cur = tr.GetObject(curId, OpenMode.ForWrite) as Curve;
            return ToTrim_Sub(db, tr, btr, ent, cur, 0);
        }


        /// <summary>
        /// Same as the id overload, but takes a curve the caller has already opened.
        /// </summary>
        public bool ToTrim(Database db, Transaction tr, BlockTableRecord btr, Entity ent, Curve cur)
        {
            lstCurSplit = new List<Curve>();
            return ToTrim_Sub(db, tr, btr,ent,cur, 0);
        }

        /// <summary>
        /// 按误差截断曲线
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="btr"></param>
        /// <param name="ent">相交参照的图元</param>
        /// <param name="cur">线条实体</param>
        /// <param name="dist">误差</param>
        /// <returns></returns>
        public bool ToTrimByDist(Database db, Transaction tr, BlockTableRecord btr, Entity ent, Curve cur,double dist)
        {
            lstCurSplit = new List<Curve>();
            return ToTrim_Sub(db, tr, btr, ent, cur, dist);
        }
        private bool ToTrim_Sub(Database db, Transaction tr, BlockTableRecord btr, Entity ent, Curve cur
            , double dist)
        {
            // Returns true when at least one piece was kept; with no crossings the curve is not
            // split and the list stays empty.
            bool isSucc = false;
            Point3dCollection ptns = new Point3dCollection();
            PtnsAddPt(tr, cur, ent, ptns);
            SortPoint3d(cur, ptns);
            if (ptns.Count != 0)
            {
                DBObjectCollection dbojts = cur.GetSplitCurves(ptns);
                foreach (Curve curSplit in dbojts)
                {
                    // A piece is dropped only when both of its ends lie within dist of places
                    // where ent meets it, so that it runs between two contacts with ent.
                    if (!IsSPtEPtInRefEnt(curSplit,ent, dist))
                    {
                        lstCurSplit.Add(curSplit);
                        isSucc = true;
                    }
                }
            }
            return isSucc;
        }

        private bool IsSPtEPtInRefEnt(Curve curSplit, Entity ent,double dist)
        {

            Point3dCollection ptns_ent = new Point3dCollection();
            Point3dCollection ptns_dbj = new Point3dCollection();
            if (ent is BlockReference)
            {
                BlockReference block = ent as BlockReference;
                DBObjectCollection dbojts = new DBObjectCollection();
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
                // A block needs at least two contact points across its exploded parts before the
                // ends are tested; a single entity has no such count check.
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
        private bool IsInEnt(Curve curSplit, Point3dCollection points, double dist)
        {
            // With the zero tolerance of the ToTrim overloads, the strict less-than never holds
            // and this returns false.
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

        private bool GetIsInWithByEnt(Entity ent, Curve cur, out Point3dCollection points)
        {
            points = new Point3dCollection();
            if (!(ent is AttributeDefinition)
                && !(ent is Hatch))
            {
                ent.IntersectWith(cur, Intersect.ExtendArgument, points, IntPtr.Zero, IntPtr.Zero);
                if (points.Count > 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Exchange-sorts the crossings by distance along cur and removes those with distance 0,
        /// meaning those at cur's start or those where GetDistAtPoint throws. For distances 3, 0, 1
        /// the sorted order is 0, 1, 3 before the zero point is removed.
        /// </summary>
        private void SortPoint3d(Curve cur,Point3dCollection ptns)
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
                        if(dist1==0)
                        {
                            if(!pns.Contains(ptns[c]))  pns.Add(ptns[c]);
                        }
                        try
                        {
                            if (!cur.StartPoint.Equals(ptns[i]))
                            {
                                dist2 = cur.GetDistAtPoint(ptns[i]);
                            }
                        }
                        catch { }
                        if(dist2==0)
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
                foreach (Point3d pn in pns)
                {
                    ptns.Remove(pn);
                }
            }
        }

        /// <summary>
        /// Public so that callers can collect crossings without splitting. Unlike the copy in
        /// CADTrimBound, it keeps points at cur's own ends; only the one at the start is later
        /// dropped by SortPoint3d.
        /// </summary>
        public void PtnsAddPt(Transaction tr, Curve cur, Entity ent, Point3dCollection ptns)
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
                    // The intersect field chooses which operand may be extended; its default,
                    // ExtendArgument, extends ent, so cur is also cut where ent's extension would
                    // meet it.
                    cur.IntersectWith(ent, intersect, ptns_c, IntPtr.Zero, IntPtr.Zero);
                    if (ptns_c.Count != 0)
                    {
                        foreach (Point3d pt in ptns_c)
                        {
                            // Points already collected from other exploded parts are not added
                            // twice.
                            if (!ptns.Contains(pt))
                            {
                                ptns.Add(pt);
                            }
                        }
                    }
                }
            }
        }
    }
}
