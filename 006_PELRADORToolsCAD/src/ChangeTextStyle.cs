/*
 * Reapplies a chosen text style to drawing text. A form lists the drawing's named styles, and the
 * picked style record itself is edited with the new height, width factor and font files. That
 * style is then assigned to single-line text, multiline text and block attributes. ChangeFontStyle
 * drives the form and one transaction, while FindAndRepFont does the per-object work and recurses
 * from block references into their definitions. The targets are either the user's selection or
 * every entity in the record returned by GetBtBtr, depending on the form's IsEditAll flag.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using PELRADOR.Tools.CAD.UI;


namespace PELRADOR.Tools.CAD
{
    /// <summary>
    /// 文字样式修改类
    /// </summary>
    public class ChangeTextStyle
    {
        private Document _doc;
        private Database _db;
        private Editor _ed;

        public ChangeTextStyle()
        {
            _doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            _db = _doc.Database;
            _ed = _doc.Editor;
        }

        /// <summary>
        /// 显示文字样式窗口，选择文字样式，以及修改文字的大小等
        /// </summary>
        public void ChangeFontStyle()
        {
            frmFontStyles fsForm = new frmFontStyles();
            // The names come from GetLstFontStyle, which reads them in its own short transaction
            // before the form opens.
            fsForm.LstFontStyleName = GetLstFontStyle(_db);
            if (fsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fontStyleName = fsForm.FontStyleName;
                int thHeight = fsForm.THeight;
                double widthFactor = fsForm.WidthFactor;
                using (Transaction tr = _doc.TransactionManager.StartTransaction())
                {
                    // Matching is exact and case-sensitive. An unknown name returns null, and the
                    // transaction is then committed with nothing changed.
                    TextStyleTableRecord textStyle = GetTextStyleTableRecord(_db, tr, fontStyleName);
                    if (textStyle != null)
                    {
                        // Editing the style record changes every object that already uses this
                        // style, not only the objects processed below. The form's integer height
                        // becomes the style's fixed height.
                        textStyle.TextSize = thHeight;
                        textStyle.XScale = widthFactor;
                        textStyle.FileName = fsForm.UniFont;
                        textStyle.BigFontFileName = fsForm.BigFont;
                        if (!fsForm.IsEditAll)
                        {
                            ObjectId[] ids;
                            // A cancelled or empty selection still leaves the style record edited,
                            // because the commit below runs anyway.
                            if (CADInteract.SelectEntIds(_ed, "\n请选择需要替换的文字或包含文字的图块", out ids))
                            {
                                foreach (ObjectId id in ids)
                                {
                                    DBObject ent = tr.GetObject(id, OpenMode.ForWrite);
                                    FindAndRepFont(tr, ent, textStyle, fsForm.IsEditHeightWidthFactor);
                                }
                            }
                        }
                        else
                        {
                            BlockTable bt;
                            BlockTableRecord btr;
                            RegAppTable rat;
                            CADEntAdd.GetBtBtr(_db, tr, out bt, out btr, out rat, OpenMode.ForWrite);
                            // Walks every entity of that record in one pass, and FindAndRepFont
                            // expands any block references it finds.
                            foreach (ObjectId id in btr)
                            {
                                DBObject ent = tr.GetObject(id, OpenMode.ForWrite);
                                FindAndRepFont(tr, ent, textStyle, fsForm.IsEditHeightWidthFactor);
                            }
                        }
                    }
                    tr.Commit();
                    // 更新界面显示
                    _ed.UpdateScreen();
                }
            }
        }

        /// <summary>
        /// 在图块中全部字体
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="fontStyle"></param>
        private void FindAndRepFont(Transaction tr, DBObject obj, TextStyleTableRecord fontStyle, bool isEditHeightWidthFactor)
        {
            if (obj is BlockReference)
            {
                BlockReference blockRef = obj as BlockReference;

                string frameDataValue = string.Empty;
                // Blocks carrying "FrameData" xdata are left untouched, including their attributes
                // and their definition.
                if (!CADXData.TryGetXData(blockRef, "FrameData", out frameDataValue))
                {
                    Dictionary<string, AttributeReference> dicAtts = CADAtt.GetAttDic(tr, blockRef);
                    // 更改属性的文字样式
                    foreach (AttributeReference att in dicAtts.Values)
                    {
                        att.TextStyleId = fontStyle.ObjectId;
                        // A style TextSize of 0 leaves heights and width factors unchanged even
                        // when the form asks for them. Each attribute then keeps its own height
                        // and only its style changes.
                        if (fontStyle.TextSize != 0)
                        {
                            if (isEditHeightWidthFactor)
                            {
                                att.Height = fontStyle.TextSize;
                                att.WidthFactor = fontStyle.XScale;
                            }
                        }
                    }

                    // The definition is shared by every reference to it, so editing its entities
                    // changes all instances. A definition is processed again for each of its
                    // references met by the caller.
                    BlockTableRecord blockTableRecord = tr.GetObject(blockRef.BlockTableRecord, OpenMode.ForWrite) as BlockTableRecord;

                    // Nested block references inside the definition recurse through the same
                    // rules, including the "FrameData" check.
                    foreach (ObjectId entId in blockTableRecord)
                    {
                        DBObject ent = tr.GetObject(entId, OpenMode.ForWrite);
                        FindAndRepFont(tr, ent, fontStyle, isEditHeightWidthFactor);
                    }
                    // Flags the reference's graphics as changed so the edited definition shows on
                    // this instance.
                    blockRef.RecordGraphicsModified(true);
                }
            }
            else if (obj is DBText)
            {
                DBText dBText = obj as DBText;
                dBText.TextStyleId = fontStyle.ObjectId;
                if (fontStyle.TextSize != 0)
                {
                    if (isEditHeightWidthFactor)
                    {
                        dBText.Height = fontStyle.TextSize;
                        dBText.WidthFactor = fontStyle.XScale;
                    }
                }
            }
            else if (obj is MText)
            {
                // Multiline text takes the style and the height only. Its width is not changed.
                MText mText = obj as MText;
                mText.TextStyleId = fontStyle.ObjectId;
                if (fontStyle.TextSize != 0)
                {
                    if (isEditHeightWidthFactor)
                    {
                        mText.TextHeight = fontStyle.TextSize;
                    }
                }
            }
        }

        /// <summary>
        /// 获取所有字体样式名称集合
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        private List<string> GetLstFontStyle(Database db)
        {
            // Blank or whitespace-only names are left out of the list shown in the form.
            List<string> lstFs = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                TextStyleTable textStyle = tr.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                foreach (ObjectId sRecordId in textStyle)
                {
                    TextStyleTableRecord sRecord = tr.GetObject(sRecordId, OpenMode.ForRead) as TextStyleTableRecord;
                    if (!sRecord.Name.Trim().Equals(string.Empty))
                    {
                        lstFs.Add(sRecord.Name);
                    }
                }
            }
            return lstFs;
        }

        /// <summary>
        /// 获取文字样式对象
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        private TextStyleTableRecord GetTextStyleTableRecord(Database db, Transaction tr, string fontStyle)
        {
            TextStyleTable textStyle = tr.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
            foreach (ObjectId sRecordId in textStyle)
            {
                // Every record is opened for write while searching, so the caller can edit the
                // returned match directly inside the same transaction.
                TextStyleTableRecord sRecord = tr.GetObject(sRecordId, OpenMode.ForWrite) as TextStyleTableRecord;
                if (sRecord.Name.Equals(fontStyle))
                {
                    return sRecord;
                }
            }
            return null;
        }
    }
}
