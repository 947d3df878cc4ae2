// Stand-in for AutoCAD's Line, Circle, Arc and Polyline (lightweight polyline with bulges).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public sealed class Line : Curve
    {
        internal Point3d s, e;
        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { s = pointer1; e = pointer2; }
        public override Point3d StartPoint { get => s; set => s = value; }
        public override Point3d EndPoint { get => e; set => e = value; }
        internal override List<Seg> Segs() => new List<Seg> { new Seg(s, e) { E = e } };
        public override void TransformBy(Matrix3d m) { s = s.TransformBy(m); e = e.TransformBy(m); }
        internal override Curve Piece(List<Seg> segs) { var l = (Line)CloneFree(); l.s = segs[0].S; l.e = segs[segs.Count - 1].E; return l; }
    }

    public sealed class Circle : Curve
    {
        public Circle() { }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        internal override bool IsClosedCurve => true;
        internal override List<Seg> Segs() => new List<Seg> { Seg.Arc(Center, Radius, 0, Math.PI), Seg.Arc(Center, Radius, Math.PI, Math.PI) };
        public override void TransformBy(Matrix3d m) { ScaleAngle(m, 0, out double sc, out _); Center = Center.TransformBy(m); Radius *= sc; }
        internal override Curve Piece(List<Seg> segs) { var a = new Arc(); a.SetPropertiesFrom(this); a.SetFrom(segs); return a; }
    }

    public sealed class Arc : Curve
    {
        double start, end;
        public Arc() { }
        /// <summary>
        /// This constructor is internal in the stub, while AutoCAD's Arc offers it publicly. Code
        /// outside the stub can only use the empty constructor and the properties here.
        /// </summary>
        internal Arc(Point3d center, double radius, double startAngle, double endAngle) { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get => start; set => start = Norm(value); }
        public double EndAngle { get => end; set => end = Norm(value); }
        double Sweep { get { double s = Norm(end - start); return s < 1e-15 ? 2 * Math.PI : s; } }
        internal override List<Seg> Segs() => new List<Seg> { Seg.Arc(Center, Radius, start, Sweep) };
        internal void SetFrom(List<Seg> segs)
        {
            var f = segs[0]; double sw = segs.Sum(x => x.Sw);
            Center = f.C; Radius = f.R;
            if (sw >= 0) { StartAngle = f.A0; EndAngle = f.A0 + sw; } else { StartAngle = f.A0 + sw; EndAngle = f.A0; }
        }
        public override void TransformBy(Matrix3d m) { SetFrom(new List<Seg> { Segs()[0].Transformed(m) }); }
        internal override Curve Piece(List<Seg> segs) { var a = (Arc)CloneFree(); a.SetFrom(segs); return a; }
    }

    public sealed class Polyline : Curve
    {
        internal struct Vtx { public Point2d P; public double Bulge, StartWidth, EndWidth; }
        internal List<Vtx> v = new List<Vtx>();
        public Polyline() { }
        public bool Closed { get; set; }
        internal double Elevation { get; set; }
        public int NumberOfVertices => v.Count;
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) =>
            v.Insert(index, new Vtx { P = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        public void RemoveVertexAt(int index) { v.RemoveAt(index); }
        public Point2d GetPoint2dAt(int value) => v[value].P;
        public Point3d GetPoint3dAt(int value) => new Point3d(v[value].P.X, v[value].P.Y, Elevation);
        public void SetPointAt(int index, Point2d pt) { var x = v[index]; x.P = pt; v[index] = x; }
        internal override bool IsClosedCurve => Closed;
        internal override List<Seg> Segs()
        {
            var r = new List<Seg>();
            int n = v.Count, m = Closed ? n : n - 1;
            for (int i = 0; i < m; i++) r.Add(new Seg(GetPoint3dAt(i), GetPoint3dAt((i + 1) % n), v[i].Bulge));
            if (n == 1) r.Add(new Seg(GetPoint3dAt(0), GetPoint3dAt(0)));
            return r;
        }
        public override Point3d StartPoint { get => GetPoint3dAt(0); set => SetPointAt(0, new Point2d(value.X, value.Y)); }
        public override Point3d EndPoint { get => Closed ? GetPoint3dAt(0) : GetPoint3dAt(v.Count - 1); set => SetPointAt(Closed ? 0 : v.Count - 1, new Point2d(value.X, value.Y)); }
        /// <summary>
        /// Keeps only the X and Y of each vertex and takes the elevation from the first one.
        /// AutoCAD's Polyline also turns its normal, which this stub does not have, so a transform
        /// that tilts the plane flattens the shape here.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            bool mirror = m.GetDeterminant2d() < 0;
            for (int i = 0; i < v.Count; i++)
            {
                var p = GetPoint3dAt(i).TransformBy(m);
                var x = v[i]; x.P = new Point2d(p.X, p.Y); if (mirror) x.Bulge = -x.Bulge; v[i] = x;
                if (i == 0) Elevation = p.Z;
            }
        }
        internal override Curve Piece(List<Seg> segs)
        {
            var pl = (Polyline)CloneFree(); pl.v = new List<Vtx>(); pl.Closed = false;
            foreach (var s in segs) pl.v.Add(new Vtx { P = new Point2d(s.S.X, s.S.Y), Bulge = s.IsArc ? Math.Tan(s.Sw / 4) : 0 });
            var e = segs[segs.Count - 1].E; pl.v.Add(new Vtx { P = new Point2d(e.X, e.Y) });
            return pl;
        }
        internal override string DxfName => "LWPOLYLINE";
    }
}
