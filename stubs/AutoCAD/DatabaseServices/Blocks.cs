// Stand-in for AutoCAD's BlockReference with its attributes, Hatch (type only), RasterImage and RasterImageDef.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Block references here lie in the XY plane: BlockTransform turns by Rotation about the Z axis
    /// only, and there is no Normal. AutoCAD's BlockReference can place a block in any plane.
    /// </summary>
    public sealed class BlockReference : Entity
    {
        internal ObjectId btr;
        internal List<ObjectId> atts = new List<ObjectId>();
        public BlockReference(Point3d position, ObjectId blockTableRecord) { Position = position; btr = blockTableRecord; }
        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public ObjectId BlockTableRecord { get => btr; set => btr = value; }
        public string Name => (btr.Obj as BlockTableRecord)?.Name ?? "";
        public AttributeCollection AttributeCollection => new AttributeCollection(this);
        internal IEnumerable<AttributeReference> Attributes => atts.Select(i => i.Obj as AttributeReference).Where(a => a != null && !a.erased);

        public Matrix3d BlockTransform
        {
            get
            {
                var origin = (btr.Obj as BlockTableRecord)?.Origin ?? Point3d.Origin;
                var sc = ScaleFactors;
                var s = new Matrix3d(new double[] { sc.X, 0, 0, 0, 0, sc.Y, 0, 0, 0, 0, sc.Z, 0, 0, 0, 0, 1 });
                return Matrix3d.Displacement(Position.GetAsVector()) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin) * s
                    * Matrix3d.Displacement(Point3d.Origin - origin);
            }
        }

        // Copies of the block's entities placed by this reference (attribute definitions included, attributes not).
        public void Explode(DBObjectCollection entitySet)
        {
            var def = btr.Obj as BlockTableRecord;
            if (def == null) return;
            var m = BlockTransform;
            foreach (var e in def.Entities) { var c = (Entity)e.CloneFree(); c.TransformBy(m); entitySet.Add(c); }
        }

        internal IEnumerable<Entity> Exploded() { var c = new DBObjectCollection(); Explode(c); return c.Cast<Entity>(); }

        internal override Extents3d ExtentsOrEmpty()
        {
            var e = Extents3d.Empty;
            foreach (var x in Exploded().Where(x => !(x is AttributeDefinition)).Concat(Attributes)) { var xe = x.ExtentsOrEmpty(); if (!xe.IsEmpty) e.AddExtents(xe); }
            return e;
        }
        internal override List<Seg> Outline(bool extend) => Exploded().Where(x => !(x is AttributeDefinition)).SelectMany(x => x.Outline(false)).ToList();

        public override void TransformBy(Matrix3d m)
        {
            ScaleAngle(m, Rotation, out double sc, out double ang);
            var f = ScaleFactors;
            Position = Position.TransformBy(m); Rotation = ang;
            ScaleFactors = new Scale3d(f.X * sc, f.Y * sc * (m.GetDeterminant2d() < 0 ? -1 : 1), f.Z * sc);
            foreach (var a in Attributes) { a.Touch(); a.TransformBy(m); }
        }
        internal override string DxfName => "INSERT";
    }

    public sealed class AttributeCollection : IEnumerable
    {
        readonly BlockReference br;
        internal AttributeCollection(BlockReference br) { this.br = br; }
        public int Count => br.Attributes.Count();
        public ObjectId AppendAttribute(AttributeReference attributeToAdd)
        {
            if (br.db == null) throw new InvalidOperationException("eNoDatabase");
            br.Touch();
            var id = br.db.AddObject(attributeToAdd, br.ObjectId);
            br.atts.Add(id);
            return id;
        }
        public IEnumerator GetEnumerator() => br.Attributes.Select(a => a.ObjectId).ToList().GetEnumerator();
    }

    public sealed class Hatch : Entity { }

    // An image file's definition, kept in the image dictionary.
    public sealed class RasterImageDef : DBObject
    {
        public string SourceFileName { get; set; } = "";
        internal Vector2d Size { get; private set; }
        public void Load()
        {
            // A Windows path (d:\a.jpg) is read with the machine's separator, below the current folder here.
            string path = SourceFileName.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            if (!System.IO.File.Exists(path)) throw new InvalidOperationException("eFileNotFound: " + SourceFileName);
            try { using (var img = System.Drawing.Image.FromFile(path)) Size = new Vector2d(img.Width, img.Height); }
            catch (Exception) { Size = new Vector2d(1, 1); }
        }
        public static ObjectId GetImageDictionary(Database database)
        {
            var nod = (DBDictionary)database.NamedObjectsDictionaryId.Obj;
            return nod.Contains("ACAD_IMAGE_DICT") ? nod.GetAt("ACAD_IMAGE_DICT") : ObjectId.Null;
        }
        public static ObjectId CreateImageDictionary(Database database)
        {
            var id = GetImageDictionary(database);
            return id.IsNull ? ((DBDictionary)database.NamedObjectsDictionaryId.Obj).SetAt("ACAD_IMAGE_DICT", new DBDictionary()) : id;
        }
        internal override string DxfName => "IMAGEDEF";
    }

    // An image placed by its lower-left corner and the vectors along its width and height.
    public sealed class RasterImage : Entity
    {
        public ObjectId ImageDefId { get; set; }
        internal CoordinateSystem3d Orientation { get; set; } = new CoordinateSystem3d(Point3d.Origin, Vector3d.XAxis, new Vector3d(0, 1, 0));
        internal override List<Seg> Outline(bool extend)
        {
            // The outline is always the full image frame, because clip boundaries, which AutoCAD's
            // RasterImage supports, are not kept in this stub.
            var o = Orientation; Point3d a = o.Origin, b = a + o.Xaxis, c = b + o.Yaxis, d = a + o.Yaxis;
            return new List<Seg> { new Seg(a, b), new Seg(b, c), new Seg(c, d), new Seg(d, a) };
        }
        public override void TransformBy(Matrix3d m)
        {
            var o = Orientation;
            Orientation = new CoordinateSystem3d(o.Origin.TransformBy(m), o.Xaxis.TransformBy(m), o.Yaxis.TransformBy(m));
        }
        internal override string DxfName => "IMAGE";
    }
}
