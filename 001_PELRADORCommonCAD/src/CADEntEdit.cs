/*
 * Geometry and property edits on entities the caller has already opened, plus one block-renaming
 * step. Move, Rotate and Scale each build one transformation matrix and apply it with TransformBy,
 * so the entity must be open for write in the caller's transaction. CheckModifyBlockName works on
 * the definition a reference points to and upgrades it from read to write only for the rename.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 实体编辑
    /// </summary>
    public class CADEntEdit
    {
        /// <summary>
        /// 取得实体范围的最小点和最大点
        /// </summary>
        public static void GetMinMaxPt(Entity ent, out Point3d ptMin, out Point3d ptMax)
        {
            Extents3d ext = ent.GeometricExtents;
            ptMin = ext.MinPoint;
            ptMax = ext.MaxPoint;
        }

        /// <summary>
        /// 取得实体范围的最小点和最大点，数组依次为X、Y、Z
        /// </summary>
        public static void GetMinMaxPt(Entity ent, out double[] ptMin, out double[] ptMax)
        {
            Point3d min, max;
            GetMinMaxPt(ent, out min, out max);
            ptMin = new double[] { min.X, min.Y, min.Z };
            ptMax = new double[] { max.X, max.Y, max.Z };
        }

        /// <summary>
        /// 修改实体颜色
        /// </summary>
        public static void ChangeEntColor(Database db, Transaction tr, Entity ent, int colorIndex)
        {
            ent.ColorIndex = colorIndex;
        }

        /// <summary>
        /// 移动实体
        /// </summary>
        public static void Move(Entity ent, Point3d ptFrom, Point3d ptTo)
        {
            // The displacement is ptTo minus ptFrom, so moving from (1,1,0) to (4,5,0) shifts the
            // entity by (3,4,0) wherever it lies.
            ent.TransformBy(Matrix3d.Displacement(ptTo - ptFrom));
        }

        /// <summary>
        /// 绕基点旋转实体（弧度）
        /// </summary>
        public static void Rotate(Entity ent, Point3d ptBase, double angle)
        {
            // The axis is world Z through ptBase, so a positive angle turns counterclockwise seen
            // from above; pi/2 about the origin takes (1,0,0) to (0,1,0).
            ent.TransformBy(Matrix3d.Rotation(angle, Vector3d.ZAxis, ptBase));
        }

        /// <summary>
        /// 以基点缩放实体
        /// </summary>
        public static void Scale(Entity ent, Point3d ptBase, double factor)
        {
            // Uniform scaling about ptBase: with factor 2 and base (0,0,0) a point at (3,0,0) goes
            // to (6,0,0), while the base stays put.
            ent.TransformBy(Matrix3d.Scaling(factor, ptBase));
        }

        /// <summary>
        /// 匿名块(*U)的参照改用有名块：块定义改名为去掉"*"的名称（已有同名时加序号），返回该参照
        /// </summary>
        public static Entity CheckModifyBlockName(Document doc, Transaction tr, BlockTable bt, BlockTableRecord btr, RegAppTable rat, Entity ent)
        {
            // ent must be a BlockReference; any other entity leaves refEnt null and the next line
            // throws.
            BlockReference refEnt = ent as BlockReference;
            BlockTableRecord btrDef = tr.GetObject(refEnt.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
            string name = btrDef.Name.Replace("*", "");
            // e.g. "*U5" becomes "U5"; if the table already has U5, then "U5_1", "U5_2" and so on
            // are tried until a free name is found. Replace removes every asterisk in the name.
            for (int i = 1; bt.Has(name); i++)
                name = btrDef.Name.Replace("*", "") + "_" + i;
            // The definition was opened for read, so it is upgraded before renaming; the reference
            // still points to it by id and so shows the new name.
            btrDef.UpgradeOpen();
            btrDef.Name = name;
            return refEnt;
        }
    }
}
