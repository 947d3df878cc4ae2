/*
 * Stretches AutoCAD block references the way a stretch command does. The user picks two corners,
 * and the block references selected by that window become the working set. A jig then drags a
 * displacement through it. For each reference, the definition's lines, polyline vertices, other
 * entities and attributes whose points lie inside the window are moved. The reference itself moves
 * when its insertion point is inside. lstPt holds the window and lstEnt the opened references: the
 * gathering step fills both, the R option can change lstEnt before the drag, and the jig callback
 * reads them, all in one transaction that is committed only when the jig succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PELRADOR.Common.CAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace PELRADOR.Tools.CAD
{
    public class StrBlock
    {
        Document doc;
        Database db;
        Editor ed;
        /// <summary>
        /// Block references being stretched, opened for write inside the ToStretch transaction and
        /// highlighted while selected; the shown code adds and removes items but never clears the
        /// list.
        /// </summary>
        List<Entity> lstEnt = new List<Entity>();
        /// <summary>
        /// Corners of the stretch window as a closed polygon, in world coordinates, tested with
        /// CADDwg.IsPtInPL; OpeDelegate shifts them by each displacement it applies.
        /// </summary>
        List<Point3d> lstPt = new List<Point3d>();
        public StrBlock()
        {
            // The instance binds to whichever document is active when it is constructed, and all
            // prompts, locks and transactions go through that document.
            doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
        }
        public void ToStretch()
        {
            // The lock is held across selection, jig and commit, so the database can be written
            // throughout.
            using (DocumentLock documentLock = doc.LockDocument())
            {
                Point3d pt, ptOther;
                if (GetPtOtherPt(out pt, out ptOther))
                {
                    ObjectId[] entIds = null;
                    // Continues only when the selection with the two corners yields objects;
                    // otherwise nothing is opened.
                    if (CADSSet.TryGetSSetByCW(ed, pt, ptOther, out entIds))
                    {
                        using (var tr = doc.TransactionManager.StartTransaction())
                        {
                            bool b = GetLstPtLstRefEnt(tr, lstPt, lstEnt, pt, ptOther, entIds);
                            if (!b)
                            {
                                // Cancels the running command from the command line before
                                // leaving; the transaction is disposed without a commit.
                                doc.SendStringToExecute("ESC" + "\n", true, false, false);
                                return;
                            }
                            bool isJigOk = JigLstEntAndPl(tr);
                            // Highlighting is cleared whether or not the jig succeeded, so no
                            // selection glow remains after a cancel.
                            foreach (var item in lstEnt)
                            {
                                item.Unhighlight();
                            }
                            // Without Commit, disposing the transaction aborts it and undoes every
                            // change made to definitions, attributes and positions during the
                            // drag. Regen redraws the references so the edited definitions show.
                            if (isJigOk)
                            {
                                tr.Commit();
                                ed.Regen();
                            }
                        }
                    }
                }
            }
        }
        private bool JigLstEntAndPl(Transaction tr)
        {
            // The R keyword offered at this prompt lets the user edit lstEnt before the base point
            // is fixed.
            Point3d ptBase;
            if (SelectPt(tr, "\n请选择一点", out ptBase))
            {
                Point3d ptTo = ptBase;
                // ptTo starts at the base point, so the drag begins with zero displacement;
                // OpeDelegate is the callback the jig uses to apply and draw the stretch.
                if (CADJigDelegatePublic.Jig(ed, tr, "\n请选择移动目标点", new DelegateJigPublic(OpeDelegate), ptBase, ref ptTo))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取点
        /// </summary>
        private bool SelectPt(Transaction tr, string strMsg, out Point3d pt)
        {
            PromptPointOptions ppo = new PromptPointOptions(strMsg);
            // Keyword R switches to editing the working set, and the point prompt comes back
            // afterwards.
            ppo.Keywords.Add("R", "R", "添加或删除选择(R)");
            while (true)
            {
                PromptPointResult ppr = ed.GetPoint(ppo);
                if (ppr.Status == PromptStatus.OK)
                {
                    pt = ppr.Value;
                    return true;
                }
                else if (ppr.Status == PromptStatus.Keyword)
                {
                    string strRes = ppr.StringResult;
                    if (strRes.Equals("R"))
                    {
                        // Repeats picks until SelectEnts returns false, for example on Esc or
                        // Enter, then returns to the point prompt.
                        while (true)
                        {
                            ObjectId[] entIds = null;
                            bool isConerSel;
                            if (!SelectEnts(out entIds, out isConerSel)) { break; }
                            for (int i = 0; i < entIds.Length; i++)
                            {
                                Entity ent = tr.GetObject(entIds[i], OpenMode.ForRead) as Entity;
                                // A single pick toggles. A reference already in lstEnt is removed
                                // and unhighlighted; otherwise it is reopened for write, added and
                                // highlighted. Picking the same block twice leaves the set as it
                                // was.
                                if (!isConerSel)
                                {
                                    if (lstEnt.Contains(ent))
                                    {
                                        lstEnt.Remove(ent);
                                        ent.Unhighlight();
                                    }
                                    else
                                    {
                                        ent = tr.GetObject(ent.ObjectId, OpenMode.ForWrite) as Entity;
                                        lstEnt.Add(ent);
                                        ent.Highlight();
                                    }
                                }
                                else
                                {
                                    // A window selection only adds, skipping references already in
                                    // the list, so it never removes anything.
                                    if (!lstEnt.Contains(ent))
                                    {
                                        ent = tr.GetObject(ent.ObjectId, OpenMode.ForWrite) as Entity;
                                        lstEnt.Add(ent);
                                        ent.Highlight();
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other status, such as a cancel, ends the prompt and reports failure with
                    // the origin as the point.
                    break;
                }
            }
            pt = Point3d.Origin;
            return false;
        }
        /// <summary>
        /// 获取实体
        /// </summary>
        private bool SelectEnts(out ObjectId[] entIds, out bool isConerSel)
        {
            entIds = null;
            isConerSel = false;
            string strMsg = "\n请选择需要添加或删除选择的对象";
            PromptEntityOptions peo = new PromptEntityOptions(strMsg);
            peo.SetRejectMessage(strMsg);
            // With true, only objects whose class is exactly BlockReference can be picked.
            peo.AddAllowedClass(typeof(BlockReference), true);
            // Keyword C replaces the single pick with two corners and a selection filtered to
            // "Insert" objects; isConerSel then tells the caller to add only.
            peo.Keywords.Add("C", "C", "框选(C)");
            PromptEntityResult per = ed.GetEntity(peo);
            Point3d pt = new Point3d(), ptOther = new Point3d();
            if (per.Status == PromptStatus.OK)
            {
                entIds = new ObjectId[1] { per.ObjectId };
                return true;
            }
            else if (per.Status == PromptStatus.Keyword && per.StringResult.ToString().ToUpper().Equals("C"))
            {
                if (CADInteract.SelectPt(ed, "\n请选择一点", out pt))
                {
                    if (CADInteract.SelectCorner(ed, pt, "\n请选择另一点", out ptOther))
                    {
                        if (CADSSet.TryGetSSetByCWType(ed, pt, ptOther, "Insert", out entIds))
                        {
                            isConerSel = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        private void OpeDelegate(Transaction tr, WorldDraw draw, Point3d ptBase, Point3d ptTo)
        {
            // Builds one translation from the base point to the target point. Every reference in
            // lstEnt is stretched by it and drawn into the jig preview.
            Vector3d vecDist = ptTo - ptBase;
            Matrix3d mtDist = Matrix3d.Displacement(vecDist);
            foreach (var ent in lstEnt)
            {
                if (ent is BlockReference)
                {
                    BlockReference refEnt = ent as BlockReference;
                    StretchRefEnt(tr, refEnt, mtDist, lstPt);
                    draw.Geometry.Draw(refEnt);
                }
            }
            // The window corners then move by the same vector, so later tests use the window where
            // the stretched points now lie. For example, window (0,0)-(10,5) with displacement
            // (2,0) becomes (2,0)-(12,5).
            for (var i = 0; i < lstPt.Count; i++)
            {
                lstPt[i] = lstPt[i].TransformBy(mtDist);
            }
        }

        private bool GetLstPtLstRefEnt(Transaction tr, List<Point3d> lstPt, List<Entity> lstRefEnt, Point3d pt, Point3d ptOther, ObjectId[] entIds)
        {
            // Corners are added in order around the rectangle, so the polygon closes without
            // crossing itself. Corners (0,0) and (10,5) give (0,0), (0,5), (10,5), (10,0). The two
            // derived corners get Z 0.
            lstPt.Add(pt);
            lstPt.Add(new Point3d(pt.X, ptOther.Y, 0));
            lstPt.Add(ptOther);
            lstPt.Add(new Point3d(ptOther.X, pt.Y, 0));
            foreach (var id in entIds)
            {
                DBObject obj = tr.GetObject(id, OpenMode.ForWrite);
                if (obj is BlockReference)
                {
                    Entity ent = obj as Entity;
                    string script = null;
                    // References carrying "FrameData" XData are left out of the working set.
                    if (!CADXData.TryGetXData(ent, "FrameData", out script))
                    {
                        var bd = tr.GetObject((obj as BlockReference).BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                        // For definitions whose name contains "*U", the entity returned by
                        // CADEntEdit.CheckModifyBlockName is the one stored and highlighted.
                        if (bd.Name.Contains("*U"))
                        {
                            BlockTable bt = null;
                            BlockTableRecord btr = null;
                            RegAppTable rat = null;
                            CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out rat, OpenMode.ForWrite);
                            ent = CADEntEdit.CheckModifyBlockName(doc, tr, bt, btr, rat, obj as Entity);
                        }
                        lstEnt.Add(ent);
                        ent.Highlight();
                    }
                }
            }
            // Reports success in every case once the loop finishes.
            return true;
        }

        private bool GetPtOtherPt(out Point3d pt, out Point3d ptOther)
        {
            pt = new Point3d();
            ptOther = new Point3d();
            if (CADInteract.SelectPt(ed, "\n请选择一点", out pt))
            {
                if (CADInteract.SelectCorner(ed, pt, "\n请选择另一点", out ptOther))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the displacement to the parts of one reference's block definition that lie in
        /// the window. Each definition entity is turned to the reference's rotation and X scale
        /// about the definition origin. It is then tested after a shift into world space, moved,
        /// and turned back, so the edit is stored in definition coordinates.
        /// </summary>
        private void StretchRefEnt(Transaction tr, BlockReference refEnt, Matrix3d mtDist, List<Point3d> lstPt)
        {
            BlockTableRecord btr = tr.GetObject(refEnt.BlockTableRecord, OpenMode.ForWrite) as BlockTableRecord;
            // Evaluated before anything changes; it decides at the end whether the whole reference
            // moves.
            bool b = CADDwg.IsPtInPL(refEnt.Position, lstPt);
            // Only ScaleFactors.X enters, and it is applied to both axes.
            Matrix3d mtRotScale = Matrix3d.Rotation(refEnt.Rotation, Vector3d.ZAxis, Point3d.Origin) * Matrix3d.Scaling(refEnt.ScaleFactors.X, Point3d.Origin);
            // Offset that sends rotated and scaled definition coordinates to world coordinates;
            // for example, Position (100,50) with definition origin (0,0) gives (100,50).
            Vector3d vecToOrigin = refEnt.Position - btr.Origin.TransformBy(mtRotScale);
            Matrix3d mt = Matrix3d.Displacement(vecToOrigin);
            // Attribute references are handled first, so their moved tags are known when the
            // matching AttributeDefinitions come up in the loop.
            List<string> lstAttStr = MoveAttRefAndGet(tr, refEnt, mtDist, lstPt, mt);
            foreach (ObjectId id in btr)
            {
                Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                CADEntEdit.Rotate(ent, new Point3d(), refEnt.Rotation);
                CADEntEdit.Scale(ent, new Point3d(), refEnt.ScaleFactors.X);
                if (ent is Curve)
                {
                    if (ent is Line)
                    {
                        Line l = ent as Line;
                        OpeLine(l, mt, mtDist, lstPt);
                    }
                    else if (ent is Polyline)
                    {
                        Polyline pl = ent as Polyline;
                        OpePolyLine(pl, vecToOrigin, mtDist, lstPt);
                    }
                    else
                    {
                        OpeEnt(ent, mt, mtDist, lstPt, true);
                    }
                }
                else if (ent is AttributeDefinition)
                {
                    AttributeDefinition ad = ent as AttributeDefinition;
                    // A definition moves only when its attribute reference moved, which keeps the
                    // two in step.
                    if (lstAttStr.Contains(ad.Tag))
                    {
                        ad.TransformBy(mtDist);
                    }
                }
                else
                {
                    OpeEnt(ent, mt, mtDist, lstPt, true);
                }
                // Undoes the rotation and scale applied above, so only the stretch remains in the
                // stored geometry.
                CADEntEdit.Rotate(ent, new Point3d(), -refEnt.Rotation);
                CADEntEdit.Scale(ent, new Point3d(), 1 / refEnt.ScaleFactors.X);
            }
            // Origin moves by the displacement expressed in definition coordinates, so the
            // unstretched geometry keeps its place when Position moves.
            if (b)
            {
                btr.Origin = btr.Origin + mtDist.Translation.TransformBy(mtRotScale.Inverse());
                refEnt.Position = refEnt.Position.TransformBy(mtDist);
            }
            // Marks the reference as changed so its graphics update to the edited definition.
            refEnt.RecordGraphicsModified(true);
        }

        /// <summary>
        /// Moves each attribute reference whose extents lie fully in the window and returns their
        /// tags. Attribute references are already in world coordinates, so OpeEnt is called with
        /// isInBlock false.
        /// </summary>
        private List<string> MoveAttRefAndGet(Transaction tr, BlockReference refEnt, Matrix3d mtDist, List<Point3d> lstPt, Matrix3d mt)
        {
            List<string> lstStr = new List<string>();
            //记录属性名、把属性值改成？
            foreach (ObjectId id in refEnt.AttributeCollection)
            {
                AttributeReference attRef = tr.GetObject(id, OpenMode.ForWrite) as AttributeReference;
                // An empty value is replaced by "?" while the extents are measured and then
                // restored, so the attribute has text to measure.
                if (attRef.TextString== "")
                {
                    attRef.TextString = "?";
                    if (OpeEnt(attRef, mt, mtDist, lstPt, false))
                    {
                        lstStr.Add(attRef.Tag);
                    }
                    attRef.TextString = "";
                }
                else
                {
                    if (OpeEnt(attRef, mt, mtDist, lstPt, false))
                    {
                        lstStr.Add(attRef.Tag);
                    }
                }
            }
            return lstStr;
        }
        /// <summary>
        /// Maps both arc ends to world coordinates with mt and tests each one against the window.
        /// </summary>
        private void OpeArc(Arc arc, Matrix3d mt, Matrix3d mtDist, List<Point3d> lstPt)
        {
            Point3d pt = arc.StartPoint.TransformBy(mt);
            Point3d ptOther = arc.EndPoint.TransformBy(mt);
            if (CADDwg.IsPtInPL(pt, lstPt))
            {
                Point3d newPt = arc.StartPoint.TransformBy(mtDist);
            }
            if (CADDwg.IsPtInPL(ptOther, lstPt))
            {
                Point3d newPt = arc.EndPoint.TransformBy(mtDist);
            }
        }
        /// <summary>
        /// Moves the entity whole only when both corners of its bounding box lie in the window;
        /// otherwise it stays put and false is returned. In window (0,0)-(10,5), extents
        /// (1,1)-(3,2) move but (8,1)-(12,2) do not.
        /// </summary>
        private bool OpeEnt(Entity ent, Matrix3d mt, Matrix3d mtDist, List<Point3d> lstPt, bool isInBlock)
        {
            double[] minPt = null, maxPt = null;
            CADEntEdit.GetMinMaxPt(ent, out minPt, out maxPt);
            Point3d pt = new Point3d(minPt[0], minPt[1], 0);
            Point3d ptOther = new Point3d(maxPt[0], maxPt[1], 0);
            // Corners of block content go through mt to reach world coordinates; attribute
            // references are tested as they are.
            if (isInBlock)
            {
                pt = pt.TransformBy(mt);
                ptOther = ptOther.TransformBy(mt);
            }
            if (CADDwg.IsPtInPL(pt, lstPt) && CADDwg.IsPtInPL(ptOther, lstPt))
            {
                ent.TransformBy(mtDist);
                return true;
            }
            return false;
        }
        /// <summary>
        /// vec is the same offset that mt displaces by. Each vertex is shifted to world
        /// coordinates, tested, moved by mtDist and shifted back, and only X and Y are written
        /// because Polyline vertices are 2D.
        /// </summary>
        private void OpePolyLine(Polyline pl, Vector3d vec, Matrix3d mtDist, List<Point3d> lstPt)
        {
            Matrix3d mtPl = Matrix3d.Displacement(vec);
            Matrix3d mtPlOpp = Matrix3d.Displacement(-vec);
            for (var i = 0; i < pl.NumberOfVertices; i++)
            {
                Point3d ptOri = pl.GetPoint3dAt(i);
                Point3d ptIn = ptOri.TransformBy(mtPl);
                if (CADDwg.IsPtInPL(ptIn, lstPt))
                {
                    Point3d newPt = ptIn.TransformBy(mtDist);
                    newPt = newPt.TransformBy(mtPlOpp);
                    pl.SetPointAt(i, new Point2d(newPt.X, newPt.Y));
                }
            }
        }
        /// <summary>
        /// Each end of the line is tested on its own after mapping to world coordinates, so a line
        /// crossing the window edge has only its inside end moved, which stretches it.
        /// </summary>
        private void OpeLine(Line l, Matrix3d mt, Matrix3d mtDist, List<Point3d> lstPt)
        {
            Point3d pt = l.StartPoint.TransformBy(mt);
            Point3d ptOther = l.EndPoint.TransformBy(mt);
            if (CADDwg.IsPtInPL(pt, lstPt))
            {
                l.StartPoint = l.StartPoint.TransformBy(mtDist);
            }
            if (CADDwg.IsPtInPL(ptOther, lstPt))
            {
                l.EndPoint = l.EndPoint.TransformBy(mtDist);
            }
        }
    }
}
