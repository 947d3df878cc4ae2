// Stand-in for AutoCAD's Database, Transaction and TransactionManager: a drawing kept in memory, with
// transactions that roll back what they created or changed unless committed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public static class HostApplicationServices
    {
        // The application side sets this to the active document's database.
        public static Database WorkingDatabase { get; set; }
    }

    public sealed partial class Database : IDisposable
    {
        internal readonly Dictionary<long, DBObject> objs = new Dictionary<long, DBObject>();
        internal long nextHandle = 1;

        /// <summary>
        /// The noDocument argument is ignored. In AutoCAD it decides whether the new database is
        /// kept apart from the current document.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            if (buildDefaultDrawing) BuildDefault();
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; private set; }
        public ObjectId LayerTableId { get; private set; }
        public ObjectId TextStyleTableId { get; private set; }
        public ObjectId LinetypeTableId { get; private set; }
        public ObjectId RegAppTableId { get; private set; }
        public ObjectId DimStyleTableId { get; private set; }
        internal ObjectId NamedObjectsDictionaryId { get; private set; }
        public ObjectId Clayer { get; set; }
        public ObjectId Textstyle { get; set; }
        public string Filename { get; internal set; } = "";
        public string OriginalFileName { get; internal set; } = "";
        /// <summary>
        /// This is always model space here. In AutoCAD it is the space that is current, which can
        /// be a paper space layout.
        /// </summary>
        public ObjectId CurrentSpaceId => ModelSpaceId;

        internal ObjectId ModelSpaceId => Table(BlockTableId)?.Find(BlockTableRecord.ModelSpace) ?? ObjectId.Null;
        internal SymbolTable Table(ObjectId id) => id.Obj as SymbolTable;
        internal DBObject Get(long h) => objs.TryGetValue(h, out var o) ? o : null;
        internal DBObject Get(Handle h) => Get(h.Value);

        // Puts a new object in the database under a new handle, owned by owner.
        internal ObjectId AddObject(DBObject o, ObjectId owner, long handle = 0)
        {
            if (o.db != null) throw new InvalidOperationException("eAlreadyInDb");
            if (handle == 0 || objs.ContainsKey(handle)) handle = nextHandle;
            nextHandle = Math.Max(nextHandle, handle + 1);
            o.db = this; o.handle = handle; o.owner = owner; o.erased = false; o.writeEnabled = true;
            objs[handle] = o;
            if (o is Entity e) e.SetDefaults(this);
            TransactionManager.Created(o);
            return o.ObjectId;
        }

        internal void RemoveObject(DBObject o)
        {
            if (o.db != this) return;
            objs.Remove(o.handle);
            o.db = null; o.handle = 0;
        }

        void BuildDefault()
        {
            var nod = new DBDictionary(); AddObject(nod, ObjectId.Null); NamedObjectsDictionaryId = nod.ObjectId;
            BlockTableId = AddObject(new BlockTable(), ObjectId.Null);
            LayerTableId = AddObject(new LayerTable(), ObjectId.Null);
            TextStyleTableId = AddObject(new TextStyleTable(), ObjectId.Null);
            LinetypeTableId = AddObject(new LinetypeTable(), ObjectId.Null);
            RegAppTableId = AddObject(new RegAppTable(), ObjectId.Null);
            DimStyleTableId = AddObject(new DimStyleTable(), ObjectId.Null);
            var layouts = new DBDictionary(); nod.SetAt("ACAD_LAYOUT", layouts);
            foreach (var name in new[] { BlockTableRecord.ModelSpace, BlockTableRecord.PaperSpace })
            {
                var btr = new BlockTableRecord { Name = name };
                Table(BlockTableId).Add(btr);
                var lay = new Layout(name == BlockTableRecord.ModelSpace) { LayoutName = name == BlockTableRecord.ModelSpace ? "Model" : "Layout1", BlockTableRecordId = btr.ObjectId };
                layouts.SetAt(lay.LayoutName, lay);
                btr.layoutId = lay.ObjectId;
            }
            Table(LinetypeTableId).Add(new LinetypeTableRecord { Name = "ByBlock" });
            Table(LinetypeTableId).Add(new LinetypeTableRecord { Name = "ByLayer" });
            Table(LinetypeTableId).Add(new LinetypeTableRecord { Name = "Continuous" });
            Clayer = Table(LayerTableId).Add(new LayerTableRecord { Name = "0" });
            Textstyle = Table(TextStyleTableId).Add(new TextStyleTableRecord { Name = "Standard", FileName = "txt.shx" });
            Table(RegAppTableId).Add(new RegAppTableRecord { Name = "ACAD" });
            Table(DimStyleTableId).Add(new DimStyleTableRecord { Name = "Standard" });
        }

        // The entities of model space (erased ones left out).
        internal IEnumerable<Entity> ModelSpaceEntities => ((BlockTableRecord)ModelSpaceId.Obj).Entities;

        // Extents of model space, as its entities are now; a drawing with nothing in it gives (1e20,...) and (-1e20,...).
        public Point3d Extmin => Ext().MinPoint;
        public Point3d Extmax => Ext().MaxPoint;
        /// <summary>
        /// Does nothing, because Extmin and Extmax are worked out from the entities on each read.
        /// In AutoCAD it recomputes the stored extents.
        /// </summary>
        public void UpdateExt(bool bBestFit) { }
        Extents3d Ext()
        {
            var e = Extents3d.Empty;
            foreach (var ent in ModelSpaceEntities) { var x = ent.ExtentsOrEmpty(); if (!x.IsEmpty) e.AddExtents(x); }
            return e.IsEmpty ? new Extents3d(new Point3d(1e20, 1e20, 1e20), new Point3d(-1e20, -1e20, -1e20)) : e;
        }

        /// <summary>
        /// CloseInput does nothing because ReadDwgFile reads the whole file at once; in AutoCAD it
        /// finishes loading and releases the file. Dispose also does nothing, where AutoCAD frees
        /// the native database.
        /// </summary>
        public void CloseInput(bool closeFile) { }
        public void Dispose() { }

        /// <summary>
        /// The version argument is ignored here, while AutoCAD writes the drawing in the given DWG
        /// version.
        /// </summary>
        public void SaveAs(string fileName, DwgVersion version)
        {
            DwgText.Save(this, fileName);
            Filename = fileName;
        }

        /// <summary>
        /// The mode, allowCPConversion and password arguments are ignored here. AutoCAD uses them
        /// for file sharing, code page conversion and password-protected drawings.
        /// </summary>
        public void ReadDwgFile(string fileName, FileShare mode, bool allowCPConversion, string password)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("eFileNotFound", fileName);
            objs.Clear(); nextHandle = 1;
            BuildDefault();
            DwgText.Read(this, fileName);
            Filename = OriginalFileName = fileName;
        }

        // Loads a drawing file; a file that does not exist (e.g. a missing template) gives a new empty drawing.
        internal static Database Load(string fileName)
        {
            var db = new Database(true, true);
            if (fileName != null && File.Exists(fileName)) { db.ReadDwgFile(fileName, FileShare.Read, true, null); }
            return db;
        }
        internal static void Save(Database db, string fileName) { db.SaveAs(fileName, DwgVersion.Current); }

        // Reads "*NAME,description" from the .lin file (as given, or beside this assembly); a file or name not found loads nothing.
        public void LoadLineTypeFile(string ltypeName, string filename)
        {
            var lt = Table(LinetypeTableId);
            if (lt.Has(ltypeName)) throw new InvalidOperationException("eDuplicateRecordName: " + ltypeName);
            var path = File.Exists(filename) ? filename : Path.Combine(Path.GetDirectoryName(typeof(Database).Assembly.Location), Path.GetFileName(filename));
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
                if (line.StartsWith("*" + ltypeName + ",", StringComparison.OrdinalIgnoreCase))
                { lt.Touch(); var id = AddObject(new LinetypeTableRecord { Name = ltypeName, AsciiDescription = line.Substring(ltypeName.Length + 2) }, lt.ObjectId); lt.recs.Add(id); return; }
        }

        public Database Wblock(ObjectIdCollection identifiers, Point3d basePoint)
        {
            var target = new Database(true, true);
            var cl = new Cloner(this, target);
            var ms = (BlockTableRecord)target.ModelSpaceId.Obj;
            var m = Matrix3d.Displacement(Point3d.Origin - basePoint);
            foreach (ObjectId id in identifiers)
                if (id.Obj is Entity e && !e.erased) cl.CloneInto(e, ms).TransformBy(m);
            return target;
        }

        /// <summary>
        /// The preserveSourceDatabase argument is ignored. The entities are cloned, so the source
        /// keeps them whichever value is passed, whereas AutoCAD may take objects from a source it
        /// is told not to preserve.
        /// </summary>
        public void Insert(Matrix3d transform, Database dataBase, bool preserveSourceDatabase)
        {
            var cl = new Cloner(dataBase, this);
            var ms = (BlockTableRecord)ModelSpaceId.Obj;
            foreach (var e in dataBase.ModelSpaceEntities.ToList()) cl.CloneInto(e, ms).TransformBy(transform);
        }
    }

    public sealed partial class TransactionManager
    {
        readonly Database db;
        internal readonly List<Transaction> stack = new List<Transaction>();
        internal TransactionManager(Database db) { this.db = db; }
        internal Transaction TopTransaction => stack.Count == 0 ? null : stack[stack.Count - 1];
        public Transaction StartTransaction() { var t = new Transaction(this); stack.Add(t); return t; }
        internal void Snapshot(DBObject o) { TopTransaction?.Snapshot(o); }
        internal void Created(DBObject o) { TopTransaction?.created.Add(o); }
        internal void End(Transaction t) { stack.Remove(t); }
    }

    public sealed partial class Transaction : IDisposable
    {
        readonly TransactionManager tm;
        internal readonly HashSet<DBObject> created = new HashSet<DBObject>();
        internal readonly Dictionary<DBObject, DBObject> snaps = new Dictionary<DBObject, DBObject>();
        readonly List<DBObject> order = new List<DBObject>();
        bool ended;
        internal Transaction(TransactionManager tm) { this.tm = tm; }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull) throw new InvalidOperationException("eNullObjectId");
            var o = id.Obj ?? throw new InvalidOperationException("eUnknownHandle");
            if (o.erased && !openErased) throw new InvalidOperationException("eWasErased");
            if (mode == OpenMode.ForWrite) { id.Db.TransactionManager.Snapshot(o); o.writeEnabled = true; }
            else o.writeEnabled = false;
            return o;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add) { if (obj.db != null) created.Add(obj); }
            else if (obj.db != null) obj.db.RemoveObject(obj);
        }

        internal void Snapshot(DBObject o)
        {
            if (o.db == null || created.Contains(o) || snaps.ContainsKey(o)) return;
            snaps[o] = o.Copy(); order.Add(o);
        }

        /// <summary>
        /// Only a transaction that has already ended is rejected. AutoCAD refuses to commit one
        /// that is not the innermost, but here an outer one can be committed while inner ones are
        /// still open.
        /// </summary>
        public void Commit()
        {
            if (ended) throw new InvalidOperationException("eNotTopTransaction");
            ended = true;
            tm.End(this);
            var outer = tm.TopTransaction;
            if (outer == null) return;
            foreach (var o in order) if (!outer.created.Contains(o) && !outer.snaps.ContainsKey(o)) { outer.snaps[o] = snaps[o]; outer.order.Add(o); }
            foreach (var o in created) outer.created.Add(o);
        }

        internal void Abort()
        {
            if (ended) return;
            ended = true;
            tm.End(this);
            for (int i = order.Count - 1; i >= 0; i--) order[i].RestoreFrom(snaps[order[i]]);
            foreach (var o in created) o.db?.RemoveObject(o);
        }

        public void Dispose() { Abort(); }
    }
}
