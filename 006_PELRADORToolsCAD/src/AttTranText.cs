/*
 * Turns block attribute references into standalone single-line text. Each chosen attribute is
 * copied into a new DBText with the same content, style, placement and layer, then hidden and
 * recoloured. ToAttTranText runs the prompt loop under a document lock and hands off to either a
 * two-corner window (ToSelectOtherPt) or a single picked block (ToSelectByBlock). Both open one
 * transaction and feed the private TranAtts, which walks each block's attributes and calls the
 * public TranAtts to create the text. The "S" keyword switches from converting every attribute to
 * converting only those that pass IsAttCanTran, which tests against the window rectangle or the
 * picked point.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using PELRADOR.Common.DAL;
using PELRADOR.Common.CAD;

namespace PELRADOR.Tools.CAD
{
    /// <summary>
    /// 提供块属性转换功能
    /// </summary>
    public class AttTranText
    {
        #region 内部变量
        /// <summary>
        /// Document, database and editor are captured once from the document that is active at
        /// construction, so an instance always works on that document.
        /// </summary>
        private Document _doc = null;
        private Database _db = null;
        private Editor _ed = null;
        /// <summary>
        /// Default colour index used until the constructor reads the configured value.
        /// </summary>
        private short _iClolor = 2;
        #endregion

        public AttTranText()
        {
            _doc = Application.DocumentManager.MdiActiveDocument;
            _db = _doc.Database;
            _ed = _doc.Editor;
            // Overrides the default with the configured colour index. This value is applied to
            // converted attributes and, in whole-block mode, to the block reference itself.
            _iClolor = ConfigInfo.AttTransTextColor;
        }

        /// <summary>
        /// 块属性转换为文字
        /// </summary>
        public void ToAttTranText()
        {
            try
            {
                // The lock is held across all prompts and both transaction paths, so the drawing
                // is only modified while it is locked.
                using (DocumentLock lockDoc = _doc.LockDocument())
                {
                    bool isAllBlockAtt = true; // 是否转换块中所有文字
                    // Loops only so the "S" keyword can change the mode and prompt again. A picked
                    // point, a "B" pick or any other status such as cancel ends the loop after at
                    // most one conversion.
                    while (true)
                    {
                        Point3d pt = new Point3d();
                        PromptPointOptions pPtOpt = new PromptPointOptions("\n请选择一点");
                        pPtOpt.Keywords.Add("B", "B", "块选(B)");
                        pPtOpt.Keywords.Add("S", "S", "只转换选中属性(S)");
                        PromptPointResult pPtRes = _ed.GetPoint(pPtOpt);
                        if (pPtRes.Status == PromptStatus.OK)
                        {
                            pt = pPtRes.Value;//选择的第一点
                            ToSelectOtherPt(pt, isAllBlockAtt);
                            break;
                        }
                        else if (pPtRes.Status == PromptStatus.Keyword && pPtRes.StringResult.ToString().ToUpper().Equals("S"))
                        {
                            // Once set, whole-block mode cannot be restored within this command,
                            // so every later conversion filters attributes through IsAttCanTran.
                            isAllBlockAtt = false;
                        }
                        else if (pPtRes.Status == PromptStatus.Keyword && pPtRes.StringResult.ToString().ToUpper().Equals("B"))
                        {
                            string msg = "\n请选择需要转换为文字的块";
                            PromptEntityOptions perRectOptions = new PromptEntityOptions(msg);
                            perRectOptions.SetRejectMessage(msg);
                            perRectOptions.AddAllowedClass(typeof(BlockReference), true);
                            PromptEntityResult perRectResult = _ed.GetEntity(perRectOptions);
                            if (perRectResult.Status == PromptStatus.OK)
                            {
                                ToSelectByBlock(perRectResult.ObjectId, perRectResult.PickedPoint, isAllBlockAtt);
                            }
                            // Breaks even when the entity pick is cancelled, so "B" never returns
                            // to the point prompt.
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _ed.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// 框选操作，提取最大最小点
        /// </summary>
        /// <param name="pt"></param>
        private void ToSelectOtherPt(Point3d pt, bool isAllBlockAtt)
        {
            Point3d otherPt = new Point3d();
            // If the corner pick or the selection fails, the method returns before any transaction
            // is opened.
            if (!CADInteract.SelectCorner(_ed, pt, "\n请选择另一点", out otherPt))
                return;
            ObjectId[] objIds = { };
            // The "INSERT" type name is the DXF name of block references, so only blocks are
            // gathered between the two corners.
            if (!CADSSet.TryGetSSetByCWType(_ed, pt, otherPt, "INSERT", out objIds))
                return;
            using (Transaction tr = _doc.TransactionManager.StartTransaction())
            {
                BlockTable bt;
                BlockTableRecord btr;
                RegAppTable rat;
                CADEntAdd.GetBtBtr(_db, tr, out bt, out btr, out rat, OpenMode.ForWrite);
                // Builds the window as a closed rectangle in perimeter order with Z forced to 0.
                // For example, pt (0,0) and otherPt (10,5) give (0,0),(0,5),(10,5),(10,0). A
                // non-empty list is what tells IsAttCanTran this is a window selection.
                List<Point3d> lstPt = new List<Point3d>();
                lstPt.Add(pt);
                lstPt.Add(new Point3d(pt.X, otherPt.Y, 0));
                lstPt.Add(otherPt);
                lstPt.Add(new Point3d(otherPt.X, pt.Y, 0));
                // ptBlockSel is not read on this path, because lstPt is non-empty.
                TranAtts(_db, tr, bt, btr, objIds, lstPt, new Point3d(), isAllBlockAtt);
                // One commit covers all blocks, including those whose conversion threw and was
                // reported inside TranAtts.
                tr.Commit();
            }
        }


        /// <summary>
        /// 属性转换
        /// </summary>
        /// <param name="_db">数据库</param>
        /// <param name="entIds">实体ID</param>
        /// <param name="lstPt">选择的点</param>
        /// <param name="ptBlockSel">选择块选的点</param>
        private void TranAtts(Database _db, Transaction tr, BlockTable bt, BlockTableRecord btr, ObjectId[] entIds, List<Point3d> lstPt, Point3d ptBlockSel, bool isAllBlockAtt)
        {
            string frameDataValue = null;

            //遍历所有的实体，查找其中的块
            foreach (ObjectId id in entIds)
            {
                // Each entity has its own try block, so a failing block is reported and the rest
                // are still processed in the same transaction.
                try
                {
                    DBObject obj = tr.GetObject(id, OpenMode.ForWrite);
                    if (obj is BlockReference)
                    {
                        //获得块参照对象，GetObject返回值是DBObject，所以要类型转换
                        BlockReference blockRef = obj as BlockReference;

                        // 转换块中所有文字时，恢复块的颜色
                        if (isAllBlockAtt)
                        {
                            // In whole-block mode, a block without "FrameData" xdata loses all its
                            // registered xdata and takes the configured colour. A block carrying
                            // it keeps both.
                            if (!CADXData.TryGetXData(blockRef, "FrameData", out frameDataValue))
                            {
                                // 对非FrameData块，恢复颜色操作
                                CADXData.RemoveAllAppName(blockRef);
                                CADEntEdit.ChangeEntColor(_db, tr, blockRef, _iClolor);
                            }
                        }

                        //遍历块参照ID对象组，获得所有和块参照相关的属性定义对象ID
                        foreach (ObjectId item in blockRef.AttributeCollection)
                        {
                            //获得属性参照对象，转以前的属性定义对象转类型
                            AttributeReference refAtt = tr.GetObject(item, OpenMode.ForRead) as AttributeReference;
                            // Whole-block mode skips the filter, so attributes with empty text are
                            // converted too. Otherwise IsAttCanTran decides, and it rejects empty
                            // text first.
                            if (isAllBlockAtt || IsAttCanTran(refAtt, lstPt, ptBlockSel))
                            {
                                // The attribute was opened for read and is upgraded only when it
                                // will be changed, because the conversion sets Invisible and then
                                // the colour is written.
                                refAtt.UpgradeOpen();
                                TranAtts(tr, bt, btr, refAtt);
                                // Sets the configured colour after the copy is made, so the new text
                                // keeps the attribute's original colour.
                                CADEntEdit.ChangeEntColor(_db, tr, refAtt, _iClolor);
                            }
                        }//End.块中属性提取
                    }
                }
                catch (Exception ex)
                {
                    _ed.WriteMessage("\n" + ex.Message);
                }
            };
        }
        /// <summary>
        /// Creates the text copy in btr, which must already be open for write, and needs refAtt
        /// open for write. Attributes that are already invisible are skipped, so hiding the
        /// attribute is what keeps a second run from duplicating its text.
        /// </summary>
        public void TranAtts(Transaction tr, BlockTable bt, BlockTableRecord btr, AttributeReference refAtt)
        {
            if (!refAtt.Invisible)
            {
                refAtt.Invisible = true;
                DBText dbText = new DBText();
                dbText.Color = refAtt.Color;
                dbText.TextString = refAtt.TextString;
                dbText.Height = refAtt.Height;
                dbText.Rotation = refAtt.Rotation;
                dbText.Position = refAtt.Position;
                dbText.WidthFactor = refAtt.WidthFactor;
                dbText.TextStyleId = refAtt.TextStyleId;
                dbText.HorizontalMode = refAtt.HorizontalMode;
                dbText.Layer = refAtt.Layer;
                // For these alignments the text is placed by its alignment point, so that point is
                // copied. Left-aligned text is placed by Position alone.
                if (dbText.HorizontalMode == TextHorizontalMode.TextMid ||
                    dbText.HorizontalMode == TextHorizontalMode.TextRight ||
                    dbText.HorizontalMode == TextHorizontalMode.TextFit ||
                    dbText.HorizontalMode == TextHorizontalMode.TextCenter ||
                    dbText.HorizontalMode == TextHorizontalMode.TextAlign)
                {
                    dbText.AlignmentPoint = refAtt.AlignmentPoint;
                }
                btr.AppendEntity(dbText);
                // Registers the new text with the caller's transaction, so it is kept only if that
                // transaction commits.
                tr.AddNewlyCreatedDBObject(dbText, true);
                _ed.WriteMessage("\n" + dbText.TextString + " 转换完成");
            }
        }

        /// <summary>
        /// 根据块选属性转换
        /// </summary>
        /// <param name="entId">属性ID</param>
        /// <param name="ptPicked">属性的插入点</param>
        /// <param name="isNoTransBlock">是否转换块中的所有文字</param>
        private void ToSelectByBlock(ObjectId entId, Point3d ptPicked, bool isNoTransBlock)
        {
            // isNoTransBlock receives the caller's whole-block flag unchanged. Passing an empty
            // point list below switches IsAttCanTran to testing ptPicked against each attribute's
            // extents.
            using (Transaction tr = _doc.TransactionManager.StartTransaction())
            {
                BlockTable bt;
                BlockTableRecord btr;
                RegAppTable rat;
                CADEntAdd.GetBtBtr(_db, tr, out bt, out btr, out rat, OpenMode.ForWrite);
                BlockReference blockRef = tr.GetObject(entId, OpenMode.ForWrite) as BlockReference;
                ObjectId[] objIds = new ObjectId[] { blockRef.ObjectId };
                List<Point3d> lstPt = new List<Point3d>();//这里可以作为是块选的参照点集合
                TranAtts(_db, tr, bt, btr, objIds, lstPt, ptPicked, isNoTransBlock);
                tr.Commit();
            }
        }

        /// <summary>
        /// 判断属性是否能够转换
        /// </summary>
        /// <param name="lstPt">利用集合中最大最小的坐标点创建最小矩阵，然后判断属性点是否包含在矩阵中</param>
        /// <param name="refAtt"></param>
        /// <returns></returns>
        private bool IsAttCanTran(AttributeReference refAtt, List<Point3d> lstPt, Point3d ptBlockSel)
        {
            // In filtered mode, an attribute with empty text is never converted.
            if (refAtt.TextString.Equals(""))
                return false;

            if (lstPt.Count == 0)//判断是否为块选
            {
                // Block-pick mode builds the attribute's bounding rectangle from the X and Y
                // values (indexes 0 and 1) returned by GetMinMaxPt. The attribute passes only if
                // the picked point lies inside it. For example, extents (2,1)-(6,3) accept a pick
                // at (4,2) but not one at (7,2).
                double[] minPt = { }, maxPt = { };
                CADEntEdit.GetMinMaxPt(refAtt, out minPt, out maxPt);
                List<Point3d> lstAttPt = new List<Point3d>();
                lstAttPt.Add(new Point3d(minPt[0], minPt[1], 0));
                lstAttPt.Add(new Point3d(minPt[0], maxPt[1], 0));
                lstAttPt.Add(new Point3d(maxPt[0], maxPt[1], 0));
                lstAttPt.Add(new Point3d(maxPt[0], minPt[1], 0));
                return CADDwg.IsPtInPL(ptBlockSel, lstAttPt);
            }
            // Window mode tests only the attribute's Position, not its whole extent, so an
            // attribute whose insertion point lies outside the window is skipped even when its
            // text crosses into it.
            return CADDwg.IsPtInPL(refAtt.Position, lstPt);
        }
    }
}
