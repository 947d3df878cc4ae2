/*
 * Lets the user move, and optionally rotate, attributes of block references in the active drawing,
 * and applies the same change to the matching attribute definitions inside each block definition.
 * ToMoveAtt offers two ways to choose attributes. In window mode, attributes whose position lies
 * inside a two-point rectangle are taken. In block mode (keyword B), attributes whose extents
 * contain the pick point are taken. MoveAtts gathers the chosen references and definitions into
 * shared fields, JigLstEntAndPl drags them through OpeDelegate, and RotationEnts may follow. All
 * edits happen in one transaction that is committed only when the drag completes.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.ApplicationServices.Core;

namespace PELRADOR.Tools.CAD
{
    /// <summary>
    /// 属性移动
    /// </summary>
    public class MoveAtt
    {
        /// <summary>
        /// cad高级定义属性复原参照类
        /// </summary>
        private class CAttDefRo
        {
            /// <summary>
            /// Definition from the block's table record, opened for write so it can be moved
            /// together with its reference.
            /// </summary>
            private AttributeDefinition attDef;

            public AttributeDefinition AttDef
            {
                get { return attDef; }
                set { attDef = value; }
            }
            /// <summary>
            /// Displacement from the reference's Position to the origin, used by RotationEnts to
            /// express a world point relative to the insertion point.
            /// </summary>
            private Matrix3d mtDef;

            public Matrix3d MtDef
            {
                get { return mtDef; }
                set { mtDef = value; }
            }

            /// <summary>
            /// Reference the definition was collected from; its Rotation turns world directions
            /// into block-local ones.
            /// </summary>
            private BlockReference refEnt;

            public BlockReference RefEnt
            {
                get { return refEnt; }
                set { refEnt = value; }
            }
        }

        private Autodesk.AutoCAD.ApplicationServices.Document doc;
        private Database db;
        private Editor ed;
        /// <summary>
        /// Holds only AttributeReference objects opened for write, so the loops below cast entries
        /// back to that type.
        /// </summary>
        private List<Entity> lstAttRef;
        /// <summary>
        /// Keyed by the reference's ObjectId text plus the tag, so each selected attribute finds
        /// its definition; rebuilt by every MoveAtts call.
        /// </summary>
        private Dictionary<string, CAttDefRo> dicAttDef;
        /// <summary>
        /// Gets one entry per matched attribute, so a block can appear several times.
        /// </summary>
        private List<BlockReference> lstRefEnt;
        /// <summary>
        /// Caches owner references looked up while dragging; unlike the fields above, it is created
        /// once and kept for the life of this instance.
        /// </summary>
        private Dictionary<ObjectId, BlockReference> dicIdRefEnt = new Dictionary<ObjectId, BlockReference>();

        public MoveAtt()
        {
            // All later prompts and transactions go to the document that is active when the
            // instance is built.
            doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
        }

        public void ToMoveAtt()
        {
            // Any exception ends the command silently; the open transaction is then disposed
            // without commit, which rolls back every transform.
            try
            {
                using (doc.LockDocument())
                {
                    Point3d pt = new Point3d();
                    PromptPointOptions optPt = new PromptPointOptions("\n请选择一点");
                    // Typing B switches from window selection to picking a single block.
                    optPt.Keywords.Add("B", "B", "块选(B)");
                    PromptPointResult resPt = ed.GetPoint(optPt);

                    if (resPt.Status == PromptStatus.OK)
                    {
                        pt = resPt.Value;
                        ToSelectOtherPt(pt);
                    }
                    else if (resPt.Status == PromptStatus.Keyword && resPt.StringResult.ToString().ToUpper().Equals("B"))
                    {
                        string info = "\n请选择需要移动的块属性";
                        PromptEntityOptions optEnt = new PromptEntityOptions(info);
                        optEnt.SetRejectMessage(info);
                        // Only block references can be picked; other objects are rejected with the
                        // same prompt text.
                        optEnt.AddAllowedClass(typeof(BlockReference), true);
                        PromptEntityResult resEnt = ed.GetEntity(optEnt);
                        if (resEnt.Status == PromptStatus.OK)
                        {
                            ToSelectByBlock(resEnt.ObjectId, resEnt.PickedPoint);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        private void ToSelectByBlock(ObjectId entId, Point3d ptPicked)
        {
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                BlockTable bt = null;
                BlockTableRecord btr = null;
                RegAppTable rat = null;
                CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out rat, OpenMode.ForWrite);
                BlockReference blockRef = tr.GetObject(entId, OpenMode.ForWrite) as BlockReference;
                // A one-element array lets the block path share MoveAtts with the window path.
                ObjectId[] sses = new ObjectId[] { blockRef.ObjectId };
                // An empty point list tells IsAttCanMove to test the picked point against each
                // attribute's extents instead of testing a window.
                List<Point3d> lstPt = new List<Point3d>();
                // Commits only when the move finished; otherwise disposing the transaction undoes
                // the edits.
                if (MoveAtts(db, tr, bt, btr, sses, lstPt, ptPicked))
                {
                    tr.Commit();
                }
            }
        }

        private void ToSelectOtherPt(Point3d pt)
        {
            Point3d ptOther = new Point3d();
            if (CADInteract.SelectCorner(ed, pt, "\n请选择另一点", out ptOther))
            {
                ObjectId[] sses = null;
                if (CADSSet.TryGetSSetByCWType(ed, pt, ptOther, "INSERT", out sses))
                {
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        BlockTable bt = null;
                        BlockTableRecord btr = null;
                        RegAppTable rat = null;
                        CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out rat, OpenMode.ForWrite);
                        List<Point3d> lstPt = new List<Point3d>();
                        // Corners go around the rectangle in order: for pt (0,0) and ptOther
                        // (10,5) the list is (0,0), (0,5), (10,5), (10,0), and the mixed corners
                        // get Z 0.
                        lstPt.Add(pt);
                        lstPt.Add(new Point3d(pt.X, ptOther.Y, 0));
                        lstPt.Add(ptOther);
                        lstPt.Add(new Point3d(ptOther.X, pt.Y, 0));
                        // The default point is ignored because lstPt is not empty.
                        if (MoveAtts(db, tr, bt, btr, sses, lstPt, new Point3d()))
                        {
                            tr.Commit();
                            ed.Regen();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 移动块属性
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="bt"></param>
        /// <param name="btr"></param>
        /// <param name="entIds">块</param>
        /// <param name="lstPt">需要移动属性的区域</param>
        /// <param name="ptBlockSel">块选时的拾取点</param>
        /// <returns></returns>
        private bool MoveAtts(Database db, Transaction tr, BlockTable bt, BlockTableRecord btr, ObjectId[] entIds,
            List<Point3d> lstPt, Point3d ptBlockSel)
        {
            // State is rebuilt on every call so OpeDelegate and RotationEnts see only this
            // selection.
            lstAttRef = new List<Entity>();
            dicAttDef = new Dictionary<string, CAttDefRo>();
            lstRefEnt = new List<BlockReference>();
            foreach (ObjectId entId in entIds)
            {
                DBObject ent = tr.GetObject(entId, OpenMode.ForWrite);
                if (ent is BlockReference)
                {
                    BlockReference blockRef = ent as BlockReference;
                    BlockTableRecord blockBtr = tr.GetObject(blockRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                    // Shifts world points by minus the insertion point: with Position (100,50),
                    // the point (110,60) maps to (10,10).
                    Vector3d vec = new Point3d(0, 0, 0) - blockRef.Position;
                    Matrix3d mt = Matrix3d.Displacement(vec);
                    foreach (ObjectId allEntId in blockBtr)
                    {
                        DBObject entDef = tr.GetObject(allEntId, OpenMode.ForRead);
                        if (entDef is AttributeDefinition)
                        {
                            // Every definition of the block is opened for write, selected or not,
                            // since any of them may be moved to follow its reference.
                            entDef.UpgradeOpen();
                            CAttDefRo attDefRo = new CAttDefRo();
                            attDefRo.AttDef = entDef as AttributeDefinition;
                            attDefRo.MtDef = mt;
                            attDefRo.RefEnt = blockRef;
                            // Dictionary.Add throws when a key repeats, for example with two
                            // definitions sharing one tag; the exception reaches the catch in
                            // ToMoveAtt and ends the command.
                            dicAttDef.Add(blockRef.ObjectId.ToString() + attDefRo.AttDef.Tag,
                                attDefRo);
                        }
                    }

                    foreach (ObjectId attId in blockRef.AttributeCollection)
                    {
                        AttributeReference att = tr.GetObject(attId, OpenMode.ForRead) as AttributeReference;
                        // Only attributes that pass the test are highlighted and opened for write.
                        if (IsAttCanMove(att, lstPt, ptBlockSel))
                        {
                            blockRef.Highlight();
                            lstRefEnt.Add(blockRef);
                            att.UpgradeOpen();
                            this.lstAttRef.Add(att);
                        }
                    }
                }
            }

            bool isR = JigLstEntAndPl(tr);
            // The highlight is cleared whether or not the drag succeeded.
            UnhighlightEnts();
            return isR;
        }

        private bool IsAttCanMove(AttributeReference refAtt, List<Point3d> lstPt, Point3d ptBlockSel)
        {
            // Attributes with empty text are never moved in either mode.
            if (refAtt.TextString.Equals(""))
                return false;
            // Block mode builds a rectangle from the min and max arrays returned for the attribute
            // and takes the attribute when the picked point lies inside it.
            if (lstPt.Count == 0)
            {
                double[] min = null;
                double[] max = null;
                CADEntEdit.GetMinMaxPt(refAtt, out min, out max);
                List<Point3d> lstCorner = new List<Point3d>();
                lstCorner.Add(new Point3d(min[0], min[1], 0));
                lstCorner.Add(new Point3d(min[0], max[1], 0));
                lstCorner.Add(new Point3d(max[0], max[1], 0));
                lstCorner.Add(new Point3d(max[0], min[1], 0));
                return CADDwg.IsPtInPL(ptBlockSel, lstCorner);
            }
            else
            {
                // Window mode tests only the insertion Position, so an attribute whose text
                // crosses the window edge is decided by that one point.
                return CADDwg.IsPtInPL(refAtt.Position, lstPt);
            }
        }

        private void UnhighlightEnts()
        {
            foreach (BlockReference blockRef in lstRefEnt)
            {
                blockRef.Unhighlight();
            }
        }

        private bool JigLstEntAndPl(Transaction tr)
        {
            Point3d ptBase = new Point3d();
            // Cancelling the base point returns false, so the caller leaves the transaction
            // uncommitted.
            if (CADInteract.SelectPt("\n请选择一点", out ptBase))
            {
                Point3d ptTo = ptBase;
                bool isR = false;
                // OpeDelegate is handed to the jig as its drawing routine, and the isR flag set by
                // the jig decides whether RotationEnts rotates.
                if (CADJigDelegatePublic.Jig(ed, tr, "\n请选择移动目标点", new DelegateJigPublic(OpeDelegate), ptBase, ref ptTo,
                    true, ref isR))
                {
                    // The final target point becomes the pivot for any rotation.
                    RotationEnts(ed, ptTo, isR);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 平移实体
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="draw"></param>
        /// <param name="ptBase">基点</param>
        /// <param name="ptTo">目标点</param>
        private void OpeDelegate(Transaction tr, WorldDraw draw, Point3d ptBase, Point3d ptTo)
        {
            foreach (AttributeReference attRef in lstAttRef)
            {
                // The reference moves by the world vector from ptBase to ptTo and is drawn at its
                // new place.
                Vector3d vec = ptTo - ptBase;
                Matrix3d mt = Matrix3d.Displacement(vec);
                attRef.TransformBy(mt);
                attRef.RecordGraphicsModified(true);

                draw.Geometry.Draw(attRef);

                // Each owner reference is looked up once and then reused from dicIdRefEnt.
                if (!dicIdRefEnt.ContainsKey(attRef.OwnerId))
                {
                    BlockReference blockRef = tr.GetObject(attRef.OwnerId, OpenMode.ForRead) as BlockReference;
                    dicIdRefEnt.Add(attRef.OwnerId, blockRef);
                }

                // Turning both points by minus the block rotation about its position expresses the
                // world move in the block's own axes: for a block rotated 90 degrees, a world move
                // of (10,0) becomes (0,-10).
                Matrix3d mtRotate = Matrix3d.Rotation(-dicIdRefEnt[attRef.OwnerId].Rotation, Vector3d.ZAxis, dicIdRefEnt[attRef.OwnerId].Position);
                Point3d ptToDef = ptTo.TransformBy(mtRotate);
                Point3d ptBaseDef = ptBase.TransformBy(mtRotate);
                vec = ptToDef - ptBaseDef;
                mt = Matrix3d.Displacement(vec);
                // Uses the same key built in MoveAtts, so the definition moves with its reference.
                AttributeDefinition attDef = dicAttDef[attRef.OwnerId.ToString() + attRef.Tag].AttDef;
                attDef.TransformBy(mt);
                attDef.RecordGraphicsModified(true);
                draw.Geometry.Draw(attDef);
            }
        }

        /// <summary>
        /// 旋转实体
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="ptTo">基点</param>
        /// <param name="isR"></param>
        private void RotationEnts(Editor ed, Point3d ptTo, bool isR)
        {
            // Without the flag from the jig, nothing is rotated and the move stays as dragged.
            if (isR)
            {
                // The rotate jig drags only the references, about the target point.
                CADJigRotateEnts jig = new CADJigRotateEnts(lstAttRef, ptTo, "\n请指定旋转角度:", true);
                PromptResult dr = ed.Drag(jig);
                if (dr.Status == PromptStatus.OK)
                {
                    // References turn by the difference of the two jig angles, while each
                    // definition below turns by the full mAngle.
                    Matrix3d mt = Matrix3d.Rotation(jig.mAngle - jig.mAngle_old, Vector3d.ZAxis, ptTo);
                    foreach (AttributeReference ent in lstAttRef)
                    {
                        ent.TransformBy(mt);
                        CAttDefRo attDefRo = dicAttDef[ent.OwnerId.ToString() + ent.Tag];
                        // Carries the pivot into block coordinates by shifting it with MtDef and
                        // then turning it by minus the block rotation about the origin. With
                        // insertion point (100,50), rotation 90 degrees and ptTo (110,60), this
                        // gives (10,10) and then (10,-10).
                        Point3d ptRotate = ptTo.TransformBy(attDefRo.MtDef);
                        Matrix3d mtRotateBlock = Matrix3d.Rotation(- attDefRo.RefEnt.Rotation, Vector3d.ZAxis, new Point3d());
                        ptRotate = ptRotate.TransformBy(mtRotateBlock);
                        Matrix3d mtRotate = Matrix3d.Rotation(jig.mAngle, Vector3d.ZAxis, ptRotate);
                        // Each definition turns by mAngle about that block-local pivot.
                        attDefRo.AttDef.TransformBy(mtRotate);
                    }
                }
                else
                {
                    // On any other status only the references are turned, by -mAngle_old. The
                    // definitions keep their moved but unrotated state, and the caller still
                    // commits.
                    Matrix3d mt = Matrix3d.Rotation(-jig.mAngle_old, Vector3d.ZAxis, ptTo);
                    foreach (AttributeReference ent in lstAttRef)
                    {
                        ent.TransformBy(mt);
                    }
                }

            }
        }
    }
}
