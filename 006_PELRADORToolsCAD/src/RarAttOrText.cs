/*
 * Lets the user stretch or squeeze the width of single-line text, multiline text and block
 * attributes by dragging. OpeRarAttOrText loops over user input. A single pick goes through
 * ToRarAttOrText, and the C keyword selects a window through ToSelectOtherPt. Both call
 * RarAttOrTextByIds, which fills the shared lists and the attribute-definition map and then starts
 * the jig. OpeDelegate runs on each jig frame and edits every collected entity in place inside the
 * open transaction. The transaction is committed only when the jig succeeds; otherwise it is
 * disposed and the edits are discarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using PELRADOR.Common.DAL;

using PELRADOR.Common.CAD;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcWin = Autodesk.AutoCAD.Windows;

namespace PELRADOR.Tools.CAD
{
    public class RarAttOrText
    {
        /// <summary>
        /// Entities whose width is scaled during the jig: attribute references, DBText and MText,
        /// all opened for write in the current transaction.
        /// </summary>
        private List<Entity> lstEnt;

        #region CAttDef类
        /// <summary>
        /// Holds one attribute definition taken from a block table record, as stored in dicAttDef.
        /// </summary>
        private class CAttDef
        {
            private AttributeDefinition attDef;
            public AttributeDefinition AttDef
            {
                get { return attDef; }
                set { attDef = value; }
            }
        }
        #endregion

        /// <summary>
        /// Attribute definitions of each selected block, keyed by the block reference's ObjectId
        /// text followed by the tag; RraAtt rebuilds the same key from an attribute reference's
        /// OwnerId, and a tag repeated within one block makes Add throw.
        /// </summary>
        private Dictionary<string, CAttDef> dicAttDef;
        /// <summary>
        /// The definitions already scaled in the current jig frame, so references of the same block
        /// scale their shared definition once.
        /// </summary>
        private HashSet<ObjectId> scaledAttDefs = new HashSet<ObjectId>();
        /// <summary>
        /// Block references owning at least one attribute chosen for scaling; a reference is added
        /// once per such attribute, and the list is read only when unhighlighting.
        /// </summary>
        private List<BlockReference> lstRefEnt;
        Document doc = null;
        Database db = null;
        Editor ed = null;
        /// <summary>
        /// Scratch extents written by GetMinMaxPt in each Rra method; they are overwritten for
        /// every entity and carry nothing between calls.
        /// </summary>
        Point3d ptMin = new Point3d();
        Point3d ptMax = new Point3d();

        /// <summary>
        /// Binds the instance to the document active when it is created; all later prompts and
        /// transactions use that document.
        /// </summary>
        public RarAttOrText()
        {
            doc = AcApp.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
        }
        #region 开始命令
        public void OpeRarAttOrText()
        {
            try
            {
                // The lock spans the whole loop, so every transaction started by the pick handlers
                // runs with the document locked.
                using (DocumentLock doclock = doc.LockDocument())
                {
                    string str = "\n请选择需要压缩的块属性或单行文字";
                    PromptEntityOptions PEnt = new PromptEntityOptions(str);
                    PEnt.SetRejectMessage(str);
                    // Passing true restricts picks to exactly these three classes; anything else
                    // shows the reject message and prompts again.
                    PEnt.AddAllowedClass(typeof(BlockReference), true);
                    PEnt.AddAllowedClass(typeof(DBText), true);
                    PEnt.AddAllowedClass(typeof(MText), true);
                    PEnt.Keywords.Add("C", "C", "框选(C)");
                    // Repeats until the status is neither a pick nor the C keyword, for example a
                    // cancel or an empty reply, so several edits can be made in one command.
                    while (true)
                    {
                        PromptEntityResult PEntRes = ed.GetEntity(PEnt);
                        if (PEntRes.Status == PromptStatus.OK)
                        {
                            ToRarAttOrText(PEntRes.ObjectId, PEntRes.PickedPoint);
                        }
                        else if (PEntRes.Status == PromptStatus.Keyword && PEntRes.StringResult.ToString().ToUpper().Equals("C"))
                        {
                            Point3d PtOtherSel = new Point3d();
                            PromptPointOptions PPtrOption = new PromptPointOptions("\n请选择一点");
                            PromptPointResult PPtrRes = ed.GetPoint(PPtrOption);
                            PtOtherSel = PPtrRes.Value;
                            ToSelectOtherPt(PtOtherSel);
                        }
                        else
                        {
                            break;
                        }
                    }
                    ed.UpdateScreen();
                }
            }
            catch
            {
                // Any exception from the handlers ends the command silently; a transaction not yet
                // committed is disposed by its using block and its edits are dropped.
                return;
            }
        }
        #endregion
        #region 获取所选的实体的ids
        /// <summary>
        /// 获取所选的实体的ids
        /// </summary>
        /// <param name="entId"></param>
        /// <param name="ptPicked"></param>
        private void ToRarAttOrText(ObjectId entId, Point3d ptPicked)
        {
            // The transaction stays open through the jig because OpeDelegate edits the opened
            // entities in place; committing only on a successful jig keeps a cancelled drag from
            // changing the drawing.
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                DBObject ent = tr.GetObject(entId, OpenMode.ForWrite);
                BlockTable bt; BlockTableRecord btr; RegAppTable regTable;
                CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out regTable, OpenMode.ForWrite);
                ObjectId[] ids = new ObjectId[] { ent.ObjectId };
                // An empty point list tells IsAttCanRar to test attributes against the picked
                // point instead of a window.
                List<Point3d> lstPt = new List<Point3d>();
                if (RarAttOrTextByIds(db, tr, bt, btr, ids, lstPt, ptPicked))
                {
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// 选择另一点
        /// </summary>
        /// <param name="pt"></param>
        private void ToSelectOtherPt(Point3d pt)
        {
            Point3d ptOther = new Point3d();
            if (CADInteract.SelectCorner(ed, pt, "\n请选择另一点", out ptOther))
            {
                ObjectId[] ids;
                // The filters are DXF type names matching the three classes allowed for a single
                // pick.
                if (CADSSet.TryGetSSetByCWType(ed, pt, ptOther, "INSERT", "TEXT", "MTEXT", out ids))
                {
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        BlockTable bt; BlockTableRecord btr; RegAppTable regTable;
                        CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out regTable, OpenMode.ForWrite);
                        List<Point3d> lstPt = new List<Point3d>();
                        // The corners are added in order around the rectangle with Z set to zero,
                        // so the list forms the polygon that IsAttCanRar tests attribute positions
                        // against.
                        lstPt.Add(pt);
                        lstPt.Add(new Point3d(pt.X, ptOther.Y, 0));
                        lstPt.Add(ptOther);
                        lstPt.Add(new Point3d(ptOther.X, pt.Y, 0));
                        // The origin passed here is never read, because a non-empty lstPt makes
                        // IsAttCanRar use the window.
                        bool isJigOk = RarAttOrTextByIds(db, tr, bt, btr, ids, lstPt, new Point3d());
                        // Unhighlighting happens only on the window path, while the entities are
                        // still open. The single-pick path leaves its highlight to the screen
                        // update at the end of the command.
                        UnhighlightEnts();
                        if (isJigOk)
                        {
                            tr.Commit();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Resets the shared lists and map, then opens each id for write. A block reference adds
        /// its attribute definitions to dicAttDef and its qualifying attribute references to
        /// lstEnt; text entities are added directly. Collected entities are highlighted, then the
        /// jig runs and its outcome decides the caller's commit.
        /// </summary>
        private bool RarAttOrTextByIds(Database db, Transaction tr, BlockTable bt, BlockTableRecord btr, ObjectId[] entIds, List<Point3d> lstPt, Point3d ptBlockSel)
        {
            lstEnt = new List<Entity>();
            dicAttDef = new Dictionary<string, CAttDef>();
            lstRefEnt = new List<BlockReference>();
            foreach (ObjectId id in entIds)
            {
                DBObject dbObj = tr.GetObject(id, OpenMode.ForWrite);
                if (dbObj is BlockReference)
                {
                    #region 块
                    BlockReference blockRef = dbObj as BlockReference;
                    BlockTableRecord blockTable = tr.GetObject(blockRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                    var vec = new Point3d(0, 0, 0) - blockRef.Position;
                    var mat = Matrix3d.Displacement(vec);
                    foreach (ObjectId memId in blockTable)
                    {
                        DBObject memObj = tr.GetObject(memId, OpenMode.ForRead);
                        // Every attribute definition of the block is upgraded to write, whether or
                        // not any of its references is chosen, since RraAtt may scale any of them.
                        if (memObj is AttributeDefinition)
                        {
                            memObj.UpgradeOpen();
                            CAttDef cAttDef = new CAttDef();
                            cAttDef.AttDef = memObj as AttributeDefinition;

                            dicAttDef.Add(blockRef.ObjectId.ToString() + cAttDef.AttDef.Tag, cAttDef);
                        }

                    }


                    foreach (ObjectId attId in blockRef.AttributeCollection)
                    {
                        AttributeReference attRef = tr.GetObject(attId, OpenMode.ForRead) as AttributeReference;
                        // Only attributes passing the pick or window test are scaled; other
                        // attributes of the same reference keep their width.
                        if (IsAttCanRar(attRef, lstPt, ptBlockSel))
                        {
                            blockRef.Highlight();
                            lstRefEnt.Add(blockRef);
                            attRef.UpgradeOpen();
                            lstEnt.Add(attRef);
                        }
                    }
                    #endregion
                }
                else
                {
                    // Anything other than a block reference is a DBText or MText here, since both
                    // the pick options and the window filter admit only these besides block
                    // references.
                    Entity ent = dbObj as Entity;
                    ent.Highlight();
                    lstEnt.Add(ent);
                }
            }
            bool result = JigLstEntAndPl(tr);


            return result;
        }
        private bool IsAttCanRar(AttributeReference refAtt, List<Point3d> lstPt, Point3d ptBlockSel)
        {
            // Returns false for empty text. Without window points, the attribute's extents become
            // a rectangle and the picked point must lie inside it. With a window, the attribute's
            // Position must lie inside the four corners. Example: extents (0,0) to (5,2) accept a
            // pick at (3,1) but reject (6,1).
            if (refAtt.TextString.Equals("")) return false;
            double[] xyzMinRef;
            double[] xyzMaxRef;
            if (lstPt.Count == 0)//未选择跨块区域外的点
            {
                CADEntEdit.GetMinMaxPt(refAtt, out xyzMinRef, out xyzMaxRef);
                #region Pl
                List<Point3d> bndPl = new List<Point3d>();
                bndPl.Add(new Point3d(xyzMinRef[0], xyzMinRef[1], 0));
                bndPl.Add(new Point3d(xyzMinRef[0], xyzMaxRef[1], 0));
                bndPl.Add(new Point3d(xyzMaxRef[0], xyzMaxRef[1], 0));
                bndPl.Add(new Point3d(xyzMaxRef[0], xyzMinRef[1], 0));
                #endregion
                return CADDwg.IsPtInPL(ptBlockSel, bndPl);//判断块插入点是否在框选区域内
            }
            return CADDwg.IsPtInPL(refAtt.Position, lstPt);//属性基点是否在框选范围内
        }
        /// <summary>
        /// 清除实体的加亮
        /// </summary>
        private void UnhighlightEnts()
        {
            foreach (BlockReference ent in lstRefEnt)
            {
                ent.Unhighlight();
            }
            foreach (Entity ent in lstEnt)
            {
                ent.Unhighlight();
            }
        }

        #region Jig
        /// <summary>
        /// Jig lstEnt and ShowInfo
        /// </summary>
        /// <param name="tr"></param>
        private bool JigLstEntAndPl(Transaction tr)
        {
            Point3d ptOrg = new Point3d();
            // Returns true only when a base point is picked and the jig reports success; that base
            // point is the ptBase from which OpeDelegate measures the cursor offset, and finalPt
            // and isNoneSel are not read afterwards.
            if (CADInteract.SelectPt("\n请选择一点", out ptOrg))
            {
                Point3d finalPt = ptOrg;
                bool isNoneSel = false;
                if (CADJigDelegatePublic.Jig(ed, tr, "\n请选择另一点", new DelegateJigPublic(OpeDelegate),
                    ptOrg, ref finalPt, true, ref isNoneSel))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Jig 代理
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="draw"></param>
        /// <param name="ptBase"></param>
        /// <param name="ptTo"></param>
        private void OpeDelegate(Transaction tr, Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw,
            Point3d ptBase, Point3d ptTo)
        {
            // Clearing here restarts the once-per-frame rule for shared definitions on every frame
            // the jig draws.
            scaledAttDefs.Clear();
            foreach (Entity ent in lstEnt)
            {
                // A failure on one entity is reported and the loop continues, so the remaining
                // entities are still drawn in this frame.
                try
                {
                    #region
                    if (ent is AttributeReference)
                    {
                        RraAtt(draw, ptBase, ptTo, ent);
                    }
                    else if (ent is DBText)
                    {
                        RraText(draw, ptBase, ptTo, ent);
                    }
                    else if (ent is MText)
                    {
                        RraMText(draw, ptBase, ptTo, ent);
                    }
                    #endregion
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage("\n" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 压缩多行文字
        /// </summary>
        /// <param name="draw"></param>
        /// <param name="ptBase"></param>
        /// <param name="ptTo"></param>
        /// <param name="ent"></param>
        private void RraMText(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw, Point3d ptBase, Point3d ptTo, Entity ent)
        {
            MText mText = ent as MText;
            // Empty contents are skipped and left unchanged.
            if (mText.Contents.Equals("")) return;
            CADEntEdit.GetMinMaxPt(mText, out ptMin, out ptMax);
            // A rotation of exactly half pi selects the vertical case, using Y extents and the
            // vertical cursor offset; any other rotation uses X. The ratio is taken from the
            // current extents on each frame.
            double dis_old = mText.Rotation == 0.5 * Math.PI ? ptMax.Y - ptMin.Y : ptMax.X - ptMin.X;
            double dis_new = mText.Rotation == 0.5 * Math.PI ? (dis_old + (ptTo.Y - ptBase.Y)) / dis_old : (dis_old + (ptTo.X - ptBase.X)) / dis_old;
            // The frame width scales by the same ratio as the width code written below.
            mText.Width = mText.Width * dis_new;
            // The \W formatting code at the head of the contents is replaced on every call, so
            // codes do not build up across frames; its width factor (1 without one) is scaled too.
            System.Text.RegularExpressions.Match w = System.Text.RegularExpressions.Regex.Match(mText.Contents, @"^\\W([^;]*);");
            // Example with a ratio of 1.2: contents \W0.5;ABC become \W0.6;ABC, and ABC with no
            // leading code becomes \W1.2;ABC.
            mText.Contents = @"\W" + Convert.ToString((w.Success ? Convert.ToDouble(w.Groups[1].Value) : 1) * dis_new) + ";" + System.Text.RegularExpressions.Regex.Replace(mText.Contents, @"^\\W[^;]*;", "");
            // Flags the entity's graphics as changed so they are regenerated with the new width
            // before being drawn into the frame.
            ent.RecordGraphicsModified(true);
            draw.Geometry.Draw(mText);
        }
        /// <summary>
        /// 压缩文本
        /// </summary>
        /// <param name="draw"></param>
        /// <param name="ptBase"></param>
        /// <param name="ptTo"></param>
        /// <param name="ent"></param>
        private void RraText(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw, Point3d ptBase, Point3d ptTo, Entity ent)
        {
            DBText text = ent as DBText;
            if (text.TextString.Equals("")) return;
            CADEntEdit.GetMinMaxPt(text, out ptMin, out ptMax);
            // The ratio is (width + offset) / width. For example, a width of 10 with the cursor 2
            // units right of the base gives (10 + 2) / 10 = 1.2, and a drag 10 units left gives 0.
            double dis_old = text.Rotation == 0.5 * Math.PI ? ptMax.Y - ptMin.Y : ptMax.X - ptMin.X;
            double dis_new = text.Rotation == 0.5 * Math.PI ? (dis_old + (ptTo.Y - ptBase.Y)) / dis_old : (dis_old + (ptTo.X - ptBase.X)) / dis_old;
            // The factor multiplies the current one: 0.8 with a ratio of 1.2 gives 0.96.
            text.WidthFactor = text.WidthFactor * dis_new;
            ent.RecordGraphicsModified(true);
            draw.Geometry.Draw(text);
        }
        /// <summary>
        /// 压缩属性
        /// </summary>
        /// <param name="draw"></param>
        /// <param name="ptBase"></param>
        /// <param name="ptTo"></param>
        /// <param name="ent"></param>
        private void RraAtt(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw, Point3d ptBase, Point3d ptTo, Entity ent)
        {
            AttributeReference attRef = ent as AttributeReference;
            if (attRef.TextString.Equals("")) return;
            CADEntEdit.GetMinMaxPt(attRef, out ptMin, out ptMax);
            // Uses the same vertical test and ratio as RraText, applied to the attribute's
            // extents.
            double dis_old = attRef.Rotation == 0.5 * Math.PI ? ptMax.Y - ptMin.Y : ptMax.X - ptMin.X;
            double dis_new = attRef.Rotation == 0.5 * Math.PI ? (dis_old + (ptTo.Y - ptBase.Y)) / dis_old : (dis_old + (ptTo.X - ptBase.X)) / dis_old;
            attRef.WidthFactor = attRef.WidthFactor * dis_new;
            ent.RecordGraphicsModified(true);
            draw.Geometry.Draw(attRef);
            //attDef同步
            AttributeDefinition attDef = dicAttDef[attRef.OwnerId.ToString() + attRef.Tag].AttDef;
            // HashSet.Add returns false when another reference of the same block already scaled
            // this definition in this frame, so each definition is scaled at most once per frame.
            if (!scaledAttDefs.Add(attDef.ObjectId)) return;
            // When the application version string contains 17.0, only WidthFactor is scaled.
            // Otherwise a multiline definition has its MText width scaled and is written back
            // through UpdateMTextAttributeDefinition.
            if (!AcApp.Version.ToString().Contains("17.0"))
            {
                if (attDef.IsMTextAttributeDefinition)
                {
                    attDef.MTextAttributeDefinition.Width = attDef.MTextAttributeDefinition.Width * dis_new;
                    attDef.UpdateMTextAttributeDefinition();
                }
                else
                {
                    attDef.WidthFactor = attDef.WidthFactor * dis_new;
                }
            }
            else
            {
                attDef.WidthFactor = attDef.WidthFactor * dis_new;
            }
            // The shared definition inside the block table record is changed as well, once a frame
            // however many of its references are selected, so every reference to that block is
            // affected once the transaction commits.
            attDef.RecordGraphicsModified(true);
            draw.Geometry.Draw(attDef);
        }
        #endregion
    }
}
