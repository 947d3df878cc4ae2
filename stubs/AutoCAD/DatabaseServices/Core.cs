// Stand-in for AutoCAD's Autodesk.AutoCAD.DatabaseServices: ids, handles, typed values, result buffers, collections, enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }
    public enum DwgVersion { AC1015 = 23, AC1018 = 25, AC1021 = 27, AC1024 = 29, Current = 29, Newest = 29 }
    public enum Intersect { OnBothOperands = 0, ExtendThis = 1, ExtendArgument = 2, ExtendBoth = 3 }
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum DxfCode { Operator = -4, Start = 0, BlockName = 2, LayerName = 8, Color = 62, ExtendedDataRegAppName = 1001 }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId
    {
        internal readonly Database Db;
        internal readonly long H;
        internal ObjectId(Database db, long h) { Db = db; H = h; }
        public static ObjectId Null => default(ObjectId);
        public bool IsNull => Db == null;
        internal bool IsErased => Obj?.erased ?? false;
        public Handle Handle => new Handle(H);
        // The live object this id names (null when unknown); the application side may use it.
        internal DBObject Obj => Db == null ? null : Db.Get(H);
        public override bool Equals(object obj) => obj is ObjectId o && o.Db == Db && o.H == H;
        public override int GetHashCode() => H.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Db == b.Db && a.H == b.H;
        public static bool operator !=(ObjectId a, ObjectId b) => !(a == b);
        public override string ToString() => "(" + H + ")";
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() => "(" + TypeCode + "," + Convert.ToString(Value, CultureInfo.InvariantCulture) + ")";
    }

    public sealed class ResultBuffer : IEnumerable, IDisposable
    {
        internal readonly List<TypedValue> Items = new List<TypedValue>();
        public ResultBuffer() { }
        public ResultBuffer(params TypedValue[] values) { if (values != null) Items.AddRange(values); }
        internal ResultBuffer(IEnumerable<TypedValue> values) { Items.AddRange(values); }
        public void Add(TypedValue value) { Items.Add(value); }
        public TypedValue[] AsArray() => Items.ToArray();
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
        /// <summary>
        /// Does nothing here. In AutoCAD, disposing a result buffer frees the native memory behind
        /// it, and this list-backed stub has none.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class ObjectIdCollection : IEnumerable<ObjectId>
    {
        readonly List<ObjectId> items = new List<ObjectId>();
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] values) { items.AddRange(values); }
        public int Count => items.Count;
        public int Add(ObjectId value) { items.Add(value); return items.Count - 1; }
        public void CopyTo(ObjectId[] array, int index) { items.CopyTo(array, index); }
        public IEnumerator<ObjectId> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public sealed class DBObjectCollection : IEnumerable, IDisposable
    {
        readonly List<DBObject> items = new List<DBObject>();
        internal int Count => items.Count;
        internal void Add(DBObject value) { items.Add(value); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public void Dispose() { }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        internal void AddPoint(Point3d p)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z));
        }
        internal void AddExtents(Extents3d e) { AddPoint(e.MinPoint); AddPoint(e.MaxPoint); }
        // An extents that any first point replaces.
        internal static Extents3d Empty => new Extents3d(new Point3d(1e300, 1e300, 1e300), new Point3d(-1e300, -1e300, -1e300));
        internal bool IsEmpty => MinPoint.X > MaxPoint.X;
        internal bool Contains(Point3d p, double tol = 1e-9) =>
            p.X >= MinPoint.X - tol && p.X <= MaxPoint.X + tol && p.Y >= MinPoint.Y - tol && p.Y <= MaxPoint.Y + tol;
        public override string ToString() => "(" + MinPoint + "," + MaxPoint + ")";
    }
}
