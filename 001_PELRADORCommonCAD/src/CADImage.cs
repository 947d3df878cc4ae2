/*
 * Inserts a raster image into model space in one committed transaction. It finds or creates the
 * drawing's image dictionary and stores a new image definition there under the given name. It then
 * creates an image entity that refers to that definition and appends it to model space.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 光栅图像
    /// </summary>
    public class CADImage
    {
        /// <summary>
        /// 在模型空间的pt处插入图像：图像定义以name存入图像字典，图像实体引用该定义
        /// </summary>
        public static void InsertImage(Database db, Point3d pt, string path, string name)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ObjectId dictId = RasterImageDef.GetImageDictionary(db);
                // A drawing without images has no image dictionary yet, so one is created on first
                // use.
                if (dictId.IsNull)
                    dictId = RasterImageDef.CreateImageDictionary(db);
                DBDictionary dict = tr.GetObject(dictId, OpenMode.ForWrite) as DBDictionary;

                RasterImageDef imageDef = new RasterImageDef();
                imageDef.SourceFileName = path;
                imageDef.Load();
                ObjectId defId = dict.SetAt(name, imageDef);
                tr.AddNewlyCreatedDBObject(imageDef, true);

                RasterImage image = new RasterImage();
                image.ImageDefId = defId;
                // The image is moved by the vector from the origin to pt.
                image.TransformBy(Matrix3d.Displacement(pt - Point3d.Origin));

                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                btr.AppendEntity(image);
                tr.AddNewlyCreatedDBObject(image, true);
                // If any step above throws, the transaction is disposed without commit and neither
                // the new definition nor the image entity is kept.
                tr.Commit();
            }
        }
    }
}
