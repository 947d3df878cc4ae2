// Copies objects from one stand-in Database into another (Wblock, Insert): entities with their attributes, extension
// dictionaries and XData, and the blocks, layers, text styles and apps they name (a name already there is kept).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    internal sealed class Cloner
    {
        readonly Database src, dst;
        readonly Dictionary<long, ObjectId> map = new Dictionary<long, ObjectId>();
        public Cloner(Database src, Database dst) { this.src = src; this.dst = dst; }

        // A copy of e appended to owner, its references pointing into the target drawing.
        public Entity CloneInto(Entity e, BlockTableRecord owner)
        {
            var c = (Entity)e.CloneFree();
            if (!dst.Table(dst.LayerTableId).Has(e.Layer)) Map(src.Table(src.LayerTableId).Find(e.Layer));
            if (c is DBText t) t.style = Map(t.style);
            if (c is MText mt) mt.style = Map(mt.style);
            if (c is RasterImage ri) ri.ImageDefId = Map(ri.ImageDefId);
            foreach (var app in e.XDataApps) if (!dst.Table(dst.RegAppTableId).Has(app)) Map(src.Table(src.RegAppTableId).Find(app));
            if (c is BlockReference br) { br.btr = Map(br.btr); br.atts = new List<ObjectId>(); }
            owner.AppendEntity(c);
            if (e is BlockReference sb)
                foreach (var a in sb.Attributes) { var ca = (AttributeReference)a.CloneFree(); ca.style = Map(ca.style); ((BlockReference)c).AttributeCollection.AppendAttribute(ca); CopyDict(a, ca); }
            CopyDict(e, c);
            return c;
        }

        void CopyDict(DBObject from, DBObject to)
        {
            if (from.extDict.Obj is DBDictionary d) { to.extDict = ObjectId.Null; to.CreateExtensionDictionary(); CopyEntries(d, (DBDictionary)to.extDict.Obj); }
        }
        void CopyEntries(DBDictionary from, DBDictionary to)
        {
            foreach (var en in from.entries.Where(x => !x.Value.IsErased))
            {
                var o = en.Value.Obj;
                if (o is DBDictionary sub) { var nd = new DBDictionary(); to.SetAt(en.Key, nd); CopyEntries(sub, nd); }
                else to.SetAt(en.Key, o.CloneFree());
            }
        }

        ObjectId Map(ObjectId id)
        {
            if (id.IsNull || id.Db != src) return id;
            if (map.TryGetValue(id.H, out var m)) return m;
            var o = id.Obj;
            if (o is SymbolTableRecord r && o.owner.Obj is SymbolTable st)
            {
                var table = new[] { dst.BlockTableId, dst.LayerTableId, dst.TextStyleTableId, dst.LinetypeTableId, dst.RegAppTableId, dst.DimStyleTableId }
                    .Select(x => dst.Table(x)).First(x => x.GetType() == st.GetType());
                var have = table.Find(r.Name);
                if (!have.IsNull) return map[id.H] = have;
                var c = (SymbolTableRecord)r.CloneFree();
                if (c is BlockTableRecord cb) { cb.ents = new List<ObjectId>(); cb.layoutId = ObjectId.Null; }
                var nid = map[id.H] = table.AddRecord(c);
                if (r is BlockTableRecord sb) foreach (var e in sb.Entities.ToList()) CloneInto(e, (BlockTableRecord)c);
                return nid;
            }
            var copy = o.CloneFree();
            return map[id.H] = dst.AddObject(copy, ObjectId.Null);
        }
    }
}
