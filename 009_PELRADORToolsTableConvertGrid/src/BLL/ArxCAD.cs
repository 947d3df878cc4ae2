/*
 * Static helpers that wrap AutoCAD calls used by the table tools: asking the user for a point or a
 * distance in the active document, measuring a single-line text's extent, and appending lines and
 * text to model space. The prompt helpers lock the active document and report cancellation through
 * fixed return values instead of exceptions, so callers must compare against those values. Each
 * append goes through AppendEntity, which commits its own transaction per entity, so entities
 * added before a later failure stay in the drawing.
 */
namespace PELRADOR.Tools.TableConvertGrid.BLL
{
    using System;
    using System.Windows.Forms;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.DatabaseServices;
    using PELRADOR.Common.DAL;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.Interop.Common;
    using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

    public static class ArxCAD
    {

        /// <summary>
        /// 获得一块文字包围盒的两个角点坐标
        /// </summary>
        /// <param name="text"></param>
        /// <param name="ptMin"></param>
        /// <param name="ptMax"></param>
        public static void GetBoundBox(DBText text, out Point3d ptMin, out Point3d ptMax)
        {
            // Both corners start at the origin, and the caller gets that origin if the COM
            // bounding-box query throws; the exception is reported and not rethrown.
            ptMin = new Point3d();
            ptMax = new Point3d();
            try
            {
                object ptlb, ptrt;
                // The extent is read through the COM text object, whose GetBoundingBox returns
                // each corner as a boxed array of three doubles (X, Y, Z).
                AcadText acText = (AcadText)text.AcadObject;
                acText.GetBoundingBox(out ptlb, out ptrt);
                double[] _lb = (double[])ptlb;
                double[] _rt = (double[])ptrt;
                ptMin = new Point3d(_lb[0], _lb[1], _lb[2]);
                ptMax = new Point3d(_rt[0], _rt[1], _rt[2]);
            }
            catch (Exception ex)
            {
                ShowMgr.SException(ex.ToString());
            }
        }




        /// <summary>
        /// 获取用户交互输入的点坐标
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static Point3d GetPoint(string message)
        {
            // The lock lets this be called from a modeless form that runs outside a command
            // context.
            using (DocumentLock docLock = Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;
                PromptPointOptions ptOptions = new PromptPointOptions(message);
                PromptPointResult ptResult = ed.GetPoint(ptOptions);
                if (ptResult.Status != PromptStatus.OK)
                {
                    // A cancelled or failed prompt returns (0,0,-1); callers detect cancellation
                    // by comparing with exactly this point.
                    return new Point3d(0, 0, -1);
                }
                return ptResult.Value;
            }
        }


        /// <summary>
        /// 添加实体
        /// </summary>
        /// <param name="ent"></param>
        /// <returns></returns>
        public static ObjectId AppendEntity(Entity ent)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            ObjectId objId;  // 实体对象ID
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // Model space is opened for write through the block table. AddNewlyCreatedDBObject
                // hands the new entity to the transaction so it is committed with it, and the
                // ObjectId from AppendEntity is returned after the commit.
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                BlockTableRecord btr = (BlockTableRecord)trans.GetObject(
                    bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                objId = btr.AppendEntity(ent);
                trans.AddNewlyCreatedDBObject(ent, true);
                trans.Commit();
            }
            return objId;
        }

        /// <summary>
        /// 添加直线
        /// </summary>
        public static ObjectId AddLine(Point3d pt1, Point3d pt2)
        {
            Line ent = new Line(pt1, pt2);
            ObjectId objId = AppendEntity(ent);
            return objId;
        }

        /// <summary>
        /// 获取交互输入的两点的距离
        /// </summary>
        public static double GetDis(string message)
        {
            using (DocumentLock docLock = Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;
                double dKey = 0.0;
                PromptDistanceOptions pDisOptions = new PromptDistanceOptions(message);
                PromptDoubleResult pDisResult = ed.GetDistance(pDisOptions);
                if (pDisResult.Status != PromptStatus.OK)
                {
                    // Any status other than OK, such as cancel, yields 0.0, so a caller cannot
                    // tell a cancel from a zero distance.
                    return 0.0;
                }
                dKey = pDisResult.Value;
                return dKey;
            }
        }

        /// <summary>
        /// 添加单行文本
        /// </summary>
        /// <param name="position"></param>
        /// <param name="textString"></param>
        /// <param name="height"></param>
        /// <param name="oblique"></param>
        /// <returns></returns>
        public static ObjectId AddText(Point3d position, string textString, double height, double oblique)
        {
            try
            {
                DBText ent = new DBText();
                ent.Position = position;
                ent.TextString = textString;
                ent.Height = height;
                ent.Oblique = oblique;
                // The width factor is fixed at 0.7 whatever the caller passes.
                ent.WidthFactor = 0.7;
                ObjectId objId = AppendEntity(ent);
                return objId;
            }
            catch
            {
                // Any failure while building or appending the text returns ObjectId.Null rather
                // than throwing.
                ObjectId objId = ObjectId.Null;
                return objId;
            }
        }
    }
}
