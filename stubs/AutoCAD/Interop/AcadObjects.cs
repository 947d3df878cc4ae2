// Stand-in for AutoCAD's COM entity objects (Autodesk.AutoCAD.Interop.Common) and DBObject.AcadObject: plain
// objects over the stand-in's entities. GetBoundingBox gives the extents as boxed double[3] corners.
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop.Common
{
    public interface AcadEntity { void GetBoundingBox(out object minPoint, out object maxPoint); }
    public interface AcadText : AcadEntity { string TextString { get; set; } double Rotation { get; set; } }
    public interface AcadAttributeReference : AcadEntity { string TextString { get; set; } double Rotation { get; set; } }
    public interface AcadBlockReference : AcadEntity { object GetAttributes(); }

    class EntityObject : AcadEntity
    {
        protected readonly Entity ent;
        internal EntityObject(Entity ent) { this.ent = ent; }
        public void GetBoundingBox(out object minPoint, out object maxPoint)
        {
            Extents3d e = ent.GeometricExtents;
            minPoint = new[] { e.MinPoint.X, e.MinPoint.Y, e.MinPoint.Z };
            maxPoint = new[] { e.MaxPoint.X, e.MaxPoint.Y, e.MaxPoint.Z };
        }
        public override bool Equals(object obj) { return obj is EntityObject o && o.ent == ent; }
        public override int GetHashCode() { return ent.GetHashCode(); }
    }

    class TextBase : EntityObject
    {
        internal TextBase(DBText t) : base(t) { }
        public string TextString { get { return ((DBText)ent).TextString; } set { ((DBText)ent).TextString = value; } }
        public double Rotation { get { return ((DBText)ent).Rotation; } set { ((DBText)ent).Rotation = value; } }
    }

    class TextObject : TextBase, AcadText { internal TextObject(DBText t) : base(t) { } }
    class AttributeObject : TextBase, AcadAttributeReference { internal AttributeObject(AttributeReference a) : base(a) { } }

    class BlockObject : EntityObject, AcadBlockReference
    {
        internal BlockObject(BlockReference b) : base(b) { }
        public object GetAttributes()
        {
            return ((BlockReference)ent).AttributeCollection.Cast<ObjectId>().Select(id => id.Obj).OfType<AttributeReference>()
                .Select(a => (object)new AttributeObject(a)).ToArray();
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject
    {
        /// <summary>The COM-like object for this entity: AcadText, AcadAttributeReference, AcadBlockReference or AcadEntity.</summary>
        public object AcadObject
        {
            get
            {
                if (this is AttributeReference) return new AttributeObject((AttributeReference)this);
                if (this is DBText && !(this is AttributeDefinition)) return new TextObject((DBText)this);
                if (this is BlockReference) return new BlockObject((BlockReference)this);
                // Lines, circles, attribute definitions and other entities get only the plain
                // AcadEntity wrapper here, whereas AutoCAD gives back the specific COM type, such
                // as AcadLine or AcadAttribute.
                return this is Entity ? new EntityObject((Entity)this) : null;
            }
        }
    }
}
