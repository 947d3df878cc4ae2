// Plane geometry for the AutoCAD stand-in's curves: a curve is a chain of segments, each a line or a circular arc
// (given by its ends and bulge = tan(sweep/4), positive counter-clockwise), at the start point's Z.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    internal sealed class Seg
    {
        public Point3d S, E;
        public double Bulge;
        public bool ExtStart, ExtEnd;      // may be prolonged before its start / after its end (IntersectWith, extend)
        public Point3d C; public double R, A0, Sw; // arc: centre, radius, start angle, signed sweep

        public Seg(Point3d s, Point3d e, double bulge = 0)
        {
            S = s; E = new Point3d(e.X, e.Y, s.Z); Bulge = bulge;
            if (IsArc)
            {
                Sw = 4 * Math.Atan(bulge);
                double c = Dist2(S, E) / 2;
                double d = c / Math.Tan(Sw / 2);
                double ux = (E.X - S.X) / (2 * c), uy = (E.Y - S.Y) / (2 * c);
                C = new Point3d((S.X + E.X) / 2 - uy * d, (S.Y + E.Y) / 2 + ux * d, S.Z);
                R = Math.Abs(c / Math.Sin(Sw / 2));
                A0 = Math.Atan2(S.Y - C.Y, S.X - C.X);
            }
        }
        public static Seg Arc(Point3d c, double r, double a0, double sw)
        {
            var s = new Seg(new Point3d(c.X + r * Math.Cos(a0), c.Y + r * Math.Sin(a0), c.Z), new Point3d(c.X + r * Math.Cos(a0 + sw), c.Y + r * Math.Sin(a0 + sw), c.Z));
            s.Bulge = Math.Tan(sw / 4); s.C = c; s.R = r; s.A0 = a0; s.Sw = sw;
            return s;
        }
        public bool IsArc => Math.Abs(Bulge) > 1e-12 && Dist2(S, E) > 1e-12;
        public bool Extended => ExtStart || ExtEnd;
        static double Dist2(Point3d a, Point3d b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        public double Length => IsArc ? R * Math.Abs(Sw) : Dist2(S, E);

        public Point3d At(double t)
        {
            if (!IsArc) return new Point3d(S.X + (E.X - S.X) * t, S.Y + (E.Y - S.Y) * t, S.Z);
            double a = A0 + Sw * t;
            return new Point3d(C.X + R * Math.Cos(a), C.Y + R * Math.Sin(a), S.Z);
        }
        // Direction of travel at t (length = segment length).
        public Vector3d Tangent(double t)
        {
            if (!IsArc) return new Vector3d(E.X - S.X, E.Y - S.Y, 0);
            double a = A0 + Sw * t;
            return new Vector3d(-Math.Sin(a), Math.Cos(a), 0) * (R * Sw);
        }
        // Parameter of a point (its projection); arcs give t in [0,1] when inside the sweep, else outside.
        public double ParamOf(Point3d p)
        {
            if (!IsArc)
            {
                double dx = E.X - S.X, dy = E.Y - S.Y, l2 = dx * dx + dy * dy;
                return l2 == 0 ? 0 : ((p.X - S.X) * dx + (p.Y - S.Y) * dy) / l2;
            }
            double a = Math.Atan2(p.Y - C.Y, p.X - C.X) - A0;
            if (Sw < 0) a = -a;
            a = a % (2 * Math.PI); if (a < 0) a += 2 * Math.PI;
            double t = a / Math.Abs(Sw);
            if (t > 1 + 1e-9)
            {   // outside the sweep: before the start if nearer to it
                double before = (2 * Math.PI - a) / Math.Abs(Sw);
                if (before < t - 1) t = -before;
            }
            return t;
        }
        bool Allowed(double t, double eps) => (t >= -eps || ExtStart || (IsArc && ExtEnd)) && (t <= 1 + eps || ExtEnd || (IsArc && ExtStart));
        public double Closest(Point3d p, out Point3d q, bool extend = false)
        {
            double t = ParamOf(p);
            if (!extend || !Extended || (!ExtStart && t < 0) || (!ExtEnd && t > 1)) t = Math.Max(0, Math.Min(1, t));
            if (extend && IsArc && Extended) { double a = Math.Atan2(p.Y - C.Y, p.X - C.X); q = new Point3d(C.X + R * Math.Cos(a), C.Y + R * Math.Sin(a), S.Z); return t; }
            q = At(t);
            return t;
        }

        public IEnumerable<Point3d> ExtentPoints()
        {
            yield return S; yield return E;
            if (!IsArc) yield break;
            for (int k = 0; k < 4; k++)
            {
                var p = new Point3d(C.X + R * Math.Cos(k * Math.PI / 2), C.Y + R * Math.Sin(k * Math.PI / 2), S.Z);
                double t = ParamOf(p);
                if (t >= 0 && t <= 1) yield return p;
            }
        }

        // The part between parameters t0 < t1.
        public Seg Part(double t0, double t1)
        {
            if (!IsArc) return new Seg(At(t0), At(t1));
            return Arc(C, R, A0 + Sw * t0, Sw * (t1 - t0));
        }

        public Seg Transformed(Matrix3d m)
        {
            if (!IsArc) return new Seg(S.TransformBy(m), E.TransformBy(m));
            var s = S.TransformBy(m); var e = E.TransformBy(m);
            bool mirror = m.GetDeterminant2d() < 0;
            return new Seg(s, e, mirror ? -Bulge : Bulge) { ExtStart = ExtStart, ExtEnd = ExtEnd };
        }

        public static List<Point3d> Intersect(Seg a, Seg b)
        {
            var cand = new List<Point3d>();
            if (!a.IsArc && !b.IsArc)
            {
                double d1x = a.E.X - a.S.X, d1y = a.E.Y - a.S.Y, d2x = b.E.X - b.S.X, d2y = b.E.Y - b.S.Y;
                double den = d1x * d2y - d1y * d2x;
                if (Math.Abs(den) < 1e-12 * (a.Length * b.Length + 1e-300)) return cand;
                double t = ((b.S.X - a.S.X) * d2y - (b.S.Y - a.S.Y) * d2x) / den;
                cand.Add(a.At(t));
            }
            else if (a.IsArc && b.IsArc) cand.AddRange(CircleCircle(a.C, a.R, b.C, b.R, a.S.Z));
            else { var l = a.IsArc ? b : a; var c = a.IsArc ? a : b; cand.AddRange(LineCircle(l, c.C, c.R)); }
            double ea = 1e-9, eb = 1e-9;
            return cand.Where(p => a.Allowed(a.ParamOf(p), ea) && b.Allowed(b.ParamOf(p), eb)).ToList();
        }

        static IEnumerable<Point3d> LineCircle(Seg l, Point3d c, double r)
        {
            double dx = l.E.X - l.S.X, dy = l.E.Y - l.S.Y, fx = l.S.X - c.X, fy = l.S.Y - c.Y;
            double A = dx * dx + dy * dy, B = 2 * (fx * dx + fy * dy), Cc = fx * fx + fy * fy - r * r;
            if (A == 0) yield break;
            double disc = B * B - 4 * A * Cc;
            if (disc < -1e-9 * A * r * r) yield break;
            if (disc <= 1e-12 * A * r * r) { yield return l.At(-B / (2 * A)); yield break; }
            double sq = Math.Sqrt(disc);
            yield return l.At((-B - sq) / (2 * A));
            yield return l.At((-B + sq) / (2 * A));
        }

        static IEnumerable<Point3d> CircleCircle(Point3d c1, double r1, Point3d c2, double r2, double z)
        {
            double dx = c2.X - c1.X, dy = c2.Y - c1.Y, d = Math.Sqrt(dx * dx + dy * dy);
            if (d < 1e-12 || d > r1 + r2 + 1e-9 || d < Math.Abs(r1 - r2) - 1e-9) yield break;
            double a = (r1 * r1 - r2 * r2 + d * d) / (2 * d), h2 = r1 * r1 - a * a, h = h2 > 0 ? Math.Sqrt(h2) : 0;
            double mx = c1.X + a * dx / d, my = c1.Y + a * dy / d;
            yield return new Point3d(mx + h * dy / d, my - h * dx / d, z);
            if (h > 1e-12) yield return new Point3d(mx - h * dy / d, my + h * dx / d, z);
        }
    }
}
