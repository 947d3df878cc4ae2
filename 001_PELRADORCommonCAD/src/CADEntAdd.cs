/*
 * Helpers that open drawing data and add single-line text to a block table record. A caller
 * usually gets the block table, model space and registered application table from GetBtBtr inside
 * its own transaction. It then passes that transaction and model space to the text methods, which
 * append the entity and register it with the transaction so that it is saved on commit. Getdb
 * reads a drawing file into a side database, and the GetNameByRef overloads resolve a block
 * reference to the name of its definition, in the caller's transaction or in one of their own.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 添加实体与取得表记录
    /// </summary>
    public class CADEntAdd
    {
        /// <summary>
        /// 取得块表、模型空间和注册应用程序表，模型空间和注册应用程序表按mode打开
        /// </summary>
        public static void GetBtBtr(Database db, Transaction tr, out BlockTable bt, out BlockTableRecord btr, out RegAppTable rat, OpenMode mode)
        {
            bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
            // Model space must be opened ForWrite through mode before any entity is appended to
            // it; the block table itself is only read.
            btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], mode) as BlockTableRecord;
            rat = tr.GetObject(db.RegAppTableId, mode) as RegAppTable;
        }

        /// <summary>
        /// 读入图形文件，读不到时返回null
        /// </summary>
        public static Database Getdb(string sourceFileName, FileShare rwType, bool isCloseFile)
        {
            try
            {
                // No default drawing is built because ReadDwgFile fills the database, and the
                // second argument marks it as not tied to an open document.
                Database db = new Database(false, true);
                db.ReadDwgFile(sourceFileName, rwType, false, "");
                // With isCloseFile true the whole file is loaded into memory and the file is
                // closed before the database is returned.
                db.CloseInput(isCloseFile);
                return db;
            }
            catch
            {
                // Any read failure, such as a missing or unreadable file, ends here, so callers
                // must test the result for null.
                return null;
            }
        }

        /// <summary>
        /// 添加单行文字
        /// </summary>
        public static void AddTextEray(Transaction tr, BlockTableRecord btr, Point3d pt, string text, Color color, double height, double rotation, TextHorizontalMode mode, Point3d ptAlign, string layerName)
        {
            AddTextErayReObj(tr, btr, pt, text, color, height, rotation, mode, ptAlign, layerName);
        }

        /// <summary>
        /// 添加单行文字并返回该文字；非左对齐时用对齐点定位
        /// </summary>
        public static DBText AddTextErayReObj(Transaction tr, BlockTableRecord btr, Point3d pt, string text, Color color, double height, double rotation, TextHorizontalMode mode, Point3d ptAlign, string layerName)
        {
            DBText dbText = new DBText();
            dbText.Position = pt;
            dbText.TextString = text;
            dbText.Color = color;
            dbText.Height = height;
            dbText.Rotation = rotation;
            dbText.HorizontalMode = mode;
            // Left-aligned text is placed by Position alone; for every other horizontal mode the
            // alignment point is set as well.
            if (mode != TextHorizontalMode.TextLeft)
                dbText.AlignmentPoint = ptAlign;
            dbText.Layer = layerName;
            // btr must already be open for write, and tr must be the transaction it was opened in;
            // the entity is appended first and then registered so it is committed or rolled back
            // with tr.
            btr.AppendEntity(dbText);
            tr.AddNewlyCreatedDBObject(dbText, true);
            return dbText;
        }

        /// <summary>
        /// 根据ObjectId取得对象
        /// </summary>
        public static DBObject GetDBObjById(Database db, ObjectId id)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                return tr.GetObject(id, OpenMode.ForRead);
            }
        }

        /// <summary>
        /// 取得块参照的块名
        /// </summary>
        public static string GetNameByRef(Database db, Transaction tr, BlockReference refEnt)
        {
            BlockTableRecord btr = tr.GetObject(refEnt.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
            return btr.Name;
        }

        /// <summary>
        /// 取得块参照的块名
        /// </summary>
        public static string GetNameByRef(Database db, BlockReference refEnt)
        {
            // The transaction only reads and is never committed, so its abort on dispose changes
            // nothing in the drawing.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                return GetNameByRef(db, tr, refEnt);
            }
        }
    }
}
