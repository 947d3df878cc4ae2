// Stand-in for AutoCAD's Entity and Curve: layer, colour, extents, transforms, intersections, split, distance.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Entity : DBObject
    {
        internal string layer;
        internal short color = 256;
        internal string linetype = "ByLayer";
        internal bool highlighted;

        public string Layer
        {
            get => layer ?? "0";
            // Throws InvalidOperationException for a layer the database doesn't have, where
            // AutoCAD throws its own Runtime.Exception with eKeyNotFound.
            set { if (db != null && db.Table(db.LayerTableId)?.Has(value) == false) throw new InvalidOperationException("eKeyNotFound: " + value); layer = value; }
        }
        public ObjectId LayerId
        {
            get => db?.Table(db.LayerTableId)?.Find(Layer) ?? ObjectId.Null;
            set => layer = ((SymbolTableRecord)value.Obj).Name;
        }
        /// <summary>
        /// Only the ACI index is kept: the getter always builds a ByAci colour and the setter
        /// stores value.ColorIndex, so a true colour set here is lost, unlike AutoCAD, which keeps
        /// it.
        /// </summary>
        public Color Color { get => Color.FromColorIndex(ColorMethod.ByAci, color); set => color = value.ColorIndex; }
        public int ColorIndex { get => color; set => color = (short)value; }
        internal bool IsHighlighted => highlighted;
        /// <summary>
        /// Only sets a flag that the editor reads; AutoCAD also redraws the entity highlighted.
        /// </summary>
        public void Highlight() { highlighted = true; }
        public void Unhighlight() { highlighted = false; }
        /// <summary>
        /// Empty body in this stub; AutoCAD records the entity's graphics as changed so the display
        /// updates.
        /// </summary>
        public void RecordGraphicsModified(bool setModified) { }
        /// <summary>
        /// Copies layer, colour and linetype only; AutoCAD also copies properties such as linetype
        /// scale, lineweight and visibility.
        /// </summary>
        public void SetPropertiesFrom(Entity entity) { layer = entity.layer; color = entity.color; linetype = entity.linetype; }

        internal virtual void SetDefaults(Database d)
        {
            if (layer == null) layer = (d.Clayer.Obj as SymbolTableRecord)?.Name ?? "0";
        }

        /// <summary>
        /// Does nothing unless a subclass overrides it, so such an entity stays where it is, unlike
        /// AutoCAD, where every entity moves by the matrix.
        /// </summary>
        public virtual void TransformBy(Matrix3d transform) { }

        public Extents3d GeometricExtents
        {
            // Empty extents throw InvalidOperationException here, where AutoCAD throws its
            // Runtime.Exception with eInvalidExtents.
            get { var e = ExtentsOrEmpty(); if (e.IsEmpty) throw new InvalidOperationException("eInvalidExtents"); return e; }
        }
        internal virtual Extents3d ExtentsOrEmpty()
        {
            var e = Extents3d.Empty;
            foreach (var s in Outline(false)) foreach (var p in s.ExtentPoints()) e.AddPoint(p);
            return e;
        }

        // The segments that stand for this entity's shape (curves: the curve; text: its box).
        internal virtual List<Seg> Outline(bool extend) => new List<Seg>();

        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            var a = Outline(intersectType == Intersect.ExtendThis || intersectType == Intersect.ExtendBoth);
            var b = entityPointer.Outline(intersectType == Intersect.ExtendArgument || intersectType == Intersect.ExtendBoth);
            var found = new List<Point3d>();
            foreach (var sa in a)
                foreach (var sb in b)
                    foreach (var p in Seg.Intersect(sa, sb))
                        if (!found.Any(q => q.DistanceTo(p) < 1e-8)) found.Add(p);
            foreach (var p in found) points.Add(p);
        }
        /// <summary>
        /// The graphics-system markers are ignored in both overloads, so the whole outline of each
        /// entity is intersected, where AutoCAD can use them to pick subentities.
        /// </summary>
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, long thisGraphicSystemMarker, long otherGraphicSystemMarker)
            => IntersectWith(entityPointer, intersectType, points, IntPtr.Zero, IntPtr.Zero);

        // ----- selection helpers (plane XY) for the editor -----
        internal bool HoldsPoint(Point3d p) { var e = ExtentsOrEmpty(); return !e.IsEmpty && e.Contains(p); }
        internal bool InsideWindow(Point3d a, Point3d b)
        {
            var e = ExtentsOrEmpty(); var w = Window(a, b);
            return !e.IsEmpty && w.Contains(e.MinPoint) && w.Contains(e.MaxPoint);
        }
        internal bool CrossesWindow(Point3d a, Point3d b)
        {
            if (InsideWindow(a, b)) return true;
            var w = Window(a, b); var mn = w.MinPoint; var mx = w.MaxPoint;
            var segs = Outline(false);
            if (segs.Any(s => s.ExtentPoints().Any(p => w.Contains(p)))) return true;
            var c = new[] { mn, new Point3d(mx.X, mn.Y, 0), mx, new Point3d(mn.X, mx.Y, 0) };
            var edges = Enumerable.Range(0, 4).Select(i => new Seg(c[i], c[(i + 1) % 4])).ToList();
            if (segs.Any(s => edges.Any(ed => Seg.Intersect(s, ed).Count > 0))) return true;
            // a text box wholly round the window
            var e = ExtentsOrEmpty();
            return (this is DBText || this is MText) && !e.IsEmpty && e.Contains(mn) && e.Contains(mx);
        }
        internal bool CrossesFence(IList<Point3d> fence)
        {
            var segs = Outline(false);
            for (int i = 0; i + 1 < fence.Count; i++)
            {
                var f = new Seg(fence[i], fence[i + 1]);
                if (segs.Any(s => Seg.Intersect(s, f).Count > 0)) return true;
            }
            return false;
        }
        static Extents3d Window(Point3d a, Point3d b) =>
            new Extents3d(new Point3d(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), -1e300), new Point3d(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), 1e300));

        // Scale and angle a transform gives to the X direction at angle rot.
        internal static void ScaleAngle(Matrix3d m, double rot, out double scale, out double angle)
        {
            var v = new Vector3d(Math.Cos(rot), Math.Sin(rot), 0).TransformBy(m);
            scale = v.Length; angle = Norm(Math.Atan2(v.Y, v.X));
        }
        internal static double Norm(double a) { a %= 2 * Math.PI; return a < 0 ? a + 2 * Math.PI : a; }
    }

    public abstract class Curve : Entity
    {
        internal abstract List<Seg> Segs();
        internal virtual bool IsClosedCurve => false;
        internal override List<Seg> Outline(bool extend)
        {
            var s = Segs();
            if (extend && !IsClosedCurve && s.Count > 0) { s[0].ExtStart = true; s[s.Count - 1].ExtEnd = true; }
            return s;
        }
        public virtual Point3d StartPoint { get => Segs()[0].S; set => throw new NotSupportedException(); }
        public virtual Point3d EndPoint { get { var s = Segs(); return s[s.Count - 1].E; } set => throw new NotSupportedException(); }
        internal double Length => Segs().Sum(s => s.Length);

        public Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            Point3d best = givenPoint; double bd = double.MaxValue;
            foreach (var s in Outline(extend))
            {
                s.Closest(givenPoint, out var q, extend);
                double d = q.DistanceTo(givenPoint);
                if (d < bd) { bd = d; best = q; }
            }
            return best;
        }

        // Segment index and parameter of a point on the curve; throws for points off it.
        void Locate(Point3d p, out List<Seg> segs, out int index, out double t)
        {
            segs = Segs(); index = -1; t = 0; double bd = double.MaxValue;
            for (int i = 0; i < segs.Count; i++)
            {
                double ti = segs[i].Closest(p, out var q);
                double d = q.DistanceTo(p);
                if (d < bd - 1e-12) { bd = d; index = i; t = ti; }
            }
            double tol = 1e-6 * Math.Max(1, Math.Max(Math.Abs(p.X), Math.Abs(p.Y)));
            if (index < 0 || bd > tol) throw new InvalidOperationException("eInvalidInput: point not on curve");
        }

        public double GetDistAtPoint(Point3d point)
        {
            Locate(point, out var segs, out int i, out double t);
            return segs.Take(i).Sum(s => s.Length) + t * segs[i].Length;
        }

        public Vector3d GetFirstDerivative(Point3d point)
        {
            var segs = Outline(true); int bi = 0; double bt = 0, bd = double.MaxValue;
            for (int i = 0; i < segs.Count; i++)
            {
                double t = segs[i].Closest(point, out var q, true);
                if (q.DistanceTo(point) < bd) { bd = q.DistanceTo(point); bi = i; bt = t; }
            }
            if (segs[bi].IsArc) { double a = Math.Atan2(point.Y - segs[bi].C.Y, point.X - segs[bi].C.X); return new Vector3d(-Math.Sin(a), Math.Cos(a), 0) * (segs[bi].R * segs[bi].Sw); }
            return segs[bi].Tangent(bt);
        }

        public DBObjectCollection GetSplitCurves(Point3dCollection points)
        {
            var res = new DBObjectCollection();
            double len = Length, tol = 1e-9 * Math.Max(1, len);
            var d = new List<double>();
            foreach (Point3d p in points)
            {
                double x;
                try { x = GetDistAtPoint(p); } catch (InvalidOperationException) { continue; }
                if (IsClosedCurve && x > len - tol) x = 0;
                if (!IsClosedCurve && (x < tol || x > len - tol)) continue;
                if (!d.Any(y => Math.Abs(y - x) < tol)) d.Add(x);
            }
            d.Sort();
            if (d.Count == 0) return res;
            if (!IsClosedCurve)
            {
                var b = new List<double> { 0 }; b.AddRange(d); b.Add(len);
                for (int i = 0; i + 1 < b.Count; i++) res.Add(Piece(Sub(b[i], b[i + 1])));
            }
            else
            {
                for (int i = 0; i + 1 < d.Count; i++) res.Add(Piece(Sub(d[i], d[i + 1])));
                var last = Sub(d[d.Count - 1], len); last.AddRange(Sub(0, d[0]));
                if (!(this is Circle && d.Count == 1)) res.Add(Piece(last));
            }
            return res;
        }

        // The segments between two distances along the curve.
        List<Seg> Sub(double d0, double d1)
        {
            var r = new List<Seg>(); double at = 0;
            foreach (var s in Segs())
            {
                double l = s.Length, a = Math.Max(d0, at), b = Math.Min(d1, at + l);
                if (l > 0 && b - a > 1e-12 * Math.Max(1, l)) r.Add(s.Part((a - at) / l, (b - at) / l));
                at += l;
            }
            return r;
        }

        // A new curve of this kind (or an arc for a circle) with this one's properties, made of segs.
        internal abstract Curve Piece(List<Seg> segs);
    }
}
