// Stand-in for AutoCAD's DBObject: an object kept in a Database under an ObjectId, with XData and an extension dictionary.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject : Autodesk.AutoCAD.GraphicsInterface.Drawable
    {
        internal Database db;
        internal long handle;
        internal ObjectId owner;
        internal bool erased;
        internal bool writeEnabled;
        internal ObjectId extDict;
        internal List<TypedValue> xdata = new List<TypedValue>();

        public ObjectId ObjectId => db == null ? ObjectId.Null : new ObjectId(db, handle);
        public Handle Handle => new Handle(handle);
        public Database Database => db;
        public ObjectId OwnerId => owner;
        internal bool IsErased => erased;
        // The DXF name of the object ("LINE", "TEXT", "INSERT", ...).
        internal virtual string DxfName => GetType().Name.ToUpperInvariant();

        public void Erase() { Touch(); erased = true; }
        public void UpgradeOpen() { Touch(); writeEnabled = true; }
        public void DowngradeOpen() { writeEnabled = false; }

        // Records the object's state in the database's innermost transaction before a change.
        internal void Touch() { db?.TransactionManager.Snapshot(this); }

        public ObjectId ExtensionDictionary => extDict;
        public void CreateExtensionDictionary()
        {
            if (!extDict.IsNull) return;
            if (db == null) throw new InvalidOperationException("eNoDatabase");
            Touch();
            var d = new DBDictionary();
            db.AddObject(d, ObjectId);
            extDict = d.ObjectId;
        }

        // All XData, grouped by application: each group starts with a 1001 entry.
        public ResultBuffer XData
        {
            get => xdata.Count == 0 ? null : new ResultBuffer(xdata);
            set
            {
                Touch();
                if (value == null) return;
                foreach (var g in Groups(value.Items))
                {
                    // an application must be registered in the drawing before its XData is set
                    if (db != null && db.Table(db.RegAppTableId)?.Has((string)g[0].Value) == false) throw new InvalidOperationException("eRegappIdNotFound: " + g[0].Value);
                    RemoveApp((string)g[0].Value);
                    if (g.Count > 1) xdata.AddRange(g);
                }
            }
        }

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            var g = Groups(xdata).FirstOrDefault(x => string.Equals((string)x[0].Value, applicationName, StringComparison.OrdinalIgnoreCase));
            return g == null ? null : new ResultBuffer(g);
        }

        // The names of the applications that have XData on this object.
        internal IEnumerable<string> XDataApps => Groups(xdata).Select(g => (string)g[0].Value);

        void RemoveApp(string app)
        {
            var keep = new List<TypedValue>();
            foreach (var g in Groups(xdata))
                if (!string.Equals((string)g[0].Value, app, StringComparison.OrdinalIgnoreCase)) keep.AddRange(g);
            xdata = keep;
        }

        static List<List<TypedValue>> Groups(List<TypedValue> list)
        {
            var r = new List<List<TypedValue>>();
            foreach (var tv in list)
            {
                if (tv.TypeCode == (short)DxfCode.ExtendedDataRegAppName) r.Add(new List<TypedValue>());
                if (r.Count > 0) r[r.Count - 1].Add(tv);
            }
            return r;
        }

        // ----- state copies for transactions and cloning -----
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] Fields(Type t)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(t, out var f)) return f;
                var l = new List<FieldInfo>();
                for (var x = t; x != null && x != typeof(object); x = x.BaseType)
                    l.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly));
                return fieldCache[t] = l.ToArray();
            }
        }

        internal static object CopyValue(object v)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t, v);
            if (v is DBObject o && o.db == null) return o.Copy();
            return v;
        }

        // A copy of this object's state (lists copied, not shared).
        internal DBObject Copy()
        {
            var c = (DBObject)MemberwiseClone();
            foreach (var f in Fields(GetType())) f.SetValue(c, CopyValue(f.GetValue(this)));
            return c;
        }

        internal void RestoreFrom(DBObject snap)
        {
            foreach (var f in Fields(GetType())) f.SetValue(this, f.GetValue(snap));
        }

        // A copy outside any database (for split curves, exploded entities and clones).
        internal DBObject CloneFree()
        {
            var c = Copy();
            c.db = null; c.handle = 0; c.owner = ObjectId.Null; c.extDict = ObjectId.Null; c.erased = false; c.writeEnabled = true;
            if (c is BlockReference br) br.atts = new List<ObjectId>();
            return c;
        }
    }
}
